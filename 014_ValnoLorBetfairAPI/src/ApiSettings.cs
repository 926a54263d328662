using System.Configuration;

namespace ValnoLor.BetfairAPI
{
    /// <summary>
    /// Where the exchange is reached: the appSettings BetfairApiUrl and BetfairIdentityUrl of the
    /// program's config, else the exchange's documented addresses. The program may also set them.
    /// </summary>
    public static class ApiSettings
    {
        /// <summary>Base of the JSON-RPC endpoints betting/json-rpc/v1 and account/json-rpc/v1.</summary>
        public static string ApiUrl { get; set; } = Get("BetfairApiUrl", "https://api.betfair.com/exchange/");

        /// <summary>Base of the session calls keepAlive and logout.</summary>
        public static string IdentityUrl { get; set; } = Get("BetfairIdentityUrl", "https://identitysso.betfair.com/api/");

        internal static string Get(string key, string fallback)
        {
            return ConfigurationManager.AppSettings[key] ?? fallback;
        }
    }
}
