/*
 * Narrows a list of bet entities to those a user's filter allows, and marks rows of a view as new
 * or updated. Filter first drops bets younger than the delay. When filters are on, it then runs
 * each entity through shared checks in a fixed order, hands the survivors to the subclass's
 * FilterSpecific, and keeps only the first survivor for each ID. Subclasses also supply
 * GenerateView, which can use MarkNewAndUpdatedArbs on the view it builds.
 */
namespace ValnoLor.Client.Common.BetFilter
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using ValnoLor.Bookmaker;
    using static ValnoLor.Bookmaker.Bookmakers;
    using ValnoLor.Calculate.Common;
    using ValnoLor.Common;
    using ValnoLor.Common.Constants;
    using ValnoLor.Common.Utils;
    using ValnoLor.LightWeightModel.LightWeightEntityClasses;
    using ValnoLor.Logging;

    public abstract class BetFilterBase
    {
        internal static string WatchOuterLoop = "OuterLoop";
        internal static string WatchInnerLoop = "InnerLoop";
        internal static string WatchPostLoop = "PostLoop";

        public abstract DataView GenerateView(IList<IBetEntityLight> arbs, Dictionary<string, ArbMarker> newArbs, Dictionary<string, ArbMarker> updatedArbs);
        /// <summary>
        /// Returning RuleResult.Skip drops the bet; any other result sends it on to the duplicate
        /// check. The outer-loop timer is already running when this is called.
        /// </summary>
        protected abstract RuleResult FilterSpecific(IBetEntityLight bet, ArbFilter.ArbFilterParams filter, StopWatchCollection watches);

        /// <summary>
        /// Returns a new list in input order; with filters disabled, only the delay is applied.
        /// </summary>
        public List<IBetEntityLight> Filter(List<IBetEntityLight> bets, ArbFilter.ArbFilterParams filter, Action<string> printer)
        {
            if (bets == null || bets.Count == 0)
            {
                return new List<IBetEntityLight>();
            }

            // One timestamp serves both the delay and the old-arb checks. With DelaySeconds 30, a
            // bet created 10 seconds ago is pruned; a value of 0 turns the delay off.
            var now = DateTime.Now;
            // Prune out all entites that is newer than the delay setting
            var delayedBets = bets.Where(a => filter.DelaySeconds == 0 || (now - a.Created).TotalSeconds > filter.DelaySeconds).ToList();
            if (!filter.FiltersEnabled)
            {
                return delayedBets;
            }

            // MinReliability holds an enum member name, which is parsed once for the whole loop.
            var reliability = Enum<ReliabilityLevel>.CastFromName(filter.MinReliability);
            var uniqueArbIds = new HashSet<string>();
            var removedDuplicateArbIds = new HashSet<string>();

            var res = new List<IBetEntityLight>(delayedBets.Count);

            var watches = new StopWatchCollection();
            watches.StartNew(WatchOuterLoop);

            foreach (var entity in delayedBets)
            {
                // An exception on one entity is logged and that entity is left out; the loop goes
                // on with the next one.
                try
                {
                string arbId = entity.ID;

                if (string.IsNullOrEmpty(arbId) || arbId == Keyword.PROMOTION_ROW)
                {
                    continue;
                }

                string sport = entity.Match.Sport;
                string matchId = entity.MatchID;

                if (filter.ExcludedData.ContainsId(arbId, ExclusionType.Arb))
                {
                    continue;
                }
                if (filter.ExcludedData.ContainsId(matchId, ExclusionType.Match))
                {
                    continue;
                }
                if (!filter.EnabledSports.Contains(sport))
                {
                    continue;
                }
                // Non-admins never see a raw reliability below 20, whatever MinReliability says.
                if (!filter.IsAdmin && entity.Reliability < 20)
                {
                    continue;
                }
                if (ReliabilityHelper.GetReliability(entity.Reliability) < reliability)
                {
                    continue;
                }
                if (FilterOnLastBetDate(entity, filter, DateTime.Now))
                {
                    continue;
                }
                if (filter.HideOldArbs)
                {
                    // With HideOldArbsMinutes 15, an entity created 16 minutes before the pass is
                    // dropped.
                    if ((now-entity.Created).TotalMinutes > filter.HideOldArbsMinutes)
                    {
                        continue;
                    }
                }
                if (!filter.EnabledMarkets.Contains(entity.MarketType) && !string.IsNullOrEmpty(entity.MarketType))
                {
                    continue;
                }

                RuleResult result = FilterSpecific(entity, filter, watches);
                if (result == RuleResult.Skip)
                {
                    continue;
                }

                // Remove all but the first arb entity.
                if (uniqueArbIds.Contains(arbId))
                {
                    removedDuplicateArbIds.Add(arbId);
                    continue;
                }

                // Duplicates are caught only after every other check, so if the first entity with
                // an ID is filtered out, the next one with that ID that passes is kept.
                uniqueArbIds.Add(arbId);

                // Everything OK!
                res.Add(entity);
            }
            catch (Exception ex)
            {
                LogEngine.Log("ArbFilter", "", String.Format("Failed to filter arb. {0}", ex), LogLevel.Error);
            }
            }

            watches.Stop(WatchOuterLoop);

            watches.StartNew(WatchPostLoop);
            watches.Stop(WatchPostLoop);

            return res;
        }

        /// <summary>
        /// Returns true to hide a bet whose median last-bet date is already past, beyond the
        /// ShowArbsWithinDays window, or fewer than HideArbsStartingBeforeValue minutes away. With
        /// the window on at 2, a date three days ahead is hidden; with the start check at 30, one
        /// 20 minutes ahead is hidden.
        /// </summary>
        public bool FilterOnLastBetDate(IBetEntityLight bet, ArbFilter.ArbFilterParams filter, DateTime now)
        {
            DateTime outcomeDate = bet.GetMedianLastBetDate();
            if (outcomeDate < now)
                return true;

            if (filter.ShowArbsWithinDays)
            {
                if (outcomeDate > now.AddDays((double)filter.ShowArbsWithinDaysValue))
                    return true;
            }

            if (filter.HideArbsStartingBefore)
            {
                if ((outcomeDate.Subtract(now)).TotalMinutes < filter.HideArbsStartingBeforeValue)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// New wins when an ID is in both dictionaries, and rows in neither are left alone. Updated
        /// rows also get the marker's ROI difference and the current time. The table needs ArbId,
        /// ArbMarker, ArbMarkerTick, LastRoiDiff and LastRoiChangeTime columns.
        /// </summary>
        protected void MarkNewAndUpdatedArbs(DataView bets, Dictionary<string, ArbMarker> newArbs, Dictionary<string, ArbMarker> updatedArbs)
        {
            foreach (DataRowView row in bets)
            {
                string arbId = row["ArbId"].ToString();
                if (newArbs.ContainsKey(arbId))
                {
                    row["ArbMarker"] = ArbMarkerEnum.New;
                    row["ArbMarkerTick"] = newArbs[arbId].Tick;
                }
                else if (updatedArbs.ContainsKey(arbId))
                {
                    row["ArbMarker"] = updatedArbs[arbId].Marker;
                    row["ArbMarkerTick"] = updatedArbs[arbId].Tick;
                    row["LastRoiDiff"] = updatedArbs[arbId].Diff();
                    row["LastRoiChangeTime"] = DateTime.Now;
                }
            }
        }
    }
}
