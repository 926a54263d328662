// Tests of 005 AutoUpdate for checking for a new version and updating: how the update dialog maps the
// check's result (new release / no updates / could not connect) to what it shows and returns, and the forced
// update (UpdatesRequired), whose Abort makes the program quit. The update server stand-in runs in-process on a free port.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;

namespace ValnoLor.AutoUpdate.Tests
{
    [TestFixture, NonParallelizable, Timeout(120000)]
    public class AutoUpdateFormTests
    {
        string dir, folder, prefix;
        UpdateServer.UpdateServer server;

        [OneTimeSetUp]
        public void Start()
        {
            dir = Path.Combine(Path.GetTempPath(), "autoupdate-" + Guid.NewGuid().ToString("N"));
            folder = Path.Combine(dir, "site", "update");
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(dir, "user")); // fresh Updates folder
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            prefix = "http://localhost:" + ((IPEndPoint)l.LocalEndpoint).Port + "/";
            l.Stop();
        }

        [TearDown]
        public void StopServer() { server?.Dispose(); server = null; }

        [OneTimeTearDown]
        public void Clean() { Directory.Delete(dir, true); }

        void Serve(string latest)
        {
            File.WriteAllText(Path.Combine(folder, "RBVersion.txt"), latest);
            File.WriteAllBytes(Path.Combine(folder, "ValnoLor-" + latest + ".exe"), new byte[4096]);
            if (server == null) server = new UpdateServer.UpdateServer(prefix, Path.Combine(dir, "site"));
        }

        AutoUpdateWinForms Update(bool required, string releaseNotes = "")
        {
            return new AutoUpdateWinForms("ValnoLor", "RB", "Paid", prefix + "update/", null, releaseNotes, "user", "", CultureInfo.GetCultureInfo("en-US"), required);
        }

        [Test]
        public void NoUpdatesStaysOpenUnlessTheUpdateIsRequired()
        {
            // Up to date: the dialog says so and offers no install; closed by Close it gives Cancel. A required
            // update with nothing to install closes itself with No, so the program goes on.
            Serve("0.0.0.1");
            var dialog = Show(Update(false));
            var form = Form();
            Wait(() => On(form, () => Text(form, "lblAutoUpdate") == "You have the latest version"));
            Assert.IsFalse(On(form, () => Visible(form, "btnInstall") || Visible(form, "lblNewVersion")));
            On(form, () => Click(form, "btnClose"));
            Assert.AreEqual(DialogResult.Cancel, Result(dialog));

            Assert.AreEqual(DialogResult.No, Result(Show(Update(true))));
        }

        [Test]
        public void NewReleaseOffersTheDownloadedInstaller()
        {
            // A newer version: its installer is downloaded and Install offered, the changelog link only with a
            // release-notes address; Close and Recheck stay.
            Serve("99.0.0.0");
            var dialog = Show(Update(false, "http://localhost/changelog"));
            var form = Form();
            Wait(() => On(form, () => Text(form, "lblAutoUpdate") == "A new version is available!"));
            On(form, () =>
            {
                Assert.AreEqual("ValnoLor v99.0.0.0 (build 2000-01-01)", Text(form, "lblNewVersion"));
                Assert.AreEqual("Installing the latest version is recommended", Text(form, "lblRecommendation"));
                Assert.IsTrue(Visible(form, "btnInstall") && Visible(form, "linkChangelog") && Visible(form, "btnClose") && Visible(form, "btnRecheck"));
                Click(form, "btnClose");
            });
            Assert.AreEqual(DialogResult.Cancel, Result(dialog));
            Assert.AreEqual(4096, new FileInfo(Path.Combine(Calculate.Common.AutoUpdate.UpdateDirectory, "ValnoLor-99.0.0.0.exe")).Length);

            dialog = Show(Update(false));
            form = Form();
            Wait(() => On(form, () => Text(form, "lblAutoUpdate") == "A new version is available!"));
            Assert.IsFalse(On(form, () => Visible(form, "linkChangelog")));
            On(form, () => form.Close());
            Assert.AreEqual(DialogResult.Cancel, Result(dialog));

            // Given the downloaded file and its version (the update button's pending update), it offers them
            // without asking the server again.
            StopServer();
            dialog = Show(Update(false), Path.Combine(Calculate.Common.AutoUpdate.UpdateDirectory, "ValnoLor-99.0.0.0.exe"), "99.0.0.0");
            form = Form();
            Thread.Sleep(500);
            Assert.IsTrue(On(form, () => Text(form, "lblAutoUpdate") == "A new version is available!" && Visible(form, "btnInstall")));
            On(form, () => Click(form, "btnClose"));
            Assert.AreEqual(DialogResult.Cancel, Result(dialog));
        }

