using Newtonsoft.Json.Linq;
using ValnoLor.Common.Constants;

namespace ValnoLor.BetfairAPI
{
    /// <summary>
    /// Session calls of the exchange's identity service for a token from the SSO login.
    /// </summary>
    public static class Account
    {
        /// <summary>
        /// The application key: product= of the SSO login page and the X-Application header of every
        /// call. From the appSetting BetfairAppKey.
        /// </summary>
        public static string AppKeyLive { get; set; } = ApiSettings.Get("BetfairAppKey", "");

        /// <summary>Checks the token and extends the session.</summary>
        public static KeepAliveResponse KeepAlive(string sessionToken, BookmakerEnum bookmaker)
        {
            return JsonRpcClient.Call<KeepAliveResponse>(ApiSettings.IdentityUrl + "keepAlive", "", sessionToken, bookmaker + " keepAlive", a => a);
        }

        public static LogoutResponse Logout(string sessionToken, BookmakerEnum bookmaker)
        {
            return JsonRpcClient.Call<LogoutResponse>(ApiSettings.IdentityUrl + "logout", "", sessionToken, bookmaker + " logout", a => a);
        }
    }
}
