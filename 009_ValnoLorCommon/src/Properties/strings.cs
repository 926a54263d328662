/*
 * Serves the texts of the strings resources: Get looks up a fixed key, and Text looks up a key
 * built at run time, falling back to readable text when the key is absent. Both read through one
 * shared ResourceManager in the language given by Culture, so setting Culture switches every later
 * lookup.
 */
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace ValnoLor.Common.Properties
{
    /// <summary>
    /// The texts of strings.resx, in the UI language (Culture, or the thread's UI culture).
    /// </summary>
    public static class strings
    {
        /// <summary>
        /// The base name must match the embedded resource's full name, or every lookup finds
        /// nothing; the manager is created once, together with the class.
        /// </summary>
        public static ResourceManager ResourceManager { get; } = new ResourceManager("ValnoLor.Common.Properties.strings", typeof(strings).Assembly);

        /// <summary>
        /// While this is null, ResourceManager uses the thread's current UI culture, so each thread
        /// can see a different language.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// CallerMemberName fills in the name of the calling property, so the key is that
        /// property's own name; GetString returns null when no resource has that key.
        /// </summary>
        private static string Get([CallerMemberName] string key = null)
        {
            return ResourceManager.GetString(key, Culture);
        }

        /// <summary>
        /// The text of a key made at run time; when the resources lack it, the fallback with
        /// underscores and inner capitals turned into spaces.
        /// </summary>
        internal static string Text(string key, string fallback)
        {
            // Example: a missing key with fallback "Market_OverUnder" becomes "Market OverUnder"
            // once underscores are replaced, then "Market Over Under" when the regex puts a space
            // between a lowercase letter and the uppercase letter after it.
            return ResourceManager.GetString(key, Culture)
                ?? System.Text.RegularExpressions.Regex.Replace(fallback.Replace('_', ' '), "(?<=[a-z])(?=[A-Z])", " ");
        }

        /// <summary>
        /// Each property below reads the resource whose key is exactly its own name, so renaming a
        /// property changes the key it looks up.
        /// </summary>
        public static string ArbHelper_Back { get { return Get(); } }
        public static string Draw { get { return Get(); } }
        public static string Draw_P1_vs_P2 { get { return Get(); } }
        public static string LAY { get { return Get(); } }
        public static string LAY_UpperCase { get { return Get(); } }
        public static string MarketType_AsianHandicap { get { return Get(); } }
        public static string MarketType_CrossMarket { get { return Get(); } }
        public static string MarketType_Double_Chance { get { return Get(); } }
        public static string MarketType_European_Handicap { get { return Get(); } }
        public static string MarketType_LayBet { get { return Get(); } }
        public static string MarketType_OverUnder { get { return Get(); } }
        public static string MarketType_Threeway { get { return Get(); } }
        public static string MarketType_Win { get { return Get(); } }
        public static string OddsType_3W { get { return Get(); } }
        public static string OddsType_3_Way { get { return Get(); } }
        public static string OddsType_AH { get { return Get(); } }
        public static string OddsType_Asian_Handicap { get { return Get(); } }
        public static string OddsType_CM { get { return Get(); } }
        public static string OddsType_Cross_Market { get { return Get(); } }
        public static string OddsType_DC { get { return Get(); } }
        public static string OddsType_Double_Chance { get { return Get(); } }
        public static string OddsType_EH { get { return Get(); } }
        public static string OddsType_European_Handicap { get { return Get(); } }
        public static string OddsType_ML { get { return Get(); } }
        public static string OddsType_Moneyline { get { return Get(); } }
        public static string OddsType_OU { get { return Get(); } }
        public static string OddsType_Over_Under { get { return Get(); } }
        public static string SmartDate__0__hour__1__min_ago { get { return Get(); } }
        public static string SmartDate_an_hour_ago { get { return Get(); } }
        public static string SmartDate_day { get { return Get(); } }
        public static string SmartDate_days { get { return Get(); } }
        public static string SmartDate_days_ago { get { return Get(); } }
        public static string SmartDate_hour { get { return Get(); } }
        public static string SmartDate_hours { get { return Get(); } }
        public static string SmartDate_hours_ago { get { return Get(); } }
        public static string SmartDate_hours_short { get { return Get(); } }
        public static string SmartDate_min { get { return Get(); } }
        public static string SmartDate_min_ago { get { return Get(); } }
        public static string SmartDate_months_ago { get { return Get(); } }
        public static string SmartDate_never { get { return Get(); } }
        public static string SmartDate_not_yet { get { return Get(); } }
        public static string SmartDate_one_month_ago { get { return Get(); } }
        public static string SmartDate_one_year_ago { get { return Get(); } }
        public static string SmartDate_sec { get { return Get(); } }
        public static string SmartDate_sec_ago { get { return Get(); } }
        public static string SmartDate_today { get { return Get(); } }
        public static string SmartDate_tomorrow { get { return Get(); } }
        public static string SmartDate_years_ago { get { return Get(); } }
        public static string SmartDate_yesterday { get { return Get(); } }
        public static string Stake { get { return Get(); } }
        public static string or { get { return Get(); } }
    }
}
