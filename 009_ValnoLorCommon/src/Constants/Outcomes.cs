using System;
using System.Collections.Generic;

namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Parses, inverts and normalises outcomes.
    /// </summary>
    public static class Outcomes
    {
        private static readonly Dictionary<string, OutcomeEnum> byName = CreateNames();

        private static readonly Dictionary<OutcomeEnum, OutcomeEnum> opposite = new Dictionary<OutcomeEnum, OutcomeEnum>
        {
            { OutcomeEnum.Home, OutcomeEnum.Away }, { OutcomeEnum.Over, OutcomeEnum.Under },
            { OutcomeEnum.Participant1, OutcomeEnum.Participant2 }, { OutcomeEnum.Side1, OutcomeEnum.Side2 },
            { OutcomeEnum.One, OutcomeEnum.Two }, { OutcomeEnum.Outcome1, OutcomeEnum.Outcome3 },
            { OutcomeEnum.MatchWinner_1, OutcomeEnum.MatchWinner_2 }, { OutcomeEnum.MoneyLine_1, OutcomeEnum.MoneyLine_2 },
            { OutcomeEnum.UnderHomeWin, OutcomeEnum.OverAwayWin }, { OutcomeEnum.LayHome, OutcomeEnum.LayAway },
            { OutcomeEnum.Bookie1, OutcomeEnum.Bookie2 }, { OutcomeEnum.PositiveOutcome, OutcomeEnum.NegativeOutcome },
        };

        private static Dictionary<string, OutcomeEnum> CreateNames()
        {
            // Filled once and only read afterwards, so lookups from many threads are safe.
            var names = new Dictionary<string, OutcomeEnum>(StringComparer.OrdinalIgnoreCase);
            foreach (string name in Enum.GetNames(typeof(OutcomeEnum)))
                names[name] = (OutcomeEnum)Enum.Parse(typeof(OutcomeEnum), name);
            return names;
        }

        /// <summary>
        /// A name in any case; anything else gives Unknown.
        /// </summary>
        public static OutcomeEnum Parse(string outcome)
        {
            OutcomeEnum result;
            return outcome != null && byName.TryGetValue(outcome.Trim(), out result) ? result : OutcomeEnum.Unknown;
        }

        /// <summary>
        /// The other side of a two-sided outcome; a draw or an outcome without a side stays as it is.
        /// </summary>
        public static OutcomeEnum Invert(this OutcomeEnum outcome)
        {
            foreach (var pair in opposite)
            {
                if (pair.Key == outcome) return pair.Value;
                if (pair.Value == outcome) return pair.Key;
            }
            return outcome;
        }

        /// <summary>
        /// Home, Draw or Away (over counts as home, under as away, a middle outcome as draw).
        /// Outcomes that are neither stay as they are.
        /// </summary>
        public static OutcomeEnum ToOldStyle(this OutcomeEnum outcome)
        {
            switch (outcome)
            {
                case OutcomeEnum.Over: case OutcomeEnum.Participant1: case OutcomeEnum.Side1: case OutcomeEnum.One:
                case OutcomeEnum.Outcome1: case OutcomeEnum.MatchWinner_1: case OutcomeEnum.MoneyLine_1:
                case OutcomeEnum.ToWinTheSet_1: case OutcomeEnum.UnderHomeWin: case OutcomeEnum.LayHome:
                case OutcomeEnum.BackHome: case OutcomeEnum.Bookie1:
                    return OutcomeEnum.Home;
                case OutcomeEnum.Side3: case OutcomeEnum.X: case OutcomeEnum.Outcome2: case OutcomeEnum.LayDraw:
                case OutcomeEnum.TheDraw:
                    return OutcomeEnum.Draw;
                case OutcomeEnum.Under: case OutcomeEnum.Participant2: case OutcomeEnum.Side2: case OutcomeEnum.Two:
                case OutcomeEnum.Outcome3: case OutcomeEnum.MatchWinner_2: case OutcomeEnum.MoneyLine_2:
                case OutcomeEnum.Visitor: case OutcomeEnum.OverAwayWin: case OutcomeEnum.LayAway: case OutcomeEnum.Bookie2:
                    return OutcomeEnum.Away;
                default:
                    return outcome;
            }
        }
    }
}
