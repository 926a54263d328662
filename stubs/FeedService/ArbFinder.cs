// Stand-in feed back end: finds the sure bets of a match across bookmakers with the project's own
// arb maths (007 Arb.CalculateROI) and builds them as the transport model's arbs.
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Calculate.Common.Bets;
using ValnoLor.Calculate.Common.Market;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace FeedService
{
    public static class ArbFinder
    {
        /// <summary>
        /// Per market and line: the best odds of each outcome make a sure bet when their ROI is
        /// positive. Each outcome column lists, best first, every odds that still keeps it one.
        /// </summary>
        public static IEnumerable<ArbEntityLight> Find(MatchEntityLight match)
        {
            foreach (var market in match.Odds.GroupBy(o => o.OddsType + o.Limit1?.ToString("0.##")))
            {
                var names = OddsFile.Outcomes(market.First().OddsType);
                var columns = names.Select(n => market.Where(o => o.Outcome == n).OrderByDescending(o => o.Odds).ToList()).ToArray();
                if (columns.Any(c => c.Count == 0)) continue;
                var type = names.Length == 3 ? ArbTypeID.A2 : ArbTypeID.A1;
                var best = columns.Select(c => c[0]).ToList();
                var roi = Roi(best.Select(o => o.Odds), type);
                if (roi <= 0) continue;
                var arb = new ArbEntityLight(type.ToString())
                {
                    MatchID = match.MatchID, Match = match, ROI = roi, ArbType = "Arb", MarketType = best[0].OddsType,
                    // The odds file is the whole truth here, so its arbs are fully reliable.
                    Reliability = 100,
                };
                for (int i = 0; i < columns.Length; i++)
                    arb.Outcomes[i].AddRange(columns[i].Where(o => Roi(best.Select((b, j) => j == i ? o.Odds : b.Odds), type) > 0));
                arb.ArbID = ArbEntityLight.CreateArbId(match, new MarketRule(type), best, SportUtil.Parse(match.Sport));
                if (arb.ArbID != "") yield return arb;
            }
        }

        private static decimal Roi(IEnumerable<decimal> odds, ArbTypeID type)
        {
            var o = odds.ToArray();
            return Arb.CalculateROI(o, type, new decimal[o.Length], Enumerable.Repeat(true, o.Length).ToArray());
        }
    }
}
