/*
 * Checks that the Betfair refresher replaces an exchange leg's odds with the live price from a
 * local exchange process. StartExchange writes a one-market exchange.json to a temp folder, starts
 * the exchange executable under mono on a free loopback port, points the static ApiSettings at it
 * and logs in for a session token. Each test then builds a two-leg arb through Refresh and checks
 * the second leg's new values. Tests run one at a time because they share that process, token and
 * static settings.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using NUnit.Framework;
using ValnoLor.BetfairAPI;
using ValnoLor.Bookmaker;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.Transport;
using ValnoLor.LightWeightModel.Utils;

namespace ValnoLor.Client.Common.Tests
{
    // The Betfair refresher against the exchange stand-in (stubs/Betfair), served over http on a free port of 127.0.0.1.
    [TestFixture, NonParallelizable]
    public class BetfairRefresherTests
    {
        const string Market = "1.300000001";
        static readonly string Bin = Path.GetDirectoryName(typeof(BetfairRefresherTests).Assembly.Location);
        /// <summary>
        /// Five directories up from the test assembly's folder, where the stubs folder with the
        /// exchange executable is expected.
        /// </summary>
        static readonly string Stubs = Path.GetFullPath(Path.Combine(Bin, "..", "..", "..", "..", "..", "stubs"));
        string dir, url, token;
        Process exchange;

        [OneTimeSetUp]
        public void StartExchange()
        {
            dir = Path.Combine(Path.GetTempPath(), "betfair-refresher-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The selection ids 47999 and 58805 here are the ones the tests pass to Odds, so each
            // exchange leg finds its runner in this market.
            File.WriteAllText(Path.Combine(dir, "exchange.json"), @"{ ""users"": [ { ""username"": ""tester"", ""password"": ""tester-pw"", ""currencyCode"": ""EUR"", ""balance"": 1000 } ],
  ""markets"": [ { ""marketId"": """ + Market + @""", ""marketName"": ""Match Odds"", ""eventName"": ""Arsenal v Chelsea"", ""openDate"": ""2031-05-01T18:00:00Z"",
    ""runners"": [ { ""selectionId"": 47999, ""runnerName"": ""Arsenal"", ""back"": [[3.0, 120]], ""lay"": [[3.05, 80], [3.1, 200]] },
                 { ""selectionId"": 58805, ""runnerName"": ""Chelsea"", ""back"": [[4.2, 90]], ""lay"": [[4.3, 60]] } ] } ] }");
            // Binding to port 0 makes the system pick a free port; the listener is stopped so the
            // exchange process can take that port.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            exchange = Process.Start(new ProcessStartInfo("mono", Path.Combine(Stubs, "Betfair", "bin", "Debug", "net48", "Betfair.exe") + " " + dir + "/exchange.json " + url)
                { UseShellExecute = false, RedirectStandardOutput = true });
            // Blocks until the process prints LISTENING, so the login below only runs once the
            // server accepts requests.
            StringAssert.StartsWith("LISTENING", exchange.StandardOutput.ReadLine());
            // Keeps reading the rest of the redirected output so the child never blocks on a full
            // pipe.
            exchange.StandardOutput.ReadToEndAsync();
            ApiSettings.ApiUrl = url + "exchange/";
            ApiSettings.IdentityUrl = url + "api/";
            using (var web = new WebClient())
            {
                web.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                web.UploadString(url + "api/login", "username=tester&password=tester-pw");
                // The session token is the ssoid cookie value from the login response; Refresh
                // sends it to the exchange.
                token = Regex.Match(web.ResponseHeaders["Set-Cookie"], "ssoid=([^;,]+)").Groups[1].Value;
            }
        }

        [OneTimeTearDown]
        public void StopExchange()
        {
            if (exchange != null && !exchange.HasExited) exchange.Kill();
            Directory.Delete(dir, true);
        }

        static OddsEntityLight Odds(string id, BookmakerEnum bookie, decimal odds, bool back, string outcome, long selectionId = 0)
        {
            // Only exchange legs get a selectionId, so only they carry OddsInfo with the market
            // and runner; a bookmaker leg has null there.
            return new OddsEntityLight { OddsID = id, Bookmaker = bookie.ToString(), Bookie = bookie, Odds = odds, MarketDepth = 10m, Back = back, Outcome = outcome,
                OddsType = OddsType.Win, MatchID = "match1", LastBetDate = DateTime.Now.AddDays(1),
                OddsInfo = selectionId == 0 ? null : "{\"FullMarketId\":\"" + Market + "\",\"SelectionId\":" + selectionId + "}" };
        }

        // Refreshes a two-way arb of the given legs (group A1) and returns the refreshed odds of the second leg.
        OddsEntityLight Refresh(string code, OddsEntityLight first, OddsEntityLight second, out bool changed)
        {
            var match = new MatchEntityLight { EventID = 1, EventName = "Arsenal v Chelsea", Sport = "Soccer", LastBetDate = DateTime.Now.AddDays(1), MatchID = "match1" };
            match.Participants.Add(new ParticipantEntityLight { MasterName = "Arsenal", Name = "Arsenal", MasterID = 1, Sport = "Soccer" });
            match.Participants.Add(new ParticipantEntityLight { MasterName = "Chelsea", Name = "Chelsea", MasterID = 2, Sport = "Soccer" });
            var arb = new ArbEntityLight("A1") { ArbID = "arb1", MatchID = match.MatchID, Match = match, ArbType = "Arb", Reliability = 100, Created = DateTime.Now };
            arb.Outcomes[0].Add(first);
            arb.Outcomes[1].Add(second);
            arb.TopOutcomes = new[] { first, second };
            IArbData data = new ArbData(NormalizerFactory.Get(code).Normalize(new[] { arb }));
            // Empty bookmaker settings and a no-op status callback; changed reports whether the
            // refresher altered any odds.
            var refreshed = new BetfairRefresher(new BookmakerSettingCollection(), code).Refresh(data, token, s => { }, out changed);
            // Single throws unless the second leg's id appears exactly once in the refreshed list.
            return refreshed.EntityList.OfType<OddsEntityLight>().Single(o => o.OddsID == second.OddsID);
        }

        [Test]
        public void LayLegTakesTheBestLayPrice()
        {
            // A matched-betting arb: back Arsenal at Bet365, lay Arsenal on the exchange.
            bool changed;
            var lay = Refresh(ApplicationCode.MB, Odds("back1", BookmakerEnum.Bet365, 3.2m, true, "Home"), Odds("lay1", BookmakerEnum.Betfair, 3.0m, false, "Home", 47999), out changed);
            Assert.IsTrue(changed);
            // A lay leg quoted at 3.0 takes the first lay level in exchange.json, 3.05 (with 80
            // available), not the deeper 3.1.
            Assert.AreEqual(3.05m, lay.Odds);
        }

        [Test]
        public void BackLegTakesBothTheNewPriceAndItsDepth()
        {
            bool changed;
            var back = Refresh(ApplicationCode.RB, Odds("back1", BookmakerEnum.Bet365, 3.2m, true, "Home"), Odds("back2", BookmakerEnum.Betfair, 4.0m, true, "Away", 58805), out changed);
            Assert.IsTrue(changed);
            Assert.AreEqual(4.2m, back.Odds);
            // The back leg moves from 4.0 to the exchange's 4.2, and its depth moves from 10 to
            // the 90 available at that price.
            Assert.AreEqual(90m, back.MarketDepth);
        }
    }
}
