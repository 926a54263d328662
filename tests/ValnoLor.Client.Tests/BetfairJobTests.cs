// The Betfair jobs from the program's start, against the stand-ins stubs/Betfair and stubs/FeedService
// (on localhost; certificates: stubs/FeedService/setup-cert.sh, PORTS=8444 stubs/Betfair/setup-cert.sh).
extern alias feed;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using NUnit.Framework;
using ValnoLor.AutoSurf;
using ValnoLor.BetfairAPI;
using ValnoLor.BetfairAPI.TO;
using ValnoLor.Client.Controls;
using ValnoLor.Client.Forms;
using ValnoLor.Client.Forms.SubForm;
using ValnoLor.Client.Properties;
using ValnoLor.Common.Constants;
using static ValnoLor.Client.Tests.ProgramInProcess;

namespace ValnoLor.Client.Tests
{
    /// <summary>
    /// The tests run in Order and share one program, one exchange process and the login state. Only
    /// one test sets its own timeout.
    /// </summary>
    [TestFixture, NonParallelizable]
    public class BetfairJobTests
    {
        /// <summary>
        /// Market is the live market in both the exchange data and the feed rows. Old is a market
        /// whose open date is in the past, used for bets that lapse.
        /// </summary>
        const string Market = "1.200000001", Old = "1.200000009";
        static readonly string Bin = Path.GetDirectoryName(typeof(BetfairJobTests).Assembly.Location);
        /// <summary>
        /// Resolves the "stubs" folder that lies five levels above the test binaries.
        /// </summary>
        static readonly string Stubs = Path.GetFullPath(Path.Combine(Bin, "..", "..", "..", "..", "..", "stubs"));
        string dir;
        Process exchange;
        feed::FeedService.FeedServer feedServer;
        Thread ui;
        MainForm main;

