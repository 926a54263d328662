// Stand-in for the outside helper library "LinqExtensions" (not served by any registry):
// only the extension methods the ValnoLor parts call, written from their callers.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace LinqExtensions
{
    public static class LinqExtensions
    {
        public static IEnumerable<T> DistinctBy<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
        {
            var seen = new HashSet<TKey>();
            return source.Where(item => seen.Add(keySelector(item)));
        }

        public static bool None<T>(this IEnumerable<T> source)
        {
            return !source.Any();
        }

        public static bool None<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            return !source.Any(predicate);
        }

        public static bool IsNullOrEmpty(this OrderedDictionary dictionary)
        {
            return dictionary == null || dictionary.Count == 0;
        }

        public static IEnumerable<IEnumerable<T>> Paginate<T>(this IEnumerable<T> source, int chunk)
        {
            var list = source.ToList();
            for (var i = 0; i < list.Count; i += chunk)
                yield return list.Skip(i).Take(chunk);
        }
    }
}
