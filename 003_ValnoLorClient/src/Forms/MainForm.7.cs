/*
 * Handles the main form's toolbar filters for required bookmakers and minimum odds, the startup
 * login and master password prompts, update checks, the start and pause controls, and the feed
 * loop that logs in and fetches arb deltas. The filter handlers write to Settings.Current, turn
 * filters on and re-run FilterArbsAsync when arb data is present. Methods that touch controls
 * first return if the form is disposed, then re-queue themselves on the UI thread through
 * BeginInvoke. BeginLogin and BeginGetArbs start Login and GetArbs through delegate BeginInvoke
 * and pass the delegate as state to the EndLogin and EndGetArbs callbacks. GetArbs skips
 * overlapping fetches using busy flags and a start timestamp, applies server deltas to
 * ClientFeedArbDataAdapter, and calls SetupForFullFeedFetch on a hash mismatch or most failure
 * statuses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ValnoLor.Common.Delegates;
using ValnoLor.Client.Service;
using Bookmaker_FeedService = ValnoLor.Client.Service.FeedService;
using ValnoLor.Client.Core;
using ValnoLor.Common.Constants;
using ValnoLor.Client.Controls;
using ValnoLor.Bookmaker;
using System.ServiceModel;
using ValnoLor.Client.Properties;
using ValnoLor.Client.Common;
using ValnoLor.Client.Service.DataContracts;
using ValnoLor.Common;
using strings = ValnoLor.Client.Properties.strings;
using ValnoLor.LightWeightModel.Transport;
using ValnoLor.Client.Forms.SubForm;
using ValnoLor.Client.CSBetting;
using ValnoLor.AutoSurf;
using ValnoLor.Common.Controls;
using ValnoLor.Client.Service.Feeds;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;

namespace ValnoLor.Client.Forms
{
    public sealed partial class MainForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Fills the required bookmakers dropdown.
        /// </summary>
        private void FillRequiredBookmakersDropdown( Boolean multipleRequired )
        {
            // Items go in a fixed order: None, then Multiple if asked for, then each bookmaker's
            // display name. dropRequiredEdit_SelectedValueChanged matches the chosen text against
            // these same strings, checking None and Multiple first. Nothing is cleared here, so
            // each call appends to the items already present.
            dropRequiredEdit.Items.Add( strings.None );

            // Multiple is offered only when the caller asks for it; the selection handler can
            // remove it again when there is no saved list to restore.
            if( multipleRequired )
            {
                dropRequiredEdit.Items.Add( strings.Multiple );
            }

            List<BookmakerEnum> bookmakers = Bookmakers.GetNames();

            foreach( BookmakerEnum bookmaker in bookmakers )
            {
                // Display names are turned back into BookmakerEnum values by
                // Bookmakers.ParseToEnum in the selection handler.
                dropRequiredEdit.Items.Add( Bookmakers.GetDisplayName( bookmaker ) );
            }
        }

        /// <summary>
        /// Handles the SelectedValueChanged event of the dropRequiredEdit control.
        /// </summary>
        private void dropRequiredEdit_SelectedValueChanged( Object sender, EventArgs e )
        {
           // Filters are switched on for any selection, including None, before the choice is
           // applied.
           Settings.Current.FiltersEnabled = true;

            ComboBoxEdit comboBox = (ComboBoxEdit)sender;
            // The chosen text is compared as a string, so the branches below depend on it matching
            // the resource strings exactly.
            String selection = comboBox.EditValue.ToString();

            if( selection == strings.None )
            {
                // Clears the required flag on every bookmaker, so no book is needed for an arb to
                // pass the filter.
                Settings.Current.BookmakerSettings.SetRequiredNone();
                PrintStatusDebug( "No bookies required" );
            }
            else if( selection == strings.Multiple )
            {
                // Multiple restores the saved prevMultipleRequiredBooks map of bookmaker to
                // minimum odds. It is used only when the map holds at least two entries; for
                // example, {A: 1.5, B: 2.0} clears all flags, then marks A and B required with
                // those minimum odds.
                PrintStatusDebug( "Setting multiple bookies required" );

                //The user has decided that he want's to have multiple bookies required.
                //Restore the previous list of required bookmakers

                if( prevMultipleRequiredBooks != null && prevMultipleRequiredBooks.Count > 1 )
                {
                    //If there were at least two bookmakers in the list of required
                    //bookmakers, restore the list
                    Settings.Current.BookmakerSettings.SetRequiredNone();

                    // Each saved entry sets both the required flag and that bookmaker's own
                    // minimum odds.
                    foreach( KeyValuePair<BookmakerEnum, Decimal> bookmaker in prevMultipleRequiredBooks )
                    {
                        Settings.Current.BookmakerSettings.SetRequired( bookmaker.Key, true );
                        Settings.Current.BookmakerSettings.SetMinOdds( bookmaker.Key, bookmaker.Value );
                    }
                }
                else
                {
                    //Ok, there were LESS than two bookies required.
                    //In that case we uncheck the "Multiple" and "Select none"

                    if( comboBox.Properties.Items.Contains( strings.Multiple ) )
                        comboBox.Properties.Items.Remove( strings.Multiple );

                    // With fewer than two saved books the choice falls back to None in both the
                    // control and the settings, and Multiple is taken out of the list so it cannot
                    // be chosen again.
                    comboBox.EditValue = strings.None;
                    Settings.Current.BookmakerSettings.SetRequiredNone();
                }
            }
            else //Ok Bookie selected
            {
                //The user has selected a bookmaker	in the required combobox

                BookmakerEnum bookie = Bookmakers.ParseToEnum( selection );
                // The parsed enum value goes into the debug text, so an unparsed name shows there
                // as Unknown.
                PrintStatusDebug( String.Format("Setting bookie {0} to required", bookie ) );
                    
                // Unknown means the text did not parse to a bookmaker. The settings are then left
                // as they were, apart from FiltersEnabled, but are still saved below.
                if( bookie != BookmakerEnum.Unknown )
                {
                    // A single-bookmaker choice replaces any earlier required set, so at most this
                    // one book stays required.
                    Settings.Current.BookmakerSettings.SetRequiredNone();

                    BookmakerSetting required;
                    // Get returns false when the bookmaker has no stored setting, and then nothing
                    // is marked required.
                    if( Settings.Current.BookmakerSettings.Get( bookie, out required ) )
                    {
                        required.Required = true;
                        // The min-odds box shows the chosen bookmaker's stored minimum, so editing
                        // it continues from that value.
                        txtMinOdds.EditValue = required.MinOdds;
                    }
                }
                else
                {
                    if( System.Diagnostics.Debugger.IsAttached ) System.Diagnostics.Debugger.Break();
                }
            }

            // Saving runs after every branch, including the Unknown case.
            Settings.Current.Save();

            // Filtering is rerun only when some arbs are loaded.
            if( CurrentFilterArbData.ArbCount > 0 ) FilterArbsAsync();
        }

        /// <summary>
        /// Updates the interestingness and required GUI controls.
        /// </summary>
        private void UpdateToolbarGUI()
        {
            //Do not call this if form is Null and Disposed
            if( FormHelper.FormIsNullOrDisposed( this ) ) return;

            // Ensure that we are on the UI thread
            if( this.InvokeRequired )
            {
                // Re-queues itself on the UI thread and returns. The disposal check runs again
                // when the queued call executes.
                this.BeginInvoke(new VoidDelegate(UpdateToolbarGUI));
                return;
            }

            // Update required border color
            if( dropRequired.EditValue.ToString() == strings.None )
            {
                // A black border means no required filter; red means some bookmaker, or Multiple,
                // is selected.
                dropRequired.Edit.Appearance.BorderColor = Color.Black;
            }
            else
            {
                dropRequired.Edit.Appearance.BorderColor = Color.Red;
            }

            // Any positive MinOddsOnRequired marks the min-odds editor red; zero or a negative
            // value shows black.
            if( Settings.Current.MinOddsOnRequired > 0 ) txtMinOddsEdit.Appearance.BorderColor = Color.Red;
            else txtMinOddsEdit.Appearance.BorderColor = Color.Black;

            // Update minOddRequired
            Dictionary<BookmakerEnum, Decimal> required = new Dictionary<BookmakerEnum, Decimal>();
            // If BookmakerSettings is null the empty dictionary stays, its count is 0 and the
            // min-odds box is hidden.
            if( Settings.Current.BookmakerSettings != null ) required = Settings.Current.BookmakerSettings.GetRequiredAll();
            // Shown only when exactly one bookmaker is required. This matches
            // txtMinOddsEdit_Validating, which copies the value into a bookmaker's setting only in
            // that case.
            txtMinOdds.Visibility = required.Count == 1 ? BarItemVisibility.Always : BarItemVisibility.Never;
        }

        /// <summary>
        /// Validation for the minimum arb box. Decimal.TryParse uses the current thread culture, so
        /// the decimal separator follows the language setting. Text that does not parse sets
        /// e.Cancel, which keeps focus in the editor and changes nothing.
        /// </summary>
        private void txtMinArbEdit_Validating( object sender, CancelEventArgs e )
        {
            Decimal value = 0;
            if( Decimal.TryParse( ((TextEdit)sender).EditValue.ToString(), out value ) )
            {
                Settings.Current.FiltersEnabled = true;
                Settings.Current.InterestingArb = value;

                // Filtering is rerun only when a filter data object exists.
                if( CurrentFilterArbData != null )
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
        /// Stores the global MinOddsOnRequired and, when exactly one bookmaker is required, that
        /// bookmaker's own MinOdds as well. For example, with {X: 1.3} required, typing 1.8 sets
        /// both values to 1.8. With zero or two or more required, only the global value changes.
        /// Text that does not parse cancels validation.
        /// </summary>
        private void txtMinOddsEdit_Validating( object sender, CancelEventArgs e )
        {
            Decimal value = 0;
            if( Decimal.TryParse( ((TextEdit)sender).EditValue.ToString(), out value ) )
            {
                Settings.Current.FiltersEnabled = true;
                Settings.Current.MinOddsOnRequired = value;

                Dictionary<BookmakerEnum, Decimal> required = Settings.Current.BookmakerSettings.GetRequiredAll();
                if( required.Count == 1 )
                {
                    BookmakerSetting setting;
                    // With a one-entry dictionary, FirstOrDefault yields that entry. Get leaves
                    // setting null when no setting is stored, which the check below handles.
                    Settings.Current.BookmakerSettings.Get( required.FirstOrDefault().Key, out setting );
                    if( setting != null )
                    {
                        setting.MinOdds = value;
                    }
                }

                if( CurrentFilterArbData != null )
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
        /// A test that sends a request over WCF
        /// </summary>
        private void TestWCF()
        {
            FeedServiceClient client = new FeedServiceClient();
            SessionState state = client.LoginClient( SessionInfo, "username", "password" );
            client.Close();
        }

        #region Main form

        /// <summary>
        /// The setter is private, so only code inside MainForm can switch debug mode.
        /// </summary>
        public bool DebugMode { get; private set; }
        private void ShowDebugControls()
        {
            // The debug menu is visible only while DebugMode is true.
            var visibility = this.DebugMode ? BarItemVisibility.Always : BarItemVisibility.Never;
            this.menuDebug.Visibility = visibility;
        }

        /// <summary>
        /// Get the singlton instance of MainForm.
        /// </summary>
        public static MainForm Instance
        {
            // Returns the static instance field. Like any static reference it is null until
            // assigned.
            get { return instance; }
        }

        /// <summary>
        /// NoUpdate makes StartCheckForNewVersionTimer, CheckForNewVersion and
        /// CheckForNewVersionSync skip all update work. Auto and ApplyUpdate are not told apart in
        /// these methods.
        /// </summary>
        public enum UpdateModeEnum
        {
            Auto,
            ApplyUpdate,
            NoUpdate
        }
        public UpdateModeEnum UpdateMode {
            get { return m_UpdateMode; }
            set { m_UpdateMode = value; }
        }

        public bool ReportErrors {
            get { return reportErrors; }
            set { reportErrors = value; }
        }

        /// <summary>
        /// Access the arb form child that is never null.
        /// </summary>
        public ArbForm ArbForm
        {
            get { return m_ArbForm; }
        }

        private void lblStatus_CaptionSet( Object sender, BarStaticItemTimed.CaptionSetEventArgs e )
        {
            // Every caption set on the timed status item is also written to the log.
            Log.Print( e.Message );
        }

        /// <summary>
        /// Shows the login form.
        /// </summary>
        /// <returns>True if login form was okay, false if cancel.</returns>
        private bool ShowLoginForm()
        {
            // The using block disposes the dialog whatever the result.
            using( LoginForm lg = new LoginForm() )
            {
                // Pre-fills the last username so the user normally only has to enter the password.
                lg.Username = Settings.Current.LoginUsername;

                DialogResult result = lg.ShowDialog( this );
                if( result == DialogResult.OK )
                {
                    Settings.Current.LoginUsername = lg.Username;
                    // The password entered is kept in SessionMasterPW for the session, whether or
                    // not it is saved.
                    Settings.Current.SessionMasterPW = lg.Password;

                    // When saving is chosen, the level becomes LocalUser and the password is
                    // stored through DPAPIEncryption. Otherwise the level is Paranoid and the
                    // stored password is blanked, so LoadLoginInfo has to take it from the session
                    // or ask for it.
                    if( lg.SavePassword )
                    {
                        Settings.Current.SecurityLevel = (Int32)SecurityLevel.LocalUser;
                        Settings.Current.LoginPassword = DPAPIEncryption.EncryptString( lg.Password );
                    }
                    else
                    {
                        Settings.Current.SecurityLevel = (Int32)SecurityLevel.Paranoid;
                        Settings.Current.LoginPassword = String.Empty;
                    }

                    // Settings are saved only on OK; Cancel leaves them untouched and returns
                    // false.
                    Settings.Current.Save();

                    return true;
                }
                else return false;
            }
        }


        public string CurrentVersion { get; set; }

        private void DeleteUpdateFiles()
        {
            // Deletes files in the update directory that match the application name followed by
            // *.exe, and logs the count only when at least one was removed.
            Int32 deleted = FileHelper.DeleteFiles( ValnoLor.Common.AutoUpdate.UpdateDirectory, strings.ValnoLor + "*.exe" );
            if( deleted > 0 ) Log.Print( String.Format( "Deleted {0} old setup files", deleted ) );
        }

        private void StartCheckForNewVersionTimer()
        {
            // Reads the mode through Instance rather than this.
            if( Instance.UpdateMode == MainForm.UpdateModeEnum.NoUpdate ) return;

            // The timer is created once; later calls do nothing. 900000 ms is 15 minutes. This is
            // the Windows Forms timer, so Tick runs on the UI thread.
            if( this.timerCheckForNewVersion == null )
            {
                this.timerCheckForNewVersion = new Timer();
                this.timerCheckForNewVersion.Interval = 900000;

                this.timerCheckForNewVersion.Tick += new EventHandler( timerCheckForNewVersion_Tick );
                this.timerCheckForNewVersion.Start();
            }
        }

        /// <summary>
        /// Handles the Tick event of the checkForNewVersionTimer control.
        /// </summary>
        private void timerCheckForNewVersion_Tick( Object sender, EventArgs e )
        {
            // Each tick runs the same guarded check as a manual call.
            CheckForNewVersion();
        }

        /// <summary>
        /// Checks for new versions. Renders the AutoUpdate.AutoUpdateWinForms GUI.
        /// </summary>
        /// <seealso cref="AutoUpdate.AutoUpdateWinForms"/>
        private void CheckForNewVersion()
        {
            //Do not call this if form is Null and Disposed
            if( FormHelper.FormIsNullOrDisposed( this ) ) return;

            // Ensure that we are on the UI thread
            if( this.InvokeRequired )
            {
                // Re-queues on the UI thread, because the checks below read form controls.
                this.BeginInvoke( new VoidDelegate( CheckForNewVersion ) );
                return;
            }

            // The mode is checked again here because this method is also reached from the timer.
            if( Instance.UpdateMode == MainForm.UpdateModeEnum.NoUpdate ) return;

            // A background check starts only when the update form is not showing and btnUpdate.Tag
            // is null or empty; any non-empty tag stops a new check.
            if( !AutoUpdate.AutoUpdateFormIsVisible && ( btnUpdate.Tag == null || btnUpdate.Tag.ToString() == String.Empty ) )
            {
                // The result reaches EndUpdate through the AsyncCallback.
                this.AutoUpdate.BeginUpdate( new AsyncCallback( this.EndUpdate ) );
            }
        }

        public enum YesNoQuit
        {
            Yes, No, Quit
        }

        /// <summary>
        /// A blocking variant that first deletes old setup files, then shows the update form
        /// modally. Abort maps to Quit, Yes maps to Yes, and every other result maps to No.
        /// </summary>
        public YesNoQuit CheckForNewVersionSync()
        {
            String filename = String.Empty;
            String version = String.Empty;

            if( Instance.UpdateMode == MainForm.UpdateModeEnum.NoUpdate ) return YesNoQuit.No;

            // Delete all autoupdate executables
            DeleteUpdateFiles();

            DialogResult result = this.ShowAutoUpdateForm();
            // When the custom update URL gives No, the form is shown once more with the flag
            // cleared, and the flag is set back to true afterwards. The second result is the one
            // that is mapped.
            if( result == DialogResult.No && CustomUpdateURL )
            {
                CustomUpdateURL = false;
                result = this.ShowAutoUpdateForm();
                CustomUpdateURL = true;
            }

            // Check for an updated version
            if( result == DialogResult.Abort )
            {
                return YesNoQuit.Quit;
            }
            else if( result == DialogResult.Yes ) return YesNoQuit.Yes;
            else if( result == DialogResult.No || result == DialogResult.Ignore ) return YesNoQuit.No;
            else return YesNoQuit.No;
        }

        /// <summary>
        /// Callback function for asyncronous check for new version
        /// </summary>
        private void EndUpdate( IAsyncResult ar )
        {
            // Runs as the callback of BeginUpdate. Any exception, including one raised by the
            // check and passed on by EndInvoke, is reported to the status bar and logged at Error
            // level, and is not rethrown.
            try
            {
                // Unpack AutoUpdate.UpdateDelegate object and get UpdateResult
                ValnoLor.Common.AutoUpdate.UpdateDelegate update = (ValnoLor.Common.AutoUpdate.UpdateDelegate)ar.AsyncState;
                // The cast expects BeginUpdate to have passed its UpdateDelegate as the async
                // state; EndInvoke then returns that call's UpdateResult.
                ValnoLor.Common.AutoUpdate.UpdateResult value = update.EndInvoke( ar );
                // Only UpdateExists passes the file name and version on; every other result
                // reports that there is no new version, with empty strings.
                if( value.Result == UpdateResultEnum.UpdateExists )
                {
                    // A new update exists. Ask user to update.
                    this.NewVersionExists( true, value.Filename, value.NewVersion );
                }
                else
                {
                    this.NewVersionExists( false, String.Empty, String.Empty );
                }

            }
            catch( Exception ex )
            {
                Instance.PrintStatusDebug( ex.Message );
                Instance.PrintStatus( Properties.strings.MainForm_Error_when_updating + ": " + ex.Message );
                Log.Print( ex.ToString(), ValnoLor.Logging.LogLevel.Error );
            }
        }

        /// <summary>
        /// If in login mode, decrypt login info for saved bookmakers
        /// </summary>
        private Boolean LoadLoginInfo()
        {
            // Returns true when there is no saved bookmaker login info or it loads. Otherwise it
            // returns whatever AskForPassword returns.
            Boolean newPasswordSaved = false;

            // Level 0 is the branch the original comment calls local user: the master password is
            // read back from the DPAPI-encrypted LoginPassword.
            if( Settings.Current.SecurityLevel == 0 ) //Local user
            {
                if( Settings.Current.BookmakerLoginInfo.Length > 0 )
                {
                    Settings.Current.SessionMasterPW = DPAPIEncryption.DecryptString( Settings.Current.LoginPassword );

                    // Load returns whether the stored blob needs re-encrypting. If so it is
                    // re-encrypted with the same master password and saved at once.
                    Boolean reencryptRequired = LoginInfo.Instance.Load( Settings.Current.SessionMasterPW, Settings.Current.BookmakerLoginInfo );
                    if( reencryptRequired )
                    {
                        Settings.Current.BookmakerLoginInfo = LoginInfo.Instance.EncryptLoginInfo( Settings.Current.SessionMasterPW );
                        Settings.Current.Save();
                    }

                    if( LoginInfo.Instance.IsLoaded ) return true;
                    else
                    {
                        // The saved password failed to decrypt the data, so the user is prompted;
                        // saveNew stores a correct replacement encrypted again.
                        newPasswordSaved = AskForPassword( strings.MainForm_Incorrect_saved_password, true );
                    }
                }
                else return true;
            }
            else
            {
                // For other levels only the password entered this session is used, and only when
                // it is non-empty.
                if( Settings.Current.BookmakerLoginInfo.Length > 0 )
                {
                    if( Settings.Current.SessionMasterPW.Length != 0 )
                    {
                        LoginInfo.Instance.Load( Settings.Current.SessionMasterPW, Settings.Current.BookmakerLoginInfo );
                    }

                    // If it loaded, true is returned. If not, the user is prompted without saving
                    // the new password.
                    if( LoginInfo.Instance.IsLoaded ) newPasswordSaved = true;
                    else newPasswordSaved = AskForPassword( null, false );
                }
                else return true;
            }

            return newPasswordSaved;
        }

        /// <summary>
        /// Repeats the password dialog until the login info loads or the user chooses to clear the
        /// passwords. It returns true in both of those cases and false only when the user refuses
        /// to clear, which shuts the application down.
        /// </summary>
        private Boolean AskForPassword( String reason, Boolean saveNew )
        {
            using( EnterPasswordForm epf = new EnterPasswordForm( reason ) )
            {
                Boolean again = true;
                while( again )
                {
                    if( epf.ShowDialog() == DialogResult.OK )
                    {
                        // Load reads Settings.Current.SessionMasterPW, not a value taken from epf,
                        // so the entered password reaches it only through the settings.
                        LoginInfo.Instance.Load( Settings.Current.SessionMasterPW, Settings.Current.BookmakerLoginInfo );

                        if( LoginInfo.Instance.IsLoaded )
                        {
                            again = false;
                            // Only the local-user level stores the new password, encrypted, in
                            // LoginPassword; this method does not call Save.
                            if( saveNew )
                            {
                                if( Settings.Current.SecurityLevel == 0 )
                                {
                                    Settings.Current.LoginPassword = DPAPIEncryption.EncryptString( Settings.Current.SessionMasterPW );
                                }
                            }

                        }
                        else
                        {
                            // Yes loops back to the dialog; No offers to clear the saved
                            // passwords.
                            DialogResult doit = DevExpress.XtraEditors.XtraMessageBox.Show( this, strings.MainForm_Password_incorrect_description, strings.MainForm_Password_incorrect, MessageBoxButtons.YesNo );
                            if( doit == DialogResult.No )
                            {
                                Boolean accepted = AskToClearPassword();
                                if( accepted ) again = false;
                                else return false;
                            }
                        }
                    }
                    else
                    {
                        // A cancelled dialog takes the same Yes and No path as a wrong password.
                        DialogResult doit = DevExpress.XtraEditors.XtraMessageBox.Show( this, strings.MainForm_Password_is_required_If_you_have_forgotten, strings.MainForm_Password_not_provided, MessageBoxButtons.YesNo );
                        if( doit == DialogResult.No )
                        {
                            Boolean accepted = AskToClearPassword();
                            if( accepted ) again = false;
                            else return false;
                        }
                    }
                }
                return true;
            }
        }

        private Boolean AskToClearPassword()
        {
            // The default button is Button2 (No), so pressing Enter does not clear the passwords.
            DialogResult da = DevExpress.XtraEditors.XtraMessageBox.Show( this
                                ,strings.MainForm_Correct_password_was_not_provided
                                ,strings.MainForm_Forgotten_password_
                                ,MessageBoxButtons.YesNo
                                ,MessageBoxIcon.Exclamation
                                ,MessageBoxDefaultButton.Button2 );

            // Yes clears the saved credentials and lets startup go on without them.
            if( da == DialogResult.Yes )
            {
                ClearPasswords();
                return true;
            }
            else
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(strings.ValnoLor + " " + strings.MainForm_will_now_be_shut_down );

                // No shuts down through both Application.Exit and Close, and the method still
                // returns false to its caller.
                Application.Exit();
                Close();

                return false;
            }
        }

        private void ClearPasswords()
        {
            // Blanks the bookmaker login blob and MasterPassword; these changes are not saved
            // here.
            Settings.Current.BookmakerLoginInfo = String.Empty;
            Settings.Current.MasterPassword = String.Empty;
        }

        private void btnStart_ItemClick( Object sender, DevExpress.XtraBars.ItemClickEventArgs e )
        {
            Start();
        }

        private void btnPause_ItemClick( Object sender, DevExpress.XtraBars.ItemClickEventArgs e )
        {
            Pause();
        }

        /// <summary>
        /// Paused has no flag of its own; it is derived from timer1.Enabled.
        /// </summary>
        public Boolean Paused { get { return (!timer1.Enabled); } }
        
        private void Start()
        {
            if( this.InvokeRequired )
            {
                // Re-queues on the UI thread, so calls from the feed threads are safe.
                this.BeginInvoke( new VoidDelegate( Start ) );
                return;
            }

            // The Resumed message appears only if btnStart is already disabled when Start is
            // called.
            if( !btnStart.Enabled )
            {
                PrintStatus( strings.MainForm_Resumed );
            }

            // Enabling timer1 makes Paused false, which Login checks to choose between logging in
            // and only reading the session state.
            timer1.Enabled = true;

            btnStart.Enabled = false;
            btnPause.Enabled = true;

            // The start button is hidden while running; Pause shows it again.
            btnStart.Visibility = BarItemVisibility.Never;
        }

        private void Pause()
        {
            if( this.InvokeRequired )
            {
                this.BeginInvoke( new VoidDelegate( Pause ) );
                return;
            }

            // Pause also marshals to the UI thread, and always prints the Paused message.
            PrintStatus( strings.MainForm_Paused );
            timer1.Enabled = false;

            btnStart.Enabled = true;
            btnPause.Enabled = false;

            btnStart.Visibility = BarItemVisibility.Always;
        }

        #endregion

        #region Feed loop

        internal MainForm.LoopMode ClientLoopMode
        {
            get
            {
                return clientLoopMode;
            }
            set
            {
                // Each assignment of SubscriptionNeeded restarts subscriptionCheckTimer at 0, even
                // if the mode was already SubscriptionNeeded.
                if( value == MainForm.LoopMode.SubscriptionNeeded ) subscriptionCheckTimer = 0;

                clientLoopMode = value;
            }
        }


        /// <summary>
        /// Asyncronously gets the Login data.
        /// </summary>
        private void BeginLogin( Boolean firstLogin )
        {
            //Do not call this if form is Null and Disposed
            if( FormHelper.FormIsNullOrDisposed( this ) ) return;

            // Login mode shows Logging in; every other mode shows Checking subscription.
            if( ClientLoopMode == LoopMode.Login ) PrintStatus( strings.MainForm_Logging_in );
            else PrintStatus( strings.MainForm_Checking_subscription );

            LoginDelegate login = new LoginDelegate( Login );
            String error = String.Empty;
            // Login runs on a thread-pool thread through the delegate. The local error value is
            // not the result; EndLogin gets the result and the error through EndInvoke on the
            // delegate passed as state.
            IAsyncResult ar = login.BeginInvoke( firstLogin, out error, new AsyncCallback( EndLogin ), login );
        }

        /// <summary>
        /// Asynchronously gets the arbs.
        /// Will call EndGetArbs when call is done.
        /// </summary>
        public void BeginGetArbs()
        {
            //Do not call this if form is Null and Disposed
            if( FormHelper.FormIsNullOrDisposed( this ) ) return;

            GetArbsDelegate getArbsFromServer = new GetArbsDelegate( this.GetArbs );

            // GetArbs runs on a thread-pool thread. The delegate is passed as state so that
            // EndGetArbs can call EndInvoke on it.
            IAsyncResult ar = getArbsFromServer.BeginInvoke( new AsyncCallback( EndGetArbs ), getArbsFromServer );

            // This login check runs on the calling thread right after the fetch is queued, and
            // does not wait for the fetch.
            betfair.LoginBetfairCheck();
        }

        internal SessionState SessionState
        {
            get { return sessionState; }
            set
            {
                // Each assignment refreshes the subscriber controls through UpdateSubscriberGUI.
                sessionState = value;
                UpdateSubscriberGUI();
            }
        }

        private void UpdateSubscriberGUI()
        {
            //Do not call this if form is Null and Disposed
            if( FormHelper.FormIsNullOrDisposed( this ) ) return;

            // Reads sessionState without a null check, so it needs a session to have been set. The
            // admin flag controls the arb marking menu.
            m_ArbForm.SetArbMarkingMenu( sessionState.Admin );

            // Free mode shows the buy button and the banner; any paid subscription hides both.
            ShowBuyFullVersionButton( SubscriptionUtil.IsFreeMode( sessionState.SubscribedService ) );

            if( SubscriptionUtil.IsFreeMode( sessionState.SubscribedService ) )
                m_ArbForm.ShowBanner();
            else
                m_ArbForm.HideBanner();
        }

        public void ShowBuyFullVersionButton( Boolean visible )
        {
            if( this.InvokeRequired )
            {
                // Marshals to the UI thread, passing visible as the single argument.
                this.BeginInvoke( new BoolDelegate( this.ShowBuyFullVersionButton ), new object[] { visible } );
                return;
            }

            if( visible )
                this.btnBuyFullVersion.Visibility = BarItemVisibility.Always;
            else
                this.btnBuyFullVersion.Visibility = BarItemVisibility.Never;
        }

        
        internal String SessionEmail
        {
            get
            {
                // Returns an empty string instead of null when there is no session.
                if( sessionState != null ) return sessionState.Email;
                else return "";
            }
        }

        /// <summary>
        /// This thread-safe method logs in the user. This method should be called after RebelService has been supplied with the username and password, but may also be called like any other thread-safe method.
        /// </summary>
        public Boolean Login( Boolean firstLogin, out String error )
        {
            // Runs on the BeginLogin worker thread, so the cultures are set on that thread to make
            // the resource strings follow the chosen language.
            Boolean success = false;
            error = String.Empty;
            String newError = String.Empty;

            Localization.SetCurrentCultures( Settings.Current.Language );

            success = false;

            // Use supplies a service client to the lambda. The exceptions caught inside the lambda
            // are logged instead of thrown; some of them leave success false with no error text.
            RebelService<IFeedService>.Use( client =>
            {
                try
                {
                    Log.Print( "#### Trying to Login ####" );

                    SessionState state;

                    // While paused, the existing session is only queried through SessionInfo
                    // instead of logging in again.
                    if( Paused )
                    {
                        state = client.GetSessionState( SessionInfo );
                    }
                    else
                    {
                        // Login
                        state = client.LoginClient( 
                            SessionInfo
                            ,Settings.Current.LoginUsername
                            ,Settings.Current.SessionMasterPW
                            ,!firstLogin );
                    }

                    // The state is stored, and the subscriber controls refreshed, before the
                    // status is checked, so a failed state is shown as well.
                    SessionState = state;

                    // Every failure status gives the same user-facing message; only the log text
                    // differs.
                    if( state.Status == StatusEnum.AccountNotFound || state.Status == StatusEnum.InvalidUsername )
                    {
                        newError = strings.MainForm_Login_error;
                        Log.Print( "AccountNotFound or InvalidUsername", ValnoLor.Logging.LogLevel.Warning, newError );
                    }
                    else if( state.Status == StatusEnum.InvalidPassword )
                    {
                        newError = strings.MainForm_Login_error;
                        Log.Print( "InvalidPassword", ValnoLor.Logging.LogLevel.Warning, newError );
                    }
                    else if( state.Status == StatusEnum.ServiceExpired )
                    {
                        newError = strings.MainForm_Login_error;
                        Log.Print( "ServiceExpired", ValnoLor.Logging.LogLevel.Warning, newError );
                    }
                    else if( state.Status == StatusEnum.Unknown )
                    {
                        newError = strings.MainForm_Login_error;
                        Log.Print( "Unknown", ValnoLor.Logging.LogLevel.Warning, newError );
                    }
                    else if( state.Status == StatusEnum.Ok )
                    {
                        // On Ok, the language, scale factor and hours version are sent to the
                        // service before success is reported.
                        RebelService.UpdateApplicationSettings( SessionInfo, Settings.Current.Language, Settings.Current.ScaleFactor, Settings.Current.DatameshHoursVersion );

                        success = true;
                    }
                    else
                    {
                        // Any status not listed above is also treated as success.
                        success = true;
                    }
                }
                catch( RebelServiceException exc )
                {
                    if( exc.ServerTime != null )
                    {
                        // sessionAge is the absolute gap in seconds between the local clock and
                        // the server time in the exception. For example, local 12:00:00 against
                        // server 12:05:00 gives 300.
                        Double sessionAge = DateTime.Now.Subtract( exc.ServerTime ).TotalSeconds;
                        if( sessionAge < 0 ) sessionAge = sessionAge * -1;

                        // When CallOrder equals that gap, the failure is reported as a wrong clock
                        // instead of a general login error.
                        if( exc.CallOrder == sessionAge )
                        {
                            // Compares the local time shifted by CallOrder with UtcNow plus the
                            // standard UTC offset. With CallOrder 300 and no daylight offset,
                            // Now+300s is the later time, so the flag is false and the suggested
                            // time is Now minus 5 minutes.
                            Boolean bClockOffsetPositive = DateTime.Now.AddSeconds( exc.CallOrder ) < ( DateTime.UtcNow + TimeZoneInfo.Local.BaseUtcOffset ); //same as server time
                            TimeSpan timeDiff = TimeSpan.FromSeconds( exc.CallOrder );

                            String strNewTime;
                            if( bClockOffsetPositive ) strNewTime = (DateTime.Now + timeDiff).ToShortTimeString();
                            else strNewTime = (DateTime.Now - timeDiff).ToShortTimeString();

                            Log.Print( "Wrong time", ValnoLor.Logging.LogLevel.Error );
                            // The message gets the gap in seconds and the suggested clock time.
                            newError = String.Format( strings.MainForm_Wrong_time_, timeDiff.TotalSeconds, strNewTime );
                        }
                        else
                        {
                            Log.Print( exc.ToString(), ValnoLor.Logging.LogLevel.Error );
                            newError = strings.MainForm_Login_error;
                        }
                    }
                    else
                    {
                        Log.Print( exc.ToString(), ValnoLor.Logging.LogLevel.Error );
                        newError = strings.MainForm_Login_error;
                    }
                }
                catch( EndpointNotFoundException exc )
                {
                    // Could not connect, continue with other URL
                    PrintStatusDebug( "EndpointNotFoundException " + exc.Message );
                    // The endpoint could not be reached. No error text is set, so Login returns
                    // false with an empty error; SecureURL formats the address for the log.
                    Log.Print( "Could not connect to RebelService using " + SecurityHelper.SecureURL( RebelService.PublicEndpoint.Address.Uri ) );
                }
                catch( CommunicationException exc )
                {
                    // Could not connect, continue with other URL
                    Log.Print( exc.Message );
                    PrintStatusDebug( "CommunicationException " + exc.Message );
                    // Only this server message is reported as an account database error; other
                    // communication failures are just logged.
                    if( exc.Message.Contains( "Name or password is incorrect" ) )
                    {
                        if( System.Diagnostics.Debugger.IsAttached ) System.Diagnostics.Debugger.Break();
                        newError = strings.MainForm_Service_account_db_incorrect;
                    }
                    else
                    {
                        Log.Print( "Could not connect to RebelService using " + SecurityHelper.SecureURL( RebelService.PublicEndpoint.Address.Uri ) );
                    }
                }
                catch( ArgumentException exc )
                {
                    // Could not connect, continue with other URL
                    Log.Print( exc.Message );
                    // Argument errors are logged as connection failures, with no error text.
                    PrintStatusDebug( "ArgumentException " + exc.Message );
                    Log.Print( "Could not connect to RebelService using " + SecurityHelper.SecureURL( RebelService.PublicEndpoint.Address.Uri ) );
                }
                catch( TimeoutException exc )
                {
                    // Could not connect, continue with other URL
                    PrintStatusDebug( "TimeoutException " + exc.Message );
                    // Timeouts are handled the same way: logged, with no error text, and Login
                    // returns false.
                    Log.Print( exc.Message );
                    Log.Print( "Could not connect to RebelService using " + SecurityHelper.SecureURL( RebelService.PublicEndpoint.Address.Uri ) );
                }
            } );

            // An out parameter cannot be used inside a lambda, so newError carries the message out
            // of the callback.
            error = newError;

            return success;
        }


        /// <summary>
        ///  Uses RebelService to fetch arbs from server.
        /// </summary> 
        private GetArbsResultEnum GetArbs()
        {
            // A thread's name can be set only once, so it is set only when the thread is still
            // unnamed.
            if( System.Threading.Thread.CurrentThread.Name == null ) System.Threading.Thread.CurrentThread.Name = "ValnoLor GetArbs Thread";

            // Sets the cultures on this worker thread so the status strings use the chosen
            // language.
            Localization.SetCurrentCultures( Settings.Current.Language );

            #region Check conditions to prevent getting too many arbs

            // Skips the fetch while a fetch, filter or refresh flag is set, unless the last
            // GetArbs began more than 120 s ago; then it logs and goes ahead. For example, a flag
            // set 30 s after the start gives Skipped, and 130 s gives a forced fetch.
            if( gettingArbs || filteringArbs || refreshingBetfairArbs )
            {
                Double busy = ( DateTime.Now - gettingArbsStart ).TotalSeconds;
                if( busy > 120 ) //2 minutes
                {
                    Log.Print( String.Format( "It's been {0} sec since last GetArbs, but gettingArbs or filteringArbs is still true. Ignoring this and getting anyway!", (Int32)busy ), ValnoLor.Logging.LogLevel.Info );
                }
                else
                {
                    String msg = "Already getting arbs, skipping this arb check";
                    if( filteringArbs ) msg = "Busy filtering arbs, skipping this arb check";
                    // If several flags are set, the message for the last one checked (refreshing)
                    // is the one shown.
                    if( refreshingBetfairArbs ) msg = "Busy refreshing Betfair arbs, skipping this arb check";

                    PrintStatusDebug( msg );
                    Log.Print( msg, ValnoLor.Logging.LogLevel.Debug );
                    return GetArbsResultEnum.Skipped;
                }
            }

            #endregion

            // The loading message appears only on the first fetch, while gettingArbsStart is still
            // DateTime.MinValue.
            if( gettingArbsStart == DateTime.MinValue ) PrintStatus( strings.MainForm_Loading_data__please_wait___ );

            gettingArbs = true;
            // The start time used by the 120 s busy check is updated only here.
            gettingArbsStart = DateTime.Now;

            GetArbsResultEnum result = GetArbsResultEnum.Failed;

            // Without a session whose status is Ok, nothing is fetched and Failed is returned.
            if( sessionState != null && sessionState.Status == StatusEnum.Ok )
            {
                // LastServerUpdate and the adapter's match hashes let the server reply with deltas
                // against what the client already holds.
                var parameters = new GetMatchArbsParameters()
                {
                    LastServerUpdate = LastServerUpdate,
                    Hashes = ClientFeedArbDataAdapter.GetMatchHashes()
                };

                // Checked again just before the network call, since the form may have closed while
                // this thread was starting.
                if( FormHelper.FormIsNullOrDisposed( this ) ) return GetArbsResultEnum.Failed;

                ArbTransportData transportData = RebelService.GetArbsForMatches( SessionInfo, parameters );

                lastArbDataStatus = transportData.Status;

                // None carries no usable session. Any other status updates the offer fields, the
                // update timestamp and the session, which refreshes the subscriber controls.
                if( transportData.Status != DataStatus.None )
                {
                    SessionState.SubscriptionOffer = transportData.SessionState.SubscriptionOffer;
                    SessionState.SubscriptionOfferHeadline = transportData.SessionState.SubscriptionOfferHeadline;
                    SessionState.SubscriptionOfferButtonText = transportData.SessionState.SubscriptionOfferButtonText;

                    LastServerUpdate = transportData.LastServerUpdate;

                    SessionState = transportData.SessionState;

                    UpdateSubscriberGUI();
                }

                if( transportData.Status == DataStatus.Ok )
                {
                    // An Ok reply with no added, modified or removed entries throws, so the caller
                    // receives an exception instead of an empty update.
                    if( (transportData.Added.Count + transportData.Modified.Count + transportData.Removed.Count) == 0 )
                    {
                        throw new NullReferenceException( "GetData returned no ArbDeltas" );
                    }

                    try
                    {
                        // Deltas are applied to the adapter first. The snapshot is then taken
                        // under currentArbDataLock, so readers of CurrentFeedArbData see a
                        // complete reference.
                        ClientFeedArbDataAdapter.ApplyChanges( transportData );
                       
                        lock (currentArbDataLock)
                        {
                            CurrentFeedArbData = ClientFeedArbDataAdapter.GetArbData();
                        }

                        if( DebugMode )
                        {
                            // The size is the total length of the serialized delta byte arrays in
                            // Added and Modified, plus the lengths of the entries in Removed.
                            Int32 msg_size = transportData.Added.SelectMany( ad => ad.serializedDeltas ).Sum( bytes => bytes.Length );
                            msg_size += transportData.Modified.SelectMany( ad => ad.serializedDeltas ).Sum( bytes => bytes.Length );
                            msg_size += transportData.Removed.Sum( s => s.Length );

                            PrintStatus( String.Format( "Size of message: {0:###,###} bytes compressed", msg_size ) );
                        }
                    }
                    catch( ValnoLor.LightWeightModel.Transport.ArbData.HashMismatchException )
                    {
                        // A hash mismatch means the local copy no longer agrees with the server,
                        // so the next call fetches the full feed. The exception is rethrown so the
                        // caller sees this call as failed.
                        SetupForFullFeedFetch();

                        throw;
                    }

                    result = GetArbsResultEnum.Success;
                }
                else if( transportData.Status == DataStatus.NoChange )
                {
                    // Only admins see the no-change message. An empty data set is put in place if
                    // nothing has loaded yet, so later code gets a data object.
                    if( SessionState.Admin ) Instance.PrintStatus( strings.MainForm_No_arbs_have_changed ); //If not admin, and no change: We do not need to print anything
                    if( CurrentFeedArbData == null )
                        CurrentFeedArbData = ArbData.Empty;

                    result = GetArbsResultEnum.Success;
                }
                else if( transportData.Status == DataStatus.NoData )
                {
                    // NoData clears the current arbs but still counts as success.
                    CurrentFeedArbData = ArbData.Empty;
                    result = GetArbsResultEnum.Success;
                }
                else
                {
                    // Every other status except LoginRequired resets to a full fetch.
                    // GetArbsFailed is told the status, and the result stays Failed.
                    if( transportData.Status != DataStatus.LoginRequired ) SetupForFullFeedFetch();

                    Instance.GetArbsFailed( this, transportData.Status );
                }
            }

            return result;
        }

        private void SetupForFullFeedFetch()
        {
            // A MinValue timestamp and a fresh adapter make the next GetArbs request start from
            // scratch instead of asking for deltas.
            LastServerUpdate = DateTime.MinValue;
            CurrentFeedArbData = ArbData.Empty;

            ClientFeedArbDataAdapter = new ArbDataAdapter();
        }

        #region Servce Delegates

        /// <summary>
        /// Represents the method that will handle the login result.
        /// </summary>
        private delegate Boolean LoginDelegate( Boolean firstLogin, out String error );

        /// <summary>
        /// Represents the method that will handle the GetArbsFromServer result.
        /// </summary>
        private delegate GetArbsResultEnum GetArbsDelegate();

        #endregion

        #endregion
    }
}
