// Stand-in feed data: reads the odds file (format in README.md) into matches with their odds, the
// way the feed's back end would hand them to the arb search.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using MD5 = ValnoLor.Common.MD5;

namespace FeedService
{
    public static class OddsFile
    {
        private static readonly Dictionary<string, string[]> outcomes = new Dictionary<string, string[]>
        {
            { OddsType.Threeway, new[] { "Home", "Draw", "Away" } },
            { OddsType.Win, new[] { "Home", "Away" } },
            { OddsType.OverUnder, new[] { "Over", "Under" } },
        };

        /// <summary>The outcome columns of a market, in arb column order.</summary>
        public static string[] Outcomes(string market)
        {
            return outcomes[market];
        }

        /// <summary>
        /// One match per sport, event, start and participants; a bookmaker's later line for the same
        /// outcome replaces its earlier one. Lines that don't fit the format are reported and skipped.
        /// </summary>
        public static List<MatchEntityLight> Read(string text, Action<string> warn)
        {
            var matches = new Dictionary<string, MatchEntityLight>();
            var inv = CultureInfo.InvariantCulture;
            var lines = text.Split('\n');
            for (int n = 0; n < lines.Length; n++)
            {
                var line = lines[n].Trim();
                if (line.Length == 0 || line[0] == '#') continue;
                var f = line.Split(';').Select(s => s.Trim()).ToArray();
                SportEnum sport; BookmakerEnum bookie; DateTime start; decimal odds = 0, limit = 0; string[] names = null;
                if (f.Length < 10 || f.Length > 12 || !Enum.TryParse(f[0], out sport) || f[1] == "" || f[3] == "" || f[4] == "" || f[3] == f[4]
                    || !DateTime.TryParseExact(f[2], "yyyy-MM-dd HH:mm", inv, DateTimeStyles.None, out start)
                    || !outcomes.TryGetValue(f[5], out names) || !names.Contains(f[8])
                    || (f[5] == OddsType.OverUnder) != decimal.TryParse(f[6], NumberStyles.Number, inv, out limit)
                    || !Enum.TryParse(f[7], out bookie) || !decimal.TryParse(f[9], NumberStyles.Number, inv, out odds) || odds <= 1)
                {
                    warn(string.Format("odds file line {0} skipped: {1}", n + 1, line));
                    continue;
                }
                var key = string.Join(";", f, 0, 5);
                MatchEntityLight m;
                if (!matches.TryGetValue(key, out m))
                {
                    m = new MatchEntityLight { EventID = Id(f[1]), EventName = f[1], Sport = f[0], LastBetDate = start };
                    m.Participants.Add(Participant(f[3], f[0]));
                    m.Participants.Add(Participant(f[4], f[0]));
                    m.MatchID = MatchEntityLight.CreateMatchId(m);
                    matches.Add(key, m);
                }
                var o = new OddsEntityLight
                {
                    Bookmaker = f[7], OddsType = f[5], Outcome = f[8], Limit1 = f[5] == OddsType.OverUnder ? limit : (decimal?)null,
                    Limit1Original = f[5] == OddsType.OverUnder ? f[6] : null,
                    Odds = odds, Back = true, LastBetDate = start, MatchID = m.MatchID, Sport = f[0], GameLengthRule = GameLength.RegularTime,
                    EventNameOriginal = f[1], Participant1Original = f[3], Participant2Original = f[4], OddsInfo = f.Length > 10 ? f[10] : null, Url = f.Length > 11 ? f[11] : null,
                };
                o.OddsID = OddsEntityLight.CreateOddsId(o, m.MatchID);
                m.Odds.RemoveAll(x => x.OddsID == o.OddsID);
                m.Odds.Add(o);
            }
            return matches.Values.ToList();
        }

        private static ParticipantEntityLight Participant(string name, string sport)
        {
            return new ParticipantEntityLight { MasterName = name, Name = name, MasterID = Id(name), Sport = sport };
        }

        /// <summary>A stable positive number for a name (events and participants carry no ids in the file).</summary>
        private static int Id(string name)
        {
            return Convert.ToInt32(MD5.Calculate(name).Substring(0, 7), 16);
        }
    }
}
