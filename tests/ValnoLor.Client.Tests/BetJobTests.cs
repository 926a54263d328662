// Betting an arb from the program's start: bookmaker logins behind the master password, the betting
// form surfing two bookmakers (stubs/BookmakerSites, through the proxy set in Options), the confirmed bet
// in the bet log, a screenshot. Certificates: stubs/FeedService/setup-cert.sh, stubs/BookmakerSites/setup-cert.sh.
extern alias feed;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BetLog;
using BookmakerSites;
using DevExpress.XtraEditors;
using NUnit.Framework;
using ValnoLor.AutoSurf;
using ValnoLor.Client.Controls;
using ValnoLor.Client.Core;
using ValnoLor.Client.Forms;
using ValnoLor.Client.Forms.Options;
using ValnoLor.Client.Forms.SubForm;
using ValnoLor.Client.Properties;
using ValnoLor.Common.Constants;
using static ValnoLor.Client.Tests.ProgramInProcess;

namespace ValnoLor.Client.Tests
{
    /// <summary>
    /// The tests share one in-process program, its saved settings and a process-wide environment
    /// variable, so they run one at a time, in the Order given, each within the NUnit timeout of
    /// 120000 ms. Later tests build on state that earlier ones leave: the stored logins, the open
    /// betting form and the current main window.
    /// </summary>
    [TestFixture, NonParallelizable, Timeout(120000)]
    public class BetJobTests
    {
        /// <summary>
        /// The email and password register the program account in StartProgram and also serve as
        /// the master password that the restart prompts check against.
        /// </summary>
        const string Email = "better@test.local", Pw = "masterpw1";
        /// <summary>
        /// A per-run temp folder that holds the odds and rates files, the bet log and the program's
        /// user data.
        /// </summary>
        string dir;
        feed::FeedService.FeedServer feedServer;
        SitesServer sites;
        Thread ui;
        /// <summary>
        /// Reassigned whenever a main window is found after a start, and null between a start and
        /// that moment.
        /// </summary>
        MainForm main;

