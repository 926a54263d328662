/*
 * Tests of the arb list filter, run on arbs built in memory. The helpers make matches, odds and
 * arbs, then pass them through the "RB" bet filter using standard parameters derived from a
 * bookmaker settings collection. The tests check which arb ids survive, in input order, and which
 * odds end up as each outcome's top odds. All tests share a static odds counter, which gives every
 * odds a unique id, and one soccer match. The last three tests drive the feed path instead:
 * normalize, apply odds operations, clone, denormalize and filter, then compare the list's ROI
 * with the stake calculator's.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using ValnoLor.Bookmaker;
using ValnoLor.Calculate.Common;
using ValnoLor.Client.Common.BetFilter;
using ValnoLor.Client.Common.BetFilter.ArbFilter;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.Transport;
using ValnoLor.LightWeightModel.Utils;
using ValnoLor.LightWeightModel.Utils.OddsComparers;
using CalcArb = ValnoLor.Calculate.Common.Bets.Arb;

namespace ValnoLor.Client.Common.Tests
{
    // Rules of the arb list filter (showing, filtering, hiding, free/delayed mode) beyond ArbFilterTests' min-ROI/disabled-bookie path.
    [TestFixture]
    public class ArbFilterRulesTests
    {
        /// <summary>
        /// Pre-incremented in Odds and never reset, so ids run odds1, odds2, … across the whole
        /// run; only their uniqueness matters, because the hidden-odds test excludes one odds by
        /// its id.
        /// </summary>
        private static int oddsCount;
        /// <summary>
        /// Shared by every arb built without an explicit match, so all those arbs carry MatchID
        /// "matchSoccer" and are untouched by the tennis match exclusion.
        /// </summary>
        private static readonly MatchEntityLight Soccer = Match("Soccer");

        private static MatchEntityLight Match(string sport, string name = "")
        {
            // EventID is the sport name's length, so Soccer and Tennis both get 6; MatchID, not
            // EventID, tells matches apart here. LastBetDate a day ahead keeps the match itself
            // from counting as started.
            var m = new MatchEntityLight { EventID = sport.Length, EventName = sport + " match", Sport = sport, LastBetDate = DateTime.Now.AddDays(1) };
            m.Participants.Add(new ParticipantEntityLight { MasterName = "Home", Name = "Home", MasterID = 1, Sport = sport });
            m.Participants.Add(new ParticipantEntityLight { MasterName = "Away", Name = "Away", MasterID = 2, Sport = sport });
            // The optional name suffix lets one sport yield several distinct matches, as the feed
            // test needs for its three soccer arbs.
            m.MatchID = "match" + sport + name;
            return m;
        }

        /// <summary>
        /// Defaults give a back bet on the Win market, regular time and no interruption rule,
        /// closing a day from now; a negative days value makes the odds already started.
        /// OddsForCalculation starts equal to Odds, so no commission applies until odds operations
        /// run.
        /// </summary>
        private static OddsEntityLight Odds(BookmakerEnum bookie, decimal odds, bool back = true, string type = OddsType.Win, string rule = null, int days = 1)
        {
            return new OddsEntityLight
            {
                OddsID = "odds" + ++oddsCount, Bookmaker = bookie.ToString(), Bookie = bookie, Odds = odds, OddsForCalculation = odds, Back = back, Outcome = "Home",
                OddsType = type, GameLengthRule = GameLengthRuleEnum.RegularTime, GameInterruptionRule = rule, LastBetDate = DateTime.Now.AddDays(days)
            };
        }

        /// <summary>
        /// Short form for the common case of a plain "Arb" on the shared soccer match.
        /// </summary>
        private static ArbEntityLight Arb(string id, params OddsEntityLight[][] cols) { return Arb(id, Soccer, "Arb", cols); }

        private static ArbEntityLight Arb(string id, MatchEntityLight m, string type, params OddsEntityLight[][] cols)
        {
            // Reliability 100 and a creation time five minutes back let every arb pass the
            // reliability check and a 60-second delay unless a test overrides them.
            var arb = new ArbEntityLight("A1") { ArbID = id, MatchID = m.MatchID, Match = m, ArbType = type, Reliability = 100, Created = DateTime.Now.AddMinutes(-5) };
            // Every odds is rewritten to the arb's match id, so callers never need to set MatchID
            // on odds they pass in.
            foreach (var o in cols.SelectMany(c => c)) o.MatchID = m.MatchID;
            // Column i fills outcome list i, so a test may pass no more columns than the outcome
            // lists ArbEntityLight creates.
            for (int i = 0; i < cols.Length; i++) arb.Outcomes[i].AddRange(cols[i]);
            // The initial top odds are simply each column's first entry; the filter may replace
            // them, as in the first test where the disabled bookie's 2.3 starts on top.
            arb.TopOutcomes = cols.Select(c => c[0]).ToArray();
            // Holds the set of bookies offering each outcome, built from every odds in that
            // column.
            arb.BookiesForOutcome = cols.Select(c => new HashSet<BookmakerEnum>(c.Select(o => o.Bookie))).ToArray();
            return arb;
        }

        /// <summary>
        /// Returns its arguments unchanged; it only makes the columns read as outcomes at the call
        /// sites.
        /// </summary>
        private static OddsEntityLight[] Outcome(params OddsEntityLight[] odds) { return odds; }

        /// <summary>
        /// Enables the listed bookies and adds one fixed bookie as explicitly disabled; the first
        /// test gives that bookie the best odds.
        /// </summary>
        private static BookmakerSettingCollection Settings(params BookmakerEnum[] enabled)
        {
            var s = new BookmakerSettingCollection();
            foreach (var b in enabled) s.Add(new BookmakerSetting(b, true));
            s.Add(new BookmakerSetting(BookmakerEnum.BWin, false));
            return s;
        }

        /// <summary>
        /// Takes the standard parameters for the settings and sets only the minimum ROI, 1 unless a
        /// test passes another value.
        /// </summary>
        private static ArbFilterParams Params(BookmakerSettingCollection s, decimal minRoi = 1m)
        {
            var f = ArbFilterParamsHelper.GetFilterParamsStandard(s);
            f.InterestingArb = minRoi;
            return f;
        }

        /// <summary>
        /// Filters with the "RB" filter, handing it an empty callback as its third argument.
        /// </summary>
        private static List<IBetEntityLight> Filter(ArbFilterParams f, params IBetEntityLight[] bets)
        {
            return BetFilterFactory.Get("RB").Filter(bets.ToList(), f, s => { });
        }

        /// <summary>
        /// Ids come back in the order the filter returns them; the ordered EqualTo assertions
        /// expect input order to be kept.
        /// </summary>
        private static string[] Ids(ArbFilterParams f, params IBetEntityLight[] bets)
        {
            return Filter(f, bets).Select(b => b.ID).ToArray();
        }

        [Test]
        public void BestEnabledOddsWinAndRequiredBookmakerMustTakePart()
        {
            // Filter arbs / required-bookmaker dropdown: a disabled bookie's better odds give way to the best enabled ones.
            var s = Settings(BookmakerEnum.Pinnacle, BookmakerEnum.Bet365, BookmakerEnum.Unibet);
            // The best enabled odds are 2.1 on both sides: 1/2.1 + 1/2.1 = 0.95238, so ROI =
            // 1/0.95238 − 1 = 5%.
            var shown = Filter(Params(s), Arb("fallback", Outcome(Odds(BookmakerEnum.BWin, 2.3m), Odds(BookmakerEnum.Pinnacle, 2.1m)), Outcome(Odds(BookmakerEnum.Bet365, 2.1m))));
            Assert.That(shown.Single().TopOutcomes[0].Bookie, Is.EqualTo(BookmakerEnum.Pinnacle));
            Assert.That(shown.Single().Value, Is.EqualTo(5m).Within(0.01m));

            // A required bookie (min odds 2.0) must be in the chosen odds, even when a better combination leaves it out.
            s.SetRequired(BookmakerEnum.Unibet, true);
            // With the required flag set and a 2.0 minimum, arbs lacking that bookie are dropped,
            // and so is one whose odds for it (1.95) fall under the minimum.
            s.SetMinOdds(BookmakerEnum.Unibet, 2.0m);
            shown = Filter(Params(s),
                Arb("noUnibet", Outcome(Odds(BookmakerEnum.Pinnacle, 2.1m)), Outcome(Odds(BookmakerEnum.Bet365, 2.1m))),
                Arb("unibet", Outcome(Odds(BookmakerEnum.Pinnacle, 2.1m)), Outcome(Odds(BookmakerEnum.Bet365, 2.15m), Odds(BookmakerEnum.Unibet, 2.05m))),
                Arb("unibetLow", Outcome(Odds(BookmakerEnum.Pinnacle, 2.3m)), Outcome(Odds(BookmakerEnum.Unibet, 1.95m))));
            // In "unibet" the required 2.05 is chosen over the better 2.15: 1/2.1 + 1/2.05 =
            // 0.96399, giving a ROI of 3.73%.
            Assert.That(shown.Select(b => b.ID), Is.EqualTo(new[] { "unibet" }));
            Assert.That(shown[0].TopOutcomes[1].Bookie, Is.EqualTo(BookmakerEnum.Unibet));
            Assert.That(shown[0].Value, Is.EqualTo(3.73m).Within(0.01m));
        }

        [Test]
        public void RoiRangeAndMiddleMinimumApply()
        {
            // Toolbar min/max ROI: arbs outside [min, max] are hidden; middles have their own minimum and can be switched off.
            var f = Params(Settings(BookmakerEnum.Pinnacle, BookmakerEnum.Bet365), 2m);
            // The bounds are 2% and 10%. "low" gives 1/2.05 + 1/2.0 = 0.9878, which is 1.24%, and
            // "high" gives 25%. Both fall outside the bounds.
            f.InterestingArbMax = 10m;
            Func<string, decimal, decimal, string, ArbEntityLight> a = (id, o1, o2, type) => Arb(id, Soccer, type, Outcome(Odds(BookmakerEnum.Pinnacle, o1)), Outcome(Odds(BookmakerEnum.Bet365, o2)));
            // "middle" at 1.95/1.97 is about −2.0% and is kept, while "badMiddle" at 1.9/1.9 is
            // −5% and dropped, so the middle minimum these expectations imply lies between the
            // two.
            Assert.That(Ids(f, a("ok", 2.1m, 2.1m, "Arb"), a("low", 2.05m, 2.0m, "Arb"), a("high", 2.5m, 2.5m, "Arb"),
                a("middle", 1.95m, 1.97m, "Middle"), a("badMiddle", 1.9m, 1.9m, "Middle")), Is.EqualTo(new[] { "ok", "middle" }));
            // With middles switched off, even the one that passed before is dropped.
            f.ShowMiddles = false;
            Assert.That(Ids(f, a("ok", 2.1m, 2.1m, "Arb"), a("middle", 1.95m, 1.97m, "Middle")), Is.EqualTo(new[] { "ok" }));
        }

        [Test]
        public void SportMarketLayAndStartTimeFiltersApply()
        {
            // Options filters: disabled sports and markets, lay arbs when hidden, and events already started are not listed.
            var f = Params(Settings(BookmakerEnum.Pinnacle, BookmakerEnum.Bet365));
            // Only Soccer and the Win market are enabled, and lay arbs are hidden. Each rejected
            // arb breaks one rule: sport, market, a lay leg, or both odds closing a day ago.
            f.EnabledSports = new HashSet<string> { "Soccer" };
            f.EnabledMarkets = new HashSet<string> { OddsType.Win };
            f.LayArbs = FilterLayEnum.HideLay;
            var bets = new IBetEntityLight[]
            {
                Arb("ok", Outcome(Odds(BookmakerEnum.Pinnacle, 2.1m)), Outcome(Odds(BookmakerEnum.Bet365, 2.1m))),
                Arb("tennis", Match("Tennis"), "Arb", Outcome(Odds(BookmakerEnum.Pinnacle, 2.1m)), Outcome(Odds(BookmakerEnum.Bet365, 2.1m))),
                Arb("overUnder", Outcome(Odds(BookmakerEnum.Pinnacle, 2.1m, type: OddsType.OverUnder)), Outcome(Odds(BookmakerEnum.Bet365, 2.1m, type: OddsType.OverUnder))),
                Arb("lay", Outcome(Odds(BookmakerEnum.Pinnacle, 2.1m)), Outcome(Odds(BookmakerEnum.Bet365, 2.1m, false))),
                Arb("started", Outcome(Odds(BookmakerEnum.Pinnacle, 2.1m, days: -1)), Outcome(Odds(BookmakerEnum.Bet365, 2.1m, days: -1))),
            };
            Assert.That(Ids(f, bets), Is.EqualTo(new[] { "ok" }));
            // The opposite setting keeps only arbs with a lay leg.
            f.LayArbs = FilterLayEnum.HideNonLay;
            Assert.That(Ids(f, Arb("ok", Outcome(Odds(BookmakerEnum.Pinnacle, 2.1m)), Outcome(Odds(BookmakerEnum.Bet365, 2.1m))),
                Arb("lay", Outcome(Odds(BookmakerEnum.Pinnacle, 3.2m)), Outcome(Odds(BookmakerEnum.Bet365, 3.0m, false)))), Is.EqualTo(new[] { "lay" }));
        }

        [Test]
        public void HiddenArbMatchAndOddsStayHidden()
        {
            // Hide arb / match / odds: hidden ids are dropped; a hidden odds makes way for the next best odds.
            var f = Params(Settings(BookmakerEnum.Pinnacle, BookmakerEnum.Bet365, BookmakerEnum.Unibet));
            var tennis = Match("Tennis");
            var best = Odds(BookmakerEnum.Bet365, 2.2m);
            var until = DateTime.Now.AddDays(1);
            // Each exclusion runs until a day from now, except "expired", whose end time is
            // already past and so hides nothing.
            f.ExcludedData.Add(new ExcludedData("hiddenArb", ExclusionType.Arb, until, ExclusionReason.UserInitiated));
            f.ExcludedData.Add(new ExcludedData(tennis.MatchID, ExclusionType.Match, until, ExclusionReason.UserInitiated));
            f.ExcludedData.Add(new ExcludedData(best.OddsID, ExclusionType.OddsId, until, ExclusionReason.UserInitiated));
            f.ExcludedData.Add(new ExcludedData("expired", ExclusionType.Arb, DateTime.Now.AddMinutes(-1), ExclusionReason.UserInitiated));
            var shown = Filter(f,
                Arb("hiddenArb", Outcome(Odds(BookmakerEnum.Pinnacle, 2.1m)), Outcome(Odds(BookmakerEnum.Bet365, 2.1m))),
                Arb("hiddenMatch", tennis, "Arb", Outcome(Odds(BookmakerEnum.Pinnacle, 2.1m)), Outcome(Odds(BookmakerEnum.Bet365, 2.1m))),
                Arb("expired", Outcome(Odds(BookmakerEnum.Pinnacle, 2.1m)), Outcome(Odds(BookmakerEnum.Bet365, 2.1m))),
                Arb("hiddenOdds", Outcome(Odds(BookmakerEnum.Pinnacle, 2.1m)), Outcome(best, Odds(BookmakerEnum.Unibet, 2.15m))));
            // The excluded 2.2 odds gives way to the next best in its column, 2.15.
            Assert.That(shown.Select(b => b.ID), Is.EqualTo(new[] { "expired", "hiddenOdds" }));
            Assert.That(shown[1].TopOutcomes[1].Bookie, Is.EqualTo(BookmakerEnum.Unibet));
        }

        [Test]
        public void SameSharpAndMixedRuleOptionsHideArbs()
        {
            // Options: hide arbs on one bookie (non-limiting bookies excepted), between sharp bookies, and with mixed game rules.
            var f = Params(Settings(BookmakerEnum.Pinnacle, BookmakerEnum.Bet365, BookmakerEnum.SMARKETS));
            // All three hide options are on; CreateFilterRules is called again after each flag
            // change in this test before filtering.
            f.HideArbsOnSameBookmaker = true;
            f.HideArbsBetweenSharpBookmakers = true;
            f.ShowMixedRules = false;
            f.CreateFilterRules();
            // The first odds always carries "Rule1", so passing "Rule2" for the second makes the
            // arb mixed-rule.
            Func<string, BookmakerEnum, BookmakerEnum, string, ArbEntityLight> a = (id, b1, b2, rule) => Arb(id, Outcome(Odds(b1, 2.1m, rule: "Rule1")), Outcome(Odds(b2, 2.1m, rule: rule)));
            Assert.That(Ids(f, a("ok", BookmakerEnum.Pinnacle, BookmakerEnum.Bet365, "Rule1"), a("same", BookmakerEnum.Bet365, BookmakerEnum.Bet365, "Rule1"),
                a("sharp", BookmakerEnum.Pinnacle, BookmakerEnum.SMARKETS, "Rule1"), a("mixed", BookmakerEnum.Pinnacle, BookmakerEnum.Bet365, "Rule2")), Is.EqualTo(new[] { "ok" }));
            f.HideArbsBetweenSharpBookmakers = false;
            f.CreateFilterRules();
            // With the sharp option off, an arb with both legs at that same bookie is still
            // listed, so the same-bookmaker option leaves it in.
            Assert.That(Ids(f, a("sameNonLimiting", BookmakerEnum.Pinnacle, BookmakerEnum.Pinnacle, "Rule1")), Is.EqualTo(new[] { "sameNonLimiting" }));
        }

        [Test]
        public void DelayedServiceHoldsNewArbsAndLowReliabilityIsHidden()
        {
            // Delayed service: arbs younger than DelaySeconds are held back, even with filters off; unreliable arbs are for admins only.
            var f = Params(Settings(BookmakerEnum.Pinnacle, BookmakerEnum.Bet365));
            // Arbs created less than 60 seconds ago are held back; "new" is 30 seconds old.
            f.DelaySeconds = 60;
            Func<string, int, decimal, decimal, ArbEntityLight> a = (id, ageSeconds, odds, reliability) =>
            {
                // Reliability is set as a decimal; 10 is hidden for non-admins, 100 passes.
                var arb = Arb(id, Outcome(Odds(BookmakerEnum.Pinnacle, odds)), Outcome(Odds(BookmakerEnum.Bet365, 2.1m)));
                arb.Created = DateTime.Now.AddSeconds(-ageSeconds);
                arb.Reliability = reliability;
                return arb;
            };
            Assert.That(Ids(f, a("old", 300, 2.1m, 100), a("new", 30, 2.1m, 100), a("unreliable", 300, 2.1m, 10)), Is.EqualTo(new[] { "old" }));
            f.IsAdmin = true;
            Assert.That(Ids(f, a("unreliable", 300, 2.1m, 10)), Is.EqualTo(new[] { "unreliable" }));
            f.FiltersEnabled = false;
            // With filters off, "lowRoi" at 1.5/2.1 (about −12.5%) is listed, yet the
            // 30-second-old arb is still held back.
            Assert.That(Ids(f, a("lowRoi", 300, 1.5m, 100), a("new", 30, 2.1m, 100)), Is.EqualTo(new[] { "lowRoi" }));
        }

        [Test]
        public void FeedDataGetsCommissionAndClonesBeforeFiltering()
        {
            // Fetch and show the arb list: FilteringArbData applies the exchange's commission (2.12 at 2% -> 2.0976),
            // outcomes re-sort on it, OddsCloner adds a clone site's odds; the calculator's ROI matches the list's.
            var s = Settings(BookmakerEnum.Pinnacle, BookmakerEnum.Unibet, BookmakerEnum.SMARKETS, BookmakerEnum.Nightrush);
            var arbs = new[]
            {
                Arb("resorted", Match("Soccer", "1"), "Arb", Outcome(Odds(BookmakerEnum.Pinnacle, 2.1m)), Outcome(Odds(BookmakerEnum.SMARKETS, 2.12m), Odds(BookmakerEnum.Unibet, 2.11m))),
                Arb("commission", Match("Soccer", "2"), "Arb", Outcome(Odds(BookmakerEnum.Pinnacle, 2.1m)), Outcome(Odds(BookmakerEnum.SMARKETS, 2.12m))),
                Arb("clone", Match("Soccer", "3"), "Arb", Outcome(Odds(BookmakerEnum.Kambi, 2.2m)), Outcome(Odds(BookmakerEnum.Pinnacle, 2.05m))),
            };
            // The arbs are normalized into entities, wrapped for the "RB" filter, and then changed
            // in place by odds operations taken from the settings.
            var data = new FilteringArbData(new ArbData(new ArbNormalizer().Normalize(arbs)), "RB");
            var oddsOperator = new OddsOperator(s);
            // Commission lowers an exchange's calculation odds: 1 + (2.12 − 1) × 0.98 = 2.0976.
            data.ApplyOddsOperations(oddsOperator);
            // Clones are appended to the original entities rather than replacing them, so both
            // reach the denormalizer.
            var entities = data.EntityList.Concat(new OddsCloner().PerformCloneNormalized(data.EntityList));
            // The comparer orders odds by their commission-adjusted value, so in "resorted" the
            // 2.11 now ranks above the exchange's 2.0976.
            var bets = DenormalizerFactory.Get("RB", new BookieEnumParser()).Denormalize(entities, new OddsAdjustedCommissionComparer()).ToList();
            // The minimum ROI is 5.1. "resorted" gives 1/2.1 + 1/2.11 = 0.95012, or 5.25%, and
            // passes. "commission" gives 1/2.1 + 1/2.0976 = 0.95292, or 4.94%, and is dropped.
            var shown = BetFilterFactory.Get("RB").Filter(bets, Params(s, 5.1m), x => { });

            Assert.That(shown.Select(b => b.ID), Is.EquivalentTo(new[] { "resorted", "clone" }));
            var resorted = shown.Single(b => b.ID == "resorted");
            Assert.That(resorted.TopOutcomes[1].Bookie, Is.EqualTo(BookmakerEnum.Unibet));
            Assert.That(resorted.Value, Is.EqualTo(5.25m).Within(0.01m));
            // The clone arb is 2.2 against 2.05, about 6.1%, and its first top odds is expected to
            // be the cloned bookie's.
            Assert.That(shown.Single(b => b.ID == "clone").TopOutcomes[0].Bookie, Is.EqualTo(BookmakerEnum.Nightrush));

            var exchange = bets.Single(b => b.ID == "commission").TopOutcomes[1];
            Assert.That(exchange.OddsForCalculation, Is.EqualTo(2.0976m));
            // Feeding the calculator the same operations per bookmaker must reproduce the 4.94%
            // that kept "commission" off the list.
            var calc = new CalcArb(new[] { 2.1m, 2.12m }, new[] { true, true },
                new List<List<IOddsOperation>> { oddsOperator.GetOperationsForBookmaker("Pinnacle", "Soccer", OddsType.Win), oddsOperator.GetOperationsForBookmaker("SMARKETS", "Soccer", OddsType.Win) },
                new ValnoLor.Calculate.Common.Market.MarketRule(ArbTypeID.A1));
            Assert.That(calc.ROI, Is.EqualTo(4.94m));
        }

        [Test]
        public void OddsWithoutArbLinksAreStillCloned()
        {
            // Fetching and showing the arb list: a clone site's odds that no arb links to yet are cloned, not a failed filter pass.
            var match = Match("Soccer", "unlinked");
            var odds = Odds(BookmakerEnum.Kambi, 2.2m);
            odds.MatchID = match.MatchID;

            // Only a match and one odds go in, with no arb referring to them.
            var clones = new OddsCloner().PerformCloneNormalized(new EntityLightBase[] { match, odds }).ToList();

            Assert.That(clones.OfType<OddsEntityLight>().Select(o => o.Bookie), Has.Member(BookmakerEnum.Nightrush));
            // The output must hold the cloned odds and no BetOddsEntityLight entities.
            Assert.That(clones.OfType<BetOddsEntityLight>(), Is.Empty);
        }

        [Test]
        public void ClonesLinkToTheFeedSportAndExchangeOddsMakeNone()
        {
            // Showing the arb list: a clone site's link names the feed's sport, Betfair's exchange odds make no sportsbook clone, and Titanbet's odds make Winner's.
            var hockey = Match("Hockey");
            // Four source odds on one hockey match, each expected to produce a different cloning
            // result.
            var marathon = Odds(BookmakerEnum.MARATHONBET, 2.4m);
            var centrebet = Odds(BookmakerEnum.Centrebet, 2.4m);
            centrebet.Url = "http://centrebet.com/Sports/123";
            // CloneInfo is JSON carrying a sport description, which the second clone's link is
            // expected to use.
            centrebet.CloneInfo = "{\"SportDesc\":\"Ice Hockey - NHL\"}";
            // A lay odds with a Url and OddsInfo; the assertion at 529 expects it to produce no
            // clone of the bookie checked there.
            var betfair = Odds(BookmakerEnum.Betfair, 2.4m, back: false);
            betfair.Url = "https://www.betfair.com/exchange/plus/football/market/1.2";
            betfair.OddsInfo = "{\"FullMarketId\":\"1.2\",\"SelectionId\":47999}";
            var titanbet = Odds(BookmakerEnum.Titanbet, 2.4m);
            titanbet.Url = "https://sports.titanbet.com/en/e/1";
            foreach (var o in new[] { marathon, centrebet, betfair, titanbet }) o.MatchID = hockey.MatchID;

            var clones = new OddsCloner().PerformCloneNormalized(new EntityLightBase[] { hockey, marathon, centrebet, betfair, titanbet }).OfType<OddsEntityLight>().ToList();

            // Each expected link is compared as an exact string, so any change in how the cloner
            // builds links breaks these assertions.
            Assert.That(clones.Single(o => o.Bookie == BookmakerEnum.PANBET).Url, Is.EqualTo("https://www.marathonbet.co.uk/en/betting/Ice Hockey/?menu=537"));
            Assert.That(clones.Single(o => o.Bookie == BookmakerEnum.SportingbetAU).Url, Is.EqualTo("https://www.williamhill.com.au/ice-hockey-nhl/123/s"));
            Assert.That(clones.Select(o => o.Bookie), Has.No.Member(BookmakerEnum.Paf));
            // This clone's expected link keeps the source odds' path and changes only the host.
            Assert.That(clones.Single(o => o.Bookie == BookmakerEnum.Winner).Url, Is.EqualTo("https://sports.winner.co.uk/en/e/1"));
        }
    }
}
