/*
 * Tests the bookmaker autosurf: the factory that picks a surfer for each bookmaker, the odds and
 * line checks, the stored logins, and the step machine as it runs on real Gecko pages. The helpers
 * build one fixed home bet, a surfer with a status, and a browser that records and cancels every
 * navigation, so a page loaded from HTML stays in place while the steps run. Each step test loads
 * a page, calls RunNextStep with the step type to start from, then checks AutoSurfEnabled and the
 * type name of NextStep. Where the step runs on another thread, the test polls for the result.
 * Tests that need real requests serve files from a temp folder on a free local port, route Gecko
 * to it through its preferences, and reset the shared state (the login singleton, the thread
 * culture, the preferences) in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using BookmakerSites;
using Gecko;
using NUnit.Framework;
using ValnoLor.AutoSurf.Bookmaker;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf.Tests
{
    /// <summary>
    /// The tests change process-wide state (LoginInfo.Instance, the thread culture, Gecko
    /// preferences), so they must not run in parallel. Each test gets 60 s, which is longer than
    /// the 20 s limit in Until.
    /// </summary>
    [TestFixture, NonParallelizable, Timeout(60000)]
    public class AutoSurfTests
    {
        /// <summary>
        /// Every bet built by Info uses this address as its event page. The step tests expect it as
        /// the first navigation a surfer makes.
        /// </summary>
        const string EventUrl = "https://www.18bet.com/en/soccer/arsenal-chelsea";

        /// <summary>
        /// Builds a bet on the home side of one match one day ahead. The line goes in twice, as an
        /// invariant-culture string and as a decimal, so -0.25 stays "-0.25" even under a comma
        /// culture. The domain is the bookmaker's default.
        /// </summary>
        static AutoSurfInfo Info(AutoSurfBookmaker bm, decimal odds, bool back = true, string oddsType = OddsType.Threeway, decimal line = 0, bool doLogin = false,
            string oddsInfo = "5501@@@h", string gameLengthRule = "", SportEnum sport = SportEnum.Soccer)
        {
            // The positional arguments must keep the constructor's order. Apart from the named
            // parameters, the flags and counters are fixed at false, 0, "" and
            // AutoSurfType.Regular.
            return new AutoSurfInfo(EventUrl, "Arsenal - Chelsea", sport, "Arsenal", "Chelsea", OutcomeEnum.Home, odds, oddsInfo, oddsType,
                line.ToString(CultureInfo.InvariantCulture), line, DateTime.Now.AddDays(1), doLogin, false, false, 0, AutoSurfType.Regular, 0, bm, false, "", back,
                bm.Bookmaker.DefaultDomain, gameLengthRule);
        }

        /// <summary>
        /// Gives a fresh surfer whose Status is set, because AutoSurf is passed bm.Status and the
        /// step tests read the surfer's state after a run.
        /// </summary>
        static AutoSurfBookmaker Surfer(BookmakerEnum b)
        {
            var bm = AutoSurfBookmakerFactory.Get(b);
            bm.Status = new AutoSurfStatus(0, AutoSurfType.AutoRun) { Bookmaker = b };
            return bm;
        }

        static RebelBrowser Browser(List<string> navigated)
        {
            // The stand-in browser loads nothing here: every navigation is recorded and cancelled.
            var browser = new RebelBrowser();
            // The list is shared with the test thread, which clears it under the same lock.
            // Cancelling means a step's navigation only leaves its address in the list, and the
            // loaded page is not replaced.
            browser.Navigating += (s, e) => { lock (navigated) navigated.Add(e.Uri.AbsoluteUri); e.Cancel = true; };
            return browser;
        }

        /// <summary>
        /// Polls the condition every 50 ms and fails the test with the given description once 20 s
        /// have passed.
        /// </summary>
        static void Until(Func<bool> done, string what)
        {
            var sw = Stopwatch.StartNew();
            while (!done()) { Assert.Less(sw.ElapsedMilliseconds, 20000, "timed out waiting for " + what); Thread.Sleep(50); }
        }

        // For BetClicked/ContainsUnsupportedBookies and the BettingForm per outcome: the factory maps enum and
        // feed names to the bookmaker's own surfer, a new one for each outcome, and none for bookmakers without one.
        [Test]
        public void FactoryGivesEachOutcomeItsOwnSurferForTheNamedBookmaker()
        {
            // Get builds a new surfer on each call, so two outcomes of one bet never share step
            // state. GetCached instead returns one shared instance per name.
            var gb = AutoSurfBookmakerFactory.Get(BookmakerEnum.Gamebookers);
            Assert.AreEqual(BookmakerEnum.Gamebookers, gb.NameEnum);
            Assert.IsTrue(gb.AutoSurfSupported);
            Assert.AreNotSame(gb, AutoSurfBookmakerFactory.Get(BookmakerEnum.Gamebookers));
            // The string overload accepts the enum member name with its leading underscore and
            // also the display name without it.
            Assert.AreEqual(BookmakerEnum._18bet, AutoSurfBookmakerFactory.Get("_18bet").NameEnum);
            Assert.AreEqual(BookmakerEnum._18bet, AutoSurfBookmakerFactory.Get("18bet").NameEnum, "display name");
            Assert.AreEqual(BookmakerEnum._3et, AutoSurfBookmakerFactory.Get("3et").NameEnum, "display name of a bookmaker named with a digit");
            // The lower-case enum member resolves to the same surfer as the capitalised one.
            Assert.AreEqual(BookmakerEnum.Bet365, AutoSurfBookmakerFactory.Get(BookmakerEnum.bet365).NameEnum, "spelling variant");
            Assert.AreSame(AutoSurfBookmakerFactory.GetCached("Pinnacle"), AutoSurfBookmakerFactory.GetCached("Pinnacle"));
            Assert.IsNull(AutoSurfBookmakerFactory.Get(BookmakerEnum.Betway), "006 knows Betway, but it has no surfer");
            // An unknown string name gives a surfer that reports no autosurf rather than null,
            // while the Unknown enum value gives null.
            Assert.IsFalse(AutoSurfBookmakerFactory.Get("NoSuchBookie").AutoSurfSupported, "unknown names get the None surfer");
            Assert.IsNull(AutoSurfBookmakerFactory.Get(BookmakerEnum.Unknown));
            Assert.IsFalse(AutoSurfBookmakerFactory.Get(BookmakerEnum.None).AutoSurfSupported);
        }

        // Odds steps: VerifyOdds compares at the bookmaker's precision, warns only on worse odds for the bet's side,
        // and every step's "result >= threshold" accepts unchanged and better odds but not worse or unread ones.
        [Test]
        public void VerifyOddsJudgesChangesByPrecisionAndSideAsTheStepsRead()
        {
            var gb = AutoSurfBookmakerFactory.Get(BookmakerEnum.Gamebookers); // odds format 0.00
            var b365 = AutoSurfBookmakerFactory.Get(BookmakerEnum.Bet365);    // odds format 0.000
            // Worked example: at two decimals 2.104 and 2.101 both read 2.10, so the odds are
            // Verified. At three decimals they differ by 0.003 and give ChangedOk.
            Assert.AreEqual(OddsComparisonEnum.Verified, AutoSurfBookmaker.VerifyOdds(2.104m, Info(gb, 2.101m)));
            Assert.AreEqual(OddsComparisonEnum.ChangedOk, AutoSurfBookmaker.VerifyOdds(2.104m, Info(b365, 2.101m)));
            // For a back bet, lower odds are worse, so 2.05 against 2.10 warns. For a lay bet the
            // direction flips, so higher odds warn.
            Assert.AreEqual(OddsComparisonEnum.ChangedWarning, AutoSurfBookmaker.VerifyOdds(2.05m, Info(gb, 2.10m)), "back, lower");
            Assert.AreEqual(OddsComparisonEnum.ChangedOk, AutoSurfBookmaker.VerifyOdds(2.20m, Info(gb, 2.10m)), "back, higher");
            Assert.AreEqual(OddsComparisonEnum.ChangedOk, AutoSurfBookmaker.VerifyOdds(2.05m, Info(gb, 2.10m, back: false)), "lay, lower");
            Assert.AreEqual(OddsComparisonEnum.ChangedWarning, AutoSurfBookmaker.VerifyOdds(2.20m, Info(gb, 2.10m, back: false)), "lay, higher");
            // Zero means the odds could not be read and gives NotVerified, not a change.
            Assert.AreEqual(OddsComparisonEnum.NotVerified, AutoSurfBookmaker.VerifyOdds(0m, Info(gb, 2.10m)));
            var thresholds = new[] { OddsComparisonEnum.OddsDifferenceFine, OddsComparisonEnum.ActualIsMatching, OddsComparisonEnum.SameOrBetterOdds,
                OddsComparisonEnum.EqualsOrHigherOdds, OddsComparisonEnum.WorseThanMinOdds, OddsComparisonEnum.SortOfEqual, OddsComparisonEnum.PossibleSurf,
                OddsComparisonEnum.NoArbWithbetWindow, OddsComparisonEnum.Moderate, OddsComparisonEnum.AcceptedOdds, OddsComparisonEnum.Higher,
                OddsComparisonEnum.LARGERTHANEXPECTEDODDS, OddsComparisonEnum.WorseEvenBelowBreak, OddsComparisonEnum.Similar, OddsComparisonEnum.Verified };
            // Steps test "result >= threshold", so the enum order itself is the rule. Verified and
            // ChangedOk must sit at or above every threshold listed, and ChangedWarning and
            // NotVerified below all of them. Reordering the enum would change what every step
            // accepts.
            foreach (var t in thresholds)
                Assert.IsTrue(OddsComparisonEnum.Verified >= t && OddsComparisonEnum.ChangedOk >= t
                    && OddsComparisonEnum.ChangedWarning < t && OddsComparisonEnum.NotVerified < t, t.ToString());
            // Only Asian handicap and over/under lines are checked, against the normalized line.
            Assert.IsTrue(AutoSurfBookmaker.VerifyLimit(-0.25m, Info(gb, 2m, oddsType: OddsType.AsianHandicap, line: -0.25m)));
            // A handicap of -0.5 against the bet's -0.25 is rejected, and an over/under line of 3
            // against 2.5 is too.
            Assert.IsFalse(AutoSurfBookmaker.VerifyLimit(-0.5m, Info(gb, 2m, oddsType: OddsType.AsianHandicap, line: -0.25m)));
            Assert.IsFalse(AutoSurfBookmaker.VerifyLimit(3m, Info(gb, 2m, oddsType: OddsType.OverUnder, line: 2.5m)));
            // The default bet is threeway, so the line is not checked and any value passes.
            Assert.IsTrue(AutoSurfBookmaker.VerifyLimit(3m, Info(gb, 2m)));
        }

        // Logins are stored behind the master password, and a run logs in only when both the user name
        // and the password are set; a bookmaker without autosurf just opens the bet's page.
        [Test]
        public void AutoSurfLogsInOnlyWithStoredUserNameAndPassword()
        {
            // LoginInfo is a process-wide singleton, so the finally block resets Current and
            // IsLoaded for the later tests.
            var li = LoginInfo.Instance;
            try
            {
                li.Current = new BookmakerLoginInfo();
                li.Current.SetLogin(BookmakerEnum.Gamebookers, "gbuser", "gb-pass");
                // This login has a user name but an empty password, which later makes the run skip
                // the login.
                li.Current.SetLogin(BookmakerEnum._18bet, "u18", "");
                // The logins are serialized and encrypted under the master password. The assert
                // checks that the plain password does not appear in the result.
                string stored = li.EncryptLoginInfo("master-1");
                StringAssert.DoesNotContain("gb-pass", stored);
                // Clears the logins in memory, so that only Load can bring them back.
                li.Current = new BookmakerLoginInfo();
                li.IsLoaded = false;
                // A wrong master password makes Load return false and leaves IsLoaded false and
                // every login empty.
                Assert.IsFalse(li.Load("wrong-pw", stored));
                Assert.IsFalse(li.IsLoaded);
                Assert.AreEqual("", LoginInfo.Get(BookmakerEnum.Gamebookers).UserName);
                li.Load("master-1", stored);
                Assert.AreEqual("gb-pass", LoginInfo.Get(BookmakerEnum.Gamebookers).Password);

                var nav = new List<string>();
                using (var browser = Browser(nav))
                {
                    var gb = Surfer(BookmakerEnum.Gamebookers);
                    // Both credentials are stored, so DoLogin stays set, Username is filled from
                    // the store, and the first step is Login after opening the bookmaker's sports
                    // page.
                    var info = Info(gb, 2m, doLogin: true);
                    gb.AutoSurf(browser, gb.Status, AutoSurfType.Regular, info, "en");
                    Assert.IsTrue(info.DoLogin);
                    Assert.AreEqual("gbuser", info.Username);
                    Assert.AreEqual("https://sports.gamebookers.com/en/sports", nav.Last());
                    Assert.AreEqual("Login", gb.NextStep.GetType().Name);
                    gb.AutoSurfDocumentCompleted(browser, "about:blank"); // Login waits for a real page
                    Assert.AreEqual("Login", gb.NextStep.GetType().Name);

                    var b18 = Surfer(BookmakerEnum._18bet);
                    info = Info(b18, 2m, doLogin: true);
                    b18.AutoSurf(browser, b18.Status, AutoSurfType.Regular, info, "en");
                    // With no password, DoLogin is cleared and the run opens the affiliate address
                    // instead, going straight to the Event step.
                    Assert.IsFalse(info.DoLogin, "no password stored");
                    Assert.AreEqual(new Uri(b18.Bookmaker.AffiliateURL).AbsoluteUri, nav.Last());
                    Assert.AreEqual("Event", b18.NextStep.GetType().Name);

                    // A bookmaker without autosurf only navigates to the bet's event address and
                    // leaves NextStep null.
                    var none = Surfer(BookmakerEnum.None);
                    none.AutoSurf(browser, none.Status, AutoSurfType.Regular, Info(none, 2m), "en");
                    Assert.AreEqual(EventUrl, nav.Last());
                    Assert.IsNull(none.NextStep);
                }
            }
            finally
            {
                li.Current = new BookmakerLoginInfo();
                li.IsLoaded = false;
            }
        }

        // The step machine on a page: the odds step reads UK and US odds, adds accepted odds to the slip and
        // finishes (a finished run restarts at the login step); worse odds fail the run, and page loads stop driving it.
        [Test]
        public void OddsStepAddsOnlyAcceptedOddsToTheSlip()
        {
            var nav = new List<string>();
            using (var browser = Browser(nav))
            {
                var bm = Surfer(BookmakerEnum._18bet);
                // Each case holds the page's price text, the odds on the bet, and whether the step
                // should accept. Fractional 11/10 reads as 1 + 11/10 = 2.10, which matches. US
                // -110 reads as 1 + 100/110 ≈ 1.909, which is 1.91 at two decimals. A page at 2.10
                // against a bet at 2.20 is worse for a back bet.
                foreach (var c in new[] { Tuple.Create("11/10", 2.10m, true), Tuple.Create("-110", 1.91m, true), Tuple.Create("11/10", 2.20m, false) })
                {
                    // Waits for this page's own DocumentCompleted before running the step. The
                    // handler is removed again so it doesn't count later loads.
                    var loaded = 0;
                    EventHandler<Gecko.Events.GeckoDocumentCompletedEventArgs> done = (s, e) => loaded++;
                    browser.DocumentCompleted += done;
                    browser.LoadHtml("<div class=\"event-container eFav-5501\"><div class=\"home-container\"><a class=\"odds\" href=\"https://www.18bet.com/slip?sel=home\">"
                        + c.Item1 + "</a></div><div class=\"away-container\"><a class=\"odds\" href=\"https://www.18bet.com/slip?sel=away\">3.40</a></div></div>");
                    Until(() => loaded > 0, "the page");
                    browser.DocumentCompleted -= done;
                    // Clears the navigations made while loading, so the list holds only the step's
                    // own navigations.
                    lock (nav) nav.Clear();

                    var info = Info(bm, c.Item2);
                    // Starting at the Event step, the step first navigates to the event address
                    // (cancelled, so the HTML page stays). It then follows the home odds link only
                    // if the odds are accepted.
                    bm.RunNextStep(AutoSurfType.Event, browser, "https://www.18bet.com/", true, info);
                    if (c.Item3)
                    {
                        // The step finishes on another thread, so the test polls for it rather
                        // than checking right away.
                        Until(() => bm.NextStep?.GetType().Name == "AutoSurfFinished", c.Item1 + " to be accepted");
                        CollectionAssert.AreEqual(new[] { EventUrl, "https://www.18bet.com/slip?sel=home" }, nav);
                        // This overload takes no step type and continues from NextStep.
                        bm.RunNextStep(browser, EventUrl, false, info);
                        Assert.AreEqual("PreLogin", bm.NextStep.GetType().Name);
                    }
                    else
                    {
                        // A rejected price clears AutoSurfEnabled and leaves the run on the Odds
                        // step. Only the event address was visited, so the slip link was never
                        // followed.
                        Until(() => !bm.AutoSurfEnabled, "the odds step to fail");
                        Assert.AreEqual("Odds", bm.NextStep.GetType().Name);
                        CollectionAssert.AreEqual(new[] { EventUrl }, nav);
                    }
                }
            }
        }

        /// <summary>
        /// Loads HTML and blocks until the browser reports one completed document, so a step never
        /// reads the previous page.
        /// </summary>
        static void Load(RebelBrowser browser, string html)
        {
            var loaded = 0;
            EventHandler<Gecko.Events.GeckoDocumentCompletedEventArgs> done = (s, e) => loaded++;
            browser.DocumentCompleted += done;
            browser.LoadHtml(html);
            Until(() => loaded > 0, "the page");
            browser.DocumentCompleted -= done;
        }

        // The odds step on an exchange, for a user whose culture writes decimals with a comma: the dotted price
        // on the page is read as it is, so a worse price is not taken onto the slip while the same price is.
        [Test]
        public void SmarketsOddsStepReadsDottedPricesUnderACommaCulture()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // German culture writes decimals with a comma. Reading "2.10" under it as a plain
                // culture-dependent number would not give 2.10, which is the case this test
                // covers.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                var nav = new List<string>();
                using (var browser = Browser(nav))
                {
                    // 1.85 is worse than the bet's 2.10 for a back bet, so it must fail. An
                    // unchanged 2.10 must finish.
                    foreach (var c in new[] { Tuple.Create("1.85", false), Tuple.Create("2.10", true) })
                    {
                        Load(browser, "<table><tr data-contract_id=\"7701\"><td><a class=\"offer best\" data-quantity=\"40\"><span class=\"price\">"
                            + c.Item1 + "</span><span class=\"qty\">40</span></a></td></tr></table>");
                        // A new surfer for each case, so a failed run does not leave its disabled
                        // state for the next case.
                        var bm = Surfer(BookmakerEnum.Smarkets);
                        // The odds info holds the contract id that selects the row by its
                        // data-contract_id. The asserts follow straight after this call without
                        // polling, so the step's result is expected to be set on return.
                        bm.RunNextStep(AutoSurfType.AutoSurf, browser, EventUrl, true, Info(bm, 2.10m, oddsInfo: "7701", gameLengthRule: "RegularTime"));
                        Assert.AreEqual(c.Item2, bm.AutoSurfEnabled, c.Item1);
                        Assert.AreEqual(c.Item2 ? "AutoSurfFinished" : "Odds", bm.NextStep.GetType().Name, c.Item1);
                    }
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        // The odds step on a spread: when the rotation number's rows offer no row with the bet's handicap, the step
        // fails instead of ticking and submitting the last row's line; the row with the bet's handicap is submitted.
        [Test]
        public void _5DimesOddsStepSubmitsOnlyTheRowWithTheBetsHandicap()
        {
            var nav = new List<string>();
            using (var browser = Browser(nav))
            {
                // Two rows carry rotation number 101, at handicaps -3½ and -4½ (U+00BD is one
                // half), each with its own checkbox.
                Load(browser, "<div class=\"linesContainer\"><table id=\"tblGame\">"
                    + "<tr class=\"linesRow\"><td>101&nbsp;Arsenal</td><td><input type=\"checkbox\" value=\"S2_101_1\"> -3\u00bd +110</td></tr>"
                    + "<tr class=\"linesRow\"><td>101&nbsp;Arsenal</td><td><input type=\"checkbox\" value=\"S2_101_2\"> -4\u00bd +120</td></tr>"
                    + "</table></div>");
                // A handicap of -2.5 matches neither row, so the run must fail on Odds. A handicap
                // of -3.5 matches the first row, so the run must move on to BetSlip.
                foreach (var c in new[] { Tuple.Create(-2.5m, false), Tuple.Create(-3.5m, true) })
                {
                    var bm = Surfer(BookmakerEnum._5Dimes);
                    var info = Info(bm, 2.10m, oddsType: OddsType.AsianHandicap, line: c.Item1,
                        oddsInfo: "{\"SportType\":\"Soccer\",\"RotationNumber\":101}", gameLengthRule: "RegularTime");
                    bm.RunNextStep(AutoSurfType.Odds, browser, "https://www.5dimes.eu/sbgameselection.asp", true, info);
                    Assert.AreEqual(c.Item2, bm.AutoSurfEnabled, c.Item1.ToString());
                    Assert.AreEqual(c.Item2 ? "BetSlip" : "Odds", bm.NextStep.GetType().Name, c.Item1.ToString());
                }
            }
        }

        // The market step at Expekt for a football match: a page showing another market reloads the odds list
        // with the wanted market's code, and a page already showing the wanted market is left as it is.
        [Test]
        public void ExpektMarketStepSwitchesAFootballMatchToTheWantedMarket()
        {
            var nav = new List<string>();
            using (var browser = Browser(nav))
            {
                // Both sport values are tried against a page showing each of two markets. The
                // label with class hlit marks the market the page is showing.
                foreach (var sport in new[] { SportEnum.Soccer, SportEnum.Football })
                    foreach (var shown in new[] { "Ftb_5", "Ftb_Mr3" })
                    {
                        Load(browser, "<div id=\"bet-types\"><label class=\"hlit\" for=\"mkt-" + shown + "\">Market</label></div>");
                        lock (nav) nav.Clear();
                        var bm = Surfer(BookmakerEnum.Expekt);
                        // The run starts from the GetEvent step with odds info "5501", so the next
                        // step it reaches is the market switch before Odds.
                        bm.RunNextStep(AutoSurfType.GetEvent, browser, EventUrl, true, Info(bm, 2.10m, doLogin: true, oddsInfo: "5501", sport: sport));
                        var what = sport + " showing " + shown;
                        Assert.IsTrue(bm.AutoSurfEnabled, what);
                        Assert.AreEqual("Odds", bm.NextStep.GetType().Name, what);
                        // When the page already shows Ftb_Mr3, no navigation happens. Otherwise
                        // there is exactly one, to the odds list with SelectedMarketType=Ftb_Mr3,
                        // on the same host as the event address.
                        CollectionAssert.AreEqual(shown == "Ftb_Mr3" ? new string[0] : new[] { "https://www.18bet.com/odds?StrFrom=&Live=true&Live=false"
                            + "&marketTypeCode=on&SelectedMarketTypeCategory=All&SelectedMarketType=Ftb_Mr3&LastPreliveEventDate=&SearchToken=" }, nav, what);
                    }
            }
        }

        // The odds step at Diamond Sportsbook on a page whose odds grid is in the "frameLines" frame: the bet's row
        // is found there and its price accepted, so the run finishes instead of failing to find the odds.
        [Test]
        public void DiamondSportsbookOddsStepFindsTheGridInTheLinesFrame()
        {
            // Binding to port 0 makes the OS pick a free port. The listener is stopped again at
            // once so the server below can take that port.
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            var port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var dir = Path.Combine(Path.GetTempPath(), "autosurf-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The outer page only holds the frame named frameLines, which loads lines.aspx, and a
            // continue button. The odds grid exists only inside the frame.
            File.WriteAllText(Path.Combine(dir, "SelectLeagues.aspx"),
                "<form><iframe name=\"frameLines\" src=\"/lines.aspx\"></iframe><input type=\"submit\" id=\"ctl01_mainContent_btnContinueTop\"></form>");
            // The row for the bet's team has a checkbox whose value carries 5501, which also
            // appears in the default odds info, next to the price 2.10 that the bet expects.
            File.WriteAllText(Path.Combine(dir, "lines.aspx"),
                "<table><tr><td class=\"teamCell\">Arsenal</td><td class=\"selectCell\">-0.5&nbsp;1.90</td><td class=\"selectCell\">2.5&nbsp;1.95</td>"
                + "<td class=\"selectCell\"><input type=\"checkbox\" value=\"0_5501_0\">2.10</td></tr></table>");
            try
            {
                // UpdateServer serves the temp folder at the local prefix, so both pages come from
                // disk over real HTTP.
                using (new UpdateServer.UpdateServer("http://127.0.0.1:" + port + "/", dir))
                using (var browser = new RebelBrowser())
                {
                    // Proxy type 0 is a direct connection, so Gecko reaches the local server
                    // without any configured proxy.
                    GeckoPreferences.User["network.proxy.type"] = 0;
                    var url = "http://127.0.0.1:" + port + "/SelectLeagues.aspx?wagertype=0";
                    var loaded = false;
                    // Only the top page's address counts. The frame's own DocumentCompleted, for
                    // lines.aspx, does not end the wait.
                    browser.DocumentCompleted += (s, e) => loaded |= e.Uri != null && e.Uri.AbsoluteUri == url;
                    browser.Navigate(url);
                    Until(() => loaded, "the page");
                    var bm = Surfer(BookmakerEnum.DiamondSportsbook);
                    // Called once after the page loads. Finishing means the step found the row
                    // inside the frame, not only in the outer document.
                    bm.RunNextStep(AutoSurfType.Odds, browser, url, true, Info(bm, 2.10m));
                    Assert.IsTrue(bm.AutoSurfEnabled);
                    Assert.AreEqual("AutoSurfFinished", bm.NextStep.GetType().Name);
                }
            }
            finally
            {
                GeckoPreferences.User["network.proxy.type"] = null;
                Directory.Delete(dir, true);
            }
        }

        // Login on the stand-in site: the sign-on post carries a stored password with form characters
        // (& + =) as typed, so the session starts and the run goes on to the event.
        [Test]
        public void GamebookersSignOnPostsAPasswordWithFormCharacters()
        {
            // &, + and = carry meaning in a form-encoded body, so the password must arrive exactly
            // as typed for the server to accept it.
            const string Password = "gb&pass+1=2";
            var dir = Path.Combine(Path.GetTempPath(), "autosurf-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // One semicolon-separated feed line for SitesServer, giving the match, the over/under
            // 2.5 market, this bookmaker and its event address.
            File.WriteAllText(Path.Combine(dir, "odds.csv"),
                "Soccer;Premier League;2031-06-15 16:00;Arsenal;Chelsea;OverUnder;2.5;Gamebookers;Over;2.10;go-771;https://sports.gamebookers.com/en/sports/events/arsenal-chelsea\n");
            var li = LoginInfo.Instance;
            try
            {
                // The credential map uses "user:password", and it is the only login the server
                // accepts for this bookmaker.
                using (var sites = new SitesServer(Path.Combine(dir, "odds.csv"), new Dictionary<string, string> { { "Gamebookers", "gbuser:" + Password } }))
                using (var browser = new RebelBrowser())
                {
                    // A manual proxy (type 1) sends both HTTP and HTTPS to the local server's
                    // port, so requests for the bookmaker's host are answered locally.
                    GeckoPreferences.User["network.proxy.http"] = GeckoPreferences.User["network.proxy.ssl"] = "127.0.0.1";
                    GeckoPreferences.User["network.proxy.http_port"] = GeckoPreferences.User["network.proxy.ssl_port"] = sites.Port;
                    GeckoPreferences.User["network.proxy.type"] = 1;
                    li.Current = new BookmakerLoginInfo();
                    li.Current.SetLogin(BookmakerEnum.Gamebookers, "gbuser", Password);
                    // Setting IsLoaded directly lets AutoSurf use this login without a master
                    // password and Load.
                    li.IsLoaded = true;

                    var gb = Surfer(BookmakerEnum.Gamebookers);
                    // Here every page load drives the run: each completed document is handed to
                    // the surfer, with an empty address when Uri is null.
                    browser.DocumentCompleted += (s, e) => gb.AutoSurfDocumentCompleted(browser, e.Uri == null ? string.Empty : e.Uri.ToString());
                    gb.AutoSurf(browser, gb.Status, AutoSurfType.Regular, Info(gb, 2.10m, oddsType: OddsType.OverUnder, line: 2.5m, doLogin: true), "en");
                    // Passes once the run has moved past Login to Event or Odds, which happens
                    // only if the sign-on post was accepted.
                    Until(() => new[] { "Event", "Odds" }.Contains(gb.NextStep?.GetType().Name), "the login to be checked");
                }
            }
            finally
            {
                GeckoPreferences.User["network.proxy.type"] = null;
                li.Current = new BookmakerLoginInfo();
                li.IsLoaded = false;
                Directory.Delete(dir, true);
            }
        }

        // The odds step on the line's onclick handler, for a user whose culture writes decimals with a comma: the
        // price is read from the handler's quoted odds argument, so the same price finishes the run and a worse one
        // fails it, on the line's addOdd and addQAOdd handlers alike.
        [Test]
        public void BetrallyOddsStepReadsThePriceFromTheLinesHandler()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // Both cultures are saved, because the test changes both and the finally block puts
            // both back.
            var defaultCulture = CultureInfo.DefaultThreadCurrentCulture;
            try
            {
                // The step runs on the poll's timer thread, which takes the default culture.
                Thread.CurrentThread.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
                var nav = new List<string>();
                using (var browser = Browser(nav))
                {
                    // In addOdd the price is the sixth, quoted argument. In addQAOdd the bare 1.10
                    // comes before the quoted 2.10, so a match is only reached if the quoted value
                    // is read. The 1.85 case is worse than the bet's 2.10 and must fail.
                    foreach (var c in new[] {
                        Tuple.Create("<dl onclick=\"addOdd('R2_38871cpsel0','R1_38871cpsel0','16','big','38871','2.10','154.59','','','','',128,'0.5','')\">2.10</dl>", true),
                        Tuple.Create("<dl onclick=\"addOdd('R2_38871cpsel0','R1_38871cpsel0','16','big','38871','1.85','154.59','','','','',128,'0.5','')\">1.85</dl>", false),
                        Tuple.Create("<ul><li onclick=\"addQAOdd('Q2_38871cpsel0',1,1.10,'under','1.5','2.10','2.78',1,0,0,0,0)\">2.10</li></ul>", true) })
                    {
                        Load(browser, c.Item1);
                        var bm = Surfer(BookmakerEnum.Betrally);
                        // The LineId prefix selects which handler's line is the bet's. The run
                        // starts at the Login step type on a bet with DoLogin off.
                        bm.RunNextStep(AutoSurfType.Login, browser, EventUrl, true, Info(bm, 2.10m, oddsInfo: "{\"LineId\":\"" + (c.Item1.Contains("addQAOdd") ? "Q2_38871" : "R2_38871") + "\"}"));
                        // Waits for either result, because the step finishes on the timer thread.
                        Until(() => bm.NextStep?.GetType().Name == "AutoSurfFinished" || !bm.AutoSurfEnabled, "the odds step");
                        Assert.AreEqual(c.Item2, bm.AutoSurfEnabled, c.Item1);
                        Assert.AreEqual(c.Item2 ? "AutoSurfFinished" : "Odds", bm.NextStep.GetType().Name, c.Item1);
                    }
                }
            }
            finally
            {
                // The default culture is restored as well as the current one, so timer threads in
                // later tests do not run under German culture.
                CultureInfo.DefaultThreadCurrentCulture = defaultCulture;
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
