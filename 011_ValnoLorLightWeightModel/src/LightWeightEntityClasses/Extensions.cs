/*
 * Makes per-element copies of sequences of light-weight entities, with one overload per entity
 * type and one for the base type. Each overload is an iterator, so no copy is made until the
 * result is enumerated, and each new enumeration makes a new, separate set of copies.
 */
using System.Collections.Generic;

namespace ValnoLor.LightWeightModel.LightWeightEntityClasses
{
    public static class Extensions
    {
        /// <summary>
        /// Typed overloads copy through the entity's copy constructor; materialize the result with
        /// ToList if it is read more than once.
        /// </summary>
        public static IEnumerable<ArbEntityLight> Clone(this IEnumerable<ArbEntityLight> source)
        {
            // A null source throws only on first enumeration, not at the call, because iterator
            // bodies run lazily.
            foreach (var arb in source)
            {
                yield return new ArbEntityLight(arb);
            }
        }

        public static IEnumerable<ValueBetEntityLight> Clone(this IEnumerable<ValueBetEntityLight> source)
        {
            foreach (var valuebet in source)
            {
                yield return new ValueBetEntityLight(valuebet);
            }
        }

        public static IEnumerable<BetOddsEntityLight> Clone(this IEnumerable<BetOddsEntityLight> source)
        {
            foreach (var betodds in source)
            {
                yield return new BetOddsEntityLight(betodds);
            }
        }

        public static IEnumerable<MatchEntityLight> Clone(this IEnumerable<MatchEntityLight> source)
        {
            foreach (var match in source)
            {
                yield return new MatchEntityLight(match);
            }
        }

        public static IEnumerable<MatchParticipantEntityLight> Clone(this IEnumerable<MatchParticipantEntityLight> source)
        {
            foreach (var matchparticipant in source)
            {
                yield return new MatchParticipantEntityLight(matchparticipant);
            }
        }

        public static IEnumerable<OddsEntityLight> Clone(this IEnumerable<OddsEntityLight> source)
        {
            foreach (var odds in source)
            {
                yield return new OddsEntityLight(odds);
            }
        }

        public static IEnumerable<ParticipantEntityLight> Clone(this IEnumerable<ParticipantEntityLight> source)
        {
            foreach (var participant in source)
            {
                yield return new ParticipantEntityLight(participant);
            }
        }

        /// <summary>
        /// Copying here is left to each element's own Clone method rather than a copy constructor.
        /// </summary>
        public static IEnumerable<EntityLightBase> Clone(this IEnumerable<EntityLightBase> source)
        {
            foreach (var entity in source)
            {
                yield return entity.Clone();
            }
        }
    }
}
