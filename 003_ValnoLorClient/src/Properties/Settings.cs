/*
 * Keeps the client's user-scoped preferences in one ApplicationSettingsBase subclass whose
 * properties read and write the settings indexer under their own member names. Default and Current
 * both return one static instance. Init selects the current profile after loading, which
 * GetEnabledGameLengthRules and the nested SettingsHelper rely on when they read
 * Current.UserSettings.CurrentProfile. SettingsHelper edits that profile's sport and market lists
 * in place as "name|True" or "name|False" strings, and Save or SaveLoginInfo writes everything
 * back through the settings provider.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using System.Runtime.CompilerServices;
using ValnoLor.AutoSurf;
using ValnoLor.Bookmaker;
using ValnoLor.Calculate.Common.Bets;
using ValnoLor.Client.Common.UserProfiles;
using ValnoLor.Common.Constants;
using ValnoLor.Encryption;

namespace ValnoLor.Client.Properties
{
    /// <summary>
    /// The program's user settings, kept by the .NET settings provider. Current and Default are
    /// the same instance. The flat alert/filter/market values are the pre-profile settings that
    /// MainForm moves into the first profile.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized marks the new instance for synchronized access and returns it typed as
        /// SettingsBase, hence the cast back to Settings; as a static readonly field it is created
        /// once, when the class is first used.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default { get { return defaultInstance; } }
        public static Settings Current { get { return defaultInstance; } }

        /// <summary>
        /// CallerMemberName fills name with the calling property's name, so the Skin getter reads
        /// this["Skin"]. Each property name is therefore its setting key: renaming a property means
        /// values saved under the old name are no longer read. The cast throws if the stored value
        /// is not a T.
        /// </summary>
        private T Get<T>([CallerMemberName] string name = null) { return (T)this[name]; }
        /// <summary>
        /// Uses the same member-name key as Get, so a property's getter and setter always address
        /// the same setting.
        /// </summary>
        private void Set(object value, [CallerMemberName] string name = null) { this[name] = value; }

        /// <summary>
        /// The master password of this session; never saved.
        /// </summary>
        public string SessionMasterPW { get; set; } = "";

        /// <summary>
        /// Each value is set before saving: Mono's settings provider writes values that were never
        /// set as empty, which would turn string defaults into "".
        /// </summary>
        public override void Save()
        {
            // Reading a property that was never set yields its DefaultSettingValue converted to
            // the property type, and assigning that back turns it into an explicitly set value;
            // this has to happen before base.Save runs.
            foreach (SettingsProperty property in Properties) this[property.Name] = this[property.Name];
            // Hands all values to the settings provider, which writes the user-scoped ones.
            base.Save();
        }

        public BankrollSettings BankrollSettings
        {
            // Built anew on every access from Bankroll, KellyStakeSizing and MaxStakePercentage,
            // so it reflects their current values. Changing the returned object does not write
            // back to these settings.
            get { return new BankrollSettings(Bankroll, KellyStakeSizing, MaxStakePercentage); }
        }

        /// <summary>
        /// Restores what the saved settings don't hold: the current profile.
        /// </summary>
        public void Init()
        {
            // UserSettings has no DefaultSettingValue, so it is null until a collection is stored
            // or assigned; then there is nothing to restore and no current profile is set.
            if (UserSettings == null) return;
            // Picks the profile whose Id equals CurrentUserSettingsProfileId and falls back to the
            // first profile when none matches. With no profiles at all, CurrentProfile becomes
            // null.
            UserSettings.CurrentProfile = UserSettings.Profiles.FirstOrDefault(p => p.Id == CurrentUserSettingsProfileId) ?? UserSettings.Profiles.FirstOrDefault();
        }

        /// <summary>
        /// Stores the bookmaker logins encrypted with the session master password.
        /// </summary>
        public void SaveLoginInfo()
        {
            // Encrypts with whatever SessionMasterPW holds at this moment, which EnterPasswordForm
            // sets when its OK is pressed; the result replaces the stored BookmakerLoginInfo.
            BookmakerLoginInfo = LoginInfo.Instance.EncryptLoginInfo(SessionMasterPW);
            // Save writes every setting, not only the login info.
            Save();
        }

        /// <summary>
        /// Both yield the names of the current profile's entries marked enabled, without the
        /// "|True" suffix; bare-name entries are left out until CheckFormat converts them.
        /// </summary>
        public static IEnumerable<string> GetEnabledSportsNames() { return SettingsHelper.GetEnabled(SettingsHelper.Sports); }
        public static IEnumerable<string> GetEnabledMarketsNames() { return SettingsHelper.GetEnabled(SettingsHelper.Markets); }

        /// <summary>
        /// Regular time and overtime always; first half unless the profile hides it.
        /// </summary>
        public static IEnumerable<string> GetEnabledGameLengthRules()
        {
            // The regular-time and overtime rules are returned for every profile, in this order,
            // with the first-half rule appended when allowed.
            var rules = new List<string> { GameLength.RegularTime, GameLength.OvertimeIncluded };
            // Reads the current profile directly, so Init must have selected one; if
            // CurrentProfile is null this throws a NullReferenceException.
            if (!Current.UserSettings.CurrentProfile.FilterSettings.HideFirstHalfOdds) rules.Add(GameLength.Half1);
            return rules;
        }

        /// <summary>
        /// The current profile's sports and markets, each stored as "name|True" or "name|False".
        /// </summary>
        public static class SettingsHelper
        {
            /// <summary>
            /// Name splits on this character, so an entry's name is everything before its first
            /// '|'.
            /// </summary>
            private const char Separator = '|';

            /// <summary>
            /// These return the live lists held by the current profile, so the helpers below change
            /// the profile itself; the changes are written only when the settings are saved.
            /// </summary>
            internal static List<string> Sports { get { return Current.UserSettings.CurrentProfile.MarketSettings.SelectedSports; } }
            internal static List<string> Markets { get { return Current.UserSettings.CurrentProfile.MarketSettings.SelectedMarkets; } }

            /// <summary>
            /// The bool is appended through bool.ToString, giving "True" or "False"; ("Tennis",
            /// false) gives "Tennis|False".
            /// </summary>
            public static string GetSettingsString(string name, bool enabled) { return name + Separator + enabled; }

            /// <summary>
            /// An entry without a separator comes back whole, so bare names from older settings
            /// still compare by name.
            /// </summary>
            private static string Name(string entry) { return entry.Split(Separator)[0]; }

            internal static IEnumerable<string> GetEnabled(List<string> list)
            {
                // Keeps entries ending in exactly "|True" and strips the suffix: ["Soccer|True",
                // "Tennis|False", "Golf"] yields ["Soccer"]. ToList makes the result a snapshot
                // that later edits to the profile list don't change.
                return list.Where(e => e.EndsWith(Separator + bool.TrueString)).Select(Name).ToList();
            }

            /// <summary>
            /// Entries stored as a bare name (older settings) become enabled entries.
            /// </summary>
            private static bool CheckFormat(List<string> list)
            {
                // Reports whether any entry was rewritten, so a caller can save only when the list
                // actually changed.
                bool changed = false;
                for (int i = 0; i < list.Count; i++)
                {
                    // Entries that already carry a separator are left as they are, whether enabled
                    // or disabled.
                    if (list[i].IndexOf(Separator) >= 0) continue;
                    // Rewritten in place, so the entry keeps its position: "Golf" becomes
                    // "Golf|True".
                    list[i] = GetSettingsString(list[i], true);
                    changed = true;
                }
                return changed;
            }

            /// <summary>
            /// An exact match on the enabled form, so a bare name, a missing name or "name|False"
            /// all count as disabled.
            /// </summary>
            private static bool GetEnabled(List<string> list, string name) { return list.Contains(GetSettingsString(name, true)); }

            private static void SetEnabled(List<string> list, string name, bool enabled)
            {
                // Removes every entry with this name, whether bare, enabled, disabled or
                // duplicated, before adding one. The list then holds exactly one entry for the
                // name, and that entry moves to the end of the list.
                list.RemoveAll(e => Name(e) == name);
                list.Add(GetSettingsString(name, enabled));
            }

            /// <summary>
            /// Each wrapper reads the current profile at call time, so switching profiles changes
            /// which list it touches.
            /// </summary>
            public static bool CheckFormatSports() { return CheckFormat(Sports); }
            public static bool CheckFormatMarkets() { return CheckFormat(Markets); }
            /// <summary>
            /// Matches by name regardless of the enabled state, unlike GetEnabledSport.
            /// </summary>
            public static bool ContainsSport(string sport) { return Sports.Any(e => Name(e) == sport); }
            public static bool ContainsMarket(string market) { return Markets.Any(e => Name(e) == market); }
            public static bool GetEnabledSport(string sport) { return GetEnabled(Sports, sport); }
            public static bool GetEnabledMarket(string market) { return GetEnabled(Markets, market); }
            public static void SetEnabledSport(string sport, bool enabled) { SetEnabled(Sports, sport, enabled); }
            public static void SetEnabledMarket(string market, bool enabled) { SetEnabled(Markets, market, enabled); }
        }

        /// <summary>
        /// The settings base class converts each DefaultSettingValue text to the property type, and
        /// Get returns it until a value is set. Properties without one, such as UserSettings and
        /// BookmakerSettings, start as null.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")] public bool CallUpgrade { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("Auto")] public string Language { get { return Get<string>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("Black")] public string Skin { get { return Get<string>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("")] public string TimeZone { get { return Get<string>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("True")] public bool ShowManual { get { return Get<bool>(); } set { Set(value); } }

        // Account and logins
        [UserScopedSetting, DefaultSettingValue("")] public string LoginUsername { get { return Get<string>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("")] public string LoginPassword { get { return Get<string>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("1")] public int SecurityLevel { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("")] public string MasterPassword { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// Holds the encrypted text produced by SaveLoginInfo, which replaces it on each call.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")] public string BookmakerLoginInfo { get { return Get<string>(); } set { Set(value); } }

        // Profiles and bookmakers
        [UserScopedSetting] public UserProfileCollection UserSettings { get { return Get<UserProfileCollection>(); } set { Set(value); } }
        /// <summary>
        /// Init compares this with each profile's Id to restore the current profile.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")] public string CurrentUserSettingsProfileId { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// No default value, so this is null until a collection is assigned.
        /// </summary>
        [UserScopedSetting] public BookmakerSettingCollection BookmakerSettings { get { return Get<BookmakerSettingCollection>(); } set { Set(value); } }

        // Stakes and money
        [UserScopedSetting, DefaultSettingValue("EUR")] public string Currency { get { return Get<string>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("100")] public int TotalStake { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("1")] public decimal StakeRounding { get { return Get<decimal>(); } set { Set(value); } }
        /// <summary>
        /// The BankrollSettings property passes these three values into its constructor unchanged
        /// on every access.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("100")] public int Bankroll { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("100")] public int KellyStakeSizing { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("100")] public decimal MaxStakePercentage { get { return Get<decimal>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("1")] public int OddsFormat { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("0")] public decimal MinOddsOnRequired { get { return Get<decimal>(); } set { Set(value); } }

        // Application options
        [UserScopedSetting, DefaultSettingValue("True")] public bool FiltersEnabled { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("10")] public int PollingInterval { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("True")] public bool ShowArbAge { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("True")] public bool ShowLastBetDate { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("True")] public bool ShowGridEventName { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("True")] public bool ShowGridSport { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("True")] public bool ShowArbMarkers { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("60")] public int HideArbMarkersAfter { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("0")] public int MaximizeWholeBrowserPanel { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("0")] public int ConfirmedBetHideOption { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool TrayIcon { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("True")] public bool ConfirmExit { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool ClosingMinimizes { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool HideWhenMinimized { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool HighContrast { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool ClearCookiesOnStartup { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool ClearCacheOnStartup { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool ClearCacheNextRestart { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>
        /// "0001-01-01" converts to DateTime.MinValue, so any real update time is later than the
        /// default.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0001-01-01")] public DateTime BonusInformationLastUpdated { get { return Get<DateTime>(); } set { Set(value); } }

        // Bet log
        [UserScopedSetting, DefaultSettingValue("")] public string BetLogFile { get { return Get<string>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("True")] public bool BetLogConfirmPlacedBet { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool BetLogCopyToClipBoard { get { return Get<bool>(); } set { Set(value); } }

        // Betfair (intervals in milliseconds)
        [UserScopedSetting, DefaultSettingValue("False")] public bool BetfairLoginAtStartup { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("True")] public bool ConfirmBetfairBets { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("2000")] public int BetfairPanelRefreshInterval { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("10000")] public int BetfairGridRefreshInterval { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("2000")] public int BetfairSelectedArbRefreshInterval { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("")] public string BetfairProxyWarningForHost { get { return Get<string>(); } set { Set(value); } }
        // The Betfair web site: {0} the host (www, identitysso), {1} the domain of the bookmaker settings.
        [UserScopedSetting, DefaultSettingValue("https://{0}.betfair.{1}")] public string BetfairSiteUrl { get { return Get<string>(); } set { Set(value); } }

        // Proxy
        [UserScopedSetting, DefaultSettingValue("False")] public bool ProxyManual { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("autodetect")] public string ProxyHost { get { return Get<string>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("8080")] public int ProxyPort { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool ProxyAuth { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("")] public string ProxyUsername { get { return Get<string>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("")] public string ProxyPassword { get { return Get<string>(); } set { Set(value); } }

        // Servers of this program (on this machine unless the user changes them)
        [UserScopedSetting, DefaultSettingValue("http://localhost:8445/update/")] public string UpdateURL { get { return Get<string>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("https://localhost:8443/bettracker/")] public string BetTrackerApiHost { get { return Get<string>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("https://localhost:8443/auth/")] public string BetTrackerAuthHost { get { return Get<string>(); } set { Set(value); } }

        // Settings from before profiles, moved into the first profile
        [UserScopedSetting, DefaultSettingValue("1")] public byte AlertBalloon { get { return Get<byte>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("1")] public int AlertBalloonLevel { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("4")] public int AlertBalloonSeconds { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("0")] public byte AlertSound { get { return Get<byte>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("1")] public int AlertSoundLevel { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("0")] public int AlertSoundChoice { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("0")] public byte AlertSound2 { get { return Get<byte>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("1")] public int AlertSoundLevel2 { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("0")] public int AlertSoundChoice2 { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("0")] public byte AlertSound3 { get { return Get<byte>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("0")] public int AlertSoundLevel3 { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("0")] public int AlertSoundChoice3 { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("0")] public byte AlertFlash { get { return Get<byte>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("1")] public int AlertFlashLevel { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("0")] public byte AlertFocus { get { return Get<byte>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("1")] public int AlertFocusLevel { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool HideAlertWhenBetting { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("0")] public decimal InterestingArb { get { return Get<decimal>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("100")] public decimal InterestingArbMax { get { return Get<decimal>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("1")] public decimal MinOdds { get { return Get<decimal>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("100")] public decimal MaxOdds { get { return Get<decimal>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("None")] public string MinReliability { get { return Get<string>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool ShowMiddles { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("0")] public int InterestingMiddle { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool HideArbsOnSameBookmaker { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool HideThreeOutcomes { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool HideArbsBetweenSharpBookmakers { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool ShowArbsWithinDays { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("7")] public decimal ShowArbsWithinDaysValue { get { return Get<decimal>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool HideArbsStartingBefore { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("0")] public int HideArbsStartingBeforeValue { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool HideOldArbs { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("60")] public int HideOldArbsMinutes { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool HideLayArbs { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool HideNonLayArbs { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>
        /// GetEnabledGameLengthRules reads the profile's HideFirstHalfOdds, not this flat value.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")] public bool HideFirstHalfOdds { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool ShowMixedRules { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("0")] public int MinConfidence { get { return Get<int>(); } set { Set(value); } }
        /// <summary>
        /// No default, so these are null unless a value was stored; SettingsHelper works on the
        /// profile's own lists, not on these.
        /// </summary>
        [UserScopedSetting] public StringCollection SelectedSports { get { return Get<StringCollection>(); } set { Set(value); } }
        [UserScopedSetting] public StringCollection SelectedMarkets { get { return Get<StringCollection>(); } set { Set(value); } }
    }
}
