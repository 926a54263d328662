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

namespace ValnoLor.Client.Tests
{
    [TestFixture, NonParallelizable]
    public class StartTests
    {
        static Exception error; // from the program's thread

        [Test]
        public void StartsWithLoginFormMainWindowAndExits()
        {
            string data = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N")), logFile = Path.Combine(data, "ValnoLor", "ValnoLor.log");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", data); // settings and log of a new user
            Settings.Current.Reset();
            // The log: the file log4net was first set up with in this process (a later start in the test host
            // finds no log4net section once settings were saved).
            Func<string[]> log = () => { logFile = ((log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository()).Root.Appenders.OfType<log4net.Appender.FileAppender>().FirstOrDefault()?.File ?? logFile; if (!File.Exists(logFile)) return new string[0]; using (var r = new StreamReader(new FileStream(logFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))) return r.ReadToEnd().Split('\n'); };
            int before = log().Length; // an earlier fixture's lines
            var ui = new Thread(() =>
            {
                try
                {
                    // A mutex left by an earlier start in this process (the process's exit would free it).
                    using (var m = new Mutex(false, Application.ExecutablePath.Replace("\\", "_")))
                        try { m.WaitOne(0); } catch (AbandonedMutexException) { } finally { m.ReleaseMutex(); }
                    if (MainForm.Instance.IsDisposed) new MainForm();
                    typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] });
                    ((Mutex)Field(MainForm.Instance, "m_Mutex")).ReleaseMutex();
                }
                catch (Exception e) { error = e; }
            }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();

            var login = Wait(() => Application.OpenForms.OfType<LoginForm>().FirstOrDefault(f => f.Visible));
            var main = MainForm.Instance;
            login.Invoke((Action)(() => { login.Username = "tester"; login.DialogResult = DialogResult.OK; })); // as after a login
            Wait(() => main.Visible);
            main.Invoke((Action)(() =>
            {
                foreach (var bar in new[] { "barMain", "barStatus" }) Assert.IsTrue(((Control)Field(Field(main, bar), "Strip")).Visible, bar);
                var grid = (DevExpress.XtraGrid.Views.Grid.GridView)Field(main.ArbForm, "gridViewMain");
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

        static object Field(object o, string name)
        {
            for (var t = o.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                var p = t.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null || p != null) return f != null ? f.GetValue(o) : p.GetValue(o);
            }
            throw new MissingMemberException(o.GetType().Name, name);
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
