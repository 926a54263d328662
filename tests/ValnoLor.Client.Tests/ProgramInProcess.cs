// The program run in the test process, as the job fixtures share it: its start and what they read of it.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using log4net;
using log4net.Appender;
using log4net.Repository.Hierarchy;
using ValnoLor.Client.Forms;

namespace ValnoLor.Client.Tests
{
    static class ProgramInProcess
    {
        /// <summary>
        /// Program.Main on an STA thread. A single-instance mutex an earlier start in this process left is
        /// freed first (the process's exit would free it), and the program's own once Main returns.
        /// An exception on that thread goes to failed, when given; args are the command line's.
        /// </summary>
        public static Thread Start(Action<Exception> failed = null, params string[] args)
        {
            var ui = new Thread(() =>
            {
                try
                {
                    using (var m = new Mutex(false, Application.ExecutablePath.Replace("\\", "_")))
                        try { m.WaitOne(0); } catch (AbandonedMutexException) { } finally { m.ReleaseMutex(); }
                    if (MainForm.Instance.IsDisposed) new MainForm();
                    typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
                    Get<Mutex>(MainForm.Instance, "m_Mutex")?.ReleaseMutex();
                }
                catch (Exception e) when (failed != null) { failed(e); }
            }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            return ui;
        }

        /// <summary>Closes the update form every start shows after the login (the update check), by its Close button:
        /// again until it is gone (a click before its dialog loop runs leaves it open).</summary>
        public static void CloseUpdateForm()
        {
            for (var (end, seen) = (DateTime.Now.AddSeconds(60), false); ; Thread.Sleep(500))
            {
                var f = OpenForm<AutoUpdate.AutoUpdateForm>();
                if (f == null && seen) return;
                if (DateTime.Now > end) throw new TimeoutException("update form; open: " + string.Join(", ", OpenForms().Select(o => o.GetType().Name)));
                if (seen = f != null) try { f.Invoke((Action)(() => Get<Control>(f, "btnClose").PerformClickOn())); } catch (InvalidOperationException) { }
            }
        }

        public static Form[] OpenForms()
        {
            for (; ; )
                try { return Application.OpenForms.Cast<Form>().ToArray(); }
                catch (InvalidOperationException) { }
        }

        public static T OpenForm<T>() where T : Form
        {
            return OpenForms().OfType<T>().FirstOrDefault(f => f.Visible);
        }

        public static Form MessageBoxForm()
        {
            return OpenForms().FirstOrDefault(f => f.GetType().FullName == "System.Windows.Forms.MessageBox+MessageBoxForm" && f.Visible);
        }

        public static string MessageBoxText()
        {
            var f = MessageBoxForm();
            return f == null ? null : Get<string>(f, "msgbox_text");
        }

        /// <summary>The program's log so far: the file log4net was first set up with in this process (a later
        /// start in the test host finds no log4net section once settings were saved); empty before any.</summary>
        public static string LogText()
        {
            var file = ((Hierarchy)LogManager.GetRepository()).Root.Appenders.OfType<FileAppender>().FirstOrDefault()?.File;
            if (file == null || !File.Exists(file)) return "";
            using (var r = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))) return r.ReadToEnd();
        }

        /// <summary>A field or property of any visibility, declared on the object's type or a base.</summary>
        public static T Get<T>(object o, string name)
        {
            for (var t = o.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (f != null) return (T)f.GetValue(o);
                var p = t.GetProperty(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (p != null) return (T)p.GetValue(o);
            }
            throw new MissingMemberException(o.GetType().Name, name);
        }

        /// <summary>A click, as the control's own OnClick raises it.</summary>
        public static void PerformClickOn(this Control c)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });
        }

        public static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
                .Single(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(o, args);
        }
    }
}
