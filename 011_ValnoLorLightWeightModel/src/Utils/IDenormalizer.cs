using System;
using System.Collections.Generic;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.LightWeightModel.Utils
{
    /// <summary>
    /// The Denormalize overloads differ only in input shape. They take either one mixed entity
    /// sequence, optionally with an odds comparer, or lists already split by entity type.
    /// </summary>
    public interface IDenormalizer
    {
        /// <summary>
        /// Denormalize graph of light weight entities and convert them into non light weight domain objects.
        /// </summary>
        IEnumerable<IBetEntityLight> Denormalize(IEnumerable<EntityLightBase> entities);

        /// <summary>
        /// Denormalize graph of light weight entities and convert them into non light weight domain objects.
        /// </summary>
        IEnumerable<IBetEntityLight> Denormalize(IEnumerable<EntityLightBase> entities, IComparer<OddsEntityLight> comparer);

        /// <summary>
        /// Denormalize graph of light weight entities and convert them into non light weight domain objects.
        /// </summary>
        IEnumerable<IBetEntityLight> Denormalize(IList<IBetEntityLight> Bets, IList<MatchEntityLight> Matches, IList<BetOddsEntityLight> ArbOdds,
                                                               IList<OddsEntityLight> Odds, IList<MatchParticipantEntityLight> matchParticipants, IList<ParticipantEntityLight> participants,
                                                               IComparer<OddsEntityLight> comparer);

        /// <summary>
        /// This is the match-only counterpart of Denormalize, where keySelector maps each match to
        /// a string.
        /// </summary>
        IEnumerable<MatchEntityLight> DenormalizeMatches(IEnumerable<EntityLightBase> entities, Func<MatchEntityLight, string> keySelector);

        IEnumerable<MatchEntityLight> DenormalizeMatches(IEnumerable<EntityLightBase> entities);
    }
}
