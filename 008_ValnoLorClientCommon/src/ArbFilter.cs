using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ValnoLor.Bookmaker;
using ValnoLor.Client.Common.ArbFilterRule;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.Utils;


namespace ValnoLor.Client.Common
{
    public class ArbFilter
    {
        private enum RuleResult
        {
            NewOdds,
            Skip
        }

        public static DataView Filter(List<ArbEntityLight> arbs, ArbFilterParams filter, Action<string> printer)
        {
            if (arbs == null || arbs.Count == 0)
            {
                return GenerateView(new List<ArbEntityLight>(), printer);
            }

            // One timestamp is taken so that the delay, age and start-time checks all measure
            // every arb against the same instant.
            DateTime now = DateTime.Now;

            //remove arbs created within the delay window (e.g. DelaySeconds = 5; if an arb was created 3 seconds ago, remove it)
            var filteredArbs = arbs.Where(a => filter.DelaySeconds == 0 || (now - a.Created).TotalSeconds > filter.DelaySeconds).ToList();
            
            // when we don't have any filters enabled we shortcut through here...
            if (!filter.FiltersEnabled)
            {
                // only filter by delay
                return GenerateView(filteredArbs, printer);
            }

            ReliabilityLevel minReliability = ReliabilityHelper.GetReliability(filter.MinReliability);

            HashSet<string> arbIdsSeen = new HashSet<string>();
            HashSet<string> souperArbs = new HashSet<string>();
            List<ArbEntityLight> result = new List<ArbEntityLight>(filteredArbs.Count);

            StopWatch mainSw = new StopWatch();
            StopWatch getHighestSw = new StopWatch();
            StopWatch genViewSw = new StopWatch();

            mainSw.Start();
            foreach (ArbEntityLight arb in filteredArbs)
            {
                try
                {
                    string id = arb.ArbID;
                    if (String.IsNullOrEmpty(id) || id == Keyword.PROMOTION_ROW) continue;

                    string sport = arb.Match.Sport;
                    string matchId = arb.MatchID;

                    //we only want to show calculation group 1 or 2 - not some other value
                    if (!Enum.IsDefined(typeof(ArbTypeID), arb.CalculationGroup)) continue;

                    if (filter.ExcludedData.ContainsId(id, ExclusionType.Arb)) continue;
                    if (filter.ExcludedData.ContainsId(matchId, ExclusionType.Match)) continue;

                    if (!filter.EnabledSports.Contains(sport)) continue;
                    if (!filter.EnabledMarkets.Contains(arb.MarketType) && !String.IsNullOrEmpty(arb.MarketType))
                        continue;

                    //skip arbs whose top outcomes are in markets that are not enabled
                    OddsEntityLight[] tops = arb.TopOutcomes;
                    if (tops.Any(top => !filter.EnabledMarkets.Contains(top.OddsType)))
                    {
                        continue;
                    }

                    if (filter.LayArbs == FilterLayEnum.HideLay)
                    {
                        if (arb.TopOutcomes.Any(oe => oe.Back == false)) continue;
                    }

                    if (filter.LayArbs == FilterLayEnum.HideNonLay)
                    {
                        if (arb.TopOutcomes.All(oe => oe.Back == true)) continue;
                    }

                    if (!filter.IsAdmin)
                    {
                        // Non-admins never see arbs with a reliability below 20, whatever minimum
                        // is set in the filter.
                        if (arb.Reliability < (decimal) 20)
                        {
                            continue;
                        }
                    }

                    //we get the reliability from our arb-filter-editor 
                    if (ReliabilityHelper.GetReliability(arb.Reliability) < minReliability) continue;

                    //this product isn't for 3 outcomes
                    if (filter.HideThreeOutcomes && arb.Outcomes.Length == 3) continue;

                    // Start-time limits are checked before the costly odds search in
                    // GetHighestNonRuleBreakingOdds.
                    if (FilterOnLastBetDate(arb, filter, now)) continue;
                    if (FilterOnGameLengthRule(arb, filter)) continue;

                    // filter out old arbs
                    if (filter.HideOldArbs)
                    {
                        TimeSpan ts = now - arb.Created;
                        if (ts.TotalMinutes > filter.HideOldArbsMinutes) continue;
                    }

                    // filter out middles
                    if (!filter.ShowMiddles && arb.ArbType == "Middle") continue;
                    
                    // filter out inv middles
                    if (arb.ArbType == "InvertedMiddle") continue;

                    decimal newArbRoi = -1;

                    getHighestSw.Start();
                    // On Skip, newArbRoi stays -1 and arb.ROI is not overwritten.
                    RuleResult ruleResult = GetHighestNonRuleBreakingOdds(arb, filter, ref newArbRoi);
                    getHighestSw.Stop();

                    //if the highest ROI is negative or below the filter, then skip
                    if (ruleResult == RuleResult.Skip) continue;
                    
                    arb.ROI = newArbRoi;

                    //get the min and max roi settings for the type of the arb (arb or middle)
                    decimal intArb = GetMinArbRoi(arb.ArbType, filter);
                    decimal interestingArbMax = GetMaxArbRoi(arb.ArbType, filter);
                    // The limits are checked again against the ROI of the chosen combination,
                    // because the odds search only enforces the minimum.
                    if (newArbRoi < intArb) continue;
                    if (newArbRoi > interestingArbMax) continue;

                    //we don't want to show the same arb multiple times
                    if (arbIdsSeen.Contains(id))
                    {
                        // The first arb with a given id is kept, and later ones are only recorded
                        // here.
                        souperArbs.Add(id);
                        continue;
                    }
                    
                    arbIdsSeen.Add(id);
                    result.Add(arb);
                }
                catch (Exception ex)
                {
                    // A failure on one arb is logged and only that arb is dropped; the loop goes
                    // on with the rest.
                    ValnoLor.Logging.LogEngine.Log("ArbFilter", "", string.Format("Failed to filter arb. {0}", ex.ToString()), ValnoLor.Logging.LogLevel.Error, true);
                }
            }

            mainSw.Stop();

            genViewSw.Start();
            DataView rv = GenerateView(result, printer);
            genViewSw.Stop();

            return rv;
        }

