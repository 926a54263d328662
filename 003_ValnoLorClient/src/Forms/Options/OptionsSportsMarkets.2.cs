/*
 * Lets the user switch individual sports and betting markets on or off. The constructor makes sure
 * the stored SelectedSports and SelectedMarkets lists exist and hold an entry for every name the
 * client currently knows. Names missing from the stored list are added as enabled. On Load, one
 * CheckEdit per sport and per market is built and ticked from the stored state, and each tick
 * change is passed to SettingsHelper. SaveSettings persists the settings object, while
 * LoadSettings does nothing and ValidateSettings always returns true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors;
using DevExpress.Utils.Drawing;
using DevExpress.LookAndFeel;
using DevExpress.Skins;

using ValnoLor.Common.Constants;
using ValnoLor.Common.Forms;
using ValnoLor.Logging;
using ValnoLor.Common;

using SettingsHelper = ValnoLor.Client.Properties.Settings.SettingsHelper;

namespace ValnoLor.Client.Forms.Options
{
    public class OptionsSportsMarkets : OptionsPage
    {
        /// <summary>
        /// Shared settings object: the constructor fills its sport and market lists, and
        /// SaveSettings calls Save on it.
        /// </summary>
        private ValnoLor.Client.Properties.Settings current = ValnoLor.Client.Properties.Settings.Current;

        public OptionsSportsMarkets()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            InitValidationRules();
            SkinManager.EnableFormSkins();
            LookAndFeelHelper.ForceDefaultLookAndFeelChanged();

            // Set the default values
            IEnumerable<string> sportNames = SportUtil.GetNamesForClient();

            // On first run there is no list, so a new one is built with every sport enabled. This
            // branch does not save, so the new list is written only when SaveSettings runs.
            if (current.SelectedSports == null)
            {
                current.SelectedSports = new System.Collections.ArrayList();
                foreach (string sportName in sportNames)
                {
                    current.SelectedSports.Add(SettingsHelper.GetSettingsString(sportName, true));
                }
            }
            else
            {
                // The save flag starts from the format check's result. Any sport not yet stored is
                // then appended as enabled, so sports added to the client later show up ticked.
                // Entries already stored keep their state, and Save runs only if the check
                // returned true or something was appended.
                bool save = SettingsHelper.CheckFormatSports();
                foreach (string sportName in sportNames)
                {
                    if (!SettingsHelper.ContainsSport(sportName))
                    {
                        current.SelectedSports.Add(SettingsHelper.GetSettingsString(sportName, true));
                        save = true;
                    }
                }
                if (save) current.Save();
            }

            // Set the default values
            List<string> oddsTypeNames = OddsType.GetNames();

            // Same defaulting for markets as for sports above, keyed by odds type name instead of
            // sport name.
            if (current.SelectedMarkets == null)
            {
                current.SelectedMarkets = new System.Collections.ArrayList();
                foreach (string oddsTypeName in oddsTypeNames)
                {
                    current.SelectedMarkets.Add(SettingsHelper.GetSettingsString(oddsTypeName, true));
                }
            }
            else
            {
                bool save = SettingsHelper.CheckFormatMarkets();
                foreach (string oddsTypeName in oddsTypeNames)
                {
                    if (!SettingsHelper.ContainsMarket(oddsTypeName))
                    {
                        current.SelectedMarkets.Add(SettingsHelper.GetSettingsString(oddsTypeName, true));
                        save = true;
                    }
                }
                if (save) current.Save();
            }
        }

        private void CreateSports()
        {
            // Clearing the panel first keeps a repeated Load from stacking a second set of boxes.
            IEnumerable<SportEnum> sportEnums = SportUtil.GetValuesForClient();

            flowLayoutPanelSports.Controls.Clear();

            foreach (SportEnum sport in sportEnums)
            {
                CheckEdit checkEdit = new CheckEdit();
                // Tag carries the sport name used as the settings key by the change handler, while
                // Text is only the localized label.
                checkEdit.Tag = sport.ToString();
                checkEdit.Text = SportUtil.GetLocalizedString(sport);
                checkEdit.Visible = true;
                // Checked is set before the handler is attached, so restoring the stored state
                // does not call SetEnabledSport.
                checkEdit.Checked = SettingsHelper.GetEnabledSport(sport.ToString());
                checkEdit.CheckedChanged += new EventHandler(checkEdit_CheckedSportChanged);
                // Each box is given nearly the full panel width, so the flow panel lays them out
                // one per row.
                checkEdit.Width = flowLayoutPanelSports.Width - flowLayoutPanelSports.Margin.Size.Width;
                flowLayoutPanelSports.Controls.Add(checkEdit);
            }
        }

        private void CreateMarkets()
        {
            List<string> oddsTypeNames = OddsType.GetNames();
            
            flowLayoutPanelMarkets.Controls.Clear();

            foreach (string oddsTypeName in oddsTypeNames)
            {
                CheckEdit checkEdit = new CheckEdit();
                // Tag keeps the raw odds type name as the settings key, whereas Text and ToolTip
                // are formatted for display.
                checkEdit.Tag = oddsTypeName;
                checkEdit.Text = StringHelper.FormatOddsType(oddsTypeName, false);
                checkEdit.Visible = true;
                checkEdit.Checked = SettingsHelper.GetEnabledMarket(oddsTypeName);
                checkEdit.CheckedChanged += new EventHandler(checkEdit_CheckedMarketChanged);
                checkEdit.Width = flowLayoutPanelMarkets.Width - flowLayoutPanelMarkets.Margin.Size.Width;
                checkEdit.ToolTip = StringHelper.FormatOddsTypeDescription(oddsTypeName);
                flowLayoutPanelMarkets.Controls.Add(checkEdit);
            }
        }

        private void checkEdit_CheckedSportChanged(object sender, EventArgs e)
        {
            // The sender is cast directly, so this handler must only be attached to CheckEdit
            // controls whose Tag is set.
            CheckEdit checkEdit = (CheckEdit)sender;
            string sportString = checkEdit.Tag.ToString();

            // Records the new state through SettingsHelper. The handler itself calls no Save, and
            // persisting is left to SaveSettings.
            SettingsHelper.SetEnabledSport(sportString, checkEdit.Checked);
        }

        private void checkEdit_CheckedMarketChanged(object sender, EventArgs e)
        {
            CheckEdit checkEdit = (CheckEdit)sender;
            string marketString = checkEdit.Tag.ToString();

            SettingsHelper.SetEnabledMarket(marketString, checkEdit.Checked);
        }

        private void InitValidationRules()
        {            
        }

        private void OptionsSportsMarkets_Load(object sender, EventArgs e)
        {
            // The boxes are built at Load, after the constructor has ensured both lists have an
            // entry for every name that GetEnabledSport and GetEnabledMarket look up.
            CreateSports();
            CreateMarkets();
        }

        public override void LoadSettings()
        {
            
        }

        public override bool ValidateSettings()
        {
            return true;
        }

        public override bool SaveSettings()
        {
            // Writes the whole settings object and reports success unconditionally.
            current.Save();

            return true;
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsSportsMarkets));
            this.groupSports = new DevExpress.XtraEditors.GroupControl();
            this.flowLayoutPanelSports = new System.Windows.Forms.FlowLayoutPanel();
            this.groupMarkets = new DevExpress.XtraEditors.GroupControl();
            this.flowLayoutPanelMarkets = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.groupSports)).BeginInit();
            this.groupSports.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupMarkets)).BeginInit();
            this.groupMarkets.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupSports
            // 
            this.groupSports.Controls.Add(this.flowLayoutPanelSports);
            resources.ApplyResources(this.groupSports, "groupSports");
            this.groupSports.Name = "groupSports";
            this.groupSports.TabStop = true;
            // 
            // flowLayoutPanelSports
            // 
            resources.ApplyResources(this.flowLayoutPanelSports, "flowLayoutPanelSports");
            this.flowLayoutPanelSports.Name = "flowLayoutPanelSports";
            // 
            // groupMarkets
            // 
            this.groupMarkets.Controls.Add(this.flowLayoutPanelMarkets);
            resources.ApplyResources(this.groupMarkets, "groupMarkets");
            this.groupMarkets.Name = "groupMarkets";
            this.groupMarkets.TabStop = true;
            // 
            // flowLayoutPanelMarkets
            // 
            resources.ApplyResources(this.flowLayoutPanelMarkets, "flowLayoutPanelMarkets");
            this.flowLayoutPanelMarkets.Name = "flowLayoutPanelMarkets";
            // 
            // OptionsSportsMarkets
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupMarkets);
            this.Controls.Add(this.groupSports);
            this.Name = "OptionsSportsMarkets";
            this.Load += new System.EventHandler(this.OptionsSportsMarkets_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupSports)).EndInit();
            this.groupSports.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupMarkets)).EndInit();
            this.groupMarkets.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private DevExpress.XtraEditors.GroupControl groupSports;
        /// <summary>
        /// These panels receive the CheckEdit boxes generated at Load; the group controls only
        /// frame them.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelSports;
        private DevExpress.XtraEditors.GroupControl groupMarkets;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelMarkets;
    }
}
