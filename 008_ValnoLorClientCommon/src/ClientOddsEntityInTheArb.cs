/*
 * Builds an arb leg from one of a bet row's top outcomes, chosen by array index. It copies that
 * outcome's bookmaker, odds, rules, link and participant fields, and parses its outcome string
 * into Outcome. An index outside TopOutcomes fails on the first read.
 */
using ValnoLor.Calculate.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.Client.Common
{
    [System.Serializable]
    public class ClientOddsEntityInTheArb : OddsEntityInTheArb
    {
        public ClientOddsEntityInTheArb(IBetEntityLight row, int arrayIndex)
        {
            var sz = row.TopOutcomes[arrayIndex];
            Bookmaker = sz.Bookmaker;
            Odds = sz.Odds;
            EventName = row.TopOutcomes[arrayIndex].EventNameOriginal;
            Back = sz.Back;
            OddsType = sz.OddsType;
            Outcome = Outcomes.Parse(sz.Outcome);

            if (DataConstants.OddsType.HasLimit(OddsType))
            {
                // When the limit is null, Limit1 keeps its inherited value, but Limit1Original is
                // still copied.
                if (sz.Limit1.HasValue) 
                    Limit1 = sz.Limit1.Value;
                Limit1Original = sz.Limit1Original;

                // For European handicap, the Team1 side gets its limit negated, so a stored 1
                // becomes -1. Limit1Original keeps the unnegated value.
                if (OddsType == DataConstants.OddsType.EuropeanHandicap 
                    && Outcomes.ToOldStyle(Outcome) == OutcomeEnum.Team1)
                    Limit1 *= -1;
            }

            OddsInfo = sz.OddsInfo;
            GameInterruptionRule = sz.GameInterruptionRule;
            GameLengthRule = sz.GameLengthRule;

            GameCountRule = sz.GameCountRule;
            LastBetDate = sz.LastBetDate;
            Url = sz.Url;
            Participant1Original = sz.Participant1Original;
            Participant2Original = sz.Participant2Original;
            Reversed = sz.Reversed;
        }
    }
}
