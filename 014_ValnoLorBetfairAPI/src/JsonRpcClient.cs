/*
 * Each interface method packs its arguments into a dictionary of named parameters and passes it
 * through Betting or Accounts, which pick the endpoint and method prefix, to Invoke, which builds
 * the JSON-RPC envelope. Call posts that envelope through Post and converts the chosen part of the
 * answer to T, or throws. An instance holds only the session token and the caller name. Account
 * also uses the static Call for the identity service's plain JSON calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using ValnoLor.BetfairAPI.TO;

namespace ValnoLor.BetfairAPI
{
    /// <summary>
    /// Sends API-NG JSON-RPC 2.0 requests over HTTPS with the session token and application key.
    /// </summary>
    internal class JsonRpcClient : IClient, IAccountClient, IActivationClient
    {
        /// <summary>
        /// One set of settings serves both writing parameters and reading results: camel-case
        /// names, null members left out, dates as UTC and enums as their names.
        /// </summary>
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            NullValueHandling = NullValueHandling.Ignore,
            DateTimeZoneHandling = DateTimeZoneHandling.Utc,
            Converters = { new StringEnumConverter() }
        };

        private readonly string sessionToken;
        /// <summary>
        /// Starts every error message and is followed by the method, for example "Betfair account
        /// AccountAPING/v1.0/getAccountFunds".
        /// </summary>
        private readonly string caller;

        internal JsonRpcClient(string sessionToken, string caller)
        {
            this.sessionToken = sessionToken;
            this.caller = caller;
        }

        /// <summary>
        /// int.Parse runs before any request is made, so a null or non-numeric maxResults throws
        /// there and not as a BetfairException. A valid value is sent as a JSON integer.
        /// </summary>
        public IList<MarketCatalogue> listMarketCatalogue(MarketFilter marketFilter, ISet<MarketProjection> marketProjections, MarketSort sort, string maxResults, string locale = null)
        {
            return Betting<List<MarketCatalogue>>("listMarketCatalogue", new Dictionary<string, object>
                { { "filter", marketFilter }, { "marketProjection", marketProjections }, { "sort", sort }, { "maxResults", int.Parse(maxResults) }, { "locale", locale } });
        }

        public IList<MarketBook> listMarketBook(IList<string> marketIds, PriceProjection priceProjection)
        {
            return Betting<List<MarketBook>>("listMarketBook", new Dictionary<string, object> { { "marketIds", marketIds }, { "priceProjection", priceProjection } });
        }

        public PlaceExecutionReport placeOrders(string marketId, string customerRef, IList<PlaceInstruction> placeInstructions)
        {
            return Betting<PlaceExecutionReport>("placeOrders", new Dictionary<string, object>
                { { "marketId", marketId }, { "instructions", placeInstructions }, { "customerRef", customerRef } });
        }

        public CurrentOrderSummaryReport listCurrentOrders(ISet<string> betIds, ISet<string> marketIds, string orderProjection, TimeRange placedDateRange,
            TimeRange dateRange, string orderBy, string sortDir, int? fromRecord, int? recordCount)
        {
            return Betting<CurrentOrderSummaryReport>("listCurrentOrders", new Dictionary<string, object>
            {
                { "betIds", betIds }, { "marketIds", marketIds }, { "orderProjection", orderProjection }, { "placedDateRange", placedDateRange },
                { "dateRange", dateRange }, { "orderBy", orderBy }, { "sortDir", sortDir }, { "fromRecord", fromRecord }, { "recordCount", recordCount }
            });
        }

        public ClearedOrderSummaryReport listClearedOrders(BetStatus betStatus, ISet<string> eventTypeIds, ISet<string> eventIds, ISet<string> marketIds,
            ISet<long> runnerIds, ISet<string> betIds, Side? side, TimeRange settledDateRange, string groupBy, bool? includeItemDescription,
            string locale, int? fromRecord, int? recordCount)
        {
            return Betting<ClearedOrderSummaryReport>("listClearedOrders", new Dictionary<string, object>
            {
                { "betStatus", betStatus }, { "eventTypeIds", eventTypeIds }, { "eventIds", eventIds }, { "marketIds", marketIds },
                { "runnerIds", runnerIds }, { "betIds", betIds }, { "side", side }, { "settledDateRange", settledDateRange }, { "groupBy", groupBy },
                { "includeItemDescription", includeItemDescription }, { "locale", locale }, { "fromRecord", fromRecord }, { "recordCount", recordCount }
            });
        }

        public AccountDetailsResponse getAccountDetails()
        {
            // A null argument list becomes an empty params object in Invoke.
            return Accounts<AccountDetailsResponse>("getAccountDetails", null);
        }

        public AccountFundsResponse getAccountFunds()
        {
            return Accounts<AccountFundsResponse>("getAccountFunds", null);
        }

        public string getVendorClientId()
        {
            return Accounts<string>("getVendorClientId", null);
        }

        public Status activateApplicationSubscription(string subscriptionToken)
        {
            return Accounts<Status>("activateApplicationSubscription", new Dictionary<string, object> { { "subscriptionToken", subscriptionToken } });
        }

        private T Betting<T>(string method, Dictionary<string, object> args)
        {
            // ApiSettings.ApiUrl is read on each call, so a changed setting applies to the next
            // request. For example, listMarketBook posts to ApiUrl + "betting/json-rpc/v1" as
            // SportsAPING/v1.0/listMarketBook.
            return Invoke<T>(ApiSettings.ApiUrl + "betting/json-rpc/v1", "SportsAPING/v1.0/" + method, args);
        }

        private T Accounts<T>(string method, Dictionary<string, object> args)
        {
            return Invoke<T>(ApiSettings.ApiUrl + "account/json-rpc/v1", "AccountAPING/v1.0/" + method, args);
        }

        private T Invoke<T>(string url, string method, Dictionary<string, object> args)
        {
            // Parameters left null are not sent.
            var parameters = new JObject();
            // Each value is serialized on its own with the shared settings, so nested objects such
            // as MarketFilter also get camel-case names and enum names.
            foreach (var arg in args ?? new Dictionary<string, object>())
                if (arg.Value != null)
                    parameters[arg.Key] = JToken.FromObject(arg.Value, JsonSerializer.Create(Settings));
            // Each post carries a single request, so a fixed id of 1 is enough.
            var request = new JObject { ["jsonrpc"] = "2.0", ["method"] = method, ["params"] = parameters, ["id"] = 1 };
            // Selects the answer's result member, and the error text is the caller name followed
            // by the full method name.
            return Call<T>(url, request.ToString(Formatting.None), sessionToken, caller + " " + method, a => a["result"]);
        }

        /// <summary>
        /// Posts the body and reads the part of the JSON answer that select picks. An answer with
        /// an error object throws APINGException; no answer or an unreadable one, BetfairException.
        /// </summary>
        internal static T Call<T>(string url, string body, string sessionToken, string what, Func<JObject, JToken> select)
        {
            string json = Post(url, body, sessionToken, what);
            try
            {
                JObject answer = JObject.Parse(json);
                // Checked before select, so an error answer throws APINGException rather than a
                // missing-result error. In keepAlive and logout answers the error is a plain value
                // for LogoutOrKeepAliveError, not an object, so those answers do not throw here.
                if (answer["error"] is JObject error)
                    throw new APINGException(what, error);
                JToken result = select(answer);
                // Null only when the selected member is absent. A JSON null result is still a
                // token and converts to the default of T.
                if (result == null)
                    throw new BetfairException(what + ": the answer holds no result", null);
                return result.ToObject<T>(JsonSerializer.Create(Settings));
            }
            catch (JsonException e)
            {
                // Catches text that cannot be parsed and results that do not fit T. The
                // APINGException and BetfairException thrown above are not JsonExceptions, so they
                // pass through unchanged.
                throw new BetfairException(what + ": unreadable answer: " + e.Message, e);
            }
        }

        private static string Post(string url, string body, string sessionToken, string what)
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.ContentType = "application/json";
                request.Accept = "application/json";
                // Read from Account on each post, so API calls and identity calls carry the same
                // application key.
                request.Headers["X-Application"] = Account.AppKeyLive;
                request.Headers["X-Authentication"] = sessionToken;
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                using (Stream stream = request.GetRequestStream())
                    stream.Write(bytes, 0, bytes.Length);
                // GetResponse throws WebException both when the server cannot be reached and for
                // an HTTP error status, so no body is read in either case and both end in the
                // BetfairException below.
                using (WebResponse response = request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    return reader.ReadToEnd();
            }
            catch (WebException e)
            {
                throw new BetfairException(what + ": no answer from " + url + ": " + e.Message, e);
            }
        }
    }
}
