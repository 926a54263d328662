// Stand-in for the Betfair exchange's web front: its SSO login page, the identity calls keepAlive and logout,
// and the JSON-RPC endpoints betting/json-rpc/v1 and account/json-rpc/v1, served with HttpListener.
// Usage: mono Betfair.exe [data.json] [prefix ...]   (default: sample-data.json beside the program, https://localhost:8444/
// and https://127.0.0.1:8444/; Mono's client checks the certificate by host name, so callers use localhost).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using ValnoLor.BetfairAPI;
using ValnoLor.BetfairAPI.TO;

namespace BetfairStandIn
{
    static class Program
    {
        // As 014's client reads and writes: camelCase, enums by name, nulls left out, times in UTC.
        static readonly JsonSerializer Json = JsonSerializer.Create(new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver(), NullValueHandling = NullValueHandling.Ignore,
            DateTimeZoneHandling = DateTimeZoneHandling.Utc, Converters = { new StringEnumConverter() }
        });

        static Exchange exchange;

        static int Main(string[] args)
        {
            string file = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-data.json");
            var prefixes = args.Length > 1 ? args.Skip(1).ToList() : new List<string> { "https://localhost:8444/", "https://127.0.0.1:8444/" };
            exchange = new Exchange(file);
            var listener = new HttpListener();
            prefixes.ForEach(listener.Prefixes.Add);
            listener.Start();
            Console.WriteLine("LISTENING " + string.Join(" ", prefixes));
            while (true)
            {
                var context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    try { Serve(context); }
                    catch (Exception e) { Console.WriteLine(e.Message); } // e.g. a request HttpListener has already answered
                });
            }
        }

        static void Serve(HttpListenerContext c)
        {
            var request = c.Request;
            string path = request.Url.AbsolutePath, body, type = "application/json", answer;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            // Only this session header is checked; the X-Application key is merely echoed by
            // keepAlive and logout, whereas the real service refuses calls with a missing or
            // unknown application key.
            var token = request.Headers["X-Authentication"];
            int status = 200;
            try
            {
                lock (exchange)
                {
                    exchange.Refresh();
                    if (path.EndsWith("/json-rpc/v1") && request.HttpMethod == "POST") answer = Rpc(body, token, path.EndsWith("/account/json-rpc/v1"));
                    else if (path.EndsWith("/keepAlive")) { var k = exchange.KeepAlive(token); answer = Identity(k.Status == KeepAliveStatus.SUCCESS, k.Error, request); }
                    else if (path.EndsWith("/logout")) { var l = exchange.Logout(token); answer = Identity(l.Status == LogoutStatus.SUCCESS, l.Error, request); }
                    else
                    {
                        type = "text/html; charset=utf-8";
                        var form = System.Web.HttpUtility.ParseQueryString(request.HttpMethod == "POST" ? body : request.Url.Query);
                        if (path.EndsWith("/view/login"))
                        {
                            LoginPage.SetCookies(c.Response, request.Url.Host, null);
                            answer = LoginPage.Form(form["product"], form["url"], null);
                        }
                        else if (path.EndsWith("/api/login") && request.HttpMethod == "POST")
                        {
                            var ssoid = exchange.Login(form["username"], form["password"]);
                            if (ssoid == null) answer = LoginPage.Form(form["product"], form["url"], "Wrong user name or password.");
                            else
                            {
                                LoginPage.SetCookies(c.Response, request.Url.Host, ssoid);
                                answer = LoginPage.LoggedIn(form["url"]);
                            }
                        }
                        else { status = 404; answer = "<html><body><h1>Not found</h1></body></html>"; }
                    }
                }
            }
            catch (Exception e)
            {
                status = 500;
                answer = e.Message;
                Console.WriteLine(e);
            }
            Console.WriteLine("{0} {1} {2} -> {3}", request.HttpMethod, request.Url.Host, path, status);
            var bytes = Encoding.UTF8.GetBytes(answer);
            c.Response.StatusCode = status;
            c.Response.ContentType = type;
            c.Response.ContentLength64 = bytes.Length;
            c.Response.OutputStream.Write(bytes, 0, bytes.Length);
            c.Response.Close();
        }

        /// <summary>keepAlive and logout answer as the exchange does; 014's status enums name SUCCESS more ways than one.</summary>
        static string Identity(bool ok, LogoutOrKeepAliveError error, HttpListenerRequest r)
        {
            return new JObject { ["token"] = r.Headers["X-Authentication"] ?? "", ["product"] = r.Headers["X-Application"] ?? "",
                ["status"] = ok ? "SUCCESS" : "FAIL", ["error"] = JToken.FromObject(error, Json) }.ToString(Formatting.None);
        }

        static T Arg<T>(JObject p, string name) { return p[name] == null ? default(T) : p[name].ToObject<T>(Json); }

        /// <summary>One JSON-RPC 2.0 call; errors are answered as the exchange does (code -32099, data.APINGException).</summary>
        static string Rpc(string body, string token, bool account)
        {
            var answer = new JObject { ["jsonrpc"] = "2.0" };
            try
            {
                JObject call;
                try { call = JObject.Parse(body); }
                catch (JsonException) { return Error(answer, -32700, "Parse error"); }
                answer["id"] = call["id"];
                // Only the text after the last slash is used, so any prefix is accepted and the
                // URL alone picks the betting or account set; the real service expects full names
                // such as SportsAPING/v1.0/listMarketCatalogue or
                // AccountAPING/v1.0/getAccountFunds.
                var method = ((string)call["method"] ?? "").Split('/').Last();
                var p = call["params"] as JObject ?? new JObject();
                var user = exchange.Session(token);
                if (user == null) throw new ApiError(token == null ? "NO_SESSION" : "INVALID_SESSION_INFORMATION");
                object result;
                try { result = account ? Account(method, user, p) : Betting(method, user, p); }
                catch (JsonException e) { throw new ApiError("INVALID_INPUT_DATA", e.Message); }
                if (result == null) return Error(answer, -32601, "Method not found");
                answer["result"] = JToken.FromObject(result, Json);
            }
            catch (ApiError e)
            {
                var name = account ? "AccountAPINGException" : "APINGException";
                answer["error"] = new JObject
                {
                    ["code"] = -32099, ["message"] = e.Code,
                    ["data"] = new JObject { ["exceptionname"] = name, [name] = new JObject { ["errorCode"] = e.Code, ["errorDetails"] = e.Message, ["requestUUID"] = Guid.NewGuid().ToString() } }
                };
            }
            return answer.ToString(Formatting.None);
        }

        static string Error(JObject answer, int code, string message)
        {
            answer["error"] = new JObject { ["code"] = code, ["message"] = message };
            return answer.ToString(Formatting.None);
        }

        static object Betting(string method, UserData u, JObject p)
        {
            switch (method)
            {
                case "listMarketCatalogue": return exchange.Catalogue(Arg<MarketFilter>(p, "filter"), Arg<HashSet<MarketProjection>>(p, "marketProjection"), Arg<int?>(p, "maxResults"));
                case "listMarketBook": return exchange.Book(Arg<List<string>>(p, "marketIds"), Arg<PriceProjection>(p, "priceProjection"));
                case "placeOrders": return exchange.Place(u, Arg<string>(p, "marketId"), Arg<List<PlaceInstruction>>(p, "instructions"));
                case "listCurrentOrders":
                    return exchange.Current(u, Arg<HashSet<string>>(p, "betIds"), Arg<HashSet<string>>(p, "marketIds"), Arg<TimeRange>(p, "placedDateRange"),
                        Arg<TimeRange>(p, "dateRange"), Arg<string>(p, "sortDir"), Arg<int?>(p, "fromRecord"), Arg<int?>(p, "recordCount"));
                case "listClearedOrders":
                    if (p["betStatus"] == null) throw new ApiError("INVALID_INPUT_DATA", "betStatus is required");
                    return exchange.Cleared(u, Arg<BetStatus>(p, "betStatus"), Arg<HashSet<string>>(p, "marketIds"), Arg<HashSet<long>>(p, "runnerIds"),
                        Arg<HashSet<string>>(p, "betIds"), Arg<Side?>(p, "side"), Arg<TimeRange>(p, "settledDateRange"), Arg<bool?>(p, "includeItemDescription"),
                        Arg<int?>(p, "fromRecord"), Arg<int?>(p, "recordCount"));
                default: return null;
            }
        }

        static object Account(string method, UserData u, JObject p)
        {
            switch (method)
            {
                case "getAccountDetails": return exchange.AccountDetails(u);
                case "getAccountFunds": return exchange.Funds(u);
                case "getVendorClientId": return u.VendorClientId ?? "";
                case "activateApplicationSubscription": return exchange.Activate(Arg<string>(p, "subscriptionToken"));
                default: return null;
            }
        }
    }
}
