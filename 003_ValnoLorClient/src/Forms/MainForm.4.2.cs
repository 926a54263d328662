/*
 * Supports the main window's menu, toolbar, keyboard and tray actions, and its handling of saved
 * arb data, the single running instance, bonus notices and the Betfair session. Hiding asks for
 * confirmation after counting the arbs in m_ArbForm.Arbs that the exclusion would remove. Saving
 * takes a snapshot of the current feed, lets the user pick a file, and writes the selected arbs as
 * XML. At startup a named mutex and a registered window message tie running copies together: a
 * second copy signals the first, which DefWndProc restores and brings to the front. Bonus polling
 * compares page timestamps with Settings.Current.BonusInformationLastUpdated, and the Betfair
 * handlers switch between login, logout and the bets form based on betfair.LoggedIn.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTab;
using ValnoLor.Client.Common;
using ValnoLor.Client.Core;
using ValnoLor.Client.Forms.Options;
using ValnoLor.Client.Forms.SubForm;
using ValnoLor.Client.Service;
using System.Text.RegularExpressions;
using ValnoLor.Client.Properties;
using ValnoLor.Common;
using ValnoLor.Common.Controls;
using ValnoLor.Common.Market;
using ValnoLor.Logging;
using System.Windows;
using Timer = System.Timers.Timer;
using ValnoLor.Bookmaker.Common;
using ValnoLor.LightWeightModel.Transport;
using ValnoLor.LightWeightModel.Utils;

namespace ValnoLor.Client.Forms
{
	public sealed partial class MainForm : XtraForm
	{
		#region Hide data
		
		/// <summary>
		/// Counts arbs whose column for the given exclusion type equals id, then shows the count in
		/// an OK/Cancel box. It returns false only on Cancel, and the box appears even when the
		/// count is zero.
		/// </summary>
		private bool ConfirmDataHiding(string id, ExclusionType type)
		{
			int count = 0;
			for (int i = 0; i < m_ArbForm.Arbs.Count; i++) {
				switch (type) {
					case ExclusionType.Match:
						if (m_ArbForm.Arbs[i]["MatchId"].ToString() == id) {
							count++;
						}
						
						break;
					case ExclusionType.Selection:
						// The three checks are OR'ed, so an arb counts once even if id appears in
						// more than one odds column.
						if (m_ArbForm.Arbs[i]["OddsId1"].ToString() == id
						    || m_ArbForm.Arbs[i]["OddsId2"].ToString() == id
						    || m_ArbForm.Arbs[i]["OddsId3"].ToString() == id) {
							
							count++;
						}
						
						break;
					case ExclusionType.Market:
						if (m_ArbForm.Arbs[i]["OddsTypeDescription"].ToString() == id) {
							count++;
						}
						
						break;
					case ExclusionType.MarketRule:
						
						// Matching compares the rule's string form, taken after Instance is set,
						// so any change to how MarketRule formats itself changes which arbs are
						// counted.
						MarketRule rule = MarketRuleHelper.CreateMarketRule(m_ArbForm.Arbs[i].Row);
						rule.Instance = true; // Important!
						if (rule.ToString() == id) {
							count++;
						}
						
						break;
				}
			}
			
			if (XtraMessageBox.Show(this, string.Format("This will hide {0} arbs. Proceed?", count), "Confirm",
			                        MessageBoxButtons.OKCancel) == DialogResult.Cancel) {
				return false;
			}
			
			return true;
		}
		
		#endregion Hide data
		
		#region Save data
		/// <summary>
		/// Saves one arb from a snapshot of the current feed into a user-chosen file.
		/// </summary>
		internal void SaveDataForArb(string arbId)
		{
			// The feed is paused only around the clone, so the time the user spends in the dialog
			// doesn't stall it. The later steps read the clone.
			Pause();
			IArbData arbData = CurrentFeedArbData.Clone();
			Start();
			
			string DataPath = Path.Combine(Application.StartupPath, "Data");
			if (!Directory.Exists(DataPath))
				Directory.CreateDirectory(DataPath);
			
			SaveFileDialog saveFileDialog1 = new SaveFileDialog
			{
				FileName = (DateTime.Now.ToString("yyyy-MM-dd_HH_mm") + "-ArbId_" + arbId + ".xml.zip"),
				InitialDirectory = DataPath,
				Filter = "ZIP files (*.zip)|*.zip",
				FilterIndex = 0,
				RestoreDirectory = false
			};
			
			if (saveFileDialog1.ShowDialog() != DialogResult.OK)
				return;
			
			// The entity list is expanded to full arbs, and the one with a matching ArbId is
			// normalized alone into a new ArbData. If no arb matches, nothing is written and no
			// message is shown.
			var arbs = Denormalizer.Default.DenormalizeArbs(arbData.EntityList);
			var saveArb = arbs.FirstOrDefault(a => a.ArbId == arbId);
			if (saveArb != null)
			{
				var light = Normalizer.NormalizeArbs(new[] { saveArb });
				var archive = new ArbData(light);
				archive.SaveAsXml(saveFileDialog1.FileName);
			}
		}
		
		/// <summary>
		/// Works like SaveDataForArb, but keeps every arb of the match.
		/// </summary>
		internal void SaveDataForMatch(string matchId)
		{
			Pause();
			IArbData arbData = CurrentFeedArbData.Clone();
			Start();
			
			string DataPath = Path.Combine(Application.StartupPath, "Data");
			if (!Directory.Exists(DataPath))
				Directory.CreateDirectory(DataPath);
			
			SaveFileDialog saveFileDialog1 = new SaveFileDialog
			{
				FileName = (DateTime.Now.ToString("yyyy-MM-dd_HH_mm") + "-MatchId_" + matchId + ".xml.zip"),
				InitialDirectory = DataPath,
				Filter = "ZIP files (*.zip)|*.zip",
				FilterIndex = 0,
				RestoreDirectory = false
			};
			
			if (saveFileDialog1.ShowDialog() != DialogResult.OK)
				return;
			
			var arbs = Denormalizer.Default.DenormalizeArbs(arbData.EntityList);
			// Where is lazy, so the filter runs once for Any and again inside NormalizeArbs.
			var matchArbs = arbs.Where(a => a.MatchID == matchId);
			if (matchArbs.Any())
			{
				var light = Normalizer.NormalizeArbs(matchArbs);
				var archive = new ArbData(light);
				archive.SaveAsXml(saveFileDialog1.FileName);
			}
		}
		
		#endregion Save data
		
		/// <summary>
		/// Handlers below call this right before invoking timer1_Tick directly, outside its timer.
		/// </summary>
		private void SetupTimerToActivateNextTick()
		{
			timer = Settings.Current.PollingInterval;
		}
		
		private void btnMiscTest_Click(object sender, ItemClickEventArgs e)
		{
			SetupTimerToActivateNextTick();
			timer1_Tick(null, null);
		}
		
		private void btnBuyFullVersion_ItemClick(object sender, ItemClickEventArgs e)
		{
			OpenWebPage.OpenSubscribePageAsync(Constants.AnalyticsCampaigns.toolbar_upgrade);
		}
		
		private void btnExit_ItemClick(object sender, ItemClickEventArgs e)
		{
			Exit(true);
		}
		
		#region Notifyicon
		
		private void menuOpen_Click(object sender, EventArgs e)
		{
			NotifyClick();
		}
		
		private void menuExit_Click(object sender, EventArgs e)
		{
			Exit(true);
		}
		
		#endregion
		
		private void Exit()
		{
			Exit(false);
		}
		
		/// <summary>
		/// Both flags are set before Close, which raises the form's closing events, so any handler
		/// of those sees them.
		/// </summary>
		private void Exit(bool withoutConfirmation)
		{
			exitWithoutConfirmation = withoutConfirmation;
			exitForReal = true;
			Close();
		}
		
		/// <summary>
		/// Alt+B opens betting, Alt+O opens options and Ctrl+Alt+L opens the log folder. F1 opens
		/// the manual, and Right/Left expand or collapse the selected arb row.
		/// </summary>
		private void MainForm_KeyDown(object sender, KeyEventArgs e)
		{
			// Alt keys
			if (e.Alt) {
				if (e.KeyCode == Keys.B)
					ShowBettingForm();
				else if (e.KeyCode == Keys.O)
					ShowOptions(OptionsFormNew.OptionPageEnum.LastVisitedPage);
				else if (e.KeyCode == Keys.L && e.Control)
					ShowLogDirectory();
			}
			
			// Normal keys
			else {
				if (e.KeyCode == Keys.F1)
					ShowManual(false);
				else if (e.KeyCode == Keys.Right) {
					// Only open/close arb table rows if no key in calculator are focused. Left/right arrow keys to move the cursor position i txt etc.
					if (this.ArbForm.arbInfo1.ActiveControl == null || this.ArbForm.arbInfo1.ActiveControl.Name != this.ArbForm.arbInfo1.Calculator.Name)
						this.ArbForm.SetSelectedRowExpanded(true);
				}
				else if (e.KeyCode == Keys.Left) {
					// Same guard as Right: while the calculator has focus, arrows move its text
					// cursor instead.
					if (this.ArbForm.arbInfo1.ActiveControl == null || this.ArbForm.arbInfo1.ActiveControl.Name != this.ArbForm.arbInfo1.Calculator.Name)
						this.ArbForm.SetSelectedRowExpanded(false);
				}
			}
		}
		
		private void ShowLogDirectory()
		{
			try {
				// Opens the temp-folder subdirectory named after the product. Failures are logged,
				// not thrown.
				string completePath = Path.Combine(Path.GetTempPath(), strings.ValnoLor);
				System.Diagnostics.Process.Start("explorer.exe", completePath);
			} catch (Exception ex) {
				Log.Print("ShowLogDirectory: " + ex.ToString(), LogLevel.Error);
			}
		}
		
		/// <summary>
		/// Hides the tray icon so it doesn't linger after exit, then closes the options form and
		/// every open form.
		/// </summary>
		internal void ShutDown()
		{
			if (notifyIcon1 != null) {
				notifyIcon1.Visible = false;
				notifyIcon1 = null;
			}
			
			if (!FormHelper.FormIsNullOrDisposed(optionsForm))
				optionsForm.Close();

			// OpenForms is copied with ToList because closing a form removes it from that
			// collection during the loop.
			foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) {
				
				if (!FormHelper.FormIsNullOrDisposed(form))
					form.Close();
			}
		}
		
		private void btnGetAtuosurfTestData_ItemClick(object sender, ItemClickEventArgs e)
		{
		}
		
		/// <summary>
		/// Toggles the arb info panel, and does nothing if no arb is selected.
		/// </summary>
		private void btnCalculator_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (!SelectedArb.Exists)
				return;
			
			if (!m_ArbForm.IsArbInfoPanelVisible) {
				this.ArbForm.ShowArbInfoPanel(true);
			} else {
				this.ArbForm.ShowArbInfoPanel(false);
			}
		}
		
		private void btnExternalCalculator_ItemClick(object sender, ItemClickEventArgs e)
		{
			CalculatorForm calculatorForm = new CalculatorForm();
			calculatorForm.Show();
		}
		
		/// <summary>
		/// Returns true when another copy already holds the mutex. In that case it has signalled
		/// that copy and called Application.Exit.
		/// </summary>
		private bool CheckIfAlreadyRunning()
		{
			// The name comes from the executable path, so copies started from different folders
			// don't block each other. Backslashes are replaced because the mutex namespace
			// reserves them.
			m_uniqueIdentifier = Application.ExecutablePath.Replace("\\", "_");

            m_Mutex = new Mutex(false, m_uniqueIdentifier);
			
            // Registering the same string gives every copy the same message id, which DefWndProc
            // matches.
            MessageId = RegisterWindowMessage(m_uniqueIdentifier);
            // The one-millisecond wait takes the mutex if it is free. A running copy that holds it
            // makes the wait fail.
            if (m_Mutex.WaitOne(1, true)) {
			} else {
				XtraMessageBox.Show(strings.ValnoLor + " " + strings.Program_is_already_running__check_the_tray_bar_, strings.ValnoLor,
				                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                int BSM_APPLICATIONS = 0x00000008;
				int dwFlags = 0;
				// Win32 flags BSF_IGNORECURRENTTASK and BSF_POSTMESSAGE: the message is posted to
				// the other applications, not sent, and this process is skipped.
				dwFlags |= 0x00000002;
				dwFlags |= 0x00000010;
				int retval = BroadcastSystemMessage(dwFlags, ref BSM_APPLICATIONS, MessageId, 0, 0);
				Application.Exit();
				return true;
			}
            return false;
        }
		
        /// <summary>
        /// In the running copy, the broadcast from a second launch restores the window if minimized
        /// and brings it forward. All other messages go to the base handler.
        /// </summary>
        protected override void DefWndProc(ref System.Windows.Forms.Message m)
        {
          if (m.Msg == MessageId) {
                if (WindowState == FormWindowState.Minimized) {
                    Normalize();
                }
                Helper.SetForegroundWindow(this);
            } else {
                base.DefWndProc(ref m);
            }
        }
		
		/// <summary>
		/// May be called off the UI thread. It re-posts itself through BeginInvoke with the same
		/// data, and the disposed check runs again on that pass.
		/// </summary>
		public void EndGetArbDetailsUpdateGUI(ArbTransportData arbTransportData)
		{
			if (FormHelper.FormIsNullOrDisposed(this))
				return;
			
			if (InvokeRequired) {
				BeginInvoke(new EndGetArbDetailsUpdateGUIDelgate(EndGetArbDetailsUpdateGUI), arbTransportData);
			} else {
				List<DataRow> dataRowshow;
				// Merges the details into SelectedArb before the info panel refreshes from it.
				var arbRow = SelectedArb.EndGetArbDetails(arbTransportData, out dataRowshow);
				this.ArbForm.arbInfo1.UpdateArb();
			}
		}
		
		private void btnExitDebugMode_ItemClick(object sender, ItemClickEventArgs e)
		{
			DebugMode = false;
			ShowDebugControls();
		}
		
		private void btnArbLog_ItemClick(object sender, ItemClickEventArgs e)
		{
			ArbLog.ShowForm();
		}
		
		/// <summary>
		/// Forces the loop into GetArbs and runs a tick at once. The next handler does the same for
		/// Login.
		/// </summary>
		private void barButtonItem2_ItemClick(object sender, ItemClickEventArgs e)
		{
			ClientLoopMode = LoopMode.GetArbs;
			
			SetupTimerToActivateNextTick();
			timer1_Tick(null, null);
		}
		
		private void barButtonItem1_ItemClick(object sender, ItemClickEventArgs e)
		{
			ClientLoopMode = LoopMode.Login;
			
			SetupTimerToActivateNextTick();
			timer1_Tick(null, null);
		}
		
		private void menuAccountInfoForm_ItemClick(object sender, ItemClickEventArgs e)
		{
			AccountInfoForm form = new AccountInfoForm();
			form.ShowSubscriptionLinkOpened(this);
		}
		
		public delegate void EndGetArbDetailsUpdateGUIDelgate(ArbTransportData arbTransportData);
		
		
		#region Bonus Information
		
		/// <summary>
		/// Download or parse failures are logged and the next elapsed event simply tries again.
		/// </summary>
		private void _bonusInformationTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			try {
				using (WebHelper client = new WebHelper()) {
					string htmlCode = client.DownloadString(Constants.URLs.BonusInformationTable);
					ParseBonusInformation(htmlCode);
				}
			} catch (Exception ex) {
				Log.Print(string.Format("Failed to check bonus information. {0}", ex));
			}
		}
		
		private void ParseBonusInformation(string page)
		{
			// Matches quoted "yyyy-MM-dd HH:mm" values. Group 0 still holds the quotes, which are
			// trimmed before parsing.
			MatchCollection matches = Regex.Matches(page, "\"([0-9]{4}[-])([0-9]{2})[-]([0-9]{2}) ([0-9]{2})[:]([0-9]{2})\"");
			int countNew = 0;
			
			DateTime timestampBonusInformation;
			foreach (Match match in matches) {
				string timestamp = match.Groups[0].Value;
				
				if (!DateTime.TryParse(timestamp.TrimStart('"').TrimEnd('"'), out timestampBonusInformation))
					continue;
				
				// Example: last updated 12:00, page times 12:30 and 11:00, so countNew is 1.
				if (Settings.Current.BonusInformationLastUpdated < timestampBonusInformation)
					countNew++;
			}
			
			// With no new entries the caption is left as is, so an earlier bold "new" caption
			// stays until the button is clicked.
			if (countNew > 0) {
				btnBonusInformation.Caption = strings.MainForm_MB_Bonuses + " (" + countNew + " " + strings.MainForm_MB_New + ")";
				btnBonusInformation.ItemAppearance.Normal.Font = new Font(btnBonusInformation.ItemAppearance.Normal.Font, FontStyle.Bold);
			}
			
			// Stored as now regardless of the count, so each entry is counted in one poll only.
			Settings.Current.BonusInformationLastUpdated = DateTime.Now;
			Settings.Current.Save();
		}
		
		private void btnBonusInformation_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Reset font and title
			btnBonusInformation.ItemAppearance.Normal.Font = new Font(btnBonusInformation.ItemAppearance.Normal.Font, FontStyle.Regular);
			btnBonusInformation.Caption = strings.MainForm_MB_Bonuses;
			
			OpenWebPage.OpenWebPageAsync(Constants.URLs.BonusInformation(Program.ApplicationCode), false, false);
		}
		
		#endregion Bonus Information
		
		#region Betfair

		/// <summary>
		/// Logged in, it shows the bets form. Otherwise it starts an interactive login.
		/// </summary>
		private void btnBetfair_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (betfair.LoggedIn) {
				BetfairBetsShowForm();
			} else {
				betfair.Login(true);
			}
		}

		private void BetfairBetsShowForm()
		{
			// Reuses the existing bets form unless it was never made or was closed and disposed.
			if (betfairBetForm == null || betfairBetForm.IsDisposed) {
				betfairBetForm = new BetfairBetsForm();
			}

			betfairBetForm.Show();
			betfairBetForm.BringToFront();
		}

		public BetfairClient Betfair
		{
			get { return betfair; }
		}

		/// <summary>
		/// Logged in, the button shows check style and the menu offers logout. Logged out, it
		/// offers login.
		/// </summary>
		internal void ChangeBetfairUI(bool loggedIn)
		{
			if (loggedIn) {
				btnBetfair.Caption = strings.MainForm_Betfair_log_out;
				btnBetfair.Hint = strings.MainForm_Betfair_log_out_description;
				menuBetfairLogout.Caption = strings.Logout;
				btnBetfair.ButtonStyle = BarButtonStyle.Check;
			} else {
				btnBetfair.Caption = strings.MainForm_Betfair_log_in;
				btnBetfair.Hint = strings.MainForm_Betfair_log_in_description;
				menuBetfairLogout.Caption = strings.LoginForm_Login;
				btnBetfair.ButtonStyle = BarButtonStyle.Default;
			}
		}
		#endregion Betfair
		
		private void menuBetfairLogout_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (betfair.LoggedIn) {
				// Button2 makes Cancel the default, so pressing Enter keeps the session.
				DialogResult dr = XtraMessageBox.Show(strings.MainForm_You_are_connected_to_Betfair__Really_log_out_,
				                                      strings.MainForm_Log_out_questionmark,
				                                      MessageBoxButtons.OKCancel,
				                                      MessageBoxIcon.Asterisk,
				                                      MessageBoxDefaultButton.Button2);
				
				if (dr == DialogResult.OK)
					betfair.Logout();
				
			} else {
				betfair.Login(true);
			}
		}
		
		private void menuBetfairViewBets_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (betfair.LoggedIn) {
				BetfairBetsShowForm();
			} else {
				PrintStatus("Must be logged in to Betfair to show bets");
			}
		}
		
		protected override void Dispose(bool disposing)
		{
			// components holds the designer-created parts. It is disposed only on an explicit
			// Dispose, not from a finalizer.
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
