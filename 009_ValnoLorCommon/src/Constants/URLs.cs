using System.Configuration;

namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Pages of the ValnoLor website; the application code tells the site which product asks.
    /// </summary>
    public static class URLs
    {
        /// <summary>The site's address: appSettings "SiteUrl" when the program sets it.</summary>
        public static string Site { get; set; } = ConfigurationManager.AppSettings["SiteUrl"] ?? "https://www.valnolor.com/";
        public static string BonusInformationTable { get { return Site + "bonus/table"; } }

        public static string UserOptions(string applicationCode) { return Page("user", applicationCode); }
        public static string BetfairLoginAtStartup(string applicationCode) { return Page("help/betfair-login", applicationCode); }
        public static string WarningsExplained(string applicationCode) { return Page("help/warnings", applicationCode); }
        public static string BonusInformation(string applicationCode) { return Page("bonus", applicationCode); }
        public static string TaxExplained(string applicationCode) { return Page("help/tax", applicationCode); }
        public static string AlternativeDomainExplained(string applicationCode) { return Page("help/alternative-domain", applicationCode); }

        private static string Page(string path, string applicationCode)
        {
            return Site + path + "?app=" + applicationCode;
        }
    }
}
