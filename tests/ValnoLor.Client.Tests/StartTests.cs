// Issue 11: Program.Main under Xvfb starts as for a new user: the login form is offered, the main
// window shows its toolbar, status bar and empty arb grid, and the program's own Exit ends it.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using ValnoLor.Client.Forms;
using ValnoLor.Client.Forms.SubForm;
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
            login.Invoke((Action)(() => { login.Username = "tester"; login.DialogResult = DialogResult.OK; })); // as after a login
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