        private static DataView GenerateView(IList<ArbEntityLight> arbs, Action<string> printer)
        {
            StopWatch sw = StopWatch.StartNew();

            Tuple<EventTable, EventTable> tables = ArbCollectionToEventTable.Convert(arbs);

            sw.Stop();
            sw.Restart();

            EventTable mainTable = tables.Item1;
            EventTable detailTable = tables.Item2;

            mainTable.BeginLoadData();

            for (var i = 0; i < arbs.Count; i++)
            {
                ArbEntityLight arb = arbs[i];

                var topOutcomes = arb.TopOutcomes;

                // Row i of the main table is assumed to belong to arbs[i], so Convert must produce
                // exactly one main row per arb, in the same order.
                var row = mainTable.Rows[i];
                ArbCollectionToEventTable.ModifyArbRow(row, topOutcomes);
            }

            mainTable.EndLoadData();

            sw.Stop();
            sw.Restart();

            DataSet ds = new DataSet("Arbs");

            mainTable = EventTable.AddArbTrackingColumns(mainTable);

            ds.Tables.Add(mainTable);
            ds.Tables.Add(detailTable);

            DataColumn parentColumn = mainTable.Columns["ArbId"];
            DataColumn childColumn = detailTable.Columns["ArbId"];
            // By default, adding a relation also adds a unique constraint on the parent ArbId
            // column, so duplicate ArbIds in the main table make this call throw. Filter removes
            // repeated ids on its filtered path.
            ds.Relations.Add("MainDetailsRelation", parentColumn, childColumn);

            DataView dv = mainTable.DefaultView;
            // The sort is set on DefaultView itself, which is the same instance returned below, so
            // callers get the view sorted by Arb, highest first.
            dv.Sort = "Arb DESC";

            sw.Stop();

            return mainTable.DefaultView;
        }

