using System;
using System.Collections.Generic;
using System.Linq;

namespace ValnoLor.Common.Linq
{
    public static class LinqExtensions
    {
        /// <summary>
        /// True when no element (matches), the opposite of Any.
        /// </summary>
        public static bool None<T>(this IEnumerable<T> source)
        {
            return !source.Any();
        }

        public static bool None<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            return !source.Any(predicate);
        }

        /// <summary>
        /// The first element of each key, in order.
        /// </summary>
        public static IEnumerable<T> DistinctBy<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
        {
            var seen = new HashSet<TKey>();
            return source.Where(e => seen.Add(keySelector(e)));
        }
    }
}
