/*
 * Checks a server for a newer build of the application, downloads its installer into a per-user
 * Updates folder, and can start that installer and end the process. Update runs the whole check
 * using one of two protocols chosen in the constructor. Application codes listed in
 * ApplicationCode.All get a JSON reply to a parameterised request. All other codes read a
 * plain-text version file. Update then fills LatestVersion, UpdateCommand and NewVersionExist,
 * which UpdateAndRestart depends on, because the UpdateFile, UpdateCommand and UpdateArguments
 * getters throw while LatestVersion is the empty string. Messages go through Printer to the status
 * bar, log or message box, and each check ends in an UpdateResult.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Newtonsoft.Json;
using LogManager = NLog.LogManager;
using ValnoLor.Calculate.Common.Properties;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;
using Version = ValnoLor.Common.Version;

namespace ValnoLor.Calculate.Common
{
    public class AutoUpdate
    {
        public string ApplicationCode { get { return m_ApplicationCode; } }
        #region Variables
        public Printer Printer = new Printer();
        private string m_ApplicationName;
        private string m_ApplicationCode;
        private string m_CustomerType;
        private string m_UpdateURL;
        /// <summary>
        /// The credentials start empty, but the constructor always overwrites them with the
        /// supplied values, and the WebHelper used by Update receives them.
        /// </summary>
        private string m_Username = string.Empty;
        private string m_Password = string.Empty;
        private CultureInfo m_CultureInfo = Localization.CultureInfoHardcodedEnglish;
        /// <summary>
        /// Stays GET unless the constructor switches it to POST, and Update compares this exact
        /// string to pick the protocol.
        /// </summary>
        private string m_RequestMethod = "GET";
        /// <summary>
        /// Format pattern with {0} as the application name and {1} as the latest version, so name
        /// Calc and version 2.1.0 give Calc-2.1.0.exe.
        /// </summary>
        private string m_UpdateFile = "{0}-{1}.exe";
        /// <summary>
        /// This initialiser reads the static UpdateDirectory, so constructing any AutoUpdate
        /// creates the Updates folder if it is missing.
        /// </summary>
        private string m_UpdateCommand = Path.Combine(UpdateDirectory, "{0}-{1}.exe");
        /// <summary>
        /// Empty by default, so the installer starts with no arguments unless a caller sets a
        /// pattern, which may also use {0} and {1}.
        /// </summary>
        private string m_UpdateArguments = "";
        public string CurrentVersion = Version.GetAssemblyVersion(true);
        /// <summary>
        /// Update reads this again just before the GET comparison, so a value assigned here by a
        /// caller does not survive a check.
        /// </summary>
        public long CurrentVersionLong = Version.GetAssemblyVersionInteger();
        public bool AutoUpdateFormIsVisible = false;
        private bool m_UpdatesRequired;
        #endregion

        #region Constants
        /// <summary>
        /// Level names passed as plain strings to Printer.Print by UpdateAndRestart.
        /// </summary>
        private const string LevelTrace = "Trace";
        private const string LevelDebug = "Debug";
        private const string LevelInfo = "Info";
        private const string LevelWarn = "Warn";
        private const string LevelError = "Error";
        private const string LevelFatal = "Fatal";

        #endregion

        #region Constructors
        /// <summary>
        /// cultureInfo must not be null, since its Name is read at once to set the cultures. The
        /// proxy and release-notes URL are only stored in properties here.
        /// </summary>
        public AutoUpdate(
                string applicationName,
                string applicationCode,
                string customerType,
                string updateURL,
                IWebProxy proxy,
                string releaseNotesURL,
                string username,
                string password,
                CultureInfo cultureInfo,
                bool updatesRequired)
        {
            m_ApplicationName = applicationName;
            m_ApplicationCode = applicationCode;
            m_CustomerType = customerType;
            m_UpdateURL = updateURL;
            m_Username = username;
            m_Password = password;
            m_UpdatesRequired = updatesRequired;
            m_CultureInfo = cultureInfo;
            Localization.SetCurrentCultures(m_CultureInfo.Name);
            ReleaseNotesURL = releaseNotesURL;
            Proxy = proxy;
            // Codes in ApplicationCode.All use the POST/JSON path in Update, and any other code
            // keeps GET with the version text file.
            if (ValnoLor.Common.Constants.ApplicationCode.All.Contains(applicationCode)) m_RequestMethod = "POST";
        }

        #endregion

        #region Properties

        public IWebProxy Proxy { get; private set; }

        public string UpdateFile
        {
            get
            {
                // Read this only after Update has set LatestVersion, because the guard rejects the
                // empty string.
                if (LatestVersion == string.Empty) throw new ArgumentException("Latest version must be set to get the UpdateFile");
                return string.Format(m_UpdateFile, ApplicationName, LatestVersion);
            }
            set
            {
                m_UpdateFile = value;
            }
        }

        public string UpdateCommand
        {
            get
            {
                if (LatestVersion == string.Empty) throw new ArgumentException("Latest version must be set to get the UpdateCommand");
                // After a POST check this holds a full path with no braces, so Format returns it
                // unchanged. The default pattern gives a path like Updates\Calc-2.1.0.exe.
                return string.Format(m_UpdateCommand, ApplicationName, LatestVersion);
            }
            set
            {
                m_UpdateCommand = value;
            }
        }

        public string UpdateArguments
        {
            get
            {
                if (LatestVersion == string.Empty) throw new ArgumentException("Latest version must be set to get the UpdateArguments");
                return string.Format(m_UpdateArguments, ApplicationName, LatestVersion);
            }
            set
            {
                m_UpdateArguments = value;
            }
        }

        /// <summary>
        /// Static and shared by all instances. Each read creates the Updates folder under
        /// FileHelper.LocalApplicationDataPath when it is absent, then returns the folder's full
        /// path.
        /// </summary>
        public static string UpdateDirectory
        {
            get
            {
                DirectoryInfo updateDirectory = new DirectoryInfo(Path.Combine(FileHelper.LocalApplicationDataPath, "Updates"));
                if (!updateDirectory.Exists) updateDirectory.Create();
                return updateDirectory.FullName;
            }
        }

        public bool UpdatesRequired
        {
            get
            {
                return m_UpdatesRequired;
            }
            set
            {
                m_UpdatesRequired = value;
            }
        }

        public string LatestVersion { get; set; }

        public long LatestVersionLong { get; set; }
        /// <summary>
        /// Reset to false at the start of each Update. It is left true only when a newer installer
        /// is found and is on disk afterwards.
        /// </summary>
        public bool NewVersionExist { get; set; }
        public bool Error { get; set; }
        public Exception Exception { get; set; }
        public string ApplicationName { get { return m_ApplicationName; } }
        public string ReleaseNotesURL { get; set; }
        public string Language
        {
            get
            {
                return m_CultureInfo.Name;
            }
        }

        #endregion

        #region Delegates
        public delegate UpdateResult UpdateDelegate();
        /// <summary>
        /// Runs Update through the delegate's asynchronous invocation and passes the delegate as
        /// AsyncState, so the callback can cast ar.AsyncState back to UpdateDelegate and call
        /// EndInvoke to get the UpdateResult.
        /// </summary>
        public IAsyncResult BeginUpdate(AsyncCallback asyncCallbackFunction)
        {
            UpdateDelegate updateDelegate = new UpdateDelegate(Update);
            IAsyncResult ar = updateDelegate.BeginInvoke(asyncCallbackFunction, updateDelegate);
            return ar;
        }

        /// <summary>
        /// Returns Latest when nothing newer exists, Needed when the installer is on disk, and
        /// Error when the check, the reply parsing or the download fails. The status fields are
        /// cleared first, so repeated calls start fresh.
        /// </summary>
        public UpdateResult Update()
        {
            // Repeats the constructor's culture setup for every check, including runs that
            // BeginUpdate starts on another thread.
            Localization.SetCurrentCultures(m_CultureInfo.Name);
            Printer.Print(PrinterTarget.StatusBar, strings.AutoUpdate_Checking_for_updates);
            Error = false;
            string eMessage = string.Empty;
            string eStackTrace = string.Empty;
            Exception = null;
            NewVersionExist = false;
            string fileWithPath = string.Empty;
            string latestVersion = string.Empty;

            VersionInfo versionInfo;
            string response = "";
            try
            {
                // Only this WebHelper carries the stored credentials, and its progress event feeds
                // DownloadProgress while DownloadFile runs.
                using (WebHelper webHelper = new WebHelper(Printer, 20, m_Username, m_Password))
                {
                    webHelper.DownloadProgress += DownloadProgress;
                    // A failed version check returns an Error result at once, using the inner
                    // exception's message whenever there is one.
                    try
                    {
                        if (m_RequestMethod == "POST")
                        {
                            LogEngine.Log(string.Format("Checking for new version with parameters: Url {0}. Version {1}. Appcode {2}. CustomerType {3}. Username {4}",
                                                     m_UpdateURL,
                                                     CurrentVersion,
                                                     m_ApplicationCode,
                                                     m_CustomerType,
                                                     m_Username
                                                     ), LogLevel.Debug);
                            // CheckLatestVersion creates its own WebHelper with a 15-second
                            // timeout, so the helper above is used only for the later download.
                            response = CheckLatestVersion(m_UpdateURL, CurrentVersion, m_ApplicationCode, m_CustomerType, m_Username);
                        }
                        else
                        {
                            // The base URL must end with a separator, because the name is appended
                            // directly: base .../updates/ and name Calc read
                            // .../updates/CalcVersion.txt.
                            var versionUrl = m_UpdateURL + m_ApplicationName + "Version.txt";
                            response = webHelper.DownloadString(versionUrl).Trim();
                        }
                    }
                    catch (Exception ex)
                    {
                        string innerErrorMessage = ex.Message;
                        if (ex.InnerException != null) innerErrorMessage = ex.InnerException.Message;
                        string errorMessage = "Error when checking for updates: " + innerErrorMessage;
                        Printer.Print(PrinterTarget.StatusBar, errorMessage);
                        LogEngine.Log("AutoUpdate", "", errorMessage + Environment.NewLine + "Response: " + response + Environment.NewLine + "Error: " + ex, LogLevel.Error, true);
                        NewVersionExist = false;
                        return new UpdateResult(UpdateResultEnum.Error, false, string.Empty, string.Empty, errorMessage);
                    }
                    string commandFile = string.Empty;
                    string url = string.Empty;
                    if (m_RequestMethod == "POST")
                    {
                        // An empty reply means no newer version. Any non-empty reply is parsed as
                        // VersionInfo JSON and counted as newer, with no local version comparison.
                        if (!string.IsNullOrEmpty(response))
                        {
                            versionInfo = VersionInfo.FromString(response);
                            NewVersionExist = true;

                            var uri = new Uri(versionInfo.Url);
                            // The installer is saved under the last segment of the download URL,
                            // so a Url ending in /files/Setup.exe becomes Updates\Setup.exe.
                            var fileName = uri.Segments[uri.Segments.Length - 1];
                            commandFile = Path.Combine(UpdateDirectory, fileName);

                            LatestVersion = versionInfo.Version;
                            // Storing the full path makes UpdateCommand point at this installer
                            // for UpdateAndRestart.
                            UpdateCommand = commandFile;

                            url = versionInfo.Url;
                        }
                    }
                    else
                    {
                        LatestVersion = response;
                        // Both versions are compared as integers, and only a strictly greater
                        // server version counts, so an equal or older one reports Latest.
                        LatestVersionLong = Version.GetAssemblyVersionInteger(LatestVersion);
                        CurrentVersionLong = Version.GetAssemblyVersionInteger();
                        if (LatestVersionLong > CurrentVersionLong)
                        {
                            NewVersionExist = true;
                            // UpdateFile has already filled in the name and version, for example
                            // Calc-2.1.0.exe. The same name is appended to the base URL and used
                            // under the Updates folder.
                            var file = string.Format(UpdateFile, m_ApplicationName, LatestVersion);
                            url = m_UpdateURL + file;
                            commandFile = Path.Combine(UpdateDirectory, file);
                        }
                    }
                    // Reached after an empty POST reply or a GET version that is not above the
                    // current one. fileWithPath is still empty at this point.
                    if (!NewVersionExist)
                    {
                        Printer.Print(PrinterTarget.StatusBar, strings.AutoUpdate_Running_latest_version_of + " " + m_ApplicationName);
                        NewVersionExist = false;
                        return new UpdateResult(UpdateResultEnum.Latest, true, fileWithPath, LatestVersion, String.Empty);
                    }

                    string filename = string.Empty;
                    bool downloaded;
                    // A file that passes AlreadyDownloaded is reused, which skips the download and
                    // its progress messages.
                    if (AlreadyDownloaded(commandFile))
                    {
                        Printer.Print(PrinterTarget.StatusBar, strings.AutoUpdate__New_version_already_downloaded);
                        downloaded = true;
                    }
                    else
                    {
                        Printer.Print(PrinterTarget.StatusBar, strings.AutoUpdate_Downloading_new_version);
                        // The out value from DownloadFile becomes the error text of the Error
                        // result below when the download reports failure.
                        downloaded = webHelper.DownloadFile(url, commandFile, out filename);
                    }
                    if (downloaded)
                    {
                        fileWithPath = commandFile;
                        latestVersion = LatestVersion;
                        Printer.Print(PrinterTarget.StatusBar, string.Format(strings.AutoUpdate_New_version_found, LatestVersion, Version.GetAssemblyVersion(true)));
                        return new UpdateResult(UpdateResultEnum.Needed, true, fileWithPath, latestVersion, string.Empty);
                    }
                    Error = true;
                    NewVersionExist = false;
                    return new UpdateResult(UpdateResultEnum.Error, false, fileWithPath, latestVersion, filename);
                }
            }
            catch (WebException ee)
            {
                // Failures outside the inner check land here, such as invalid JSON, a bad Url or a
                // download exception. Both handlers keep the message and the full exception text
                // for the log line.
                eMessage = ee.Message;
                eStackTrace = ee.ToString();
            }
            catch (Exception e)
            {
                eMessage = e.Message;
                eStackTrace = e.ToString();
            }
            // The reply received so far is logged in brackets, so an empty or malformed server
            // answer shows up in the log.
            Printer.Print(PrinterTarget.Log, eMessage + System.Environment.NewLine + eStackTrace + System.Environment.NewLine + "URL: " + m_UpdateURL + System.Environment.NewLine + "Response: [" + response + "]", LogLevel.Error.ToString());
            Printer.Print(PrinterTarget.StatusBar, string.Format(strings.AutoUpdate_Could_not_check_for_new_version_of__0____1_, m_ApplicationName, eMessage));
            // latestVersion is still empty on this path, because it is set only just before the
            // Needed result is returned.
            return new UpdateResult(UpdateResultEnum.Error, false, "", latestVersion, eMessage);
        }
        // Check latest version of the application at supplied url
        // If url doesnt exist an error occurs.
        // If correctly configured, an empty string is returned if current version is latest.
        public string CheckLatestVersion(string url, string currentVersion, string applicationCode, string customerType, string userName)
        {
            return CheckLatestVersion(url, currentVersion, applicationCode, customerType, userName, 15);
        }

        /// <summary>
        /// Sends Version, ApplicationCode, CustomerType and Username as request parameters through
        /// WebHelper.GetWebRequest and returns the reply text. The timeout is converted to
        /// milliseconds, so 15 becomes 15000.
        /// </summary>
        public string CheckLatestVersion(string url, string currentVersion, string applicationCode, string customerType, string userName, int timeoutSeconds)
        {
            using (WebHelper webHelper = new WebHelper())
            {

                Dictionary<string, string> dic = new Dictionary<string, string>()
                                                         {
                                                             {"Version", currentVersion},
                                                             {"ApplicationCode", applicationCode},
                                                             {"CustomerType", customerType},
                                                             {"Username", userName},
                                                         };

                WebRequest request = webHelper.GetWebRequest(url, dic);
                request.Timeout = timeoutSeconds * 1000;
                var latest = webHelper.GetResponseString(request);
                return latest;
            }
        }

        /// <summary>
        /// Virtual, so a subclass can show progress elsewhere. The base class writes each reported
        /// progress value to the status bar.
        /// </summary>
        public virtual void DownloadProgress(object sender, WebHelper.ProgressEventArgs e)
        {
            Printer.Print(PrinterTarget.StatusBar, string.Format(strings.AutoUpdate_Downloading_new_version___0__, e.Progress));
        }

        /// <summary>
        /// Treats a file as downloaded only if it exists and is larger than 1,000,000 bytes, so
        /// smaller leftovers are fetched again.
        /// </summary>
        private bool AlreadyDownloaded(string fileName)
        {
            return System.IO.File.Exists(fileName) && new FileInfo(fileName).Length > 1000000;
        }

        /// <summary>
        /// Needs an earlier Update that set LatestVersion, or every UpdateCommand read throws. If
        /// the installer exists, this process exits with code 0 in every outcome, because the
        /// finally block exits even after a failed start.
        /// </summary>
        public void UpdateAndRestart()
        {
            if (File.Exists(UpdateCommand))
            {
                Printer.Print(PrinterTarget.Log, "Starting " + UpdateCommand, LevelDebug);
                Thread.Sleep(1500);
                try
                {
                    ProcessStartInfo processStartInfo = new ProcessStartInfo(UpdateCommand, UpdateArguments);
                    Process updateCommand = Process.Start(processStartInfo);
                    Printer.Print(PrinterTarget.Log, "Shutting down " + ApplicationName + " (installation will ask to start up again)");
                    // Clears NLog's configuration, which closes its current targets before the
                    // process ends.
                    LogManager.Configuration = null;
                    Environment.Exit(0);
                }
                catch (Win32Exception eW)
                {
                    // Process.Start throws Win32Exception when the setup file cannot be opened or
                    // run. The user is told to start the application again, and the finally block
                    // still exits.
                    Printer.Print(PrinterTarget.MessageBox, string.Format(strings.AutoUpdate_File_is_still_in_use__please_start__0__again, m_ApplicationName));
                    Printer.Print(PrinterTarget.Log, "UpdateAndRestart: " + eW, LevelError);
                }
                catch (Exception e)
                {
                    Printer.Print(PrinterTarget.MessageBox, strings.AutoUpdate_Sorry__an_error_occured__Please_download_and_install_latest_version_from + " " + strings.AutoUpdate_www_ValnoLor_com);
                    Printer.Print(PrinterTarget.Log, "UpdateAndRestart: " + e, LevelFatal);
                }
                finally
                {
                    LogManager.Configuration = null;
                    Environment.Exit(0);
                }
            }
            else
            {
                // With no setup file on disk the process keeps running, and only a message box is
                // shown.
                string message = string.Format("Setup file {0} doesn't exist!\r\nTry updating again", UpdateCommand);
                Printer.Print(PrinterTarget.MessageBox, message, LevelFatal);
            }
        }

        #endregion

        #region Classes
        /// <summary>
        /// JSON shape of the POST reply, an object with Url and Version. FromString reads it and
        /// ToString writes the same shape.
        /// </summary>
        public class VersionInfo
        {
            public string Url { get; set; }
            public string Version { get; set; }

            public override string ToString()
            {
                return JsonConvert.SerializeObject(this);
            }
            public static VersionInfo FromString(string input)
            {
                return JsonConvert.DeserializeObject<VersionInfo>(input);
            }
        }

        /// <summary>
        /// Outcome of one Update, fixed once constructed. Filename holds the installer path only
        /// for Needed, and Error holds the message text for failures.
        /// </summary>
        public class UpdateResult
        {
            public UpdateResult(UpdateResultEnum result, bool success, string filename, string newVersion, string error)
            {
                Result = result;
                Success = success;
                Error = error;
                Filename = filename;
                NewVersion = newVersion;
            }

            public UpdateResultEnum Result { get; private set; }
            public bool Success { get; private set; }
            public string Error { get; private set; }
            public string Filename { get; private set; }
            public string NewVersion { get; private set; }
        }

        /// <summary>
        /// The custom add and remove accessors lock on this object, so subscriptions from several
        /// threads cannot overwrite each other's handlers.
        /// </summary>
        private readonly object configureProxyLock = new object();
        private EventHandler configureProxyEvent;
        public event EventHandler ConfigureProxy
        {
            add
            {
                lock (configureProxyLock)
                    configureProxyEvent += value;
            }
            remove
            {
                lock (configureProxyLock)
                    configureProxyEvent -= value;
            }
        }

        /// <summary>
        /// Copies the delegate under the lock and invokes it outside the lock. Handlers can then
        /// subscribe or unsubscribe without deadlock, and a concurrent removal cannot null the
        /// delegate between the check and the call.
        /// </summary>
        public virtual void OnConfigureProxy(EventArgs e)
        {
            EventHandler handler;
            lock (configureProxyLock)
                handler = configureProxyEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion
    }
}
