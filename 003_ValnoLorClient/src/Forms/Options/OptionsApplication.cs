/*
 * Options page that shows the application settings held in Settings.Current and writes them back.
 * The constructor builds the controls, places the spin edit and its label beside the markers check
 * box, collects the three hide-bet check boxes into an ordered list, fills the skin list and swaps
 * in alternate texts when Program.IsMB is set. The controls are filled by LoadSettings when the
 * page's Load event fires. SaveSettings validates, copies every control back to the same settings
 * object and calls Save. The proxy, cookie, cache and skin handlers act at once, without waiting
 * for a save.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using ValnoLor.Client.Core;
using ValnoLor.Client.Properties;

namespace ValnoLor.Client.Forms.Options
{
    public partial class OptionsApplication : OptionsPage
    {
        /// <summary>
        /// Ordered list of the three hide-bet check boxes. An item's index is the number stored as
        /// ConfirmedBetHideOption: 0 is hide all bets for the match, 1 is hide current bet and 2 is
        /// don't hide anything. Reordering the list changes the meaning of stored values.
        /// </summary>
        private readonly List<CheckEdit> _hideBetsRadioGroup;
        /// <summary>
        /// The shared settings object that LoadSettings reads and SaveSettings writes.
        /// </summary>
        private readonly Settings current = Settings.Current;

        public OptionsApplication()
        {
            InitializeComponent();

            // Runs after InitializeComponent because it reads positions and widths that the
            // resources have set.
            ResizeStuff();

            InitValidationRules();

            _hideBetsRadioGroup = new List<CheckEdit>
                                      {
                                          chkHideAllBetsForMatch,
                                          chkHideCurrentBet,
                                          chkDontHideAnything
                                      };

            // Skin names are added only when the resources left the list empty, so they are not
            // duplicated.
            if (comboSkin.Properties.Items.Count == 0)
            {
                comboSkin.Properties.Items.Add("Black");
                comboSkin.Properties.Items.Add("DevExpress Style");
                comboSkin.Properties.Items.Add("Sharp Plus");
                comboSkin.Properties.Items.Add("MetroBlack");
            }

            // The skin choice is shown only in debug mode.
            comboSkin.Visible = MainForm.Instance.DebugMode;

            ApplyApplicationSpecificSettings();
        }

        private void ApplyApplicationSpecificSettings()
        {
            // Only in this mode are the list title, captions and tooltips replaced; otherwise the
            // resource texts stay.
            if (Program.IsMB)
            {
                groupControl3.Text = strings.OptionsApplication_Matched_bet_list;
                chkShowArbAge.Text = strings.OptionsApplication_MB_Arb_age_text;
                chkShowArbAge.ToolTip = strings.OptionsApplication_MB_Arb_age_tooltip;
                chkShowLastBetDate.Text = strings.OptionsApplication_MB_Lastbetdate_text;
                chkShowLastBetDate.ToolTip = strings.OptionsApplication_MB_Lastbetdate_tooltip;
                chkShowArbMarkers.Text = strings.OptionsApplication_MB_Arb_markets;
                numHideArbMarkersAfter.ToolTip = strings.OptionsApplication_MB_Hide_arb_markers;
                chkFiltersEnabled.ToolTip = strings.OptionsApplication_MB_Filters_enabled;
            }
        }

        private void ResizeStuff()
        {
            var gap = 8;

            // Puts the spin edit gap pixels to the right of the markers check box and the label
            // gap pixels after the spin edit. For example, a Left of 10 and a Width of 120 give
            // the spin edit a Left of 138, and a 50-wide spin edit then puts the label at 196.
            var groupMatchesLeft = chkShowArbMarkers.Left + chkShowArbMarkers.Width + gap;
            numHideArbMarkersAfter.Left = groupMatchesLeft;
            label4.Left = groupMatchesLeft + numHideArbMarkersAfter.Width + gap;
        }


        private void OptionsFilters_Load(object sender, EventArgs e)
        {
            // The controls are filled here, on Load, rather than in the constructor.
            LoadSettings();
        }

        private void InitValidationRules()
        {
        }

        public override void LoadSettings()
        {
            chkShowArbAge.Checked = current.ShowArbAge;
            chkShowLastBetDate.Checked = current.ShowLastBetDate;
            chkShowEventName.Checked = current.ShowGridEventName;
            chkShowSport.Checked = current.ShowGridSport;

            chkShowArbMarkers.Checked = current.ShowArbMarkers;
            numHideArbMarkersAfter.Value = current.HideArbMarkersAfter;

            // The setting is stored as an int: only 1 checks the box, and any other value leaves
            // it clear.
            chkMaximizeWholeBrowserPanel.Checked = current.MaximizeWholeBrowserPanel == 1;

            // Checking one box unchecks the other two, since all three share RadioGroupIndex 1.
            // The stored value must be 0, 1 or 2 to index the list.
            _hideBetsRadioGroup[current.ConfirmedBetHideOption].Checked = true;

            chkTrayIcon.Checked = current.TrayIcon;
            chkConfirmExit.Checked = current.ConfirmExit;
            chkClosingMinimizes.Checked = current.ClosingMinimizes;
            chkHideWhenMinimized.Checked = current.HideWhenMinimized;

            chkFiltersEnabled.Checked = current.FiltersEnabled;

            chkClearCookiesStartup.Checked = current.ClearCookiesOnStartup;
            chkClearCacheStartup.Checked = current.ClearCacheOnStartup;

            comboSkin.SelectedItem = current.Skin;
        }

        public override bool ValidateSettings()
        {
            return true;
        }

        public override bool SaveSettings()
        {
            // When validation fails, nothing is written and false is returned.
            if (!dxValidationProvider1.Validate()) return false;

            current.ShowArbAge = chkShowArbAge.Checked;
            current.ShowLastBetDate = chkShowLastBetDate.Checked;
            current.ShowGridEventName = chkShowEventName.Checked;
            current.ShowGridSport = chkShowSport.Checked;

            current.ShowArbMarkers = chkShowArbMarkers.Checked;
            // The spin edit holds whole numbers from 15 to 120 in steps of 15, as set in its
            // designer properties.
            current.HideArbMarkersAfter = (int) numHideArbMarkersAfter.Value;

            current.MaximizeWholeBrowserPanel = chkMaximizeWholeBrowserPanel.Checked ? 1 : 0;

            // Stores the index of the first checked box; if none is checked, the old value stays.
            for (var i = 0; i < _hideBetsRadioGroup.Count; i++)
            {
                if (_hideBetsRadioGroup[i].Checked)
                {
                    current.ConfirmedBetHideOption = i;
                    break;
                }
            }

            current.TrayIcon = chkTrayIcon.Checked;
            current.ConfirmExit = chkConfirmExit.Checked;
            current.ClosingMinimizes = chkClosingMinimizes.Checked;
            current.HideWhenMinimized = chkHideWhenMinimized.Checked;

            current.FiltersEnabled = chkFiltersEnabled.Checked;

            current.ClearCookiesOnStartup = chkClearCookiesStartup.Checked;
            current.ClearCacheOnStartup = chkClearCacheStartup.Checked;

            current.Skin = (string) comboSkin.SelectedItem;

            // Persists every value set above in one call.
            current.Save();

            return true;
        }


        private void btnProxy_Click(object sender, EventArgs e)
        {
            ClientProxy.ConfigureProxySettings();
        }

        private void comboSkin_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Applies the skin to the whole application at once, before any save. LoadSettings
            // setting SelectedItem can also trigger this handler.
            var skin = comboSkin.SelectedItem.ToString();

            DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(skin);
        }

        private void btnClearCookies_Click(object sender, EventArgs e)
        {
            var dialogResult = XtraMessageBox.Show(
                strings.OptionsApplication_btnClearCookies_Click_This_will_remove_all_browser_cookies__proceed_, "",
                MessageBoxButtons.OKCancel);
            if (dialogResult == DialogResult.OK)
            {
                GeckoFxHelper.RemoveAllCookies();
            }
        }

        private void btnClearCache_Click(object sender, EventArgs e)
        {
            var dialogResult = XtraMessageBox.Show(
                strings.
                    OptionsApplication_btnClearCache_Click_This_will_clear_all_browser_cache_entries__proceed_, "",
                MessageBoxButtons.OKCancel);
            if (dialogResult == DialogResult.OK)
            {
                // A false result is handled as files being in use. The user may then choose to set
                // the flag for clearing at the next restart, which is written straight to the
                // shared settings rather than through SaveSettings.
                var res = GeckoFxHelper.ClearCache(Program.ApplicationCode);

                if (!res)
                {
                    var dialogResult2 = XtraMessageBox.Show(
                        "Failed to clear cache because files are in use. Clear cache next restart?",
                        "Clear cache next restart?",
                        MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Information,
                        MessageBoxDefaultButton.Button1
                        );

                    if (dialogResult2 == DialogResult.OK)
                    {
                        Settings.Current.ClearCacheNextRestart = true;
                    }
                }
                else
                    Log.Print("Cache cleared");
            }
        }


        private void flowLayoutPanel1_Layout(object sender, LayoutEventArgs e)
        {
            // To make all content controls fit into flowLayoutPanel
            flowLayoutPanel1.SuspendLayout();
            foreach (Control c in flowLayoutPanel1.Controls)
            {
                // Leaves 10 pixels spare, so a client width of 400 makes every group 390 wide.
                // Suspending and resuming layout around the loop batches the width changes into
                // one layout pass.
                c.Width = flowLayoutPanel1.ClientSize.Width - 10;
            }
            flowLayoutPanel1.ResumeLayout();
        }
    }
}
