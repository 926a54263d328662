/*
 * Runs three two-outcome arbs through the filter returned for the key RB, with settings that
 * enable two bookmakers and disable a third. Only the arb above the minimum ROI and on enabled
 * bookmakers may be kept. The helpers Arb and Odds build the light entities the filter reads, and
 * the three arbs differ only in their odds and bookmakers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using ValnoLor.Bookmaker;
using ValnoLor.Client.Common.BetFilter;
using ValnoLor.Client.Common.BetFilter.ArbFilter;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.Client.Common.Tests
{
    [TestFixture]
    public class ArbFilterTests
    {
        [Test]
        public void FilterKeepsArbsAboveMinRoiOnEnabledBookmakers()
        {
            var settings = new BookmakerSettingCollection
            {
                new BookmakerSetting(BookmakerEnum.Pinnacle, true),
                new BookmakerSetting(BookmakerEnum.Bet365, true),
                new BookmakerSetting(BookmakerEnum.Unibet, false)
            };
            ArbFilterParams filter = ArbFilterParamsHelper.GetFilterParamsStandard(settings);
            // InterestingArb is set to 1, the minimum ROI the test name refers to; 2.02 against
            // 2.00 gives 1 / (1/2.02 + 1/2.00) - 1, about 0.50%, which is below it.
            filter.InterestingArb = 1m;
            var match = new MatchEntityLight { MatchID = "match", Sport = SportEnum.Soccer.ToString() };
            var bets = new List<IBetEntityLight>
            {
                Arb("passes", match, BookmakerEnum.Pinnacle, 2.10m, BookmakerEnum.Bet365, 2.10m),
                Arb("lowRoi", match, BookmakerEnum.Pinnacle, 2.02m, BookmakerEnum.Bet365, 2.00m),
                Arb("disabledBookie", match, BookmakerEnum.Pinnacle, 2.10m, BookmakerEnum.Unibet, 2.20m)
            };

            // The status callback is ignored.
            List<IBetEntityLight> shown = BetFilterFactory.Get("RB").Filter(bets, filter, s => { });

            Assert.That(shown.Select(b => b.ID), Is.EqualTo(new[] { "passes" }));
            // With 2.10 on both sides the inverses sum to 0.95238, so the ROI is 5%.
            Assert.That(shown[0].Value, Is.EqualTo(5m).Within(0.01m));
        }

        private static ArbEntityLight Arb(string id, MatchEntityLight match, BookmakerEnum bookie1, decimal odds1, BookmakerEnum bookie2, decimal odds2)
        {
            var arb = new ArbEntityLight("A1") { ArbID = id, MatchID = match.MatchID, Match = match, ArbType = "Arb", Reliability = 100, Created = DateTime.Now.AddMinutes(-5) };
            arb.TopOutcomes = new[] { Odds(id, bookie1, odds1, "Home"), Odds(id, bookie2, odds2, "Away") };
            // Outcomes already holds one list per outcome, and each gets its top odds so the
            // filter sees the same bookmaker in both places.
            for (int i = 0; i < 2; i++) arb.Outcomes[i].Add(arb.TopOutcomes[i]);
            // Each outcome is offered by its one bookmaker only.
            arb.BookiesForOutcome = arb.TopOutcomes.Select(o => new HashSet<BookmakerEnum> { o.Bookie }).ToArray();
            return arb;
        }

        private static OddsEntityLight Odds(string arbId, BookmakerEnum bookie, decimal odds, string outcome)
        {
            return new OddsEntityLight
            {
                OddsID = arbId + bookie + outcome, Bookmaker = bookie.ToString(), Bookie = bookie, Odds = odds, OddsForCalculation = odds,
                Back = true, Outcome = outcome, OddsType = OddsType.Win, GameLengthRule = GameLengthRuleEnum.RegularTime,
                LastBetDate = DateTime.Now.AddDays(1)
            };
        }
    }
}
