/*
 * Keeps the latest cookie string for each bookmaker in one process-wide dictionary guarded by a
 * single lock, so Save and Load may be called from different threads. Save replaces any earlier
 * value and Load returns an empty string for a bookmaker that was never saved.
 */
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace ValnoLor.AutoSurf
{
    /// <summary>
    /// AutoSurf cookie cache per bookmaker
    /// </summary>
    public static class CookieCache
    {
        private static readonly object cookiesLock = new object();
        /// <summary>
        /// The initial capacity equals the bookmaker count, so the dictionary does not resize as
        /// entries are added.
        /// </summary>
        private static readonly Dictionary<Constants.BookmakerEnum, string> cookieCache = new Dictionary<Constants.BookmakerEnum, string>(Bookmakers.NumberOfBookies);

        public static void Save(Constants.BookmakerEnum bookmaker, string cookies)
        {
            lock (cookiesLock)
            {
                if (cookieCache.ContainsKey(bookmaker))
                    cookieCache[bookmaker] = cookies; 
                else
                    cookieCache.Add(bookmaker, cookies);
            }
        }

        public static string Load(Constants.BookmakerEnum bookmaker)
        {
            lock (cookiesLock)
            {
                if (cookieCache.ContainsKey(bookmaker))
                    return cookieCache[bookmaker];

                return string.Empty;
            }
        }
    }
}