        public static bool FilterOnLastBetDate(ArbEntityLight arb, ArbFilterParams filter, DateTime now)
        {
            //we take the median last bet date of the outcomes
            DateTime median = arb.GetMedianLastBetDate();
            // Arbs whose median last bet date has already passed are always hidden.
            if (median < now) return true;

            if (filter.ShowArbsWithinDays)
            {
                // For example, with a value of 2 and now at Monday 10:00, arbs whose median is
                // after Wednesday 10:00 are hidden.
                DateTime lowerLimit = now.AddDays(filter.ShowArbsWithinDaysValue);
                if (median > lowerLimit) return true;
            }

            if (filter.HideArbsStartingBefore)
            {
                double minutes = (median - now).TotalMinutes;
                // For example, with a value of 30, an arb whose median is 20 minutes away is
                // hidden.
                if (minutes < filter.HideArbsStartingBeforeValue) return true;
            }

            return false;
        }

        public static bool FilterOnGameLengthRule(ArbEntityLight arb, ArbFilterParams filter)
        {
            // This covers every odds entry on every outcome, not just the top ones. A single odds
            // entry with a game-length rule that is not enabled hides the whole arb; an arb with
            // no odds is kept.
            var distinctGameLengthRules = arb.Outcomes.SelectMany(o => o).Select(o => o.GameLengthRule).Distinct();
            return distinctGameLengthRules.Except(filter.EnabledGameLengths).Any();
        }

