// Program.Main under Xvfb starts as for a new user: the login form is offered, the main
// window shows its toolbar, status bar and empty arb grid, and the program's own Exit ends it.
// A later start logs in again (remembered password, or the login form asks for it), the
// `debug` argument shows the debug menu, and the start offers a newer version on the update stand-in.
extern alias feed;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using ValnoLor.Client.Forms;
using ValnoLor.Client.Forms.SubForm;
using ValnoLor.AutoUpdate;
using FeedServer = feed::FeedService.FeedServer;
using Settings = ValnoLor.Client.Properties.Settings;
using static ValnoLor.Client.Tests.ProgramInProcess;

namespace ValnoLor.Client.Tests
{
    [TestFixture, NonParallelizable]
    public class StartTests
    {
        static Exception error; // from the program's thread

        [Test]
        public void StartsWithLoginFormMainWindowAndExits()
        {
            string data = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", data); // settings and log of a new user
            Settings.Current.Reset();
            Func<string[]> log = () => LogText().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            int before = log().Length; // an earlier fixture's lines
            var ui = ProgramInProcess.Start(e => error = e);

            var login = Wait(() => Application.OpenForms.OfType<LoginForm>().FirstOrDefault(f => f.Visible));
            var main = MainForm.Instance;
            login.Invoke((Action)(() => { login.Username = "tester"; Get<Control>(login, "txtPassword").Text = "secret"; login.DialogResult = DialogResult.OK; })); // as after a login
            CloseUpdateForm(); // the update check (no update server here)
            Wait(() => main.Visible);
            main.Invoke((Action)(() =>
            {
                foreach (var bar in new[] { "barMain", "barStatus" }) Assert.IsTrue(Get<Control>(Get<object>(main, bar), "Strip").Visible, bar);
                var grid = Get<DevExpress.XtraGrid.Views.Grid.GridView>(main.ArbForm, "gridViewMain");
                Assert.IsTrue(grid.GridControl.Visible && grid.Columns.Any(c => c.Visible));
                Assert.AreEqual(0, grid.RowCount);
            }));
            // The polling logs in at once; its answer (no feed here: a warning; a feed: maybe a message box) comes first.
            Wait(() => main.ClientLoopMode == MainForm.LoopMode.GetArbs || log().Skip(before).Any(l => l.Contains(" WARN ") || l.Contains(" ERROR ") || l.Contains(" FATAL ")));
            foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
            {
                box.Invoke((Action)box.Close);
                main.Invoke((Action)main.Invalidate); // a window message, so the box's own message loop sees it closed and ends
                Wait(() => !box.Modal);
            }
            main.BeginInvoke((Action)(() => typeof(MainForm).GetMethod("menuExit_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { null, EventArgs.Empty })));
            Assert.IsTrue(ui.Join(30000), "the program ends");
            Assert.IsNull(error);
            Assert.IsTrue(main.IsDisposed);
            Assert.AreEqual("tester", Settings.Current.LoginUsername);
            Assert.IsEmpty(log().Skip(before).Where(l => l.Contains("[ValnoLor Main Thread] ERROR") || l.Contains("[ValnoLor Main Thread] FATAL")));
        }

        [Test]
        public void LaterStartLogsInWithRememberedPasswordOrAsksForIt()
        {
            using (Feed(out _))
            {
                // Password not remembered (level 1): the login form asks for it, with the name filled in.
                var ui = ProgramInProcess.Start(e => error = e);
                var login = Wait(() => Application.OpenForms.OfType<LoginForm>().FirstOrDefault(f => f.Visible));
                login.Invoke((Action)(() =>
                {
                    Assert.AreEqual(User, login.Username);
                    Get<Control>(login, "txtPassword").Text = Pw;
                    Get<DevExpress.XtraEditors.CheckEdit>(login, "chkRememberPassword").Checked = true;
                    Get<Button>(login, "btnLoginRegister").PerformClick();
                }));
                Exit(LoggedIn(), ui);
                // Remembered (level 0): the next start (a new process knows no password) logs in by itself,
                // no login form before the update form.
                Assert.AreEqual(0, Settings.Current.SecurityLevel);
                Settings.Current.SessionMasterPW = "";
                ui = ProgramInProcess.Start(e => error = e);
                Exit(LoggedIn(), ui);
            }
        }

        [Test]
        public void DebugArgumentShowsTheDebugMenu()
        {
            using (Feed(out _))
            {
                Settings.Current.SessionMasterPW = Pw; // logged in earlier in this session
                var ui = ProgramInProcess.Start(e => error = e, "debug");
                var main = LoggedIn();
                var debug = (ToolStripDropDownItem)main.Invoke((Func<object>)(() => Get<ToolStrip>(Get<object>(main, "barMain"), "Strip").Items.OfType<ToolStripDropDownItem>().Single(i => i.Text == "Debug")));
                Assert.IsTrue(debug.Available && main.DebugMode);
                main.Invoke((Action)(() => debug.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Exit debug mode").PerformClick()));
                Wait(() => !debug.Available && !main.DebugMode);
                Exit(main, ui);
            }
        }

        [Test]
        public void StartOffersANewerVersion()
        {
            using (Feed(out string dir))
            {
                Settings.Current.SessionMasterPW = Pw;
                string site = Path.Combine(dir, "site"), folder = Path.Combine(site, "update");
                Directory.CreateDirectory(folder);
                File.WriteAllText(Path.Combine(folder, "RBVersion.txt"), "99.0.0.0");
                File.WriteAllBytes(Path.Combine(folder, "ValnoLor-99.0.0.0.exe"), new byte[4096]);
                using (new UpdateServer.UpdateServer("http://localhost:8445/", site))
                {
                    var ui = ProgramInProcess.Start(e => error = e);
                    var update = Wait(() => Application.OpenForms.OfType<AutoUpdateForm>().FirstOrDefault(f => f.Visible));
                    Wait(() => (bool)update.Invoke((Func<bool>)(() => Get<Control>(update, "lblAutoUpdate").Text == "A new version is available!" && Get<Control>(update, "btnInstall").Visible)));
                    Exit(LoggedIn(), ui);
                }
            }
        }

        const string User = "restart@example.com", Pw = "Restart2030";

        /// <summary>The feed stand-in with a sure bet and the user registered; fresh settings and user folder,
        /// with the user name stored (as after a first start).</summary>
        static FeedServer Feed(out string dir)
        {
            dir = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllLines(Path.Combine(dir, "odds.csv"), new[] {
                "Tennis;ATP Halle;2030-06-16 13:30;Alcaraz;Sinner;Win;;Unibet;Home;1.85",
                "Tennis;ATP Halle;2030-06-16 13:30;Alcaraz;Sinner;Win;;Pinnacle;Away;2.25" });
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(dir, "user"));
            var s = Settings.Current;
            s.Reset();
            s.CallUpgrade = s.ConfirmExit = false;
            s.LoginUsername = User;
            s.SecurityLevel = 1;
            s.SessionMasterPW = "";
            s.Save();
            var feed = new FeedServer("https://localhost:8443/FeedService.svc", Path.Combine(dir, "odds.csv"));
            Assert.AreEqual(Service.RegisterStatus.Ok, RebelService.RegisterNewUser(new Service.SessionInfo(), User, Pw, "").Status);
            return feed;
        }

        /// <summary>After the update form, the main window gets the feed's arbs (only a logged-in session does).</summary>
        static MainForm LoggedIn()
        {
            CloseUpdateForm();
            var main = Wait(() => Application.OpenForms.OfType<MainForm>().FirstOrDefault(f => f.Visible));
            Wait(() => (bool)main.Invoke((Func<bool>)(() => main.ArbForm.Arbs != null && main.ArbForm.Arbs.Count > 0)));
            return main;
        }

        static void Exit(MainForm main, Thread ui)
        {
            main.BeginInvoke((Action)(() => typeof(MainForm).GetMethod("menuExit_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { null, EventArgs.Empty })));
            Assert.IsTrue(ui.Join(30000), "the program ends");
            Assert.IsNull(error);
        }

        static T Wait<T>(Func<T> probe, int seconds = 60)
        {
            for (var end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(100))
            {
                if (error != null) Assert.Fail(error.ToString());
                var v = probe();
                if (!Equals(v, default(T))) return v;
            }
            throw new TimeoutException("waited " + seconds + " s");
        }
    }
}
