/*
 * Rebuilds the arbitrage tables from transported entity data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ValnoLor.LightWeightModel;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.Schema;
using ValnoLor.LightWeightModel.Transport;
using ValnoLor.LightWeightModel.Utils;

namespace ValnoLor.Client.Common
{
    public class Util
    {
        /// <summary>
        /// Denormalizes the arbs, runs the odds operator over every odds entity, sorts each
        /// outcome's odds with a commission-adjusted comparer, then converts the arbs into two
        /// event tables and a map by arb ID. Adjustment happens before sorting, so the sort runs
        /// after OddsForCalculation is set.
        /// </summary>
        public static void RegenerateArbTable(IArbData arbData, OddsOperator oddsOperator, out EventTable arbs, out EventTable arbsOtherOdds, out Dictionary<string, ArbEntityLight> arbMap)
        {
            var arbLightList = Denormalizer.Default.DenormalizeArbs(arbData.EntityList).ToList();
            var odds = arbData.EntityList.Where(e => e is OddsEntityLight).Cast<OddsEntityLight>().ToList();

            foreach (var l in odds)
            {
                // Operate mutates each odds entity in place, setting OddsForCalculation.
                oddsOperator.Operate(l);
            }

            Denormalizer.OddsAdjustedCommissionComparer comparer = new Denormalizer.OddsAdjustedCommissionComparer();

            foreach (var a in arbLightList)
            {
                // The outcomes are copied into a list before iterating, and each outcome's odds
                // are sorted with the comparer.
                foreach (var l in a.Outcomes.ToList())
                {
                    l.Sort(comparer);
                }
            }

            var result = ArbCollectionToEventTable.Convert(arbLightList);
            arbs = result.Item1;
            arbsOtherOdds = result.Item2;

            // ToDictionary throws if two arbs share an ArbID.
            arbMap = arbLightList.ToDictionary(a => a.ArbID);
        }

    }
}
