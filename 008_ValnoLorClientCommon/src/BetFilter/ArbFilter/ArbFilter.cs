/*
 * Filters arbitrage bets against user filter settings and builds the data view that displays the
 * survivors. FilterSpecific first rejects an arb on cheap checks: its calculation group, markets,
 * lay/back mix, outcome count, game length and arb type. It then calls
 * GetHighestNonRuleBreakingOdds, which walks every combination of enabled odds across the two or
 * three outcomes. That search checks each combination with the per-entry (binary) and
 * per-combination rules, keeps the best-scoring one in TopOutcomes and hands back its ROI.
 * FilterSpecific stores that ROI on the arb and checks it against the filter's minimum and
 * maximum. GenerateView then turns the accepted arbs into linked event and odds tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ValnoLor.Bookmaker;
using ValnoLor.Calculate.Common;
using ValnoLor.Calculate.Common.Bets;
using ValnoLor.Calculate.Common.Market;
using ValnoLor.Client.Common.BetFilter.FilterRule;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.Utils;
using ValnoLor.Schema;
using ValnoLor.Client.Common.ArbFilterRule;
using Arb = ValnoLor.Calculate.Common.Bets.Arb;

namespace ValnoLor.Client.Common.BetFilter.ArbFilter
{
    public class ArbFilter : BetFilterBase
    {
        /// <summary>
        /// Returns true when the arb should be hidden, meaning at least one of its odds uses a game
        /// length rule not enabled in the filter. For example, rules {A, B} against enabled {A}
        /// leave B, so the result is true; with no outcomes the result is false.
        /// </summary>
        public static bool FilterOnGameLengthRule(ArbEntityLight arb, ArbFilterParams filter)
        {
            // Pick out distinct game length rules
            var gameLengthRules = arb.Outcomes
                .SelectMany(o => o)
                .Select(o => o.GameLengthRule)
                .Distinct();
            return gameLengthRules.Except(filter.EnabledGameLengths).Any();
        }

        /// <summary>
        /// Searches the cross product of enabled odds, one entry per outcome; outcome lists of 2, 3
        /// and 4 enabled entries give up to 24 combinations. The best combination goes to
        /// arb.TopOutcomes through SaveArb, and its score is written to newArbRoi. Returns Skip
        /// when nothing qualifies, or NewOdds once a better combination has been recorded.
        /// </summary>
        private static RuleResult GetHighestNonRuleBreakingOdds(ArbEntityLight arb, ArbFilterParams filter, ref decimal newArbRoi)
        {
            // Don't calculate the arb if the arb doesn't have odds for some bookies the filter requires.
            if (filter.RequiredBookiesNames.Count > 0)
            {
                // At least one required bookie must appear somewhere in the arb; it does not need
                // to appear in every outcome.
                var bookiesInArb = new HashSet<BookmakerEnum>(arb.BookiesForOutcome.SelectMany(bfo => bfo));

                if (!filter.RequiredBookiesNames.Intersect(bookiesInArb).Any())
                    return RuleResult.Skip;
            }

            // Also skip this arb if there are outcomes that only have bookies that are disabled in the filter.
            if (arb.BookiesForOutcome.Any(bfo => !filter.EnabledBookies.Intersect(bfo).Any()))
                return RuleResult.Skip;

            // Create a list of the rules that should be checked inside the loops.
            List<IBetFilterRule> rulesToCheck = filter.Rules
                .Where(fr => !fr.IsBinaryRule)
                .Where(rule => !(rule is NoMixedRules) || arb.Match.Sport == SportEnum.Soccer.ToString())
                .ToList();

            // Enum.Parse throws on unknown names; FilterSpecific checks CalculationGroup with
            // Enum.IsDefined before calling this method.
            var arbTypeId = (ArbTypeID)Enum.Parse(typeof(ArbTypeID), arb.CalculationGroup);
            // This is also true when the filter has no rules at all. In that case rulesToCheck is
            // empty and the search ends at the first combination that reaches the end of the loop
            // body, instead of scanning every combination.
            var doBinaryRulesInOuterLoop = filter.Rules.All(r => r.IsBinaryRule);
            var minArbRoi = GetMinArbRoi(arb.ArbType, filter);

            // MinValue marks that no combination has been accepted yet, so the first valid score
            // always replaces it.
            var maxROI = decimal.MinValue;
            var outcomeResult = RuleResult.Skip;
            // These placeholders are overwritten by InnerMostLoopBody whenever a combination
            // becomes the new best.
            var candidates = new List<OddsEntityLight>(){new OddsEntityLight(), new OddsEntityLight(), new OddsEntityLight()};

            foreach (var outcome1 in arb.Outcomes[0].Where(oe => filter.EnabledBookies.Contains(oe.Bookie)))
            {
                // Binary rules test a single odds entry. Failing entries are dropped here so that
                // no combination containing them is ever scored.
                if (!AllBinaryRulesValid(filter.Rules, outcome1.Bookie, outcome1))
                    continue;

                if (filter.ExcludedData.ContainsId(outcome1.OddsID, ExclusionType.OddsId))
                    continue;

                foreach (var outcome2 in arb.Outcomes[1].Where(oe => filter.EnabledBookies.Contains(oe.Bookie)))
                {
                    if (!AllBinaryRulesValid(filter.Rules, outcome2.Bookie, outcome2))
                        continue;
                    if (filter.ExcludedData.ContainsId(outcome2.OddsID, ExclusionType.OddsId))
                        continue;

                    // Check to see if there are 3 outcomes
                    if (arb.Outcomes.Length == 3)
                    {
                        foreach (var outcome3 in arb.Outcomes[2].Where(oe => filter.EnabledBookies.Contains(oe.Bookie)))
                        {
                            if (!AllBinaryRulesValid(filter.Rules, outcome3.Bookie, outcome3))
                                continue;

                            if (filter.ExcludedData.ContainsId(outcome3.OddsID, ExclusionType.OddsId))
                                continue;

                            var odds = new[] { outcome1, outcome2, outcome3 };

                            // maxROI, candidates and outcomeResult are passed by ref and carry the
                            // running best across all iterations of the three loops.
                            var result = InnerMostLoopBody(filter, rulesToCheck, odds, arbTypeId, minArbRoi, ref maxROI, ref candidates, ref outcomeResult);
                            if (result == LoopBodyResult.Break)
                            {
                                //No longer odds from outcome3 are interesting.
                                break;
                            }
                            if (result == LoopBodyResult.Continue)
                            {
                                continue;
                            }

                            // If no combination has scored yet, any earlier NewOdds status is
                            // cleared back to Skip.
                            if (maxROI == decimal.MinValue)
                            {
                                outcomeResult = RuleResult.Skip;
                            }

                            if (doBinaryRulesInOuterLoop)
                            {
                                // With only binary rules, the first combination that gets here is
                                // saved and the search stops early.
                                SaveArb(arb, candidates, maxROI, ref newArbRoi);
                                return outcomeResult;
                            }
                        }
                    }
                    else
                    {
                        var odds = new[] { outcome1, outcome2 };

                        // The two-outcome path mirrors the three-outcome branch, except that Break
                        // leaves the outcome2 loop.
                        var result = InnerMostLoopBody(filter, rulesToCheck, odds, arbTypeId, minArbRoi, ref maxROI, ref candidates, ref outcomeResult);
                        if (result == LoopBodyResult.Break)
                        {
                            //No longer odds from outcome2 are interesting.
                            break;
                        }
                        if (result == LoopBodyResult.Continue)
                        {
                            continue;
                        }

                        if (maxROI == decimal.MinValue)
                        {
                            outcomeResult = RuleResult.Skip;
                        }

                        if (doBinaryRulesInOuterLoop)
                        {
                            SaveArb(arb, candidates, maxROI, ref newArbRoi);
                            return outcomeResult;
                        }
                    }
                    // End of outcome2.
                }
                // End of outcome1.
            }

            // Nothing is saved unless at least one combination was scored, so newArbRoi keeps its
            // caller's initial value.
            if (maxROI > decimal.MinValue)
            {
                SaveArb(arb, candidates, maxROI, ref newArbRoi);
            }

            return outcomeResult;
        }

        /// <summary>
        /// Stores the chosen combination as the arb's top outcomes and returns its score through
        /// newArbRoi.
        /// </summary>
        private static void SaveArb(ArbEntityLight arb, IEnumerable<OddsEntityLight> candidates, decimal bestRoi, ref decimal newArbRoi)
        {
            arb.TopOutcomes = candidates.ToArray();
            newArbRoi = bestRoi;
        }

        /// <summary>
        /// Tells the calling loop to stop its innermost list (Break), skip to the next entry
        /// (Continue), or go on with the post-scoring checks (Pass).
        /// </summary>
        enum LoopBodyResult { Break, Continue, Pass }

        /// <summary>
        /// Scores one combination and updates the running best. With application code "MB" the
        /// score is the retention rate times 100, so a rate of 0.965 compares as 96.5. Otherwise
        /// the score is the value returned by Arb.CalculateROI. A score below interestingArb gives
        /// Break. A positive non-MB score that fails the per-bookie minimum profit gives Continue.
        /// Combinations that fail the loop rules return Pass without being scored.
        /// </summary>
        private static LoopBodyResult InnerMostLoopBody(ArbFilterParams filter, IEnumerable<IBetFilterRule> rulesToCheck, IList<OddsEntityLight> odds, ArbTypeID arbTypeId, decimal interestingArb, ref decimal bestArb, ref List<OddsEntityLight> candidates, ref RuleResult result)
        {
            if (AllLoopRulesAreValid(rulesToCheck, odds))
            {
                decimal[] arbOdds = odds.Select(oe => oe.OddsForCalculation).ToArray();
                decimal retention;
                // The retention value written by this call is not read. For "MB" the retention
                // rate is recomputed below from an Arb built with the bonus side.
                var calculatedBackOdds = Arb.CalculateROI(arbOdds, arbTypeId, new decimal[arbOdds.Length], odds.Select(oe => oe.Back).ToArray(), false, true, out retention);

                var retentionRate = decimal.MinValue;

                if (filter.ApplicationCode == "MB")
                {
                    var arbReal = new Arb(arbOdds, odds.Select(o => o.Back).ToArray(), new MarketRule(arbTypeId));
                    // The side with an active bonus depends on the combination's bookmakers, so it
                    // is found again for every combination.
                    var sideWithBonusActive = BonusHelper.GetSideWithBonusActive(odds.Select(oe => oe.Bookmaker).ToList(), filter.BookmakerSettings);
                    retentionRate = arbReal.RetentionRate(sideWithBonusActive) * 100m;
                }

                if ((filter.ApplicationCode != "MB" && calculatedBackOdds < interestingArb) || (filter.ApplicationCode == "MB" && retentionRate < interestingArb))
                {
                    //No longer odds from this outcome are interesting
                    return LoopBodyResult.Break;
                }

                if (filter.ApplicationCode != "MB" && calculatedBackOdds > 0 && !ProfitHighEnough(filter.BookmakerSettings, odds, calculatedBackOdds, new MarketRule(arbTypeId), arbOdds)) return LoopBodyResult.Continue;

                // Only a strictly higher score replaces the best, so on a tie the combination
                // found first is kept.
                if ((filter.ApplicationCode != "MB" && calculatedBackOdds > bestArb) || (filter.ApplicationCode == "MB" && retentionRate > bestArb))
                {
                    bestArb = filter.ApplicationCode == "MB" ? retentionRate : calculatedBackOdds;
                    candidates = odds.ToList();
                    result = RuleResult.NewOdds;
                }
            }
            return LoopBodyResult.Pass;
        }

        /// <summary>
        /// Checks that every side whose bookie has a minimum profit enabled meets it after rounding
        /// and stake caps. It returns true straight away when no bookie in the combination has one
        /// set, and false for a non-positive ROI.
        /// </summary>
        private static bool ProfitHighEnough(BookmakerSettingCollection bookmakerSettings, IList<OddsEntityLight> oddsEntities, decimal roi, MarketRule marketRule, decimal[] arbOdds)
        {
            if (roi <= 0)
                return false;

            // Bookies without an enabled minimum get the BookmakerMinProfitNotSet sentinel, so
            // index i lines up with side i.
            var minProfits = oddsEntities.Select(oe => bookmakerSettings.GetMinProfitEnabled(oe.Bookie) ? bookmakerSettings.GetMinProfit(oe.Bookie) : BookmakerSetting.BookmakerMinProfitNotSet).ToList();

            if (minProfits.All(d => d == BookmakerSetting.BookmakerMinProfitNotSet))
                return true;

            var backs = oddsEntities.Select(oe => oe.Back).ToArray();
            var rounding = oddsEntities.Select(oe => bookmakerSettings.GetRounding(oe.Bookie)).ToArray();
            var arb = new Arb(arbOdds, backs, marketRule);
            // Rounding is set per side, in the same order as the odds, before any profits are
            // read.
            arb.SetRounding(rounding);

            // The same Arb instance is passed to every side check, so each side's stake cap is
            // applied to it in turn.
            for (var i = 0; i < oddsEntities.Count; i++)
            {
                if (minProfits[i] != BookmakerSetting.BookmakerMinProfitNotSet)
                {
                    if (!ProfitHighEnoughForSide(arb, oddsEntities[i], i, minProfits))
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Caps the stake on this side to its market depth and then compares every side's profit
        /// with its minimum. A side without market depth passes without any profit check.
        /// </summary>
        private static bool ProfitHighEnoughForSide(Arb arb, OddsEntityLight oe, int index, IList<decimal> minProfits)
        {
            if (oe.MarketDepth.HasValue)
            {
                // The side's position is cast to BetNumberEnum, so position i selects bet i.
                arb.SetMaxStakeOnBet(oe.MarketDepth.Value, (BetNumberEnum)index);

                return !minProfits.Where((t, i) => arb.Profit[i] < t).Any();
            }

            return true;
        }

        /// <summary>
        /// Checks one combination against the non-binary rules. For each rule, the bookmaker set
        /// must pass, at least one odds entry must pass ValidateOdds, and the game interruption
        /// rules must pass. An empty rule list accepts every combination.
        /// </summary>
        private static bool AllLoopRulesAreValid(IEnumerable<IBetFilterRule> rules, IList<OddsEntityLight> odds)
        {
            foreach (var rule in rules)
            {
                // Check bookmaker rules
                if (!rule.ValidateBookmakers(odds.Select(oe => oe.Bookie)))
                    return false;

                // Check odds rules.
                var oddsIsValid = odds.Any(odd => rule.ValidateOdds(odd.Bookie, odd));
                if (!oddsIsValid)
                    return false;

                // Also check the game interruption rule.
                if (!rule.Validate(odds.Select(oe => oe.GameInterruptionRule)))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// The bet type is not used here; every arb type shares the same upper ROI bound.
        /// </summary>
        private static decimal GetMaxArbRoi(string betType, ArbFilterParams filter)
        {
            return filter.InterestingArbMax;
        }

        /// <summary>
        /// Middles use their own minimum threshold, and every other arb type uses InterestingArb.
        /// </summary>
        private static decimal GetMinArbRoi(string betType, ArbFilterParams filter)
        {
            return betType == "Middle" ? filter.InterestingMiddle : filter.InterestingArb;
        }

        /// <summary>
        /// Every binary rule must accept both the bookie and the odds entry; if there are no binary
        /// rules, any entry passes.
        /// </summary>
        private static bool AllBinaryRulesValid(List<IBetFilterRule> rules, BookmakerEnum bookie, IOddsEntity odds)
        {
            return rules
                .Where(rule => rule.IsBinaryRule)
                .All(rule => rule.ValidateBookmaker(bookie) && rule.ValidateOdds(bookie, odds));
        }

        /// <summary>
        /// Runs the cheap rejections before the combination search, then sets arb.ROI and applies
        /// the minimum and maximum bounds. For example, with InterestingArb 1.5 and
        /// InterestingArbMax 20, a best ROI of 2.3 gives NewOdds and 25 gives Skip.
        /// </summary>
        protected override RuleResult FilterSpecific(IBetEntityLight bet, ArbFilterParams filter, StopWatchCollection watches)
        {
            var arb = (ArbEntityLight)bet;

            // This guard keeps Enum.Parse in GetHighestNonRuleBreakingOdds from throwing on an
            // unknown calculation group.
            if (!Enum.IsDefined(typeof(ArbTypeID), arb.CalculationGroup))
                return RuleResult.Skip;

            // Make sure that all the odds in the arb are of enabled types.
            if (arb.TopOutcomes.Any(oe => !filter.EnabledMarkets.Contains(oe.OddsType)))
            {
                return RuleResult.Skip;
            }

            if (filter.LayArbs == FilterLayEnum.HideLay)
            {
                // Under HideLay, an arb is hidden if any of its top outcomes is a lay bet.
                if (arb.TopOutcomes.Any(oe => !oe.Back))
                    return RuleResult.Skip;
            }

            // Filter lay arbs.
            if (filter.LayArbs == FilterLayEnum.HideNonLay)
            {
                if (arb.TopOutcomes.All(oe => oe.Back))
                    return RuleResult.Skip;
            }

            // Don't use arbs with three outcomes if that is the case.
            if (filter.HideThreeOutcomes && arb.Outcomes.Length == 3)
                return RuleResult.Skip;

            // Check publishing rules.
            if (FilterOnGameLengthRule(arb, filter))
                return RuleResult.Skip;

            if (!filter.ShowMiddles && arb.ArbType == "Middle")
                return RuleResult.Skip;

            //Filter out inverted middles as the calculations is not complete.
            if (arb.ArbType == "InvertedMiddle")
                return RuleResult.Skip;

            // Filter here
            var newRoi = decimal.MinValue;
            // Only the combination search is timed under WatchInnerLoop.
            watches.Start(WatchInnerLoop);
            var result = GetHighestNonRuleBreakingOdds(arb, filter, ref newRoi);
            watches.Stop(WatchInnerLoop);

            if (result == RuleResult.Skip)
                return RuleResult.Skip;

            // The recomputed ROI replaces the arb's stored value before the bounds check, so the
            // arb keeps the recomputed ROI even when the check then skips it.
            arb.ROI = newRoi;


            decimal minROI = GetMinArbRoi(arb.ArbType, filter);
            decimal maxROI = GetMaxArbRoi(arb.ArbType, filter);

            if (newRoi < minROI)
                return RuleResult.Skip;

            if (newRoi > maxROI)
                return RuleResult.Skip;

            return RuleResult.NewOdds;
        }

        /// <summary>
        /// Builds an event table and an odds table from the arbs and links them on ArbId. It marks
        /// new and updated arbs when any are given, and returns the event table's default view
        /// sorted by Arb descending.
        /// </summary>
        public override DataView GenerateView(IList<IBetEntityLight> bets, Dictionary<string, ArbMarker> newArbs, Dictionary<string, ArbMarker> updatedArbs)
        {
            var arbs = bets.OfType<ArbEntityLight>().ToList();
            var stopWatch2 = StopWatch.StartNew();
            var tables = BetCollectionToEventTable.Convert(arbs);
            stopWatch2.Stop();
            stopWatch2.Restart();

            var eventTable = tables.Item1;
            var oddsTable = tables.Item2;

            // BeginLoadData suspends notifications, index maintenance and constraint checks while
            // the rows are modified, and EndLoadData restores them.
            eventTable.BeginLoadData();
            for (var i = 0; i < arbs.Count(); i++)
            {
                var o = arbs[i].TopOutcomes;
                // Row i is used for arbs[i], which relies on Convert producing one event row per
                // arb in list order.
                var eventRow = eventTable.Rows[i];
                BetCollectionToEventTable.ModifyArbRow(eventRow, o);
            }
            eventTable.EndLoadData();

            stopWatch2.Stop();
            stopWatch2.Restart();

            var ds = new DataSet("Arbs");

            // AddArbTrackingColumns returns a table, which is reassigned here before the marking
            // step and before the table is added to the DataSet.
            eventTable = EventTable.AddArbTrackingColumns(eventTable);
            if (updatedArbs.Count > 0 || newArbs.Count > 0)
                MarkNewAndUpdatedArbs(eventTable.DefaultView, newArbs, updatedArbs);

            ds.Tables.Add(eventTable);
            ds.Tables.Add(oddsTable);

            // Create DataRelation.
            var parentColumn = eventTable.Columns["ArbId"];
            var childColumn = oddsTable.Columns["ArbId"];
            // By default this relation adds a unique constraint on the parent ArbId and a foreign
            // key on the child, so duplicate event ArbIds or orphaned odds rows would make Add
            // throw.
            ds.Relations.Add("MainDetailsRelation", parentColumn, childColumn);

            var view = eventTable.DefaultView;
            view.Sort = "Arb DESC";

            stopWatch2.Stop();

            // DefaultView returns the same view instance each time, so the sort set above applies
            // to the returned view.
            return eventTable.DefaultView;
        }
    }
}