        [OneTimeSetUp]
        public void StartProgram()
        {
            dir = Path.Combine(Path.GetTempPath(), "betfair-job-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(dir, "user")); // fresh settings and user folder
            // The exchange data holds a minimum stake of 2, one user with 10000 EUR, and the match
            // market's three runners with back and lay ladders of [price, size]. The minimum makes
            // a stake of 1 fail in PlaceABackBetFromTheBetfairPanel. A stake of 5 matches at the
            // best back of 3.0, where 120 is offered.
            File.WriteAllText(Path.Combine(dir, "exchange.json"), @"{ ""minimumStake"": 2, ""users"": [ { ""username"": ""tester"", ""password"": ""tester-pw"",
  ""firstName"": ""Test"", ""lastName"": ""User"", ""currencyCode"": ""EUR"", ""balance"": 10000, ""vendorClientId"": ""100001"" } ],
  ""markets"": [ { ""marketId"": """ + Market + @""", ""marketName"": ""Match Odds"", ""eventName"": ""Arsenal v Chelsea"", ""openDate"": ""2031-05-01T18:00:00Z"",
    ""runners"": [ { ""selectionId"": 47999, ""runnerName"": ""Arsenal"", ""back"": [[3.0, 120], [2.98, 300]], ""lay"": [[3.05, 80]] },
                 { ""selectionId"": 58805001, ""runnerName"": ""The Draw"", ""back"": [[3.8, 90]], ""lay"": [[3.9, 60]] },
                 { ""selectionId"": 58805, ""runnerName"": ""Chelsea"", ""back"": [[4.2, 90]], ""lay"": [[4.3, 60]] } ] },
  { ""marketId"": """ + Old + @""", ""marketName"": ""Match Odds"", ""eventName"": ""Old v Match"", ""openDate"": ""2020-01-01T18:00:00Z"",
    ""runners"": [ { ""selectionId"": 1, ""runnerName"": ""Old"", ""back"": [[1.5, 10]] } ] } ] }");
            // The last field of each feed row ties the row to a runner in the exchange market
            // through its market and selection ids.
            Func<long, string> info = id => "{\"FullMarketId\":\"" + Market + "\",\"SelectionId\":" + id + "}";
            // The feed lists 2.90, 3.70 and 4.10, below the exchange's best backs of 3.0, 3.8 and
            // 4.2. This is how ArbListBetfairOddsFollowTheLogin can tell the two sources apart.
            File.WriteAllText(Path.Combine(dir, "odds.csv"),
                "Soccer;Premier League;2031-05-01 20:00;Arsenal;Chelsea;Threeway;;Betfair;Home;2.90;" + info(47999) + "\n" +
                "Soccer;Premier League;2031-05-01 20:00;Arsenal;Chelsea;Threeway;;Betfair;Draw;3.70;" + info(58805001) + "\n" +
                "Soccer;Premier League;2031-05-01 20:00;Arsenal;Chelsea;Threeway;;Betfair;Away;4.10;" + info(58805) + "\n");
            // Runs the exchange server under mono with its data file and base URL, and redirects
            // its output so it can be read.
            exchange = Process.Start(new ProcessStartInfo("mono", Path.Combine(Stubs, "Betfair", "bin", "Debug", "net48", "Betfair.exe") + " " + dir + "/exchange.json https://localhost:8444/")
                { UseShellExecute = false, RedirectStandardOutput = true });
            // Blocks until the server prints its first line, which must start with LISTENING, so
            // that no request comes before it is ready.
            StringAssert.StartsWith("LISTENING", exchange.StandardOutput.ReadLine());
            // Drains the rest of the output in the background, so a full pipe cannot stall the
            // child process.
            exchange.StandardOutput.ReadToEndAsync();
            feedServer = new feed::FeedService.FeedServer("https://localhost:8443/FeedService.svc", dir + "/odds.csv");
            var s = Settings.Current;
            Assert.AreEqual(Service.RegisterStatus.Ok, RebelService.RegisterNewUser(new Service.SessionInfo(), "bf@test.local", "secretpw1", "").Status);
            s.CallUpgrade = false;
            s.ConfirmExit = false;
            s.LoginUsername = "bf@test.local";
            s.SecurityLevel = 1;
            s.SessionMasterPW = "secretpw1";
            // The exchange URL template keeps its {0} and {1} placeholders and points at the local
            // server on port 8444.
            s.BetfairSiteUrl = "https://localhost:8444/{0}.betfair.{1}";
            s.Save();
            ui = ProgramInProcess.Start();
            CloseUpdateForm();
            WaitFor(() => (main = Application.OpenForms.OfType<MainForm>().FirstOrDefault(f => f.Visible)) != null, "the main window");
        }

