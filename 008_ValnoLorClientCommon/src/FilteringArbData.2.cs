/*
 * Adds client-side processing on top of a wrapped IArbData. It can convert arb and odds dates from
 * CET to a given timezone once, and it can pass every odds entity through an OddsOperator, then
 * re-sort each denormalized arb's outcomes and index the arbs by ArbID. Conversion failures are
 * logged and set the affected arbs' Reliability to 0 instead of throwing. Delta generation and
 * Hash go straight to the wrapped data, while applied deltas are rewrapped so the result keeps
 * these methods and the flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Common;
using ValnoLor.Common.Linq;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.Transport;
using ValnoLor.LightWeightModel.Utils;
using ValnoLor.Logging;
using ValnoLor.Schema;

namespace ValnoLor.Client.Common
{
    public class FilteringArbData : ArbDataDecorator
    {

        /// <summary>
        /// Set once the conversion pass has run, so later calls on this instance skip it.
        /// ApplyDelta and ApplyDeltas copy it into the instances they return.
        /// </summary>
        private bool timezoneAdjusted = false;

        public FilteringArbData(IArbData arbData) : base(arbData)
        {
                 
        }


        /// <summary>
        /// Odds LastBetDate is always converted, and arb Created only when includeCreated is true.
        /// Entities are changed in place.
        /// </summary>
        public void PerformTimezoneAdjustment(string localTimezone, bool includeCreated)
        {
            if (!timezoneAdjusted)
            {
                #region log timing
                var watch = StopWatch.StartNew();
                #endregion
                //Convert dates to local timezone

                var updateEventIds = new List<string>(1000);
                foreach (var entity in EntityList)
                {
                    if (entity is ArbEntityLight && includeCreated)
                    {
                        var arb = entity as ArbEntityLight;
                        try
                        {
                            arb.Created = TimeZoneHelper.ConvertCETToLocal(arb.Created, localTimezone);
                        }
                        catch (Exception e)
                        {
                            var message = String.Format("Failed to convert {0} with timezone {1}. Message {2}",
                                                        arb.Created,
                                                        localTimezone, e);
                            LogEngine.Log(message, LogLevel.Error);
                            // A bad arb date marks only that arb as unreliable.
                            arb.Reliability = 0;
                        }
                    }
                    else if (entity is OddsEntityLight)
                    {
                        var odds = entity as OddsEntityLight;

                        try
                        {
                            odds.LastBetDate = TimeZoneHelper.ConvertCETToLocal(odds.LastBetDate, localTimezone);
                        }
                        catch (Exception e)
                        {
                            var message = String.Format("Failed to convert {0} with timezone {1}. Message {2}",
                                                        odds.LastBetDate,
                                                        localTimezone, e);
                            LogEngine.Log(message, LogLevel.Error);
                            // A bad odds date can't be tied to arbs yet, so its ID is collected
                            // and the linked arbs are found after the loop.
                            updateEventIds.Add(odds.ID); //Used to set reliability to 0
                        }
                    }
                }

                // Maps failed odds IDs to arbs through ArbOddsEntityLight links, so if odds "o1"
                // failed and a link holds ArbID "a1" with OddsID "o1", entity "a1" gets
                // Reliability 0.
                if (updateEventIds.Count > 0)
                {
                    var hash = new HashSet<string>(updateEventIds);

                    //Find all Arbs with issue
                    var hash2 = new HashSet<string>(EntityList.Where(e => e is ArbOddsEntityLight).Cast<ArbOddsEntityLight>().Where(aoe => hash.Contains(aoe.OddsID)).Select(aoe => aoe.ArbID));

                    //Set reliability to 0
                    EntityList.Where(e => hash2.Contains(e.ID)).Cast<ArbEntityLight>().ToList().ForEach(ae => ae.Reliability = 0);
                }
                #region log timing
                watch.Stop();
                #endregion
                // Set even when some conversions failed, so a second call never converts the same
                // dates twice.
                timezoneAdjusted = true;
            }
        }

        /// <summary>
        /// Same as the overload below, with the arb map dropped.
        /// </summary>
        public void ApplyOddsOperations(OddsOperator oddsOperator)
        {
            Dictionary<string, ArbEntityLight> arbMap;
            ApplyOddsOperations(oddsOperator, out arbMap);
        }

        public void ApplyOddsOperations(OddsOperator oddsOperator, out Dictionary<string, ArbEntityLight> arbMap)
        {
            #region log timing
            var watch = StopWatch.StartNew();
            #endregion
            // The arbs are denormalized before any odds are operated on.
            var arbs = Denormalizer.Default.DenormalizeArbs(EntityList).ToList();
            var odds = EntityList.Where(e => e is OddsEntityLight).Cast<OddsEntityLight>().ToList();
            
            // The operator mutates each odds entity in place.
            foreach (var odd in odds)
            {
                oddsOperator.Operate(odd);
            }
            var comparer = new Denormalizer.OddsAdjustedCommissionComparer();
            foreach (var arb in arbs)
            {
                // Sorting runs only after every odds entity has passed through the operator, and
                // each outcome list is sorted in place.
                arb.Outcomes.ToList().ForEach(l => l.Sort(comparer));
            }
            try
            {
                // ToDictionary throws ArgumentException on a repeated ArbID. The catch below
                // removes duplicates by ArbID and builds the map again, so 5 arbs with one
                // repeated ID give a map of 4 and a Fatal log entry instead of an exception.
                arbMap = arbs.ToDictionary(a => a.ArbID);
            }
            catch (ArgumentException)
            {
                var total = arbs.Count;
                var arbList = arbs.DistinctBy(aa => aa.ArbID).ToList();
                var reducedTotal = arbList.Count;
                arbMap = arbList.ToDictionary(a => a.ArbID);
                LogEngine.Log(String.Format("Duplicate arbs found while appyling odds operations. Reduced from {0} to {1}", total, reducedTotal), LogLevel.Fatal);
            }

            #region log timing
            watch.Stop();
            #endregion
        }


        public override ArbDataDelta GenerateDelta(IArbData arbData)
        {
            return decoratedArbData.GenerateDelta(arbData);
        }

        public override IArbData ApplyDelta(ArbDataDelta delta)
        {
            // The wrapped data applies the delta, and the result is wrapped in a new
            // FilteringArbData with the flag copied. If this instance was already converted,
            // PerformTimezoneAdjustment on the result does nothing.
            return new FilteringArbData(decoratedArbData.ApplyDelta(delta)){ timezoneAdjusted = this.timezoneAdjusted};
        }

        public override IArbData ApplyDeltas(IEnumerable<ArbDataDelta> deltas)
        {
            // Same rewrapping as ApplyDelta, for a sequence of deltas.
            return new FilteringArbData(decoratedArbData.ApplyDeltas(deltas)){ timezoneAdjusted = this.timezoneAdjusted};
        }

        public override string Hash
        {
            get { return decoratedArbData.Hash; }
        }
    }
}
