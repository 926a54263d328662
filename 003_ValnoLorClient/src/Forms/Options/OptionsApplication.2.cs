/*
 * Binds the application-wide settings held in the shared Settings.Current instance to the controls
 * of one options page. The constructor lays out the controls, fills the skin list and, for the
 * "MB" application code, swaps in its own captions and tooltips. The Load event calls LoadSettings
 * to copy stored values into the controls, and SaveSettings copies them back and persists them
 * with Save. The button and skin handlers act at once, independent of saving: proxy setup, cookie
 * and cache clearing go to helper classes, and a skin choice is applied globally as soon as it is
 * selected.
 */
using System;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using ValnoLor.Client.Core;
using ValnoLor.Client.Properties;

namespace ValnoLor.Client.Forms.Options
{
    public partial class OptionsApplication : OptionsPage
    {
        public OptionsApplication()
        {
            InitializeComponent();

            // Runs after InitializeComponent so the resource-applied sizes are in place. With
            // spacing 8, a checkbox at Left 10 and Width 100 puts the spin edit at 118, and the
            // label 8 pixels past the spin edit's right edge.
            ResizeStuff();            
            InitValidationRules();

            // Items are added only when the resources supplied none, so the list is not filled
            // twice.
            if(comboSkin.Properties.Items.Count == 0)
            { 
                comboSkin.Properties.Items.Add("Black");
                comboSkin.Properties.Items.Add("DevExpress Style");
                comboSkin.Properties.Items.Add("Sharp Plus");
                comboSkin.Properties.Items.Add("MetroBlack");
            }

            // The combo is hidden outside debug mode, but its value is still loaded and saved.
            comboSkin.Visible = MainForm.Instance.DebugMode;

            ApplyApplicationSpecificSettings();
        }

        private void ApplyApplicationSpecificSettings()
        {
            // Any other application code keeps the captions applied from the resources.
            if (Program.ApplicationCode != "MB") return;

            groupControl3.Text = strings.OptionsApplication_Matched_bet_list;

            chkShowArbAge.Text = strings.OptionsApplication_MB_Arb_age_text;
            chkShowArbAge.ToolTip = strings.OptionsApplication_MB_Arb_age_tooltip;
            chkShowLastBetDate.Text = strings.OptionsApplication_MB_Lastbetdate_text;
            chkShowLastBetDate.ToolTip = strings.OptionsApplication_MB_Lastbetdate_tooltip;
            chkShowArbMarkers.Text = strings.OptionsApplication_MB_Arb_markets;
            numHideArbMarkersAfter.ToolTip = strings.OptionsApplication_MB_Hide_arb_markers;
            chkFiltersEnabled.ToolTip = strings.OptionsApplication_MB_Filters_enabled;
        }

        private void ResizeStuff()
        {
            var spacing = 8;
            var x = chkShowArbMarkers.Left + chkShowArbMarkers.Width + spacing;
            numHideArbMarkersAfter.Left = x;
            label4.Left = x + numHideArbMarkersAfter.Width + spacing;
        }

        private void OptionsFilters_Load(object sender, EventArgs e)
        {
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
            chkShowArbMarkers.Checked = current.ShowArbMarkers;
            numHideArbMarkersAfter.Value = current.HideArbMarkersAfter;
            // The setting is stored as an int, and only 1 counts as checked. A stored 2 therefore
            // loads unchecked and is written back as 0 on save.
            chkMaximizeWholeBrowserPanel.Checked = current.MaximizeWholeBrowserPanel == 1;
            chkTrayIcon.Checked = current.TrayIcon;
            chkConfirmExit.Checked = current.ConfirmExit;
            chkClosingMinimizes.Checked = current.ClosingMinimizes;
            chkHideWhenMinimized.Checked = current.HideWhenMinimized;
            chkFiltersEnabled.Checked = current.FiltersEnabled;            
            chkClearCookiesStartup.Checked = current.ClearCookiesOnStartup;
            chkClearCacheStartup.Checked = current.ClearCacheOnStartup;            
            // If this changes the selection, comboSkin_SelectedIndexChanged fires and applies the
            // skin immediately.
            comboSkin.SelectedItem = current.Skin;
        }

        public override bool ValidateSettings()
        {            
            return true;
        }

        public override bool SaveSettings()
        {
            // The provider runs in manual validation mode, so this call is the only point where it
            // validates. On failure the method returns before any setting is written.
            if (!dxValidationProvider1.Validate()) return false;

            current.ShowArbAge = chkShowArbAge.Checked;
            current.ShowLastBetDate = chkShowLastBetDate.Checked;
            current.ShowGridEventName = chkShowEventName.Checked;
            current.ShowArbMarkers = chkShowArbMarkers.Checked;
            current.HideArbMarkersAfter = (int)numHideArbMarkersAfter.Value;
            current.MaximizeWholeBrowserPanel = chkMaximizeWholeBrowserPanel.Checked ? 1 : 0;
            current.TrayIcon = chkTrayIcon.Checked;
            current.ConfirmExit = chkConfirmExit.Checked;
            current.ClosingMinimizes = chkClosingMinimizes.Checked;
            current.HideWhenMinimized = chkHideWhenMinimized.Checked;
            current.FiltersEnabled = chkFiltersEnabled.Checked;
            current.ClearCookiesOnStartup = chkClearCookiesStartup.Checked;
            current.ClearCacheOnStartup = chkClearCacheStartup.Checked;
            // If nothing is selected, the cast of null stores a null skin name.
            current.Skin = (string) comboSkin.SelectedItem;
            // Persists every value assigned above in one step. Until this call, the changes exist
            // only in the shared Settings instance.
            current.Save();

            return true;
        }

        private void btnProxy_Click(object sender, EventArgs e)
        {
            ClientProxy.ConfigureProxySettings();
        }

        private void comboSkin_SelectedIndexChanged(object sender, EventArgs e)
        {
            var skinName = comboSkin.SelectedItem.ToString();
            UserLookAndFeel.Default.SetSkinStyle(skinName);
        }

        private void btnClearCookies_Click(object sender, EventArgs e)
        {
            var msg = strings.OptionsApplication_btnClearCookies_Click_This_will_remove_all_browser_cookies__proceed_;
            // Only OK clears the cookies. Cancel, or closing the box, leaves them untouched.
            var res = XtraMessageBox.Show(msg, "", MessageBoxButtons.OKCancel);
            if (res == DialogResult.OK)
            {
                GeckoFxHelper.RemoveAllCookies();
            }            
        }

        private void btnClearCache_Click(object sender, EventArgs e)
        {
            var msg = strings.OptionsApplication_btnClearCache_Click_This_will_clear_all_browser_cache_entries__proceed_;
            // Same confirmation pattern as cookie clearing; the cache is cleared only when the
            // user answers OK.
            var res = XtraMessageBox.Show(msg, "", MessageBoxButtons.OKCancel);
            if (res == DialogResult.OK)
            {
                GeckoFxHelper.ClearCache();
            }  
        }
    }
}