        /// <summary>
        /// Builds the two feed rows of one match on the 2.5 over/under line, with the over leg at
        /// one bookmaker and the under leg at another. The invariant culture writes 2.10 with a dot
        /// in any locale. Odds(2.10m, 2.05m) gives 1/2.10 + 1/2.05 ≈ 0.476 + 0.488 = 0.964, which
        /// is below 1, so the pair forms an arbitrage. The feed server and the sites server read
        /// this same format.
        /// </summary>
        static string Odds(decimal over, decimal under)
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture,
                "Soccer;Premier League;2031-06-15 16:00;Arsenal;Chelsea;OverUnder;2.5;Gamebookers;Over;{0};go-771;https://sports.gamebookers.com/en/sports/events/arsenal-chelsea\n" +
                "Soccer;Premier League;2031-06-15 16:00;Arsenal;Chelsea;OverUnder;2.5;_18bet;Under;{1};5501@@@u;https://www.18bet.com/en/soccer/arsenal-chelsea\n", over, under);
        }

        [OneTimeSetUp]
        public void StartProgram()
        {
            // The "N" GUID format gives a name of hex digits only, so runs never share files.
            dir = Path.Combine(Path.GetTempPath(), "bet-job-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(dir, "user")); // fresh settings and user folder
            // The feed starts out serving over 2.10 and under 2.05.
            File.WriteAllText(Path.Combine(dir, "odds.csv"), Odds(2.10m, 2.05m));
            feedServer = new feed::FeedService.FeedServer("https://localhost:8443/FeedService.svc", Path.Combine(dir, "odds.csv"));
            File.WriteAllText(Path.Combine(dir, "rates.csv"), "USD;1\nEUR;0.92\nGBP;0.79\nSEK;10.4\n");
            // Fails the setup at once, naming the script to run, instead of letting the sites
            // server start without its certificate.
            Assert.IsTrue(File.Exists(SitesServer.DefaultCertFile), "no " + SitesServer.DefaultCertFile + ": run stubs/BookmakerSites/setup-cert.sh");
            // The sites server serves its pages from the same odds file until test 2 points it at
            // another one. It takes one "user:password" pair per bookmaker, the same pairs that
            // test 1 types into the bookmaker setup.
            sites = new SitesServer(Path.Combine(dir, "odds.csv"), new Dictionary<string, string> { { "Gamebookers", "gbuser:gb-pass" }, { "_18bet", "bet18user:pw-18" } },
                ratesFile: Path.Combine(dir, "rates.csv"));
            // The account must exist on the service before the saved username and master password
            // below can log in.
            Assert.AreEqual(Service.RegisterStatus.Ok, RebelService.RegisterNewUser(new Service.SessionInfo(), Email, Pw, "").Status);
            var s = Settings.Current;
            // Both questions are turned off, so the tests never have to answer an upgrade or exit
            // confirmation.
            s.CallUpgrade = s.ConfirmExit = false;
            s.LoginUsername = Email;
            s.SecurityLevel = 1;
            s.SessionMasterPW = Pw;
            // The bookmaker logins start empty, so test 1 stores them from nothing.
            s.BookmakerLoginInfo = "";
            // The bet log lives in the fresh folder, so ConfirmThePlacedBet finds only the header
            // and its own bet.
            s.BetLogFile = Path.Combine(dir, "BetLog_RB.csv");
            s.Save();
            Start();
        }

        void Start()
        {
            // With main null, WaitFor runs its condition on the test thread until the new
            // program's main window has been found. This keeps it from invoking on the window of
            // the last run.
            main = null;
            ui = ProgramInProcess.Start();
        }

        [OneTimeTearDown]
        public void Stop()
        {
            // The exit is posted with BeginInvoke, so it runs on the UI thread while the test
            // thread goes on to join that thread. The other forms are closed first, then the
            // private exit handler is called with null sender and arguments.
            if (main != null && main.IsHandleCreated) main.BeginInvoke(new Action(() =>
            {
                foreach (var f in OpenForms().Where(f => f != main)) f.Close();
                main.GetType().GetMethod("btnExit_ItemClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { null, null });
            }));
            // Waits at most 20 s for the UI thread to end and aborts it after that.
            if (ui != null && !ui.Join(20000)) ui.Abort();
            // Settings live on in this process: the next fixture's program starts as before this one.
            var s = Settings.Current;
            // Settings.Current outlives the fixture, so the proxy, usernames and passwords go back
            // to empty before the save.
            s.ProxyManual = false;
            s.LoginUsername = s.BookmakerLoginInfo = s.SessionMasterPW = "";
            s.Save();
            // Runs after the save, so the proxy is set up again from the reset settings.
            ClientProxy.InitProxy();
            LoginInfo.Instance.Current = new BookmakerLoginInfo();
            LoginInfo.Instance.IsLoaded = false;
            // The servers are disposed only after the program has been stopped.
            sites?.Dispose();
            feedServer?.Dispose();
        }

        [Test, Order(1)]
        public void StoreBookmakerLoginsBehindTheMasterPassword()
        {
            CloseUpdateForm();
            // The assignment inside the condition keeps the first visible main window in main.
            WaitFor(() => (main = OpenForms().OfType<MainForm>().FirstOrDefault(f => f.Visible)) != null, "the main window");
            // Options, Application, Proxy: the program and its browsers reach the web (the bookmakers,
            // the exchange rates the bookmaker setup lists) through the stand-in.
            main.BeginInvoke(new Action(() => main.ShowOptions(OptionsFormNew.OptionPageEnum.ApplicationOptions)));
            var options = Open<OptionsFormNew>();
            // The private proxy button handler is invoked through reflection with null arguments.
            // BeginInvoke lets the test thread go on to drive the proxy form while the handler
            // runs.
            options.BeginInvoke(new Action(() => typeof(OptionsApplication).GetMethod("btnProxy_Click", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Find<OptionsApplication>(options), new object[] { null, null })));
            var proxy = WaitForForm<ProxyForm>();
            proxy.Invoke(new Action(() =>
            {
                Find<RadioGroup>(proxy, "radioGroup1").SelectedIndex = 1;
                Find<TextEdit>(proxy, "txtProxyHost").Text = "127.0.0.1";
                Find<TextEdit>(proxy, "txtProxyPort").Text = sites.Port.ToString();
                Find<SimpleButton>(proxy, "btnOk").PerformClick();
            }));
            WaitFor(() => !proxy.Visible, "the proxy settings to close");
            // The page switch runs through Invoke, so the setup page exists before the next block
            // looks for it.
            Ui(() => options.ShowOptionPage(OptionsFormNew.OptionPageEnum.BookmakerSetup));
            Ui(() =>
            {
                var page = Find<OptionsBookmakerSetup>(options);
                foreach (var login in new[] { new[] { "Gamebookers", "gbuser", "gb-pass" }, new[] { "_18bet", "bet18user", "pw-18" } })
                {
                    // The enum member is found by its name, so "_18bet" has to match that name
                    // exactly.
                    page.SelectBookmaker((BookmakerEnum)Enum.Parse(typeof(BookmakerEnum), login[0]));
                    var setup = Find<BookmakerSetupControl>(page, "bookmakerSetupControl1");
                    setup.UserName = login[1];
                    setup.Password = login[2];
                    // Raises Leave on the password box, as a user tabbing out would, before the
                    // next bookmaker is selected.
                    typeof(Control).GetMethod("OnLeave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Find<Control>(setup, "txtPassword"), new object[] { EventArgs.Empty });
                }
                Find<SimpleButton>(options, "btnOk").PerformClick();
            });
            WaitFor(() => !options.Visible, "the options to close");
            // The saved login data must not be empty and must not hold the password as plain text.
            StringAssert.DoesNotContain("gb-pass", Settings.Current.BookmakerLoginInfo);
            Assert.IsNotEmpty(Settings.Current.BookmakerLoginInfo);

            // The next start: nothing of this session is left but the saved settings.
            Restart();
            // The wrong password comes first: it must bring up the "incorrect" message, which is
            // answered Yes to try again. The loop breaks after the right password, because no
            // message box follows it.
            foreach (var pw in new[] { "wrong-pw", Pw })
            {
                var ask = WaitForForm<EnterPasswordForm>();
                ask.Invoke(new Action(() => { Get<TextEdit>(ask, "txtPassword").Text = pw; ask.AcceptButton.PerformClick(); }));
                if (pw == Pw) break;
                var box = WaitForForm<Form>(f => f.GetType().Name == "MessageBoxForm");
                StringAssert.Contains(strings.MainForm_Password_incorrect_description, Get<string>(box, "msgbox_text"));
                // Setting DialogResult closes the modal box. It is posted with BeginInvoke so the
                // test thread does not wait on the modal loop.
                box.BeginInvoke(new Action(() => box.DialogResult = DialogResult.Yes)); // try again
            }
            CloseUpdateForm();
            // Waits until the logins have been loaded with the right password as well as for the
            // main window. Only then can the username and password below be read back.
            WaitFor(() => LoginInfo.Instance.IsLoaded && (main = OpenForms().OfType<MainForm>().FirstOrDefault(f => f.Visible)) != null, "the logins and the main window");
            Assert.AreEqual("gbuser", LoginInfo.Get(BookmakerEnum.Gamebookers).UserName);
            Assert.AreEqual("pw-18", LoginInfo.Get(BookmakerEnum._18bet).Password);
        }

        [Test, Order(2)]
        public void BetAnArbOfTwoServedBookmakers()
        {
            // Waits until both autosurf logs report "Odds still". log[0] belongs to the first
            // bookmaker control, log[1] to the second.
            var log = Bet();
            StringAssert.Contains("Login Check", log[0]);
            StringAssert.Contains("Odds still 2.10", log[0]);
            StringAssert.Contains("PostLogin", log[1]);
            StringAssert.Contains("Odds still 2.05", log[1]);
            var first = Open<BettingForm>();
            // Each leg's market: the over leg reads O(2.5), the under leg U(2.5).
            CollectionAssert.AreEquivalent(new[] { "O(2.5)", "U(2.5)" }, Ui(() => Get<List<BookmakerControl>>(first, "bookmakerControls").Select(c => Get<LabelControl>(c, "lblBet").Text.Split('\n')[2]).ToList()));
            // Closes this form, so the next Bet opens a fresh one.
            Ui(() => first.Close());

            // The odds on the page moved since the arb was found.
            File.WriteAllText(Path.Combine(dir, "site-odds.csv"), Odds(2.00m, 2.05m));
            // Only the bookmaker pages move to 2.00. The feed still lists the arb at 2.10, so the
            // first log has to report the change.
            sites.OddsFile = Path.Combine(dir, "site-odds.csv");
            // done[Math.Min(i, 1)] gives log 0 "have changed" and log 1 "Odds still". The betting
            // form this opens stays open for tests 3 to 5.
            StringAssert.Contains("have changed from 2.10 to 2.00", Bet("have changed", "Odds still")[0]);
        }

        [Test, Order(3)]
        public void SaveAScreenshotOfTheBettingForm()
        {
            // This is the betting form left open by the second Bet of test 2.
            var betting = Open<BettingForm>();
            // Wholly on the screen (only what shows can be captured), wherever the cascade of new windows put it.
            betting.Invoke(new Action(() => betting.Location = System.Drawing.Point.Empty));
            // The click is only begun, so the test thread can watch for the files while it runs.
            betting.BeginInvoke(new Action(() => Button(betting, "Save screenshots").PerformClick()));
            string[] shots = null;
            // Waits for exactly two "*Arb.png" files anywhere under the screenshot folder, one per
            // bookmaker.
            WaitFor(() => Directory.Exists(Screenshot.ScreenshotDir) && (shots = Directory.GetFiles(Screenshot.ScreenshotDir, "*Arb.png", SearchOption.AllDirectories)).Length == 2, "the screenshots");
            CollectionAssert.AreEquivalent(new[] { "Gamebookers Arb.png", "18bet Arb.png" }, shots.Select(Path.GetFileName));
            // Checks that the shots are filed in a folder named after the league.
            StringAssert.EndsWith("Premier League", Path.GetDirectoryName(shots[0]));
            Assert.IsTrue(shots.All(f => new FileInfo(f).Length > 0));
        }

        [Test, Order(4)]
        public void ConfirmFormShowsItsControls()
        {
            // The confirm dialog (no control box, a 12 pt form) keeps the client height its designer gives:
            // OK and Cancel lie inside it, apart from the stake boxes; the FAQ link's line fits its height
            // (Mono draws no link line that does not fit).
            var betting = Open<BettingForm>();
            // The click does not end while the confirm dialog is open (see ConfirmAnEmptyOdds), so
            // it is only begun.
            betting.BeginInvoke(new Action(() => Button(betting, "Bet placed").PerformClick()));
            var confirm = WaitForForm<ConfirmBetForm>();
            var client = confirm.ClientRectangle;
            List<System.Drawing.Rectangle> shown = null;
            var linkFits = false;
            confirm.Invoke(new Action(() =>
            {
                var link = Find<HyperLinkEdit>(confirm, "linkFAQ");
                linkFits = link.Font.Height <= link.Height;
                // Maps OK, Cancel, the FAQ link and each visible stake box from its own client
                // area, through the screen, into the dialog's client coordinates.
                shown = new Control[] { Find<SimpleButton>(confirm, "btnConfirm"), Find<SimpleButton>(confirm, "btnCancel"), link }.Concat(Descendants(confirm).OfType<SpinEdit>()
                    .Where(s => s.Visible)).Select(c => confirm.RectangleToClient(c.RectangleToScreen(c.ClientRectangle))).ToList();
                // Cancel closes the dialog without a bet, so the betting form stays open for the
                // next tests.
                Find<SimpleButton>(confirm, "btnCancel").PerformClick();
            }));
            WaitFor(() => confirm.IsDisposed, "the confirm dialog to close");
            Assert.IsTrue(shown.All(client.Contains), string.Join(" ", shown) + " in " + client);
            // Compares each rectangle at index i only with those after it, so every pair is
            // checked once. Any overlap fails the test.
            Assert.IsFalse(shown.Where((r, i) => shown.Skip(i + 1).Any(r.IntersectsWith)).Any(), string.Join(" ", shown));
            Assert.IsTrue(linkFits, "the FAQ link's line fits its height");
        }

        [Test, Order(4)]
        public void ConfirmAnEmptyOdds()
        {
            // The confirm dialog's error on an odds left empty leaves the "Bet placed" click, so the
            // program's exception handler gets it as from any other click.
            var betting = Open<BettingForm>();
            // The IAsyncResult is kept so that EndInvoke can rethrow what the click threw.
            var click = betting.BeginInvoke(new Action(() => Button(betting, "Bet placed").PerformClick()));
            var confirm = WaitForForm<ConfirmBetForm>();
            confirm.Invoke(new Action(() => { Find<TextEdit>(confirm, "txtOdds").Text = ""; Find<SimpleButton>(confirm, "btnConfirm").PerformClick(); }));
            WaitFor(() => click.IsCompleted, "the click to end");
            // EndInvoke rethrows the click's exception. GetBaseException reaches the innermost
            // one, however it was wrapped.
            Assert.IsInstanceOf<FormatException>(Assert.Catch(() => betting.EndInvoke(click)).GetBaseException());
        }

        [Test, Order(5)]
        public void ConfirmThePlacedBet()
        {
            var betting = Open<BettingForm>();
            betting.BeginInvoke(new Action(() => Button(betting, "Bet placed").PerformClick()));
            var confirm = WaitForForm<ConfirmBetForm>();
            confirm.Invoke(new Action(() =>
            {
                // The dialog starts from the arb's feed odds, 2.10 and 2.05, not from the 2.00
                // that the page showed.
                CollectionAssert.AreEqual(new[] { 2.10m, 2.05m }, confirm.Odds);
                CollectionAssert.AreEqual(new[] { "Gamebookers", "18bet" }, confirm.Bookmakers);
                Assert.IsTrue(confirm.Stake.All(s => s > 0));
                confirm.Odds = new[] { 2.00m, 2.05m }; // the user took the changed odds
                confirm.Stake = new[] { 50m, 49m };
                Find<SimpleButton>(confirm, "btnConfirm").PerformClick();
            }));
            // Confirming closes the betting form, and with it the form that earlier tests shared.
            WaitFor(() => betting.IsDisposed, "the betting form to close");
            var log = File.ReadAllLines(Settings.Current.BetLogFile);
            // Exactly two lines: the header and this bet.
            Assert.AreEqual(2, log.Length, "header and the bet");
            StringAssert.Contains("Gamebookers", log[1]);
            StringAssert.Contains("\"2,000\"", log[1]); // the confirmed odds (decimal comma)
            // After the bet, no listed arb may still involve the match's home team, and a null
            // list also counts as hidden.
            WaitFor(() => main.ArbForm.Arbs == null || !main.ArbForm.Arbs.Any(a => a.Match.Participant1.Name == "Arsenal"), "the match to be hidden");
        }

        [Test, Order(6)]
        public void ClearedLoginsAskForThePasswordAgain()
        {
            // A wrong master password, not tried again, and the stored logins cleared: the login form asks for
            // the password (not the feed with the wrong one), and the right one logs in.
            Restart();
            var ask = WaitForForm<EnterPasswordForm>();
            ask.Invoke(new Action(() => { Get<TextEdit>(ask, "txtPassword").Text = "wrong-pw"; ask.AcceptButton.PerformClick(); }));
            foreach (var answer in new[] { DialogResult.No, DialogResult.Yes }) // not again; clear the logins
            {
                var box = WaitForForm<Form>(f => f.GetType().Name == "MessageBoxForm");
                box.BeginInvoke(new Action(() => box.DialogResult = answer));
                // Each box has to close before the next wait, or the second WaitForForm could find
                // the first box again.
                WaitFor(() => !box.Visible, "the question to close");
            }
            var login = WaitForForm<LoginForm>();
            login.Invoke(new Action(() => { Get<Control>(login, "txtPassword").Text = Pw; Get<Button>(login, "btnLoginRegister").PerformClick(); }));
            CloseUpdateForm();
            // The window alone is not enough: the session must also report Ok before the logins
            // are checked.
            WaitFor(() => (main = OpenForms().OfType<MainForm>().FirstOrDefault(f => f.Visible)) != null && main.SessionState.Status == Service.StatusEnum.Ok, "the main window, logged in");
            Assert.IsEmpty(Settings.Current.BookmakerLoginInfo);
        }

        #region Driving the program

        /// <summary>Exits the program and starts it again: nothing of the session is left but the saved settings.</summary>
        void Restart()
        {
            // Invoke returns once the exit handler has run, and then the UI thread gets up to 20 s
            // to end.
            Ui(() => main.GetType().GetMethod("btnExit_ItemClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { null, null }));
            Assert.IsTrue(ui.Join(20000), "the program ends");
            // The program's statics outlive its UI thread, so the master password and the loaded
            // logins are reset by hand. Otherwise the next start would reuse them.
            Settings.Current.SessionMasterPW = "";
            LoginInfo.Instance.Current = new BookmakerLoginInfo();
            LoginInfo.Instance.IsLoaded = false;
            Start();
        }

        /// <summary>
        /// Runs f on main's UI thread and waits for it, so main must be set and have a handle.
        /// </summary>
        T Ui<T>(Func<T> f) { return (T)main.Invoke(f); }
        void Ui(Action a) { main.Invoke(a); }

        /// <summary>
        /// Polls every 200 ms for up to the given seconds, 40 by default. The condition runs on the
        /// UI thread while a live main window exists, and on the test thread otherwise, for example
        /// just after Start. On timeout the message lists the type names of the forms then open.
        /// </summary>
        void WaitFor(Func<bool> done, string what, int seconds = 40)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!(main != null && main.IsHandleCreated && !main.IsDisposed ? Ui(done) : done()))
            {
                if (DateTime.Now > end) Assert.Fail("Timed out waiting for " + what + "; open: " + string.Join(", ", OpenForms().Select(f => f.GetType().Name)));
                Thread.Sleep(200);
            }
        }

        T WaitForForm<T>(Func<T, bool> which = null) where T : Form
        {
            T form = null;
            // Takes the first visible form of type T that passes the optional filter.
            WaitFor(() => (form = OpenForms().OfType<T>().FirstOrDefault(f => f.Visible && (which == null || which(f)))) != null, typeof(T).Name);
            return form;
        }

        T Open<T>() where T : Form { return WaitForForm<T>(); }

        /// <summary>Bets the arb in the list as the toolbar does; the two autosurf logs once each has checked its odds.</summary>
        string[] Bet(params string[] done)
        {
            // With no arguments, both logs wait for "Odds still". One argument applies to both
            // logs, and two apply to log 0 and log 1 in turn.
            if (done.Length == 0) done = new[] { "Odds still" };
            // Exactly one arb must be listed, so focusing row 0 selects it.
            WaitFor(() => main.ArbForm.Arbs != null && main.ArbForm.Arbs.Count == 1, "the arb in the list");
            Ui(() =>
            {
                Get<DevExpress.XtraGrid.Views.Grid.GridView>(main.ArbForm, "gridViewMain").FocusedRowHandle = 0;
                main.BetClicked();
            });
            var betting = Open<BettingForm>();
            string[] log = null;
            // Each log is read again on every poll, and the last read is returned.
            WaitFor(() => (log = new[] { 0, 1 }.Select(n => Find<RichTextBox>(betting, "txtAutoSurfLog" + n).Text).ToArray())
                .Select((l, i) => l.Contains(done[Math.Min(i, done.Length - 1)])).All(b => b), "the autosurf of both bookmakers");
            return log;
        }

        static SimpleButton Button(Form f, string text) { return Find<SimpleButton>(f, null, b => b.Text == text); }

        /// <summary>
        /// First throws when nothing matches, so a missing control fails the test at once instead
        /// of being waited for.
        /// </summary>
        static T Find<T>(Control c, string name = null, Func<T, bool> which = null) where T : Control
        {
            return Descendants(c).OfType<T>().First(x => (name == null || x.Name == name) && (which == null || which(x)));
        }

        static IEnumerable<Control> Descendants(Control c)
        {
            // Walks the tree depth first: each child comes before its own descendants, and so on,
            // in Controls order.
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));
        }

        #endregion
    }
}
