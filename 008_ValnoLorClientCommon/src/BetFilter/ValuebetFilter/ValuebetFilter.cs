/*
 * Filters value bets and builds the grid data for the ones that remain. FilterSpecific checks one
 * bet against the filter settings. When it passes, it writes the chosen outcome into
 * TopOutcomes[0] and sets the bet's Value and SuggestedStake in place. GenerateView then turns
 * those value bets into a DataSet of two tables linked by ArbId, marks new and updated entries,
 * and returns the main table's view sorted by Arb descending.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LinqExtensions;
using ValnoLor.Calculate.Common.Bets;
using ValnoLor.Client.Common.BetFilter.ArbFilter;
using ValnoLor.Common;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.Utils;
using Valuebet = ValnoLor.Calculate.Common.Bets.Valuebet;
using ValuebetUtil = ValnoLor.Calculate.Common.Bets.ValueBetUtil;

namespace ValnoLor.Client.Common.BetFilter.ValuebetFilter
{
    public class ValuebetFilter : BetFilterBase
    {
        public override DataView GenerateView(IList<IBetEntityLight> bets, Dictionary<string, ArbMarker> newArbs,
            Dictionary<string, ArbMarker> updatedArbs)
        {
            // Entries that are not ValueBetEntityLight are dropped here.
            List<ValueBetEntityLight> valueBets = bets.OfType<ValueBetEntityLight>().ToList();
            var wt = StopWatch.StartNew();

            Tuple<Schema.EventTable, Schema.EventTable> tables = BetCollectionToEventTable.Convert(valueBets);
            wt.Stop();
            wt.Restart();

            Schema.EventTable arbsTable = tables.Item1;
            Schema.EventTable oddsTable = tables.Item2;

            // Rows are rewritten from TopOutcomes by position, so row i must belong to
            // valueBets[i]; BeginLoadData holds notifications and constraints until EndLoadData.
            arbsTable.BeginLoadData();
            for (int i = 0; i < valueBets.Count(); i++)
            {
                OddsEntityLight[] oddsArray = valueBets[i].TopOutcomes;
                DataRow maindetailsRow = arbsTable.Rows[i];
                BetCollectionToEventTable.ModifyArbRow(maindetailsRow, oddsArray);
            }
            arbsTable.EndLoadData();

            wt.Stop();
            wt.Restart();
            var dataSet = new DataSet("Arbs");
            arbsTable = Schema.EventTable.AddArbTrackingColumns(arbsTable);
            if (updatedArbs.Count > 0 || newArbs.Count > 0)
                MarkNewAndUpdatedArbs(arbsTable.DefaultView, newArbs, updatedArbs);
            dataSet.Tables.Add(arbsTable);
            dataSet.Tables.Add(oddsTable);

            DataColumn keys1col = arbsTable.Columns["ArbId"];
            DataColumn keys2col = oddsTable.Columns["ArbId"];
            // With ADO.NET's default constraints, this throws if any odds row has an ArbId that
            // has no matching arb row.
            dataSet.Relations.Add("MainDetailsRelation", keys1col, keys2col);

            DataView view = arbsTable.DefaultView;
            view.Sort = "Arb DESC";
            wt.Stop();

            // DefaultView is the same object as view, so the returned view carries the Arb DESC
            // sort.
            return arbsTable.DefaultView;
        }

        protected override RuleResult FilterSpecific(IBetEntityLight bet, ArbFilterParams filter,
            StopWatchCollection watches)
        {
            var valueBet = (ValueBetEntityLight) bet;
            List<OddsEntityLight> validOutcomes;

            // When bookmakers are required, only their outcomes are considered; otherwise only
            // outcomes from enabled bookmakers are.
            if (filter.RequiredBookiesNames.Count > 0)
            {
                validOutcomes =
                    valueBet.AllOutcomes.Where(o => filter.RequiredBookies.Keys.Contains(o.Bookie)).ToList();
                if (filter.RequiredBookies.Count == 1) // There is only this bookie required so there must be a minodds.
                {
                    validOutcomes = validOutcomes.Where(o => o.Odds >= filter.MinOddsOnRequired).ToList();
                }
            }
            else
                validOutcomes = valueBet.AllOutcomes.Where(o => filter.EnabledBookies.Contains(o.Bookie)).ToList();

            if (validOutcomes.None()) return RuleResult.Skip;

            // The profit window is turned into odds cutoffs from the reference odds and juice for
            // the bet's own outcome; a bet with no reference entry for that outcome is skipped.
            decimal minPercentage = filter.InterestingArb;
            decimal maxPercentage = filter.InterestingArbMax;

            OddsEntityLight referenceOdds =
                valueBet.ReferenceOdds.FirstOrDefault(o => o.Outcome == valueBet.Outcome);
            if (referenceOdds == null) return RuleResult.Skip;

            decimal minOddsCutoff = ValuebetUtil.OddsFromValue(minPercentage, referenceOdds.Odds,
                valueBet.Juice);
            decimal maxOddsCutoff = ValuebetUtil.OddsFromValue(maxPercentage, referenceOdds.Odds,
                valueBet.Juice);

            // The MinOdds and MaxOdds test uses the reference odds, which are the same for every
            // outcome, so it keeps either all of the in-window outcomes or none of them.
            List<OddsEntityLight> goodOdds = validOutcomes.Where(o =>
                                                                 o.OddsForCalculation >= minOddsCutoff &&
                                                                 o.OddsForCalculation <= maxOddsCutoff &&
                                                                 referenceOdds.Odds >= filter.MinOdds &&
                                                                 referenceOdds.Odds <= filter.MaxOdds).ToList();

            if (goodOdds.Count == 0) return RuleResult.Skip;


            // The first qualifying outcome in AllOutcomes order replaces TopOutcomes[0], and value
            // and stake are then computed from it.
            valueBet.TopOutcomes[0] = goodOdds.First();

            decimal bestOdds = valueBet.TopOutcomes[0].OddsForCalculation;
            decimal referenceOddsForCalculation = referenceOdds.Odds;

            // Every other reference entry, with the chosen reference removed, is passed to the
            // value calculation next to the best and reference odds.
            IEnumerable<OddsEntityLight> otherOdds =
                valueBet.ReferenceOdds.Except(new List<OddsEntityLight> {referenceOdds});

            decimal calculatedValue = Valuebet.CalculateProportionalValue(bestOdds, referenceOddsForCalculation,
                otherOdds.Select(o => o.Odds).ToList());

            var stakeCalculator = new SimpleKellyCriterionStakeCalculator(BankrollSettings.Default);
            // A negative value gives a stake of 0; otherwise the Kelly calculator with default
            // bankroll settings works out a stake percentage from the chosen odds and the bet's
            // success probability.
            decimal suggestedStake = calculatedValue < 0
                ? 0
                : stakeCalculator.CalculateStakePercentage(valueBet.TopOutcomes[0].OddsForCalculation,
                    valueBet.ProbabilitySuccess);

            valueBet.Value = calculatedValue;
            valueBet.SuggestedStake = suggestedStake;

            return RuleResult.NewOdds;
        }

    }
}
