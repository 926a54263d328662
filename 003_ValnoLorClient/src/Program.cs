/*
 * Starts the WinForms client and wires its process-wide handlers. Main records the Windows
 * culture, sets localization, hooks exception, session-ending and exit handlers, configures
 * log4net, loads or upgrades settings, applies the DevExpress skin and saved UI language, stores
 * the arguments and runs the main form singleton. Settings must be initialized before the skin and
 * language steps read them. The static properties expose the fixed application code and flags
 * derived from it.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using ValnoLor.Client.Core;
using ValnoLor.AutoUpdate;
using log4net.Config;
using ValnoLor.Client.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using System.Threading;

namespace ValnoLor.Client
{
    static class Program
    {


        [System.Diagnostics.DebuggerStepThrough]
        [STAThread]
        static void Main(string[] args)
        {
            System.Threading.Thread.CurrentThread.Name = "ValnoLor Main Thread";
            // Read before the localization calls that follow, so it holds the culture the thread
            // started with.
            ValnoLor.Common.Localization.WindowsLanguange = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
            ValnoLor.Common.Localization.SetUILanguage(ValnoLor.Common.Localization.Languages.Default.Code);
            ValnoLor.Common.Localization.SetCurrentCultureToEnglish();

            // Exceptions handling
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            // Hooked before logging and settings so startup failures also reach ExceptionHandler;
            // CatchException mode routes UI-thread exceptions to ThreadException and must be set
            // before any window exists.
            Application.ThreadException += Application_ThreadException;
            AppDomain.CurrentDomain.UnhandledException += Application_UnhandledException;
            SystemEvents.SessionEnding += SystemEvents_SessionEnding;
            Application.ApplicationExit += Application_ApplicationExit;
            
            // Logging
            XmlConfigurator.Configure();
            Log.Print(string.Format("{1} {0} started", 
                Client.Properties.strings.ValnoLor, 
                ValnoLor.Common.Version.GetAssemblyVersion( true)));

            // Settings. Load current settings
            if (Properties.Settings.Current.CallUpgrade)
            {
                // CallUpgrade is cleared and saved inside this branch, so the upgrade runs once
                // per new version; Init runs on both paths.
                Log.Print("New version. Upgrading settings.");
                Properties.Settings.Current.Upgrade();
                Properties.Settings.Current.CallUpgrade = false;
                Properties.Settings.Current.Init();
                Properties.Settings.Current.Save();
            }
            else
                Properties.Settings.Current.Init();

            // Skins
            Skins.Register();
            DevExpress.Skins.SkinManager.EnableFormSkins();
            // Uses the skin name from settings, so it depends on Init having run above.
            DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(Properties.Settings.Current.Skin);

            // UI
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Localization
            bool result = ValnoLor.Common.Localization.SetUILanguage(Properties.Settings.Current.Language); 
            // On success the stored language is replaced by the culture actually applied to the
            // thread.
            if( result)
                Properties.Settings.Current.Language = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;  

            // Set before Run so the main form can read the arguments through Program.Args.
            Args = args;

            // Blocks on the message loop until the application exits.
            Application.Run(MainForm.Instance);
        }

        private static void Application_ApplicationExit(object sender, EventArgs e)
        {
            // Runs once the message loop ends, shutting down the Gecko runtime.
            Gecko.Xpcom.Shutdown();
        }

        public static string[] Args { get; private set; }

        static void SystemEvents_SessionEnding(object sender, SessionEndingEventArgs e)
        {

            // can not be displayed on ui. no Threading will work...

            Log.Print("SessionEnding: Windows shutdown/logoff initiated", ValnoLor.Logging.LogLevel.Warning);
            try
            {
                // Only logging is possible here; no UI or cross-thread work can run during session
                // end.
                MainForm.Instance.ShutDown();
            }
            catch (Exception ex)
            {
                Log.Print("Error when shutting down ValnoLor: " + ex.ToString(), ValnoLor.Logging.LogLevel.Warning);
            }
            finally
            {
                // In finally so the handler is detached and Exit is called even if ShutDown
                // throws, keeping this handler from running again.
                DetachEvents();
                Log.Print("SessionEnding: Complete", ValnoLor.Logging.LogLevel.Info);
                Application.Exit();
            }
        }

        public static void DetachEvents()
        {
                SystemEvents.SessionEnding -= SystemEvents_SessionEnding;
        }

        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            ExceptionHandler.Handle(e.Exception);
        }

        static void Application_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            ExceptionHandler.Handle((Exception)e.ExceptionObject);
        }

        /// <summary>
        /// Every Is* flag below is computed from this fixed code through the common constants.
        /// </summary>
        public static string ApplicationCode { get { return "RB"; } }

        public static string FullName { get { return Client.Properties.strings.ValnoLor; } }
        public static bool IsArb { get { return ValnoLor.Common.Constants.ApplicationCode.IsArb(ApplicationCode); } }
        public static bool IsVB { get { return ValnoLor.Common.Constants.ApplicationCode.IsVB(ApplicationCode); } }
        public static bool IsMB { get { return ValnoLor.Common.Constants.ApplicationCode.IsMB(ApplicationCode); } }
        public static bool IsArbDataStructure { get { return ValnoLor.Common.Constants.ApplicationCode.IsArbDataStructure(ApplicationCode); } }

        public static string GetApplicationCode()
        {
            return ApplicationCode;
        }
    }
}
