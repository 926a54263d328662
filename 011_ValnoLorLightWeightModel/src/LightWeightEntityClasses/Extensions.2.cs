/*
 * Extension methods that turn a sequence of lightweight entities into a sequence of new copies,
 * one per element, in source order. Each method is an iterator, so no copy is made until the
 * result is enumerated, and enumerating it twice builds a second, separate set of copies.
 */
using System.Collections.Generic;

namespace ValnoLor.LightWeightModel.LightWeightEntityClasses
{
    public static class Extensions
    {
        /// <summary>
        /// The source is read lazily, so a null source throws only when enumeration starts, not
        /// when this method is called.
        /// </summary>
        public static IEnumerable<ArbEntityLight> Clone(this IEnumerable<ArbEntityLight> source)
        {
            foreach (var ele in source)
            {
                // Each copy comes from the constructor that takes an existing instance.
                yield return new ArbEntityLight(ele);
            }
        }

        public static IEnumerable<MatchEntityLight> Clone(this IEnumerable<MatchEntityLight> source)
        {
            foreach (var ele in source)
            {
                yield return new MatchEntityLight(ele);
            }
        }

        public static IEnumerable<MatchParticipantEntityLight> Clone(this IEnumerable<MatchParticipantEntityLight> source)
        {
            foreach (var ele in source)
            {
                yield return new MatchParticipantEntityLight(ele);
            }
        }

        public static IEnumerable<ArbOddsEntityLight> Clone(this IEnumerable<ArbOddsEntityLight> source)
        {
            foreach (var ele in source)
            {
                yield return new ArbOddsEntityLight(ele);
            }
        }

        public static IEnumerable<OddsEntityLight> Clone(this IEnumerable<OddsEntityLight> source)
        {
            foreach (var ele in source)
            {
                yield return new OddsEntityLight(ele);
            }
        }

        public static IEnumerable<ParticipantEntityLight> Clone(this IEnumerable<ParticipantEntityLight> source)
        {
            foreach (var ele in source)
            {
                yield return new ParticipantEntityLight(ele);
            }
        }

        /// <summary>
        /// This overload is chosen for sequences typed by the base class.
        /// </summary>
        public static IEnumerable<EntityLightBase> Clone(this IEnumerable<EntityLightBase> source)
        {
            foreach (var ele in source)
            {
                // Each element's own Clone makes the copy, so a null element throws
                // NullReferenceException here.
                yield return ele.Clone();
            }
        }
    }
}