        /// <summary>
        /// This function scans through all odds for all outcomes.
        /// If it finds a line where the "best" ROI is found, then it will return the combination
        /// that leads to that ROI, and all odds are checked against certain criterias (that are hard 
        /// to inline). 
        /// </summary>
        private static RuleResult GetHighestNonRuleBreakingOdds(ArbEntityLight arb, ArbFilterParams filter, ref decimal newArbRoi)
        {
            // The arb passes if at least one required bookie offers odds on any of its outcomes.
            if (filter.RequiredBookiesNames.Count > 0)
            {
                //Get the bookmaker names for the odds.
                //Gets checked whether it contains the specified bookies.
                //Skips this arb if the check fails.
                var bookies = new HashSet<BookmakerEnum>(arb.BookiesForOutcome.SelectMany(bfo => bfo));

                if (!filter.RequiredBookiesNames.Intersect(bookies).Any())
                {
                    return RuleResult.Skip;
                }
            }

            // if any outcome has no enabled bookie, skip it
            if (arb.BookiesForOutcome.Any(bfo => !filter.EnabledBookies.Intersect(bfo).Any()))
            {
                return RuleResult.Skip;
            }

            // Rules that are not binary judge a whole combination of odds and are checked in
            // InnerMostLoopBody. NoMixedRules is kept only for tennis matches; every other
            // non-binary rule applies to all sports.
            List<IArbFilterRule> rulesToCheck = filter.Rules.Where(fr => fr.IsBinaryRule == false).Where((fr => (fr is NoMixedRules && arb.Match.Sport == SportEnum.Tennis.ToString()) || (fr is NoMixedRules == false))).ToList();
            // This is true when every rule is binary, and also when there are no rules at all. In
            // that case the first combination that gets past InnerMostLoopBody without Break or
            // Continue is saved and returned straight away, without searching the rest.
            bool needAllGoodOdds = filter.Rules.All(r => r.IsBinaryRule);

            // Parsing cannot fail here, because Filter already dropped arbs whose CalculationGroup
            // is not a defined ArbTypeID.
            ArbTypeID arbTypeId = (ArbTypeID)Enum.Parse(typeof(ArbTypeID), arb.CalculationGroup);

            decimal minArbRoi = GetMinArbRoi(arb.ArbType, filter);

            decimal bestArb = -1;
            // These are placeholders for up to three sides. They are only replaced when a
            // combination beats bestArb, so they stay blank if nothing qualifies, and then SaveArb
            // is never reached through the final check.
            List<OddsEntityLight> candidates = new List<OddsEntityLight>() { new OddsEntityLight(), new OddsEntityLight(), new OddsEntityLight()};
            RuleResult result = RuleResult.Skip;

            // Each level of the loop drops odds from bookies that are not enabled, odds that fail
            // a binary rule, and excluded odds before going deeper, so only allowed odds get
            // paired up.
            foreach (var outcome1 in arb.Outcomes[0].Where(o => filter.EnabledBookies.Contains(o.Bookie)))
            {
                if (!AllBinaryRulesValid(filter.Rules, outcome1.Bookie, outcome1))
                {
                    continue;
                }

                if (filter.ExcludedData.ContainsId(outcome1.OddsID, ExclusionType.Odds))
                {
                    continue;
                }

                foreach (var outcome2 in arb.Outcomes[1].Where(o => filter.EnabledBookies.Contains(o.Bookie)))
                {
                    if (!AllBinaryRulesValid(filter.Rules, outcome2.Bookie, outcome2))
                    {
                        continue;
                    }

                    if (filter.ExcludedData.ContainsId(outcome2.OddsID, ExclusionType.Odds))
                    {
                        continue;
                    }

                    if (arb.Outcomes.Length == 3)
                    {
                        foreach (var outcome3 in arb.Outcomes[2].Where(o => filter.EnabledBookies.Contains(o.Bookie)))
                        {
                            if (!AllBinaryRulesValid(filter.Rules, outcome3.Bookie, outcome3))
                            {
                                continue;
                            }

                            if (filter.ExcludedData.ContainsId(outcome3.OddsID, ExclusionType.Odds))
                            {
                                continue;
                            }

                            OddsEntityLight[] oes = new[] { outcome1, outcome2, outcome3 };
                            LoopBodyResult body = InnerMostLoopBody(filter, rulesToCheck, oes, arbTypeId, minArbRoi, ref bestArb, ref candidates, ref result);

                            // apply the flow result of the three outcome inner loop body
                            if (body == LoopBodyResult.Break) break;
                            else if (body == LoopBodyResult.Continue) continue;

                            // If no combination has set bestArb yet, the result is forced to Skip.
                            // This stops the early return below from reporting NewOdds with blank
                            // candidates.
                            if (bestArb == -1) result = RuleResult.Skip;

                            // only save if the current arb exceeds the filter limits
                            // otherwise we call SaveArb on every single outcome combination
                            if (needAllGoodOdds)
                            {
                                SaveArb(arb, candidates, bestArb, ref newArbRoi);
                                return result;
                            }
                        }
                    }
                    else
                    {
                        OddsEntityLight[] oes = new[] { outcome1, outcome2 };
                        LoopBodyResult body = InnerMostLoopBody(filter, rulesToCheck, oes, arbTypeId, minArbRoi, ref bestArb, ref candidates, ref result);

                        // apply the flow result of the two outcome inner loop body
                        if (body == LoopBodyResult.Break) break;
                        else if (body == LoopBodyResult.Continue) continue;

                        if (bestArb == -1) result = RuleResult.Skip;

                        // only save if the current arb exceeds the filter limits
                        // otherwise we call SaveArb on every single outcome combination
                        if (needAllGoodOdds)
                        {
                            SaveArb(arb, candidates, bestArb, ref newArbRoi);
                            return result;
                        }
                    }
                }
            }

            // bestArb is still -1 when no combination passed, so newArbRoi keeps the caller's -1
            // and the arb's TopOutcomes stay untouched.
            if (bestArb > -1) SaveArb(arb, candidates, bestArb, ref newArbRoi);

            return result;
        }

