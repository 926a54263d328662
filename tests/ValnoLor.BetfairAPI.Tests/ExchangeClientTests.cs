// Part tests of 014 (the exchange client) against the stand-in stubs/Betfair on https://localhost:8454 (app.config).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using NUnit.Framework;
using ValnoLor.BetfairAPI;
using ValnoLor.BetfairAPI.TO;
using ValnoLor.Common.Constants;

namespace ValnoLor.BetfairAPI.Tests
{
    /// <summary>
    /// All tests talk to one exchange process that starts once per fixture; each test logs in for
    /// its own session, and the tests run one at a time.
    /// </summary>
    [TestFixture, NonParallelizable, Timeout(60000)]
    public class ExchangeClientTests
    {
        /// <summary>
        /// The base address that both of the client's configured URLs and the direct login post
        /// must start with.
        /// </summary>
        const string Site = "https://localhost:8454/";
        string dir;
        Process exchange;

        [OneTimeSetUp]
        public void StartExchange()
        {
            // The client's configuration is checked before anything starts, so a client pointing
            // elsewhere fails setup instead of reaching another host.
            StringAssert.StartsWith(Site, ApiSettings.ApiUrl, "app.config must point the client at the stand-in");
            StringAssert.StartsWith(Site, ApiSettings.IdentityUrl);
            dir = Path.Combine(Path.GetTempPath(), "betfair-api-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The exchange's whole starting state. Its minimum stake of 2 refuses the stake-1
            // order, and one user (balance 500, vendor id 100001) is the one Login posts. The
            // first runner in 1.100 has six back levels out of order, so the ladder test checks
            // both sorting and the depth cap. In 1.200, one selection has two handicap lines (-0.5
            // at 2.0, -1.5 at 3.1), so an order must pick its line by handicap. Market 1.900
            // opened in the past.
            File.WriteAllText(Path.Combine(dir, "exchange.json"), @"{ ""minimumStake"": 2, ""subscriptionTokens"": [ ""vendor-token-1"" ],
  ""users"": [ { ""username"": ""tester"", ""password"": ""tester-pw"", ""firstName"": ""Test"", ""lastName"": ""User"", ""currencyCode"": ""GBP"", ""balance"": 500, ""vendorClientId"": ""100001"" } ],
  ""markets"": [ { ""marketId"": ""1.100"", ""marketName"": ""Match Odds"", ""eventName"": ""Arsenal v Chelsea"", ""openDate"": ""2031-05-01T18:00:00Z"",
    ""runners"": [ { ""selectionId"": 11, ""runnerName"": ""Arsenal"", ""back"": [[2.4, 5], [2.5, 10], [2.48, 20], [2.46, 5], [2.44, 5], [2.42, 5]], ""lay"": [[2.56, 7], [2.54, 10]] },
                 { ""selectionId"": 12, ""runnerName"": ""Chelsea"", ""back"": [[3.0, 50]], ""lay"": [[3.1, 50]] } ] },
  { ""marketId"": ""1.200"", ""marketName"": ""Asian Handicap"", ""eventName"": ""Arsenal v Chelsea"", ""openDate"": ""2031-05-01T18:00:00Z"",
    ""runners"": [ { ""selectionId"": 11, ""runnerName"": ""Arsenal"", ""handicap"": -0.5, ""back"": [[2.0, 100]] },
                 { ""selectionId"": 11, ""runnerName"": ""Arsenal"", ""handicap"": -1.5, ""back"": [[3.1, 100]] } ] },
  { ""marketId"": ""1.900"", ""marketName"": ""Match Odds"", ""eventName"": ""Old v Match"", ""openDate"": ""2020-01-01T18:00:00Z"",
    ""runners"": [ { ""selectionId"": 21, ""runnerName"": ""Old"", ""back"": [[1.5, 10]] } ] } ] }");
            string bin = Path.GetDirectoryName(typeof(ExchangeClientTests).Assembly.Location);
            // Climbs five directories from the test output folder to reach the built exchange
            // executable, so it depends on that folder layout.
            string exe = Path.GetFullPath(Path.Combine(bin, "..", "..", "..", "..", "..", "stubs", "Betfair", "bin", "Debug", "net48", "Betfair.exe"));
            // Starts the exchange under mono with the config path and the base address as
            // arguments. Standard output is redirected so setup can wait for it to be ready.
            exchange = Process.Start(new ProcessStartInfo("mono", exe + " " + dir + "/exchange.json " + Site) { UseShellExecute = false, RedirectStandardOutput = true });
            // ReadLine blocks until the first output line arrives, so no test connects before the
            // exchange reports it is listening.
            StringAssert.StartsWith("LISTENING", exchange.StandardOutput.ReadLine());
            // Keeps reading the rest of the output in the background, so the redirected pipe does
            // not fill up.
            exchange.StandardOutput.ReadToEndAsync();
        }

        [OneTimeTearDown]
        public void StopExchange()
        {
            // Only a process that is still running is killed, and it is stopped before its config
            // directory is deleted.
            if (exchange != null && !exchange.HasExited) exchange.Kill();
            Directory.Delete(dir, true);
        }

        /// <summary>The SSO login page's form post, as the login window sends it; the session token is the ssoid cookie.</summary>
        static string Login()
        {
            var request = (HttpWebRequest)WebRequest.Create(Site + "api/login");
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            // The cookie container must be set before the request is sent, so the ssoid cookie in
            // the response is captured.
            request.CookieContainer = new CookieContainer();
            byte[] body = Encoding.UTF8.GetBytes("username=tester&password=tester-pw");
            using (var s = request.GetRequestStream()) s.Write(body, 0, body.Length);
            using (request.GetResponse()) { }
            // If the login sets no ssoid cookie, the indexer gives null and reading Value throws.
            return request.CookieContainer.GetCookies(new Uri(Site))["ssoid"].Value;
        }

        /// <summary>
        /// Builds a LIMIT back order with LAPSE persistence. The handicap stays null except for
        /// Asian handicap lines.
        /// </summary>
        static PlaceInstruction Back(long selection, double price, double size, double? handicap = null)
        {
            return new PlaceInstruction { OrderType = OrderType.LIMIT, SelectionId = selection, Side = Side.BACK, Handicap = handicap,
                LimitOrder = new LimitOrder { Size = size, Price = price, PersistenceType = PersistenceType.LAPSE } };
        }

        // BetfairClient.LoggedIn and the controllers compare KeepAlive's status (no exception) before making clients; logout ends the session.
        [Test]
        public void KeepAliveAndLogoutFollowTheSession()
        {
            string token = Login();
            var alive = Account.KeepAlive(token, BookmakerEnum.BetFairV2);
            Assert.AreEqual(KeepAliveStatus.Success, alive.Status);
            Assert.AreEqual(LogoutOrKeepAliveError.OK, alive.Error);
            // A token the exchange never issued gives NO_SESSION.
            var unknown = Account.KeepAlive("no-such-session", BookmakerEnum.Betfair);
            Assert.AreNotEqual(KeepAliveStatus.SUCCESS, unknown.Status);
            Assert.AreEqual(LogoutOrKeepAliveError.NO_SESSION, unknown.Error);
            Assert.AreEqual(LogoutStatus.OK, Account.Logout(token, BookmakerEnum.Betfair).Status);
            // After logout, the same token no longer keeps a session alive.
            Assert.AreEqual(KeepAliveStatus.FAIL, Account.KeepAlive(token, BookmakerEnum.Betfair).Status);
            // A second logout with that token reports ALREADY_LOGGED_OUT, not OK.
            var again = Account.Logout(token, BookmakerEnum.Betfair);
            Assert.AreEqual(LogoutStatus.FAIL, again.Status);
            Assert.AreEqual(LogoutOrKeepAliveError.ALREADY_LOGGED_OUT, again.Error);
        }

        // An expired session is an APINGException (the refresher catches it) naming the exchange's error code;
        // an exchange that does not answer is a BetfairException (the panel and bets form catch that), never a raw WebException.
        [Test]
        public void ExpiredSessionsAndMissingExchangeAreBetfairExceptions()
        {
            string token = Login();
            // Logging out leaves a token whose session has ended; creating a client with it still
            // works, and the error only comes on the call.
            Account.Logout(token, BookmakerEnum.Betfair);
            var book = Assert.Throws<APINGException>(() => ClientFactory.CreateClient(token, BookmakerEnum.BetFairV2).listMarketBook(new List<string> { "1.100" }, new PriceProjection()));
            StringAssert.Contains("INVALID_SESSION_INFORMATION", book.Message);
            var funds = Assert.Throws<APINGException>(() => ClientFactory.CreateAccountClient(token).getAccountFunds());
            StringAssert.Contains("INVALID_SESSION_INFORMATION", funds.Message);
            // ApiUrl is saved and restored in finally, so later tests reach the exchange again.
            string api = ApiSettings.ApiUrl;
            try
            {
                // Nothing listens on port 1, so the request cannot connect. Login still works
                // because it posts to Site, not to ApiUrl.
                ApiSettings.ApiUrl = "https://localhost:1/exchange/";
                var down = Assert.Throws<BetfairException>(() => ClientFactory.CreateClient(Login(), BookmakerEnum.Betfair).listMarketBook(new List<string> { "1.100" }, new PriceProjection()));
                // The BetfairException keeps the WebException as its inner exception.
                Assert.IsInstanceOf<WebException>(down.InnerException);
            }
            finally { ApiSettings.ApiUrl = api; }
        }

        // The panel's names (listMarketCatalogue) and the refresher's ladder (listMarketBook, EX_BEST_OFFERS depth 5):
        // back prices best (highest) first, lay lowest first, no deeper than asked.
        [Test]
        public void CatalogueAndLadderForThePanelAndTheRefresher()
        {
            var client = ClientFactory.CreateClient(Login(), BookmakerEnum.BetFairV2);
            var projections = new HashSet<MarketProjection> { MarketProjection.EVENT, MarketProjection.RUNNER_DESCRIPTION, MarketProjection.MARKET_START_TIME };
            // Asks for at most one result (the "1" argument) from a filter that names a single
            // market.
            var catalogue = client.listMarketCatalogue(new MarketFilter { MarketIds = new HashSet<string> { "1.100" } }, projections, MarketSort.FIRST_TO_START, "1").Single();
            Assert.AreEqual("Match Odds", catalogue.MarketName);
            Assert.AreEqual("Arsenal v Chelsea", catalogue.Event.Name);
            CollectionAssert.AreEqual(new[] { "Arsenal", "Chelsea" }, catalogue.Runners.Select(r => r.RunnerName));
            var priceData = new HashSet<PriceData> { PriceData.EX_BEST_OFFERS };
            var projection = new PriceProjection { PriceData = priceData, ExBestOffersOverrides = new ExBestOffersOverrides { BestPricesDepth = 5 }, Virtualise = true };
            var arsenal = client.listMarketBook(new List<string> { "1.100" }, projection).Single().Runners.Single(r => r.SelectionId == 11).ExchangePrices;
            // The six levels 2.4, 2.5, 2.48, 2.46, 2.44, 2.42 are sorted highest first and cut to
            // five, so 2.4 drops out.
            CollectionAssert.AreEqual(new[] { 2.5, 2.48, 2.46, 2.44, 2.42 }, arsenal.AvailableToBack.Select(p => p.Price));
            // The size at the best back level, 2.5.
            Assert.AreEqual(10, arsenal.AvailableToBack[0].Size);
            // Lay prices come lowest first: 2.54 before 2.56.
            CollectionAssert.AreEqual(new[] { 2.54, 2.56 }, arsenal.AvailableToLay.Select(p => p.Price));
        }

        // A refused order reports BET_ACTION_ERROR with the instruction's INVALID_BET_SIZE (BetPlacementResult tells both);
        // an accepted one on an Asian handicap line is matched at that line's price and its stake leaves the funds.
        [Test]
        public void PlaceOrdersReportsRefusalsAndMatches()
        {
            string token = Login();
            var client = ClientFactory.CreateClient(token, BookmakerEnum.Betfair);
            // A stake of 1 is below the minimum of 2, so the order is refused.
            var refused = client.placeOrders("1.100", "ref", new List<PlaceInstruction> { Back(11, 2.5, 1) });
            Assert.AreEqual(ExecutionReportStatus.FAILURE, refused.Status);
            Assert.AreEqual(ExecutionReportErrorCode.BET_ACTION_ERROR, refused.ErrorCode);
            Assert.AreEqual(InstructionReportErrorCode.INVALID_BET_SIZE, refused.InstructionReports.Single().ErrorCode);
            // The description lookup has an entry for this error code.
            StringAssert.DoesNotContain("Unknown", ExecutionReportErrorCodeDescription.GetDescription(refused.ErrorCode));
            var account = ClientFactory.CreateAccountClient(token);
            double before = account.getAccountFunds().AvailableToBetBalance;
            // A back order at 3.0 on the -1.5 line matches at that line's offer of 3.1, not at the
            // -0.5 line's 2.0.
            var placed = client.placeOrders("1.200", "ref", new List<PlaceInstruction> { Back(11, 3.0, 4, -1.5) });
            Assert.AreEqual(ExecutionReportStatus.SUCCESS, placed.Status);
            Assert.IsNull(placed.ErrorCode);
            var report = placed.InstructionReports.Single();
            Assert.AreEqual(4, report.SizeMatched);
            Assert.AreEqual(3.1, report.AveragePriceMatched);
            Assert.AreEqual(-1.5, report.Instruction.Handicap);
            // The available balance drops by exactly the matched stake of 4; the 1e-9 tolerance
            // allows for double rounding.
            Assert.AreEqual(before - 4, account.getAccountFunds().AvailableToBetBalance, 1e-9);
        }

        // The bets form lists current orders placed in the last 30 days (local times sent as UTC) and cleared ones by status with descriptions.
        [Test]
        public void BetHistoryListsCurrentAndClearedOrders()
        {
            var client = ClientFactory.CreateClient(Login(), BookmakerEnum.Betfair);
            // A back at 10 against an offer of 3.0 does not match, so the order stays current with
            // nothing matched.
            Assert.AreEqual(ExecutionReportStatus.SUCCESS, client.placeOrders("1.100", "h", new List<PlaceInstruction> { Back(12, 10, 2) }).Status);
            // This order goes on market 1.900, which has already started; the test expects it
            // among the LAPSED cleared orders.
            Assert.AreEqual(ExecutionReportStatus.SUCCESS, client.placeOrders("1.900", "h", new List<PlaceInstruction> { Back(21, 2, 2) }).Status);
            // The range runs from 30 days ago to one minute ahead, so orders placed just now fall
            // inside it.
            var range = new TimeRange { From = DateTime.Now.AddDays(-30), To = DateTime.Now.AddMinutes(1) };
            var current = client.listCurrentOrders(null, null, null, null, range, null, null, null, null).CurrentOrders;
            var mine = current.Single(o => o.MarketId == "1.100" && o.SelectionId == 12);
            Assert.AreEqual(10, mine.PriceSize.Price);
            Assert.AreEqual(0, mine.SizeMatched);
            // A window that ends 30 days ago holds none of the orders placed by this test.
            Assert.IsEmpty(client.listCurrentOrders(null, null, null, null, new TimeRange { From = DateTime.Now.AddDays(-60), To = DateTime.Now.AddDays(-30) }, null, null, null, null).CurrentOrders);
            var lapsed = client.listClearedOrders(BetStatus.LAPSED, null, null, null, null, null, null, range, null, true, null, null, null).ClearedOrders.Single();
            Assert.AreEqual("Old v Match", lapsed.ItemDescription.EventDesc);
            Assert.AreEqual("Old", lapsed.ItemDescription.RunnerDesc);
            Assert.AreEqual("BACK", lapsed.Side);
            // Nothing has been settled, so the SETTLED list is empty.
            Assert.IsEmpty(client.listClearedOrders(BetStatus.SETTLED, null, null, null, null, null, null, range, null, true, null, null, null).ClearedOrders);
        }

        // After the SSO login the program sends the vendor client id to the feed and activates the token it hands back, once.
        [Test]
        public void AccountAndVendorSubscription()
        {
            string token = Login();
            var details = ClientFactory.CreateAccountClient(token).getAccountDetails();
            Assert.AreEqual("GBP", details.CurrencyCode);
            Assert.AreEqual("Test User", details.FirstName + " " + details.LastName);
            var activation = ClientFactory.CreateActivationClient(token);
            Assert.AreEqual("100001", activation.getVendorClientId());
            // The first activation of the configured token succeeds.
            Assert.AreEqual(Status.SUCCESS, activation.activateApplicationSubscription("vendor-token-1"));
            // Activating the same token a second time is refused with INVALID_SUBSCRIPTION_TOKEN.
            StringAssert.Contains("INVALID_SUBSCRIPTION_TOKEN", Assert.Throws<APINGException>(() => activation.activateApplicationSubscription("vendor-token-1")).Message);
        }
    }
}
