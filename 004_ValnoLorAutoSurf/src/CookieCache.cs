/*
 * Stores one cookie string per bookmaker for the process lifetime in a static dictionary guarded
 * by a single lock. Save overwrites any earlier value, and Load returns an empty string when
 * nothing was saved.
 */
using System.Collections.Generic;
using ValnoLor.Common.Constants;
using ValnoLor.Bookmaker;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf
{
    /// <summary>
    /// Cache the cookies needed per bookmaker for the session
    /// </summary>
    public static class CookieCache
    {
        private static readonly object cookiesLock = new object();
        /// <summary>
        /// Initial capacity is the number of known bookmakers, one slot each.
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