        /// <summary>
        /// Stores the candidate odds as the top outcomes of the arb and hands back the best roi.
        /// </summary>
        private static void SaveArb(ArbEntityLight arb, IEnumerable<OddsEntityLight> candidates, decimal bestArb, ref decimal newArbRoi)
        {
            arb.TopOutcomes = candidates.ToArray();
            newArbRoi = bestArb;
        }

        /// <summary>
        /// This is the inner loop bodies the two and three outcome cases that were moved to a function. The
        /// cases are now abstracted into a sole function with logical statements to deal with the different cases.
        /// </summary>
        /// <returns>Break to leave the current outcome level, Continue to go on with the next odds, Pass otherwise</returns>
        private static LoopBodyResult InnerMostLoopBody(ArbFilterParams filter, IEnumerable<IArbFilterRule> rulesToCheck, 
            IList<OddsEntityLight> odds, ArbTypeID arbTypeId,
            decimal interestingArb, ref decimal bestArb, ref List<OddsEntityLight> candidates, ref RuleResult result)
        {
            if (!AllLoopRulesAreValid(rulesToCheck, odds)) return LoopBodyResult.Pass;

            decimal[] outcomeOdds = odds.Select(oe => oe.OddsForCalculation).ToArray();
            decimal[] bonuses = new decimal[outcomeOdds.Length];
            decimal middlePercentageReward;

            decimal roi = Arb.CalculateROI(outcomeOdds, arbTypeId, bonuses, 
                odds.Select(oe => oe.Back).ToArray(), false, true, out middlePercentageReward);

            decimal retentionRate = -1;
            // For MB the retention rate, scaled to a percent, replaces ROI as the measure that is
            // compared with the minimum and used to rank combinations.
            if (filter.ApplicationCode == "MB")
            {
                Arb arbModel = new Arb(outcomeOdds, odds.Select(o => o.Back).ToArray(), new Market.MarketRule(arbTypeId));
                
                BonusSideEnum bonusSide = filter.BookmakerSettings.GetSideWithBonusActive(
                    odds.Select(oe => oe.Bookmaker).ToList()
                    );

                retentionRate = arbModel.RetentionRate(bonusSide) * 100;
            }

            // if any of the outcomes is below minimum we shortcut out
            if (filter.ApplicationCode != "MB" && roi < interestingArb) return LoopBodyResult.Break;
            else if (filter.ApplicationCode == "MB" && retentionRate < interestingArb) return LoopBodyResult.Break;

            if (filter.ApplicationCode != "MB")
            {
                // A combination with a positive ROI that fails the per-bookie minimum profit is
                // skipped with Continue. It can never become the best one.
                if (roi > 0 && !ProfitHighEnough(filter.BookmakerSettings, odds, roi, new Market.MarketRule(arbTypeId), outcomeOdds))
                    return LoopBodyResult.Continue;
            }

            // && binds tighter than ||, so this compares ROI outside MB and retention rate inside
            // MB. bestArb holds whichever measure the application uses, and that value later
            // becomes arb.ROI.
            if (filter.ApplicationCode != "MB" && roi > bestArb || filter.ApplicationCode == "MB" && retentionRate > bestArb)
            {
                bestArb = filter.ApplicationCode == "MB" ? retentionRate : roi;
                candidates = odds.ToList();
                result = RuleResult.NewOdds;
            }

            return LoopBodyResult.Pass;

        }

