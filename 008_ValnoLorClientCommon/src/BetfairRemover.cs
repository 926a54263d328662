/*
 * Strips Betfair entries from an arb data set. It clones the input, finds the bet-odds link
 * entities that point at Betfair odds, and applies one delta that removes each such link and the
 * odds it points to. Betfair odds that no link points at are not in the delta.
 */
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Bookmaker;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.Transport;

namespace ValnoLor.Client.Common
{
    public class BetfairRemover
    {
        private static readonly string BookmakerName = BookmakerEnum.Betfair.ToString();

        public static IArbData Remove(IArbData arbData)
        {
            var cleanArb = arbData.Clone();

            // Bookmaker names are compared by exact string equality with the enum name, so a
            // differently cased or spelled name is not matched.
            var betfairOddsIds = new HashSet<string>(cleanArb.EntityList.OfType<LightWeightModel.LightWeightEntityClasses.OddsEntityLight>().Where(e => e.Bookmaker.Equals(BookmakerName)).Select(e => e.OddsID));
            var betfairBetOddsIds = new HashSet<LightWeightModel.LightWeightEntityClasses.BetOddsEntityLight>(cleanArb.EntityList.OfType<LightWeightModel.LightWeightEntityClasses.BetOddsEntityLight>().Where(e => betfairOddsIds.Contains(e.OddsID))).ToList();

            // Now we know what to remove
            var idsToDelete = betfairBetOddsIds.Select(e => e.ID).Concat(betfairBetOddsIds.Select(aoe => aoe.OddsID)).ToList();
            // Removals are queued in ascending ID order. An odds ID linked from several entries
            // appears once for each of those entries.
            idsToDelete.Sort();

            var delta = new ArbDataDelta();

            foreach (var id in idsToDelete)
                delta.AddOperation(new Removal(id));

            // The removal delta is applied to the clone, and the result of that call is what the
            // method returns.
            var ret = cleanArb.ApplyDelta(delta);

            return ret;
        }
    }
}
