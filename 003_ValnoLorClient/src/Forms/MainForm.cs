/*
 * Sets up and maintains the user settings behind the main window, keeps the toolbar filter
 * controls in step with them, unlocks the stored bookmaker login data with a master password, and
 * runs version checks. Settings.Current is the shared state throughout. Most toolbar handlers
 * write a value there, sometimes save it, and then call FilterArbsAsync when CurrentFilterArbData
 * exists, so the visible list is rebuilt with the new filter. ManageInitialSettings guarantees a
 * current profile, and LoadSettingsAndRefreshGUI reads that profile. Update checks run from a
 * 15-minute timer through CheckForNewVersion, which hands the result to EndUpdate. SecurityLevel,
 * written by ShowLoginForm, later decides how LoadLoginInfo obtains the master password.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraSplashScreen;
using ValnoLor.AutoSurf;
using ValnoLor.Bookmaker;
using ValnoLor.Calculate.Common;
using ValnoLor.Client.Common;
using ValnoLor.Client.Common.UserProfiles;
using ValnoLor.Client.Controls;
using ValnoLor.Client.Core;
using ValnoLor.Client.Forms.Options;
using ValnoLor.Client.Forms.SubForm;
using ValnoLor.Client.Properties;
using ValnoLor.Client.Service;
using ValnoLor.Common;
using ValnoLor.Common.Linq;
using ValnoLor.Common.Constants;
using ValnoLor.Encryption;
using ValnoLor.LightWeightModel;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.Transport;
using ValnoLor.AutoUpdate;
using Settings = ValnoLor.Client.Properties.Settings;
using LogLevel = ValnoLor.Logging.LogLevel;

namespace ValnoLor.Client.Forms
{
    public sealed partial class MainForm : XtraForm
    {
        #region Fields

        /// <summary>
        /// Created eagerly when the type is initialised and exposed through Instance; code below
        /// reads UpdateMode and reports errors through Instance rather than this.
        /// </summary>
        private static MainForm instance = new MainForm();
        private static Dictionary<string, ArbMarker> oldArbs;
        private static int MessageId;
        /// <summary>
        /// The BSF_ values are Win32 BroadcastSystemMessage flags: 0x2 skips the sending task and
        /// 0x10 posts the message instead of waiting for it to be handled.
        /// </summary>
        private const int subscriptionCheckMaxtime = 60, BSF_IGNORECURRENTTASK = 0x2, BSF_POSTMESSAGE = 0x10;
        private ArbForm m_ArbForm;
        private SessionState sessionState;
        private BetfairClient betfair;
        private OddsOperator _oddsOperator;
        private BetfairRefresher betfairRefresher;
        private AutoUpdateWinForms AutoUpdate;
        private ArbDataAdapter ClientFeedArbDataAdapter = new ArbDataAdapter();
        internal IArbData CurrentFeedArbData;
        private IArbData CurrentLocalArbData;
        private FilteringArbData CurrentFilterArbData;
        internal Dictionary<string, IBetEntityLight> ArbMap;
        private ExcludedDataCollection excludedData = new ExcludedDataCollection(string.Empty, null);
        /// <summary>
        /// Snapshot of required bookmakers and their minimum odds; choosing "Multiple" in the
        /// required dropdown restores this set when it holds more than one entry.
        /// </summary>
        private Dictionary<BookmakerEnum, decimal> prevMultipleRequiredBooks;
        private List<string> PreferredBookmakers;
        private OptionsFormNew optionsForm;
        private BetfairBetsForm betfairBetForm;
        private System.Windows.Forms.Timer timerCheckForNewVersion;
        private readonly WindowSizes windowSizes = new WindowSizes(Program.ApplicationCode);
        private readonly object currentArbDataLock = new object(), filteredArbDataLock = new object(), maxModeLock = new object();
        /// <summary>
        /// Volatile, so a flag written on one thread is seen by reads on other threads without
        /// taking one of the locks above.
        /// </summary>
        private volatile bool gettingArbs, filteringArbs, refreshingBetfairArbs, geckoFxInitialized;
        private bool currentMaxMode, recheckOnceForNewVersion, sentDateTimeMsg, sentDateTimeException, reportErrors, exitForReal, exitWithoutConfirmation, CustomUpdateURL;
        private DateTime gettingArbsStart, LastBetfairRefresh;
        internal static DateTime LastServerUpdate, LastArbUpdate;
        private int timer, subscriptionCheckTimer, previousNrOfArbs;
        private DataStatus lastArbDataStatus;
        private LoopMode clientLoopMode;
        private UpdateModeEnum m_UpdateMode;
        private string m_uniqueIdentifier;
        private Mutex m_Mutex;

        /// <summary>
        /// RegisterWindowMessage returns the same system-wide message id for the same string in
        /// every process that registers it.
        /// </summary>
        [DllImport("user32")]
        private static extern int RegisterWindowMessage(string message);
        /// <summary>
        /// Sends the message to the recipient set passed by reference, with behaviour chosen by the
        /// BSF_ flags.
        /// </summary>
        [DllImport("user32")]
        private static extern int BroadcastSystemMessage(int flags, ref int recipients, int message, int wParam, int lParam);

        /// <summary>
        /// Each read builds a new SessionInfo carrying only the saved login username.
        /// </summary>
        internal SessionInfo SessionInfo { get { return new SessionInfo { Username = Settings.Current.LoginUsername }; } }
        internal static SessionInfo SessionInfoNotLoggedIn { get { return new SessionInfo(); } }
        /// <summary>
        /// The true argument asks GetAssemblyVersion for its full form of the version string.
        /// </summary>
        public string VersionFull { get { return ValnoLor.Common.Version.GetAssemblyVersion(true); } }

        #endregion

        #region Constructors

        /// <summary>
        /// Makes sure Settings.Current holds at least one profile, a resolved current profile,
        /// bookmaker settings, a non-zero max arb and a bet log path. On a first run it moves the
        /// older flat settings into a new default profile. Save runs only when something was
        /// created or corrected.
        /// </summary>
        private void ManageInitialSettings()
        {
            // Create default global settings

            if (Settings.Current.UserSettings == null || Settings.Current.UserSettings.Profiles.None())
            {
                // Move old settings into new format
                Settings.Current.UserSettings = new UserProfileCollection();

                // Copies each flat alert, filter and sport/market value into the profile; null
                // sport or market collections become empty lists, so the profile's lists can be
                // enumerated without null checks.
                UserProfile profile = new UserProfile
                    {
                        Name = "Default profile",
                        AlertSettings = new AlertSettings
                            {
                                AlertBalloon = Settings.Current.AlertBalloon,
                                AlertBalloonLevel = Settings.Current.AlertBalloonLevel,
                                AlertBalloonSeconds = Settings.Current.AlertBalloonSeconds,
                                AlertSound = Settings.Current.AlertSound,
                                AlertSoundLevel = Settings.Current.AlertSoundLevel,
                                AlertSoundChoice = Settings.Current.AlertSoundChoice,
                                AlertSound2 = Settings.Current.AlertSound2,
                                AlertSoundLevel2 = Settings.Current.AlertSoundLevel2,
                                AlertSoundChoice2 = Settings.Current.AlertSoundChoice2,
                                AlertSound3 = Settings.Current.AlertSound3,
                                AlertSoundLevel3 = Settings.Current.AlertSoundLevel3,
                                AlertSoundChoice3 = Settings.Current.AlertSoundChoice3,
                                AlertFlash = Settings.Current.AlertFlash,
                                AlertFlashLevel = Settings.Current.AlertFlashLevel,
                                AlertFocus = Settings.Current.AlertFocus,
                                AlertFocusLevel = Settings.Current.AlertFocusLevel,
                                HideAlertWhenBetting = Settings.Current.HideAlertWhenBetting
                            },
                        FilterSettings = new FilterSettings
                            {
                                MinValue = Settings.Current.InterestingArb,
                                MaxValue = Settings.Current.InterestingArbMax,
                                MinOdds = Settings.Current.MinOdds,
                                MaxOdds = Settings.Current.MaxOdds,
                                Reliability = Settings.Current.MinReliability,
                                ShowMiddles = Settings.Current.ShowMiddles,
                                InterestingMiddle = Settings.Current.InterestingMiddle,
                                HideArbsOnSameBookmaker = Settings.Current.HideArbsOnSameBookmaker,
                                HideThreeOutcomes = Settings.Current.HideThreeOutcomes,
                                HideArbsBetweenSharpBookmakers = Settings.Current.HideArbsBetweenSharpBookmakers,
                                ShowArbsWithinDays = Settings.Current.ShowArbsWithinDays,
                                ShowArbsWithinDaysValue = Settings.Current.ShowArbsWithinDaysValue,
                                HideArbsStartingBefore = Settings.Current.HideArbsStartingBefore,
                                HideArbsStartingBeforeValue = Settings.Current.HideArbsStartingBeforeValue,
                                HideOldArbs = Settings.Current.HideOldArbs,
                                HideOldArbsMinutes = Settings.Current.HideOldArbsMinutes,
                                HideLayArbs = Settings.Current.HideLayArbs,
                                HideNonLayArbs = Settings.Current.HideNonLayArbs,
                                HideFirstHalfOdds = Settings.Current.HideFirstHalfOdds,
                                ShowMixedRules = Settings.Current.ShowMixedRules,
                                MinConfidence = Settings.Current.MinConfidence
                            },
                        MarketSettings = new MarketSettings
                            {
                                SelectedSports = Settings.Current.SelectedSports != null ? Settings.Current.SelectedSports.Cast<string>().ToList() : new List<string>(),
                                SelectedMarkets = Settings.Current.SelectedMarkets != null ? Settings.Current.SelectedMarkets.Cast<string>().ToList() : new List<string>()
                            }
                    };
                
                // The collection was just created empty, so the added profile is at index 0; its
                // Id is stored as the current id, so the lookup after this block finds it on this
                // and later starts.
                Settings.Current.UserSettings.Profiles.Add(profile);
                Settings.Current.CurrentUserSettingsProfileId = Settings.Current.UserSettings.Profiles[0].Id;
                Settings.Current.UserSettings.CurrentProfile = Settings.Current.UserSettings.Profiles[0];

                // Both run before Save, so whatever they set on Settings.Current is persisted in
                // the same save.
                OptionsSportsMarkets.InitMarkets(Settings.Current);
                OptionsSportsMarkets.InitSports(Settings.Current);
                Settings.Current.Save();
            }

            // Resolved on every start from the saved id; if no profile has that id, the first
            // profile is used. Index 0 exists because the block above adds a profile whenever the
            // list is empty.
            Settings.Current.UserSettings.CurrentProfile = Settings.Current.UserSettings.Profiles.FirstOrDefault(u => u.Id == Settings.Current.CurrentUserSettingsProfileId);
            if (Settings.Current.UserSettings.CurrentProfile == null)
            {
                Settings.Current.UserSettings.CurrentProfile = Settings.Current.UserSettings.Profiles[0];
            }

            // Missing bookmaker settings are rebuilt for all bookmakers, using the account
            // currency.
            if (Settings.Current.BookmakerSettings == null)
            {
                Log.Print("BookmakerSettings was empty, creating new", LogLevel.Info);
                Settings.Current.BookmakerSettings = BookmakerSettingCollection.CreateAll();
                Settings.Current.BookmakerSettings.SetCurrencyAll(Settings.Current.Currency);
                Settings.Current.Save();
            }

            // Collects every correction below so that at most one Save happens at the end.
            bool changed = false;

            // Setting an empty max arb should not be possible
            if (Settings.Current.UserSettings.CurrentProfile.FilterSettings.MaxValue == 0)
            {
                // The replacement comes from Settings.Default, not from the user's own settings.
                Settings.Current.UserSettings.CurrentProfile.FilterSettings.MaxValue = Settings.Default.InterestingArbMax;
                Log.Print(string.Format("Max arb set to 0. Setting default value {0} instead.", Settings.Default.InterestingArbMax));
                changed = true;
            }

            if (string.IsNullOrEmpty(Settings.Current.BetLogFile))
            {
                Settings.Current.BetLogFile = BetLog.SettingsHelper.DefaultFilePath(Program.ApplicationCode);
                changed = true;
            }

            // The compound |= always evaluates the right side, so cleanup runs even when changed
            // is already true; a reported change forces the save.
            changed |= Settings.Current.BookmakerSettings.CleanupBookmakerSettings(Settings.Current.Currency);

            if (changed) Settings.Current.Save();
        }

        #endregion

        #region Functions

        /// <summary>
        /// FillRequiredBookmakersDropdown reads SubscribedService from this state, so the session
        /// decides which bookmakers are offered there.
        /// </summary>
        internal void CreateNewSession()
        {
            SessionState = new SessionState();
        }

        /// <summary>
        /// All six proxy fields are copied and saved at once; the password is stored exactly as
        /// passed in.
        /// </summary>
        internal void SaveProxySettings(ProxySettings proxySettings)
        {
            Settings.Current.ProxyManual = proxySettings.ManualProxySettings;
            Settings.Current.ProxyHost = proxySettings.Host;
            Settings.Current.ProxyPort = proxySettings.Port;
            Settings.Current.ProxyAuth = proxySettings.UseAuthentication;
            Settings.Current.ProxyUsername = proxySettings.Username;
            Settings.Current.ProxyPassword = proxySettings.Password;
            Settings.Current.Save();
        }

        /// <summary>
        /// Puts the profile's min arb into the toolbar, then sets the required dropdown from the
        /// count of required bookmakers: zero shows None, one shows its display name and loads its
        /// min odds, two or more shows Multiple. For example, required {A: 1.5, B: 2.0} shows
        /// Multiple and leaves the min odds box as it was.
        /// </summary>
        void LoadSettingsAndRefreshGUI()
        {
            txtMinArb.EditValue = Settings.Current.UserSettings.CurrentProfile.FilterSettings.MinValue;

            // Starts empty, so null bookmaker settings count as zero required.
            Dictionary<BookmakerEnum, decimal> requiredBookmakers = new Dictionary<BookmakerEnum, decimal>();
            if (Settings.Current.BookmakerSettings != null) requiredBookmakers = Settings.Current.BookmakerSettings.GetRequiredAll();
            bool multipleRequired = requiredBookmakers.Count >= 2;

            UpdateSettingsProfileDropdown();

            // Items are filled only on the first call, while the list is empty; later calls keep
            // the existing items, including whether Multiple was added.
            if (dropRequiredEdit.Items.Count == 0)
            {
                FillRequiredBookmakersDropdown(multipleRequired);                                                          
            }

            if (multipleRequired)
            {
                dropRequired.EditValue = strings.Multiple;
            }
            else if (requiredBookmakers.Count == 0)
            {
                dropRequired.EditValue = strings.None;
            }
            else
            {
                dropRequired.EditValue = Bookmakers.GetDisplayName(requiredBookmakers.FirstOrDefault().Key);
                BookmakerSetting bookmakerSetting;
                if (Settings.Current.BookmakerSettings.Get(requiredBookmakers.FirstOrDefault().Key, out bookmakerSetting))
                {
                    txtMinOdds.EditValue = bookmakerSetting.MinOdds;
                }
            }

            // The snapshot is taken before colouring the toolbar, so a later choice of Multiple
            // can restore this exact set.
            SavePreviousRequiredBooks();
            UpdateToolbarGUI();
        }

        private void UpdateSettingsProfileDropdown()
        {
            // The profile selector shows only with two or more profiles; with a single profile it
            // stays hidden and its items are not rebuilt.
            dropActiveSettingsProfile.Visibility = Settings.Current.UserSettings.Profiles.Count > 1 ? BarItemVisibility.Always : BarItemVisibility.Never;
            if (dropActiveSettingsProfile.Visibility == BarItemVisibility.Always)
            {
                dropActiveSettingsProfileEdit.Items.Clear();
                dropActiveSettingsProfileEdit.Items.AddRange(Settings.Current.UserSettings.Profiles);
                dropActiveSettingsProfile.EditValue = Settings.Current.UserSettings.CurrentProfile;
            }
        }

        private void FillRequiredBookmakersDropdown(bool multipleRequired)
        {
            // Off the UI thread the fill is queued with BeginInvoke, so the call can return before
            // the items exist.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => FillRequiredBookmakersDropdown(multipleRequired)));
            }
            else
            {
                dropRequiredEdit.Items.Clear();
                dropRequiredEdit.Items.Add(strings.None);
                if (multipleRequired)
                {
                    dropRequiredEdit.Items.Add(strings.Multiple);
                }

                // With no session the service counts as None, and SubscriptionUtil decides which
                // bookmakers that still allows. Items appear in GetNames order after None and the
                // optional Multiple.
                ServiceEnum subscribedService = SessionState != null ? SessionState.SubscribedService : ServiceEnum.None;
                List<BookmakerEnum> bookmakerEnums = Bookmakers.GetNames();
                foreach (BookmakerEnum name in bookmakerEnums)
                {
                    if (SubscriptionUtil.BookmakerEnabled(subscribedService, name))
                        dropRequiredEdit.Items.Add(Bookmakers.GetDisplayName(name));
                }
            }
        }

        /// <summary>
        /// Any choice turns filters on. None clears every required flag. Multiple restores the
        /// saved snapshot when it holds more than one bookmaker, and otherwise removes Multiple
        /// from the list and falls back to None. A single name makes that bookmaker the only
        /// required one.
        /// </summary>
        private void dropRequiredEdit_SelectedValueChanged(object sender, EventArgs e)
        {
            Settings.Current.FiltersEnabled = true;

            ComboBoxEdit dd = (ComboBoxEdit)sender;
            string value = dd.EditValue.ToString();
            if (value == strings.None)
            {
                Settings.Current.BookmakerSettings.SetRequiredNone();
                PrintStatusDebug("No bookies required");
            }
            else if (value == strings.Multiple)
            {
                PrintStatusDebug("Setting multiple bookies required");
                // Restoring clears all flags first, then sets each saved bookmaker as required
                // along with its saved min odds. For example, a snapshot {A: 1.5, B: 2.0} leaves
                // exactly A and B required, with min odds 1.5 and 2.0.
                if (prevMultipleRequiredBooks != null && prevMultipleRequiredBooks.Count > 1)
                {
                    Settings.Current.BookmakerSettings.SetRequiredNone();
                    foreach (var bookmaker in prevMultipleRequiredBooks)
                    {
                        Settings.Current.BookmakerSettings.SetRequired(bookmaker.Key, true);
                        Settings.Current.BookmakerSettings.SetMinOdds(bookmaker.Key, bookmaker.Value);
                    }
                }
                else
                {
                    if (dd.Properties.Items.Contains(strings.Multiple)) dd.Properties.Items.Remove(strings.Multiple);
                    dd.EditValue = strings.None;
                    Settings.Current.BookmakerSettings.SetRequiredNone();
                }
            }
            else
            {
                // The display string is parsed back to an enum. A value that does not parse gives
                // None, which only stops in an attached debugger and leaves the required flags
                // unchanged.
                BookmakerEnum bookmaker = Bookmakers.ParseToEnum(value);
                PrintStatusDebug(string.Format("Setting bookie {0} to required", bookmaker.ToString()));
                if (bookmaker != BookmakerEnum.None)
                {
                    // Clearing first keeps exactly one bookmaker required; its stored min odds
                    // then appear in the toolbar box.
                    Settings.Current.BookmakerSettings.SetRequiredNone();
                    BookmakerSetting bookie;
                    if (Settings.Current.BookmakerSettings.Get(bookmaker, out bookie))
                    {
                        bookie.Required = true;
                        txtMinOdds.EditValue = bookie.MinOdds;
                    }
                }
                else
                {
                    if (Debugger.IsAttached) Debugger.Break();
                }
            }

            // Settings are saved on every path; the list is re-filtered only when filtered data
            // already exists.
            Settings.Current.Save();
            if (CurrentFilterArbData != null) FilterArbsAsync();
        }

        /// <summary>
        /// Changes color of required controls
        /// </summary>
        private void UpdateToolbarGUI()
        {
            // Returns early once the form is gone, since BeginInvoke on a disposed control throws.
            if (this.FormIsNullOrDisposed()) return;

            if (InvokeRequired)
            {
                BeginInvoke(new VoidDelegate(UpdateToolbarGUI));
            }
            else
            {
                // Required bookmaker
                if (dropRequired.EditValue.ToString() == strings.None)
                {
                    dropRequired.Edit.Appearance.BorderColor = Color.Black;
                }
                else
                {
                    dropRequired.Edit.Appearance.BorderColor = Color.Red;
                }

                // Min odds
                if (Settings.Current.MinOddsOnRequired > 0) txtMinOddsEdit.Appearance.BorderColor = Color.Red;
                else txtMinOddsEdit.Appearance.BorderColor = Color.Black;

                // The min odds box is shown only when exactly one bookmaker is required, which is
                // the only case where the min odds validator also writes to a bookmaker's own
                // setting.
                Dictionary<BookmakerEnum, decimal> requiredBookmakers = new Dictionary<BookmakerEnum, decimal>();
                if (Settings.Current.BookmakerSettings != null) requiredBookmakers = Settings.Current.BookmakerSettings.GetRequiredAll();
                txtMinOdds.Visibility = requiredBookmakers.Count == 1 ? BarItemVisibility.Always : BarItemVisibility.Never;
            }
        }

        /// <summary>
        /// Accepts any decimal and stores it in memory in the current profile; this handler does
        /// not call Save. Text that does not parse sets e.Cancel, which keeps focus in the editor.
        /// </summary>
        private void txtMinArbEdit_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            decimal val = 0;

            // decimal.TryParse with no culture uses the current culture, so whether "1,5" or "1.5"
            // parses depends on the machine locale.
            if (decimal.TryParse(((TextEdit) sender).EditValue.ToString(), out val))
            {
                Settings.Current.FiltersEnabled = true;
                Settings.Current.UserSettings.CurrentProfile.FilterSettings.MinValue = val;
                
                if (CurrentFilterArbData != null)
                {
                    FilterArbsAsync();
                }
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Writes the value to MinOddsOnRequired, which also turns the min odds border red when
        /// above zero. When exactly one bookmaker is required, that bookmaker's own MinOdds gets
        /// the value too. For example, required {A} and input 1.8 sets both values to 1.8; with
        /// zero or several required, only the global value changes.
        /// </summary>
        private void txtMinOddsEdit_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            decimal val = 0;

            if (decimal.TryParse(((TextEdit)sender).EditValue.ToString(), out val))
            {
                Settings.Current.FiltersEnabled = true;
                Settings.Current.MinOddsOnRequired = val;

                var requiredBookies = Settings.Current.BookmakerSettings.GetRequiredAll();
                if (requiredBookies.Count == 1)
                {
                    BookmakerSetting setting;
                    Settings.Current.BookmakerSettings.Get(requiredBookies.FirstOrDefault().Key, out setting);
                    if (setting != null)
                    {
                        setting.MinOdds = val;
                    }
                    
                }
                
                if (CurrentFilterArbData != null)
                {
                    FilterArbsAsync();
                }
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Accepts whole numbers from 0 to 999000000 inclusive, then saves and re-filters. Input
        /// such as -5, 1000000000 or "abc" falls through to e.Cancel, because only the accepted
        /// path returns early.
        /// </summary>
        private void txtBankrollEdit_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int val = 0;

            if (int.TryParse(((TextEdit)sender).EditValue.ToString(), out val))
            {
                if (val <= 999000000 && val >= 0)
                {
                    Settings.Current.Bankroll = val;
                    Settings.Current.Save();
                    if (CurrentFilterArbData != null)
                    {
                        FilterArbsAsync();
                    }
                    return;
                }
            }

            e.Cancel = true;
        }

        private void ShowDebugControls()
        {
            // DebugMode has a private setter, so only this class can reveal the debug menu.
            BarItemVisibility vis = this.DebugMode ? BarItemVisibility.Always : BarItemVisibility.Never;
            menuDebug.Visibility = vis;
        }

        #endregion

        #region Execution

        public bool DebugMode
        {
            get;
            private set;
        }

        /// <summary>
        /// NoUpdate turns off both the periodic timer and the manual checks below.
        /// </summary>
        public MainForm.UpdateModeEnum UpdateMode
        {
            get { return m_UpdateMode; }
            set { m_UpdateMode = value; }
        }

        public bool ReportErrors
        {
            get { return reportErrors; }
            set { reportErrors = value; }
        }

        #endregion

        #region Start/Stop

        public static MainForm Instance
        {
            get
            {
                return instance;
            }
        }

        public ArbForm ArbForm
        {
            get
            {
                return m_ArbForm;
            }
        }

        /// <summary>
        /// Every caption set on the timed status item is also written to the log.
        /// </summary>
        private void lblStatus_CaptionSet(object sender, BarStaticItemTimed.CaptionSetEventArgs e)
        {
            Log.Print(e.Message);
        }

        public string CurrentVersion { get; set; }

        #region Login

        /// <summary>
        /// Ask the user for username and password
        /// </summary>
        /// <returns></returns>
        private bool ShowLoginForm()
        {
            // On OK, the password becomes the session master password. With SavePassword,
            // SecurityLevel 0 stores it DPAPI-encrypted; without it, SecurityLevel 1 clears the
            // stored copy. LoadLoginInfo later branches on this level. Cancel returns false and
            // changes nothing.
            using (LoginForm form = new LoginForm())
            {
                form.Username = Settings.Current.LoginUsername;

                DialogResult result = form.ShowDialog(this);

                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    Settings.Current.LoginUsername = form.Username;
                    Settings.Current.SessionMasterPW = form.Password;

                    if (form.SavePassword)
                    {
                        Settings.Current.SecurityLevel = 0;
                        Settings.Current.LoginPassword = DPAPIEncryption.EncryptString(form.Password);
                    }
                    else
                    {
                        Settings.Current.SecurityLevel = 1;
                        Settings.Current.LoginPassword = string.Empty;
                    }

                    Settings.Current.Save();

                    return true;
                }

                return false;
            }
        }

        #endregion Login

        #region CheckForUpdate

        private void DeleteUpdateFiles()
        {
            // Deletes leftover setup files whose names start with strings.ValnoLor and end in .exe
            // from the update directory.
            int filesDeleted = FileHelper.DeleteFiles(Calculate.Common.AutoUpdate.UpdateDirectory, strings.ValnoLor + "*.exe");
            // Logs only when at least one file was removed.
            if (filesDeleted > 0) Log.Print(string.Format("Deleted {0} old setup files", filesDeleted));
        }

        /// <summary>
        /// Start the timer that checks for new version once in a while
        /// </summary>
        private void StartCheckForNewVersionTimer()
        {
            // The null check creates a single timer even when this is called repeatedly. A Windows
            // Forms timer ticks on the UI thread.
            if (!(Instance.UpdateMode == UpdateModeEnum.NoUpdate))
            {
                if (timerCheckForNewVersion == null)
                {
                    timerCheckForNewVersion = new System.Windows.Forms.Timer();
                    timerCheckForNewVersion.Interval = 900000; // 15 minutes
                    timerCheckForNewVersion.Tick += new EventHandler(timerCheckForNewVersion_Tick);
                    timerCheckForNewVersion.Start();
                }
            }
        }

        private void timerCheckForNewVersion_Tick(object sender, EventArgs e)
        {
            CheckForNewVersion();
        }

        /// <summary>
        /// Will send request for a new version to the server and if a new version exists prompt the user to update
        /// </summary>
        private void CheckForNewVersion()
        {
            // Checks for disposal before marshalling, since BeginInvoke on a disposed form throws.
            if (this.FormIsNullOrDisposed()) return;

            if (InvokeRequired)
            {
                BeginInvoke(new VoidDelegate(CheckForNewVersion));
            }
            else
            {
                if (!(Instance.UpdateMode == UpdateModeEnum.NoUpdate))
                {
                    // No check starts while the update window is open or while the update button
                    // carries a non-empty tag. EndUpdate receives the result.
                    if (!AutoUpdate.AutoUpdateFormIsVisible && (btnUpdate.Tag == null || btnUpdate.Tag.ToString() == string.Empty))
                    {
                        AutoUpdate.BeginUpdate(new AsyncCallback(EndUpdate));
                    }
                }
            }
        }

        /// <summary>
        /// Removes old setup files and then shows the update form. If the user answers No while a
        /// custom update URL is in use, the form is shown once more with that flag cleared, so the
        /// default source is tried, and the flag is then restored. Abort maps to Quit, Yes to Yes,
        /// and every other result to No.
        /// </summary>
        public YesNoQuit CheckForNewVersionSync()
        {
            if (Instance.UpdateMode == UpdateModeEnum.NoUpdate) return YesNoQuit.No;
            else
            {
                DeleteUpdateFiles();

                DialogResult result = ShowAutoUpdateForm();
                if (result == System.Windows.Forms.DialogResult.No && CustomUpdateURL)
                {
                    // Fall back to the default option
                    CustomUpdateURL = false;                                      
                    result = ShowAutoUpdateForm();
                    CustomUpdateURL = true;
                }
                
                if (result == System.Windows.Forms.DialogResult.Abort)
                {
                    return YesNoQuit.Quit;
                }
                else if (result == System.Windows.Forms.DialogResult.Yes)
                    return YesNoQuit.Yes;
                else if (result == System.Windows.Forms.DialogResult.No || result == System.Windows.Forms.DialogResult.Ignore)
                    return YesNoQuit.No;
                else
                    return YesNoQuit.No;
            }
                
        }

        /// <summary>
        /// Is called when a check for a new version is complete
        /// </summary>
        /// <param name="asyncResult"></param>
        private void EndUpdate(IAsyncResult asyncResult)
        {
            try
            {
                // AsyncState is expected to be the update delegate; EndInvoke returns its result
                // and rethrows any exception from the check, which the catch below handles.
                Calculate.Common.AutoUpdate.UpdateDelegate ud = (Calculate.Common.AutoUpdate.UpdateDelegate)asyncResult.AsyncState;
                Calculate.Common.AutoUpdate.UpdateResult result = ud.EndInvoke(asyncResult);
                // Only NewVersion passes a filename and version; every other result reports that
                // no new version exists.
                if (result.Result == UpdateResultEnum.NewVersion)
                {
                    NewVersionExists(true, result.Filename, result.NewVersion);
                }
                else
                {
                    NewVersionExists(false, string.Empty, string.Empty);
                }
            }
            catch (Exception e)
            {
                // Failures are shown in the status bar and logged as warnings instead of being
                // rethrown to the caller.
                Instance.PrintStatusDebug(e.Message);
                Instance.PrintStatus(strings.MainForm_Error_when_updating + ": " + e.Message);
                Log.Print(e.ToString(), LogLevel.Warning);
            }
        }

        #endregion CheckForUpdate

        #region Login 2/2

        /// <summary>
        /// Load the login information into LoginInfo
        /// </summary>
        /// <returns></returns>
        private bool LoadLoginInfo()
        {
            // With no stored bookmaker login data, both security levels return true without
            // asking. At level 0 the saved password is decrypted and used to load the data. At
            // level 1 the password already entered this session is used. If loading fails, the
            // user is asked for the password.
            bool loginInfoLoaded = false;

            if (Settings.Current.SecurityLevel == 0) // Password saved to settings
            {
                if (Settings.Current.BookmakerLoginInfo.Length > 0)
                {
                    // The decrypted password becomes the session master password, so later loads
                    // and re-encryption use it.
                    Settings.Current.SessionMasterPW = DPAPIEncryption.DecryptString(Settings.Current.LoginPassword);

                    bool loginInfoUpdated = false;
                    // An empty decrypted password skips loading, so the data stays unloaded and
                    // the user is asked below.
                    if (!string.IsNullOrEmpty(Settings.Current.SessionMasterPW)) loginInfoUpdated = LoginInfo.Instance.Load(Settings.Current.SessionMasterPW, Settings.Current.BookmakerLoginInfo);
                    if (loginInfoUpdated)
                    {
                        // When Load reports that the data was updated, it is re-encrypted with the
                        // same password and saved.
                        Settings.Current.BookmakerLoginInfo = LoginInfo.Instance.EncryptLoginInfo(Settings.Current.SessionMasterPW);
                        Settings.Current.Save();
                    }

                    if (LoginInfo.Instance.IsLoaded) return true;
                    // Passing true makes a correctly re-entered password be re-encrypted into
                    // LoginPassword, replacing the saved one that failed.
                    loginInfoLoaded = AskForPassword(strings.MainForm_Incorrect_saved_password, true);
                }
                else
                {
                    return true;
                }
            }
            else
            {
                if (Settings.Current.BookmakerLoginInfo.Length > 0)
                {
                    // A session password from the login form is tried first; if it is empty or
                    // wrong, the user is prompted with no reason text.
                    if (Settings.Current.SessionMasterPW.Length != 0) { LoginInfo.Instance.Load(Settings.Current.SessionMasterPW, Settings.Current.BookmakerLoginInfo); }
                    if (LoginInfo.Instance.IsLoaded) loginInfoLoaded = true;
                    else loginInfoLoaded = AskForPassword(null, false);
                }
                else return true;
            }

            return loginInfoLoaded;
        }

        /// <summary>
        /// Ask the user for a password. Also let the user know the previous password was incorrect
        /// </summary>
        /// <param name="reason"></param>
        /// <returns>true if the user entered a correct password</returns>
        private bool AskForPassword(string reason, bool saveNew)
        {
            // Repeats the dialog until the stored data loads or the user agrees to clear it. After
            // OK, the password is read from Settings.Current.SessionMasterPW, so the dialog's
            // input reaches this method through that setting.
            using (EnterPasswordForm mpwForm = new EnterPasswordForm(reason))
            {
                bool urlFixed = true;
                while (urlFixed)
                {
                    if (mpwForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // A wrong password leaves IsLoaded false, which leads to the retry prompt
                        // below.
                        LoginInfo.Instance.Load(Settings.Current.SessionMasterPW, Settings.Current.BookmakerLoginInfo);

                        if (LoginInfo.Instance.IsLoaded)
                        {
                            urlFixed = false;

                            // Save new password if it's new. Otherwise the old one is already saved.
                            if (saveNew)
                            {
                                if (Settings.Current.SecurityLevel == 0)
                                {
                                    // Only LoginPassword is updated in memory here; nothing is
                                    // saved in this method.
                                    Settings.Current.LoginPassword = DPAPIEncryption.EncryptString(Settings.Current.SessionMasterPW);
                                }
                            }
                        }
                        else
                        {
                            System.Windows.Forms.DialogResult dresult = XtraMessageBox.Show(this, strings.MainForm_Password_incorrect_description, strings.MainForm_Password_incorrect,
                                System.Windows.Forms.MessageBoxButtons.YesNo);
                            // Yes repeats the loop. No offers to clear the data: clearing ends the
                            // loop and returns true, and refusing returns false at once.
                            if (dresult == System.Windows.Forms.DialogResult.No)
                            {
                                bool cleared = AskToClearPassword();
                                if (cleared) urlFixed = false;
                                else return false;
                            }
                        }
                    }
                    else
                    {
                        System.Windows.Forms.DialogResult result = XtraMessageBox.Show(this, strings.MainForm_Password_is_required_If_you_have_forgotten, strings.MainForm_Password_not_provided,
                            System.Windows.Forms.MessageBoxButtons.YesNo);
                        // A cancelled dialog is handled like a wrong password: Yes asks again, and
                        // No offers to clear the stored data.
                        if (result == System.Windows.Forms.DialogResult.No)
                        {
                            bool cleared = AskToClearPassword();
                            if (cleared) urlFixed = false;
                            else return false; 
                        }
                    }
                }

                // Reached after either a successful load or a cleared password.
                return true;
            }
        }

        #endregion Login

        #endregion Start/Stop
    }
}
