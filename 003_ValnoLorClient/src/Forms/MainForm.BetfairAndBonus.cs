/*
 * Handles the main window's bonus-information notice and Betfair login state. A fetched bonus page
 * is scanned for timestamps to mark the bonus button as having news, and clicking the button
 * clears that mark and opens the bonus web page. The shared betfair field is replaced by a new
 * client on each login attempt, and ChangeBetfairUI switches the captions and button style between
 * logged-in and logged-out. The file also handles the debug-log toggle, switching the settings
 * profile and disposing the form.
 */
using System;
using System.Drawing;
using System.Net.Http;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using ValnoLor.Client.Core;
using ValnoLor.Client.Forms.SubForm;
using ValnoLor.Client.Properties;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Common.Utils;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using ValnoLor.Bookmaker;
using static BetLog.Logger;
using static ValnoLor.Skins;
using BarButtonItem = DevExpress.XtraBars.BarButtonItem;
using Application = System.Windows.Forms.Application;
using GridColumn = DevExpress.XtraGrid.Columns.GridColumn;
using ValnoLor.Client.Common;
using ValnoLor.Client.Common.UserProfiles;

namespace ValnoLor.Client.Forms
{
    public sealed partial class MainForm
    {
        private void ParseBonusInformation(string page)
        {            
            // Each match is a quoted timestamp of four-digit year, month, day, hour and minute,
            // such as a quoted yyyy-MM-dd HH:mm value; text in any other format is ignored.
            MatchCollection matches = Regex.Matches(page, "\"([0-9]{4}[-])([0-9]{2})[-]([0-9]{2}) ([0-9]{2})[:]([0-9]{2})\"");

            int updatedBonusCount = 0;
            foreach (Match match in matches)
            {
                DateTime updateTimeStamp;
                // Groups[0] is the whole match, so the quotes are trimmed before parsing; a value
                // that cannot be parsed, such as a month of 13, is skipped rather than stopping
                // the count.
                if (!DateTime.TryParse(match.Groups[0].Value.TrimStart('\"').TrimEnd('\"'), out updateTimeStamp))
                {
                    continue;
                }

                //Update available
                if (Settings.Current.BonusInformationLastUpdated < updateTimeStamp)
                    updatedBonusCount++;
            }

            // With no newer entries the caption and font stay as they are, so an earlier "new"
            // mark is not cleared here.
            if (updatedBonusCount > 0)
            {
                btnBonusInformation.Caption = strings.MainForm_MB_Bonuses + " (" +
                                              updatedBonusCount.ToString() + " " + strings.MainForm_MB_New + ")";

                //Make it bold
                btnBonusInformation.ItemAppearance.Normal.Font = new Font(btnBonusInformation.ItemAppearance.Normal.Font,
                                                                          FontStyle.Bold);
            }

            // The stamp moves to now even when nothing was new, so the next parse counts only
            // entries dated after this one; three entries newer than the old stamp give a caption
            // ending "(3 new)" once and not again.
            Settings.Current.BonusInformationLastUpdated = DateTime.Now;
            Settings.Current.Save();
        }

        private void btnBonusInformation_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Clearing the bold font and count marks the bonuses as seen before the page opens.
            btnBonusInformation.ItemAppearance.Normal.Font = new Font(btnBonusInformation.ItemAppearance.Normal.Font,
                                                                          FontStyle.Regular);
            btnBonusInformation.Caption = strings.MainForm_MB_Bonuses;
            OpenWebPage.OpenWebPageAsync(URLs.BonusInformation(Program.ApplicationCode), false, false);
        }

        private void btnBetfair_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (betfair.LoggedIn)
            {
                BetfairBetsShowForm();
            }
            else
            {
                // Starts the processing through the start button handler if it is paused, before
                // the login begins.
                if (Paused)
                    btnStart_ItemClick(null, null);
                // A new client replaces the old one on each login, built for the domain stored in
                // settings.
                betfair = new BetfairClient(BetfairLoginForm.GetDomainFromSettings());
                betfair.Login(true);
            }
        }

        private void BetfairBetsShowForm()
        {
            // One bets window is reused; a new one is made only the first time or after the old
            // one was closed and disposed.
            if (betfairBetForm == null || betfairBetForm.IsDisposed)
            {
                betfairBetForm = new SubForm.BetfairBetsForm();
            }

            betfairBetForm.Show();
            betfairBetForm.BringToFront();
        }

        public BetfairClient Betfair
        {
            get { return betfair; }
        }

        internal void ChangeBetfairUI(bool loggedIn)
        {
            if (loggedIn)
            {
                btnBetfair.Caption = strings.MainForm_Betfair_log_out;
                btnBetfair.Hint = strings.MainForm_Betfair_log_out_description;
                menuBetfairLogout.Caption = strings.Logout;
                // The drop-down style opens the menu with logout and view-bets only while logged
                // in; logged out, the button acts as a plain login button.
                btnBetfair.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            }
            else
            {
                btnBetfair.Caption = strings.MainForm_Betfair_log_in;
                btnBetfair.Hint = strings.MainForm_Betfair_log_in_description;
                // While logged out the same menu item is captioned and acts as login, as the
                // handler below checks.
                menuBetfairLogout.Caption = strings.LoginForm_Login;
                btnBetfair.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Default;
            }            
        }

        private void menuBetfairLogout_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (betfair.LoggedIn)
            {
                // The second button, Cancel, is the default, so pressing Enter does not log out.
                var result = XtraMessageBox.Show(strings.MainForm_You_are_connected_to_Betfair__Really_log_out_, 
                    strings.MainForm_Log_out_questionmark, MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                if (result == System.Windows.Forms.DialogResult.OK)
                    betfair.Logout();
            }
            else
            {                
                betfair = new BetfairClient(BetfairLoginForm.GetDomainFromSettings());                
                betfair.Login(true);
            }
        }

        private void menuBetfairViewBets_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (betfair.LoggedIn)
            {
                BetfairBetsShowForm();
            }
            else
                PrintStatus("Must be logged in to Betfair to show bets");
        }

        private void btnDebugLog_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            DebugLogs = btnDebugLog.Checked;
        }

        private void dropActiveSettingsProfileEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            UserProfile selectedProfile = (UserProfile)((ComboBoxEdit)sender).EditValue;

            Settings.Current.UserSettings.CurrentProfile = selectedProfile;
            Settings.Current.CurrentUserSettingsProfileId = selectedProfile.Id;
            Settings.Current.Save();

            // Arbs are filtered again with the new profile only when there is already data to
            // filter.
            if (CurrentFilterArbData != null)
                FilterArbsAsync();
        }

        protected override void Dispose(bool disposing)
        {
            // The container holding the designer's components is disposed only on an explicit
            // dispose, not from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
