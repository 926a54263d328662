/*
 * Rebuilds the arb tables from received arb data. It denormalizes the entity list into arb
 * entities, applies the odds operator to every odds entity, and sorts each arb's outcome lists. It
 * then converts the arbs into two event tables and an ID map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using ValnoLor.Schema;
using System.Data;
using ValnoLor.LightWeightModel.Transport;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.Utils;
using LinqExtensions;
using ValnoLor.LightWeightModel.Utils.OddsComparers;

namespace ValnoLor.Client.Common
{
    public class Util
    {
        public static void RegenerateArbTable(IArbData arbData, OddsOperator oddsOperator, out EventTable arbs, out EventTable arbsOtherOdds, out Dictionary<string, ArbEntityLight> arbMap)
        {
            // Convert and operate some values
            var bets = (from a in ArbDenormalizer.Default.Denormalize(arbData.EntityList)
                             where a is ArbEntityLight
                             select (ArbEntityLight)a)
                             .ToList();

            var odds = (from e in arbData.EntityList
                             where e is OddsEntityLight
                             select (OddsEntityLight)e).Cast<OddsEntityLight>().ToList();

            // Odds are operated on before the outcome lists are sorted and the tables are built.
            foreach (var odd in odds)
            {
                oddsOperator.Operate(odd);
            }

            // Sort according to odds adjusted commission
            var commitionComparer = new OddsAdjustedCommissionComparer();
            foreach (var arb in bets)
            {
                // ToList copies only the outer sequence; each inner list is sorted in place, so
                // the arbs passed to the converter carry the new order.
                arb.Outcomes.ToList().ForEach(l => l.Sort(commitionComparer));
            }

            // Convert to EventTable
            var tables = BetCollectionToEventTable.Convert(bets);
            
            // Update output variables
            arbs = tables.Item1;
            arbsOtherOdds = tables.Item2;
            // ToDictionary throws if two arbs share an ArbID.
            arbMap = bets.ToDictionary(a => a.ArbID);
        }
    }
}