        [OneTimeTearDown]
        public void Stop()
        {
            // ToList takes a snapshot, because closing forms changes Application.OpenForms while
            // it is being walked.
            if (main != null && main.IsHandleCreated) main.BeginInvoke(new Action(() => { foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f != main).ToList()) f.Close(); main.Close(); }));
            if (ui != null && !ui.Join(20000)) ui.Abort();
            if (exchange != null && !exchange.HasExited) exchange.Kill();
            feedServer?.Dispose();
        }

        T Ui<T>(Func<T> f) { return (T)main.Invoke(f); }
        void Ui(Action a) { main.Invoke(a); }

        /// <summary>
        /// Unlike the other fixture, this runs the condition on the UI thread whenever main has a
        /// handle, with no check for disposal. The timeout is 30 s by default.
        /// </summary>
        void WaitFor(Func<bool> done, string what, int seconds = 30)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!(main != null && main.IsHandleCreated ? Ui(done) : done()))
            {
                if (DateTime.Now > end) Assert.Fail("Timed out waiting for " + what);
                Thread.Sleep(200);
            }
        }

        /// <summary>
        /// Searches the whole tree by name. Single throws when there are no matches or more than
        /// one.
        /// </summary>
        static T Find<T>(Control c, string name) where T : Control { return (T)c.Controls.Find(name, true).Single(); }
        /// <summary>
        /// Calls the private MainForm handler with null arguments through BeginInvoke, so a modal
        /// form it opens does not block the test thread.
        /// </summary>
        void Handler(string name) { main.BeginInvoke(new Action(() => typeof(MainForm).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { null, null }))); }
        /// <summary>
        /// Returns the first open T, whether or not it is visible.
        /// </summary>
        T Open<T>() where T : Form { T f = null; WaitFor(() => (f = Application.OpenForms.OfType<T>().FirstOrDefault()) != null, typeof(T).Name); return f; }
        /// <summary>
        /// Flattens the top outcomes of every listed arb, keeps only this exchange's rows and sorts
        /// their odds upward. A null arb list gives an empty list.
        /// </summary>
        List<decimal> ListedBetfairOdds() { return Ui(() => (main.ArbForm.Arbs ?? new List<LightWeightModel.LightWeightEntityClasses.IBetEntityLight>()).SelectMany(a => a.TopOutcomes).Where(o => o.Bookmaker == "Betfair").Select(o => o.Odds).OrderBy(o => o).ToList()); }

        [Test, Order(1)]
        public void LogInToBetfairFromTheToolbar()
        {
            // While logged out, the toolbar button opens the login form.
            Handler("btnBetfair_ItemClick");
            LogIn(Ui(() => Open<BetfairLoginForm>().Controls.OfType<RebelBrowser>().Single()));
            Assert.IsTrue(Ui(() => main.Betfair.LoggedIn));
            // At the window's designed width the logged-in caption's drop-down arrow lies within the bar.
            var link = Get<List<ToolStripItem>>(Get<DevExpress.XtraBars.BarButtonItem>(main, "btnBetfair"), "Links")[0];
            Assert.LessOrEqual(Ui(() => link.Bounds.Right), Ui(() => link.Owner.DisplayRectangle.Right));
        }

        /// <summary>The user logs in on the stand-in's login page and goes on from the logged-in page.</summary>
        void LogIn(RebelBrowser browser)
        {
            // Waits for the page to load, then fills in the exchange data's user and submits.
            WaitFor(() => browser.Document.GetElementById("username") != null, "the login page");
            Ui(() =>
            {
                ((Gecko.DOM.GeckoInputElement)browser.Document.GetElementById("username")).Value = "tester";
                ((Gecko.DOM.GeckoInputElement)browser.Document.GetElementById("password")).Value = "tester-pw";
                ((Gecko.GeckoHtmlElement)browser.Document.GetElementById("login-button")).Click();
            });
            WaitFor(() => browser.Document.GetElementById("continue") != null, "the logged-in page");
            Ui(() => ((Gecko.GeckoHtmlElement)browser.Document.GetElementById("continue")).Click());
            // The login counts as finished only once the toolbar caption has turned to the log-out
            // text.
            WaitFor(() => Get<DevExpress.XtraBars.BarButtonItem>(main, "btnBetfair").Caption == strings.MainForm_Betfair_log_out, "the logged-in toolbar");
        }

        [Test, Order(2)]
        public void ViewTheBetsOfTheLast30Days()
        {
            // The API client reuses the session token of the program's login, so these orders go
            // to the same account.
            var client = ClientFactory.CreateClient(Ui(() => main.Betfair.SessionToken), BookmakerEnum.Betfair);
            Func<string, long, double, PlaceInstruction> order = (m, id, price) => new PlaceInstruction { OrderType = OrderType.LIMIT, SelectionId = id, Side = Side.BACK,
                LimitOrder = new LimitOrder { Size = 2, Price = price, PersistenceType = PersistenceType.LAPSE } };
            // 3 bets that lapse (their event has started), then 1000 open (unmatched) ones
            Assert.AreEqual(ExecutionReportStatus.SUCCESS, client.placeOrders(Old, "t", Enumerable.Range(0, 3).Select(_ => order(Old, 1, 2)).ToList()).Status);
            // Five batches of 200 make the 1000 open orders on Arsenal's selection, at price 10.
            for (int i = 0; i < 5; i++)
                Assert.AreEqual(ExecutionReportStatus.SUCCESS, client.placeOrders(Market, "t", Enumerable.Range(0, 200).Select(_ => order(Market, 47999, 10)).ToList()).Status);
            Handler("btnBetfair_ItemClick");
            var form = Ui(() => Open<BetfairBetsForm>());
            // Counts the rows of whatever list the bets grid is bound to at the moment.
            Func<int> rows = () => Ui(() => ((System.Collections.IList)Find<GridControl>(form, "gridBets").DataSource).Count);
            // The first page shows the 1000 open bets. Next shows the remaining 3 and is then
            // disabled, and Previous brings back the 1000.
            Assert.AreEqual(1000, rows());
            Ui(() => Find<SimpleButton>(form, "btnNext").PerformClick());
            Assert.AreEqual(3, rows());
            Assert.IsFalse(Ui(() => Find<SimpleButton>(form, "btnNext").Enabled));
            Ui(() => Find<SimpleButton>(form, "btnPrevious").PerformClick());
            Assert.AreEqual(1000, rows());
            Ui(() => form.Close());
        }

        [Test, Order(3)]
        public void PlaceABackBetFromTheBetfairPanel()
        {
            WaitFor(() => ListedBetfairOdds().Count == 3, "the Betfair arb in the list");
            Ui(() =>
            {
                var grid = Get<DevExpress.XtraGrid.Views.Grid.GridView>(main.ArbForm, "gridViewMain");
                grid.FocusedRowHandle = 0;
                main.BetClicked();
            });
            var betting = Open<BettingForm>();
            // Goes from each found split container to its BookmakerControl parent and takes the
            // first exchange panel among them.
            var panel = Ui(() => betting.Controls.Find("splitContainerBookie", true).Cast<Control>().Select(c => ((BookmakerControl)c.Parent).BetfairPanel).OfType<BetfairBet>().First());
            // Waits for both the balance text and the first odds data, so that the labels and the
            // odds control are filled.
            WaitFor(() => Find<Control>(panel, "lblBalance").Text.Length > 0 && Find<BetfairOdds>(panel, "betfairOdds1").LastData != null, "the Betfair panel");
            Assert.AreEqual("Logged in as Test User", Ui(() => Find<Control>(panel, "lblUsername").Text));
            // 1000 open bets at a stake of 2 hold 2000, so 10000 − 2000 = 8000.
            Assert.AreEqual("Balance: 8000 EUR", Ui(() => Find<Control>(panel, "lblBalance").Text)); // 10000 less the 1000 open bets
            // Both sit at the right of the panel's head as designed: its column leaves them room.
            Assert.IsTrue(Ui(() => Find<Control>(panel, "lblUsername").Right <= panel.Width && Find<Control>(panel, "lblBalance").Right <= panel.Width));
            var odds = Ui(() => Find<BetfairOdds>(panel, "betfairOdds1"));
            string confirmed = null; // the stake the confirm view shows
            // Drives one bet through the odds control: pick the odds, type the stake, leave the
            // box, place, note the stake the confirm view shows, then confirm. It returns the
            // warning text if a warning shows, and the info text otherwise.
            Func<decimal, string> place = stake => Ui(() =>
            {
                odds.PerformClickOn();
                var spin = Find<Control>(odds, "spinBet");
                ((SpinEdit)spin).Value = stake;
                typeof(Control).GetMethod("OnLeave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(spin, new object[] { EventArgs.Empty });
                Find<Control>(odds, "btnPlaceBet").PerformClickOn();
                confirmed = Find<Control>(odds, "lblStake").Text;
                Find<Control>(odds, "btnConfirmBet").PerformClickOn();
                return Find<Control>(panel, "lblWarning").Visible ? Find<Control>(panel, "lblWarning").Text : Find<Control>(panel, "lblInfo").Text;
            });
            // A stake of 1 is below the exchange's minimum of 2, so the warning appears, even
            // though the confirm view showed 1.
            Assert.AreEqual("Invalid bet size. Probably below minimum bet size for the currency in account.", place(1));
            Assert.AreEqual(1m, decimal.Parse(confirmed, System.Globalization.CultureInfo.InvariantCulture));
            // A stake of 5 matches at the best back price of 3.0.
            StringAssert.StartsWith("Bet matched: Odds 3, Stake 5", place(5));
            Assert.AreEqual(BetfairOdds.StateEnum.BetPlaced, Ui(() => odds.State));
            Ui(() => betting.Close());
        }

        [Test, Order(3), Timeout(60000)]
        public void CloseTheBettingFormBeforeItsBetfairPanelLoads()
        {
            WaitFor(() => ListedBetfairOdds().Count == 3, "the Betfair arb in the list");
            Ui(() =>
            {
                var grid = Get<DevExpress.XtraGrid.Views.Grid.GridView>(main.ArbForm, "gridViewMain");
                grid.FocusedRowHandle = 0;
                main.BetClicked();
                // The form is closed in the same UI callback that opened it, before its panel can
                // load.
                Application.OpenForms.OfType<BettingForm>().Single().Close();
            });
            // No betting form may remain, and nothing may throw on the way.
            Assert.IsEmpty(Ui(() => Application.OpenForms.OfType<BettingForm>().ToArray()));
        }

        [Test, Order(4)]
        public void ArbListBetfairOddsFollowTheLogin()
        {
            // Once logged in, the listed odds must become the exchange's best backs (3.0, 3.8,
            // 4.2) instead of the feed's values. It waits up to 45 s.
            WaitFor(() => ListedBetfairOdds().SequenceEqual(new[] { 3.0m, 3.8m, 4.2m }), "the Betfair odds of the market book", 45);
            Handler("menuBetfairLogout_ItemClick");
            Form box = null; // the "Really log out?" question
            // Finds the log-out question by its form type name and by its title text.
            WaitFor(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Text == strings.MainForm_Log_out_questionmark)) != null, "the log-out question");
            Ui(() => box.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick());
            WaitFor(() => !main.Betfair.LoggedIn, "the log-out");
            Assert.AreEqual(strings.MainForm_Betfair_log_in, Ui(() => Get<DevExpress.XtraBars.BarButtonItem>(main, "btnBetfair").Caption));
            // After the log-out, this exchange's odds must leave the arb list completely.
            WaitFor(() => ListedBetfairOdds().Count == 0, "the Betfair odds to leave the arb list", 45);
        }

        [Test, Order(5)]
        public void LogInAgainAfterTheLogOutPressingRetry()
        {
            Handler("btnBetfair_ItemClick");
            var login = Open<BetfairLoginForm>();
            var browser = Ui(() => login.Controls.OfType<RebelBrowser>().Single());
            WaitFor(() => browser.Document.GetElementById("username") != null, "the login page");
            // Keeps the current document, so a reload can be told apart from the page that is
            // already shown.
            var page = Ui(() => browser.Document);
            // The retry click is only posted, so the test thread can watch for its result.
            main.BeginInvoke(new Action(() => Find<SimpleButton>(login, "btnRetry").PerformClickOn()));
            // Either an error box appears, or a new document with the username field loads. Both
            // end the wait.
            WaitFor(() => MessageBoxForm() != null || browser.Document != page && browser.Document.GetElementById("username") != null, "the login page again");
            // The reload must not have led to an error message.
            Assert.IsNull(MessageBoxText()); // not "Failed to login" on the ended session's cookies
            LogIn(browser);
            Assert.IsTrue(Ui(() => main.Betfair.LoggedIn));
        }
    }
}
