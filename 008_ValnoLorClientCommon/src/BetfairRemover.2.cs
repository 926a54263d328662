/*
 * Builds a copy of arb data without Betfair odds. It finds odds entities booked under either
 * Betfair name and gathers the arb-odds links that point at them. It then turns the IDs of those
 * links and of their odds into one ArbDataDelta of removals, which it applies to arbData.Clone().
 */
#region Using

using System.Collections.Generic;
using System.Linq;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.Transport;

#endregion

namespace ValnoLor.Client.Common
{
    public class BetfairRemover
    {
        /// <summary>
        /// Both the current and the older Betfair enum values are matched by their ToString text.
        /// </summary>
        private static readonly string BookmakerNameOld = BookmakerEnum.Betfair68.ToString();
        private static readonly string BookmakerName = BookmakerEnum.Betfair.ToString();

        public static IArbData Remove(IArbData arbData)
        {
            var ret = arbData.Clone();

            var betfair = from e in ret.EntityList.OfType<OddsEntityLight>()
                                    where e.Bookmaker.Equals(BookmakerName) || e.Bookmaker.Equals(BookmakerNameOld)
                                    select e;

            // Only odds reached through a link end up in the removal list, so a Betfair odd with
            // no arb-odds link stays in the result.
            var betfairOddsIds = new HashSet<string>(from e in betfair select e.OddsID);
            var betfairArbOdds = (from e in new HashSet<ArbOddsEntityLight>(from e in ret.EntityList.OfType<ArbOddsEntityLight>()
                                                                            where betfairOddsIds.Contains(e.OddsID)
                                                                            select e)
                                  select e).ToList();
            var arbOddsDeleteIds = from e in betfairArbOdds select e.ID;
            var oddsForDeleteIds = from aoe in betfairArbOdds select aoe.OddsID;
            
            // An odd linked by several arb-odds rows appears once per link, which gives repeated
            // removals for the same ID.
            var removallist = (from s in oddsForDeleteIds.Concat(arbOddsDeleteIds)
                                 select s).ToList();
            removallist.Sort();

            var removedelta = new ArbDataDelta();
            foreach (var rem in removallist)
            {
                removedelta.AddOperation(new Removal(rem));
            }
            var retclone = ret.ApplyDelta(removedelta);
            return retclone;
        }
    }
}
