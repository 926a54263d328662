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
        static readonly string Stubs = Path.GetFullPath(Path.Combine(Bin, "..", "..", "..", "..", "..", "stubs"));
        string dir, url, token;
        Process exchange;

        [OneTimeSetUp]
        public void StartExchange()
        {
            dir = Path.Combine(Path.GetTempPath(), "betfair-refresher-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "exchange.json"), @"{ ""users"": [ { ""username"": ""tester"", ""password"": ""tester-pw"", ""currencyCode"": ""EUR"", ""balance"": 1000 } ],
  ""markets"": [ { ""marketId"": """ + Market + @""", ""marketName"": ""Match Odds"", ""eventName"": ""Arsenal v Chelsea"", ""openDate"": ""2031-05-01T18:00:00Z"",
    ""runners"": [ { ""selectionId"": 47999, ""runnerName"": ""Arsenal"", ""back"": [[3.0, 120]], ""lay"": [[3.05, 80], [3.1, 200]] },
                 { ""selectionId"": 58805, ""runnerName"": ""Chelsea"", ""back"": [[4.2, 90]], ""lay"": [[4.3, 60]] } ] } ] }");
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            exchange = Process.Start(new ProcessStartInfo("mono", Path.Combine(Stubs, "Betfair", "bin", "Debug", "net48", "Betfair.exe") + " " + dir + "/exchange.json " + url)
                { UseShellExecute = false, RedirectStandardOutput = true });
            StringAssert.StartsWith("LISTENING", exchange.StandardOutput.ReadLine());
            exchange.StandardOutput.ReadToEndAsync();
            ApiSettings.ApiUrl = url + "exchange/";
            ApiSettings.IdentityUrl = url + "api/";
            using (var web = new WebClient())
            {
                web.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                web.UploadString(url + "api/login", "username=tester&password=tester-pw");
                token = Regex.Match(web.ResponseHeaders["Set-Cookie"], "ssoid=([^;,]+)").Groups[1].Value;
            }
        }

        [OneTimeTearDown]
        public void StopExchange()
        {
            if (exchange != null && !exchange.HasExited) exchange.Kill();
            Directory.Delete(dir, true);
        }

        [Test]
        public void LayLegTakesTheBestLayPrice()
        {
            // A matched-betting arb: back Arsenal at Bet365, lay Arsenal on the exchange.
            var match = new MatchEntityLight { EventID = 1, EventName = "Arsenal v Chelsea", Sport = "Soccer", LastBetDate = DateTime.Now.AddDays(1), MatchID = "match1" };
            match.Participants.Add(new ParticipantEntityLight { MasterName = "Arsenal", Name = "Arsenal", MasterID = 1, Sport = "Soccer" });
            match.Participants.Add(new ParticipantEntityLight { MasterName = "Chelsea", Name = "Chelsea", MasterID = 2, Sport = "Soccer" });
            var back = new OddsEntityLight { OddsID = "back1", Bookmaker = "Bet365", Bookie = BookmakerEnum.Bet365, Odds = 3.2m, Back = true, Outcome = "Home",
                OddsType = OddsType.Win, MatchID = match.MatchID, LastBetDate = DateTime.Now.AddDays(1) };
            var lay = new OddsEntityLight { OddsID = "lay1", Bookmaker = "Betfair", Bookie = BookmakerEnum.Betfair, Odds = 3.0m, MarketDepth = 10m, Back = false, Outcome = "Home",
                OddsType = OddsType.Win, MatchID = match.MatchID, LastBetDate = DateTime.Now.AddDays(1), OddsInfo = "{\"FullMarketId\":\"" + Market + "\",\"SelectionId\":47999}" };
            var arb = new ArbEntityLight("A1") { ArbID = "arb1", MatchID = match.MatchID, Match = match, ArbType = "Arb", Reliability = 100, Created = DateTime.Now };
            arb.Outcomes[0].Add(back);
            arb.Outcomes[1].Add(lay);
            arb.TopOutcomes = new[] { back, lay };
            IArbData data = new ArbData(NormalizerFactory.Get(ApplicationCode.MB).Normalize(new[] { arb }));

            bool changed;
            var refreshed = new BetfairRefresher(new BookmakerSettingCollection(), ApplicationCode.MB).Refresh(data, token, s => { }, out changed);

            var layOdds = refreshed.EntityList.OfType<OddsEntityLight>().Single(o => o.OddsID == "lay1");
            Assert.IsTrue(changed);
            Assert.AreEqual(3.05m, layOdds.Odds);
        }
    }
}
