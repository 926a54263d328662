/*
 * Rebuilds match object graphs from a flat, mixed list of lightweight entities. Matches, distinct
 * participants and match-participant links are sorted out of the list by runtime type, and the
 * links are grouped by match ID. Each match then gets a two-slot participant list filled by each
 * link's Index, and every odds entity is appended to the Odds of its match. The three Denormalize
 * overloads for bets are left to subclasses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using LinqExtensions;


namespace ValnoLor.LightWeightModel.Utils
{
    public abstract class DenormalizerBase : IDenormalizer
    {
        #region IDenormalizer Members

        public abstract IEnumerable<IBetEntityLight> Denormalize(IEnumerable<EntityLightBase> entities);
        public abstract IEnumerable<IBetEntityLight> Denormalize(IEnumerable<EntityLightBase> entities, IComparer<OddsEntityLight> comparer);
        public abstract IEnumerable<IBetEntityLight> Denormalize(IList<IBetEntityLight> Bets, IList<MatchEntityLight> Matches, IList<BetOddsEntityLight> ArbOdds, IList<OddsEntityLight> Odds, IList<MatchParticipantEntityLight> matchParticipants, IList<ParticipantEntityLight> participants, IComparer<OddsEntityLight> comparer);

        /// <summary>
        /// The keySelector result is both the dictionary key and the key used to look up a match's
        /// links and odds, so it must give the same string as the MatchID values on
        /// match-participant and odds rows.
        /// </summary>
        public IEnumerable<MatchEntityLight> DenormalizeMatches(IEnumerable<EntityLightBase> entities, Func<MatchEntityLight, string> keySelector)
        {
            List<EntityLightBase> entitiesList = entities.ToList();

            // ToDictionary throws ArgumentException if two matches produce the same key.
            Dictionary<string, MatchEntityLight> matchDict = entitiesList
                .OfType<MatchEntityLight>()
                .ToDictionary(keySelector);

            //Ensures no duplicates (shows participants several times)
            Dictionary<string, ParticipantEntityLight> participantsDict = entitiesList
                .OfType<ParticipantEntityLight>()
                .DistinctBy(pe => pe.ID)
                .ToDictionary(p => p.ID);

            List<MatchParticipantEntityLight> matchParticipantsList = entitiesList
                .OfType<MatchParticipantEntityLight>()
                .ToList();

            // One empty list per distinct MatchID, filled in the loop below; two links for the
            // same match end up as one two-element list.
            Dictionary<string, List<MatchParticipantEntityLight>> matchParticipantDict = matchParticipantsList
                .Select(mpe => mpe.MatchID)
                .Distinct()
                .ToDictionary(mid => mid, mid => new List<MatchParticipantEntityLight>());

            foreach (MatchParticipantEntityLight mp in matchParticipantsList)
            {
                matchParticipantDict[mp.MatchID].Add(mp);
            }

            foreach (MatchEntityLight match in matchDict.Values)
            {
                match.Participants = new List<ParticipantEntityLight>(Enumerable.Repeat((ParticipantEntityLight)null, 2)); // 2 participants
                foreach (MatchParticipantEntityLight matchPart in matchParticipantDict[keySelector(match)])
                {
                    if (!participantsDict.ContainsKey(matchPart.ParticipantID))
                        continue; // Has to be dropped from this/all! match. 1 participant is not enough information. (dirty-ish data fix')

                    ParticipantEntityLight participant = participantsDict[matchPart.ParticipantID];
                    // Index picks the slot, so it must be 0 or 1; a participant whose row is
                    // absent leaves its slot null.
                    match.Participants[matchPart.Index] = participant;
                }
            }

            // Odds are attached last, looked up by MatchID in the dictionary built with
            // keySelector.
            foreach (OddsEntityLight odds in entitiesList.OfType<OddsEntityLight>())
            {
                matchDict[odds.MatchID].Odds.Add(odds);
            }

            return matchDict.Values;
        }

        /// <summary>
        /// Uses MatchID as the key, so match keys and the link and odds lookups read the same
        /// field.
        /// </summary>
        public IEnumerable<MatchEntityLight> DenormalizeMatches(IEnumerable<EntityLightBase> entities)
        {
            return DenormalizeMatches(entities, m => m.MatchID);
        }

        #endregion
    }
}