        [Test]
        public void RequiredUpdateOnlyInstallsOrQuitsWithAbort()
        {
            // Forced update: Install is the only button; closing asks, No keeps the dialog, Yes returns Abort
            // (the program quits).
            Serve("99.0.0.0");
            var dialog = Show(Update(true));
            var form = Form();
            Wait(() => On(form, () => Text(form, "lblAutoUpdate") == "A new version is available!"));
            On(form, () =>
            {
                Assert.AreEqual("Press install to upgrade to latest version", Text(form, "lblRecommendation"));
                Assert.IsTrue(Visible(form, "btnInstall"));
                Assert.IsFalse(Visible(form, "btnClose") || Visible(form, "btnRecheck") || Visible(form, "btnProxy"));
            });
            foreach (var answer in new[] { DialogResult.No, DialogResult.Yes })
            {
                form.BeginInvoke(new Action(() => form.Close()));
                Assert.AreEqual("This update of ValnoLor is required. Do you really want to quit?", Wait(() => MessageBoxText()));
                var box = Wait(() => MessageBox());
                box.BeginInvoke(new Action(() => box.DialogResult = answer));
                Wait(() => MessageBox() == null);
                if (answer == DialogResult.No) Assert.IsTrue(On(form, () => form.Visible), "No keeps the dialog");
            }
            Assert.AreEqual(DialogResult.Abort, Result(dialog));
        }

        [Test]
        public void CouldNotConnectOffersProxyAndRecheckEvenWhenRequired()
        {
            // No server: the error is shown and Proxy and Recheck appear even for a required update; a recheck once
            // the server answers "up to date" closes the required dialog with No.
            var dialog = Show(Update(true));
            var form = Form();
            Wait(() => On(form, () => Text(form, "lblAutoUpdate").StartsWith("Could not check for new version, try again later" + Environment.NewLine)));
            On(form, () =>
            {
                StringAssert.Contains("Error when checking for updates", Text(form, "lblAutoUpdate"));
                Assert.IsTrue(Visible(form, "btnProxy") && Visible(form, "btnRecheck") && form.Controls.Find("btnRecheck", true)[0].Enabled);
                Assert.IsFalse(Visible(form, "btnInstall") || Visible(form, "btnClose"));
            });
            Serve("0.0.0.1");
            On(form, () => Click(form, "btnRecheck"));
            Assert.AreEqual(DialogResult.No, Result(dialog));
        }

        #region Driving the dialog

        sealed class Dialog { public Thread Ui; public DialogResult Result = DialogResult.None; public Exception Error; }

        /// <summary>Opens the dialog as the program does (ShowAutoUpdateForm) on an STA thread with its own loop.</summary>
        static Dialog Show(AutoUpdateWinForms update, string file = "", string version = "")
        {
            var d = new Dialog();
            d.Ui = new Thread(() => { try { d.Result = file == "" ? update.ShowAutoUpdateForm(null) : update.ShowAutoUpdateForm(null, file, version); } catch (Exception ex) { d.Error = ex; } }) { IsBackground = true };
            d.Ui.SetApartmentState(ApartmentState.STA);
            d.Ui.Start();
            return d;
        }

        static DialogResult Result(Dialog d)
        {
            Assert.IsTrue(d.Ui.Join(30000), "the update dialog closes");
            if (d.Error != null) throw d.Error;
            return d.Result;
        }

        static AutoUpdateForm Form() { return Wait(() => Forms().OfType<AutoUpdateForm>().FirstOrDefault(f => f.Visible)); }

        static T On<T>(Form f, Func<T> a) { return (T)f.Invoke(a); }
        static void On(Form f, Action a) { f.Invoke(a); }
        static string Text(Form f, string name) { return f.Controls.Find(name, true)[0].Text; }
        static bool Visible(Form f, string name) { return f.Controls.Find(name, true)[0].Visible; }
        static void Click(Form f, string name) { ((IButtonControl)f.Controls.Find(name, true)[0]).PerformClick(); }

        static T Wait<T>(Func<T> probe, int seconds = 30)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            for (; ; Thread.Sleep(100))
            {
                var v = probe();
                if (!Equals(v, default(T))) return v;
                if (DateTime.Now > end) Assert.Fail("timed out waiting for " + probe.Method.Name);
            }
        }

        static Form[] Forms()
        {
            for (; ; ) try { return Application.OpenForms.Cast<Form>().ToArray(); } catch (InvalidOperationException) { }
        }

        static Form MessageBox() { return Forms().FirstOrDefault(f => f.GetType().FullName == "System.Windows.Forms.MessageBox+MessageBoxForm" && f.Visible); }

        static string MessageBoxText()
        {
            var f = MessageBox();
            return f == null ? null : (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
        }

        #endregion
    }
}