        private static bool ProfitHighEnough(BookmakerSettingCollection bookmakerSettings,
            IList<OddsEntityLight> oddsEntities, decimal roi, Market.MarketRule marketRule, decimal[] arbOdds)
        {
            // Positive ROI is required, and the caller only calls this when roi > 0.
            if (roi <= 0)
                return false;

            //if the bookies have no profit-settings, then they'll have 
            //BookmakerSetting.BookmakerMinProfitNotSet as their minProfit
            List<decimal> minProfits = oddsEntities.Select(oe => bookmakerSettings.GetMinProfitEnabled(oe.Bookie) ? bookmakerSettings.GetMinProfit(oe.Bookie) : BookmakerSetting.BookmakerMinProfitNotSet).ToList();

            //if all bookies have no profit-settings, then they are all disabled - so there is nothing to check
            if (minProfits.All(d => d == BookmakerSetting.BookmakerMinProfitNotSet))
                return true;

            var backs = oddsEntities.Select(oe => oe.Back).ToArray();
            var roundings = oddsEntities.Select(oe => bookmakerSettings.GetRounding(oe.Bookie)).ToArray();

            var arb = new Arb(arbOdds, backs, marketRule);
            arb.SetRounding(roundings);
            
            for (int i = 0; i < oddsEntities.Count; i++)
            {
                //if a bookie has no profit-settings, then skip it and keep checking the others
                if (minProfits[i] == BookmakerSetting.BookmakerMinProfitNotSet) continue;

                if (!ProfitHighEnoughForSide(arb, oddsEntities[i], i, minProfits))
                    return false;
            }
            
            //If we haven't returned already, then all calculcations are satisfied
            return true;
        }

        private static bool ProfitHighEnoughForSide(Arb arb, OddsEntityLight oe, int index, IList<decimal> minProfits)
        {
            //If we dont know the depth, we dont want to take the risk.
            //= we don't bypass this bookie with unknow depth
            if (!oe.MarketDepth.HasValue)
                return true;

            // The stake on this side is capped at its market depth, and then the profit on every
            // side is checked against that side's minimum. A side whose minimum is the sentinel
            // passes as long as its profit is not below the sentinel value.
            arb.SetMaxStakeOnBet(oe.MarketDepth.Value, (BetNumberEnum)index);

            return !minProfits.Where((t, i) => arb.Profit[i] < t).Any();
        }

        private static bool AllLoopRulesAreValid(IEnumerable<IArbFilterRule> rules, IList<OddsEntityLight> odds)
        {
            foreach (IArbFilterRule rule in rules)
            {
                //bookies
                if (!rule.ValidateBookmakers(odds.Select(oe => oe.Bookie))) return false;

                //odds
                if (!odds.Any(odd => rule.ValidateOdds(odd.Bookie, odd))) return false;

                //gamelengthrules
                if (!rule.Validate(odds.Select(oe => oe.GameInterruptionRule))) return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the max roi on a specific arb
        /// </summary>
        /// <param name="betType">The bet type</param>
        /// <param name="filter">The arb filter</param>
        /// <returns>The max roi on the arb in a percent</returns>
        private static decimal GetMaxArbRoi(string betType, ArbFilterParams filter)
        {
            return filter.InterestingArbMax;
        }

        /// <summary>
        /// Gets the min roi on a specific arb
        /// </summary>
        /// <param name="betType">The bet type</param>
        /// <param name="filter">The arb filter</param>
        /// <returns>The min roi on the arb in a percent</returns>
        private static decimal GetMinArbRoi(string betType, ArbFilterParams filter)
        {
            if (betType == "Middle") return filter.InterestingMiddle;
            else return filter.InterestingArb;
        }

        private static bool AllBinaryRulesValid(List<IArbFilterRule> rules, BookmakerEnum bookie, IOddsEntity odds)
        {
            // Binary rules judge one bookie and one odds entry at a time. A single failing rule
            // rejects that odds entry for every combination it would be part of.
            return rules.Where(rule => rule.IsBinaryRule)
                    .All(rule => rule.ValidateBookmaker(bookie) && rule.ValidateOdds(bookie, odds));
        }

        private enum LoopBodyResult
        {
            Break,
            Continue,
            Pass
        }
    }

}
