using Newtonsoft.Json.Linq;

namespace ValnoLor.BetfairAPI
{
    /// <summary>
    /// An error the exchange answered to a JSON-RPC call, such as INVALID_SESSION_INFORMATION.
    /// </summary>
    public class APINGException : BetfairException
    {
        internal APINGException(string method, JObject error) : base(Describe(method, error), null)
        {
        }

        /// <summary>
        /// The error's data names the exception (APINGException, AccountAPINGException) that holds
        /// errorCode and errorDetails; without it the JSON-RPC message is told.
        /// </summary>
        private static string Describe(string method, JObject error)
        {
            JObject data = error["data"] as JObject;
            JToken detail = data?[(string)data["exceptionname"] ?? "APINGException"];
            return string.Format("{0} failed: {1} {2} (code {3})", method, (string)detail?["errorCode"] ?? (string)error["message"],
                (string)detail?["errorDetails"], (string)error["code"]);
        }
    }
}
