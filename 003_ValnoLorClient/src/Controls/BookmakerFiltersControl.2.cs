/*
 * Shows one bookmaker's filter row: an enabled checkbox, a required checkbox, a clickable name
 * label and, for the MB application only, a minimum-odds box and a bonus-type combo. The Enabled
 * and Required properties keep the two checkboxes consistent, so required implies enabled and
 * disabled clears required, and each setter recolours the label. Checkbox changes raise
 * BookmakerSelectedChanged with the bookmaker, which state changed and its new value. Choosing a
 * bonus forces the row to required and locks the required checkbox. A parameterless instance acts
 * as the All/None header row, marked by CHECK_ALL in its Tag.
 */
using System;
using System.Windows.Forms;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Calculate.Common;
using BonusType = ValnoLor.Calculate.Common.BonusType;
using ValnoLor.Client.Properties;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.Client.Controls
{
    public partial class BookmakerFiltersControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Marker stored in the Tag of the control and of its label to identify the All/None header
        /// row; UpdateBookmakerLabel and SetVisualAppearanceForApplication test for it.
        /// </summary>
        public const string CHECK_ALL = "ALL_NONE";

        BookmakerEnum _bookmaker;
        /// <summary>
        /// Listeners receive the bookmaker, whether the enabled or the required box changed, and
        /// that box's new checked state.
        /// </summary>
        public delegate void OnBookmakerSelectedChanged(BookmakerEnum bookie, BookmakerSettingState state, bool activate);
        public event OnBookmakerSelectedChanged BookmakerSelectedChanged;

        #region constructors
        /// <summary>
        /// Builds the header row: the label shows the All/None text in bold, and the odds and bonus
        /// editors stay hidden even under MB.
        /// </summary>
        public BookmakerFiltersControl()
        {
            InitializeComponent();
            lblBookmaker.Text = strings.All_None;
            lblBookmaker.Tag = CHECK_ALL;
            lblBookmaker.Font = new System.Drawing.Font(lblBookmaker.Font,System.Drawing.FontStyle.Bold);

            Tag = CHECK_ALL;

            txtMinOdds.Visible = false;
            comboBonusType.Visible = false;

            SetVisualAppearanceForApplication();
        }

        public BookmakerFiltersControl(BookmakerSetting settings)
        {
            InitializeComponent();
            // Filling the combo and selecting index 0 runs comboBonusType_SelectedIndexChanged
            // before any saved settings are applied.
            comboBonusType.Properties.Items.Clear();
            comboBonusType.Properties.Items.AddRange(BonusTypes.GetAll());
            comboBonusType.SelectedIndex = 0; // blank to start
            if (settings != null)
            {
                // Enabled is applied before Required so that a disabled setting clears Required
                // first and a required one then re-checks Enabled.
                Enabled = settings.Enabled; // set the checkbox state
                Required = settings.Required;
                
                Bookmaker = settings.NameEnum; // Show the name
                MinOdds = settings.MinOdds;
                // Called directly so a loaded non-zero minimum shows bold, since the Validated
                // event only fires after the user leaves the box.
                txtMinOdds_Validated(null, null);
                if (settings.BonusSettings != null)
                {
                    SelectedBonusType = settings.BonusSettings.BonusType;
                    // A chosen bonus makes the row required even if the saved setting was not.
                    if (!Required)
                        Required = BonusSelected;
                }
            }  
            SetVisualAppearanceForApplication(); 

        }

        private void SetVisualAppearanceForApplication()
        {
            // Only the MB application shows the odds and bonus editors and uses the MB tooltips;
            // other codes keep the designer defaults.
            if (Program.ApplicationCode != "MB")
                return;

            // show the extra stuff for MB.
            if (Tag != CHECK_ALL)
            {
                txtMinOdds.Visible = true;
                comboBonusType.Visible = true;

            }
            chkEnabled.ToolTip = strings.BookmakerFiltersControl_MB_Enabled;
            chkRequired.ToolTip = strings.BookmakerFiltersControl_MB_Required;
        }
        #endregion

        #region public properties
        /// <summary>
        /// Reads and writes the enabled checkbox, not the control's own input state. Turning it off
        /// also clears Required; turning it on restores Required when a bonus type is selected.
        /// </summary>
        public bool Enabled
        {
            get 
            { 
                return chkEnabled.Checked; 
            }
            set
            {
                chkEnabled.Checked = value;
                if (!value) // can't be required when it's switched off
                {
                    chkRequired.Checked = false;
                }
                else
                {
                    if (BonusSelected) chkRequired.Checked = true;
                }
                UpdateBookmakerLabel();
            }
        }

        public bool Required
        {
            get
            {
                return chkRequired.Checked;
            }
            set
            {
                chkRequired.Checked = value;
                // The minimum-odds box is editable only while the row is required.
                txtMinOdds.Enabled = value;
                if (value) // can't switch it off if it's required
                {
                    chkEnabled.Checked = true;
                }
                UpdateBookmakerLabel();
            }
        }

        /// <summary>
        /// Clicking the name cycles the row: required goes to disabled, enabled goes to required,
        /// disabled goes to enabled.
        /// </summary>
        private void lblBookmaker_Click(object sender, EventArgs e)
        {
            if (Required) // switch off
                Enabled = false;
            else if (Enabled) // make it required
                Required = true;
            else if (!Enabled) // turn it on
                Enabled = true;
        }

        /// <summary>
        /// Required rows are dark red and bold, enabled ones black and regular, disabled ones grey;
        /// the header row keeps its bold styling when neither box is checked.
        /// </summary>
        private void UpdateBookmakerLabel()
        {
            if (Required)
            {
                lblBookmaker.ForeColor = System.Drawing.Color.DarkRed;
                Bold(ref lblBookmaker, true);
            }
            else if (Enabled)
            {
                lblBookmaker.ForeColor = System.Drawing.Color.Black;
                Bold(ref lblBookmaker, false);
            }
            else if (lblBookmaker.Tag == null || lblBookmaker.Tag.ToString() != CHECK_ALL)
            {
                lblBookmaker.ForeColor = System.Drawing.Color.DimGray;
                Bold(ref lblBookmaker, false);
            }

        }

        // Bold method.
        void Bold(ref DevExpress.XtraEditors.LabelControl label, bool bold)
        {
            // Skips creating a new Font when the weight already matches.
            if (bold == label.Font.Bold) return;

            if (bold)
                label.Font = new System.Drawing.Font(label.Font, System.Drawing.FontStyle.Bold);
            else
                label.Font = new System.Drawing.Font(label.Font, System.Drawing.FontStyle.Regular);
        }

        public BookmakerEnum Bookmaker
        {
            get { return _bookmaker; }
            set
            {
                _bookmaker = value;
                lblBookmaker.Text = Bookmakers.GetDisplayName(_bookmaker);
            }
        }

        public decimal MinOdds
        {
            get
            {
                decimal odds;
                // Unparsable or empty text reads as 0; for example "1.75" gives 1.75 and "" gives
                // 0.
                if(!decimal.TryParse(txtMinOdds.Text,out odds))
                    return 0.0M;
            
                return odds;
            }
            set
            {
                txtMinOdds.Text = value.ToString(Constants.Format.ODDSFORMAT);
            }
        }

        public string SelectedBonusType
        {
            get
            {
                // Returns the selected item's type name, or the NONE entry's name when nothing is
                // selected.
                return comboBonusType.SelectedItem != null ? ((BonusType)comboBonusType.SelectedItem).Type.ToString() : BonusTypes.Get(BonusTypeEnum.NONE).Type.ToString();
            }
            set
            {
                // Names that are not members of BonusTypeEnum fall back to NONE; the match is
                // case-sensitive. Setting SelectedItem then runs
                // comboBonusType_SelectedIndexChanged.
                if (!Enum.IsDefined(typeof(BonusTypeEnum), value))
                    value = BonusTypeEnum.NONE.ToString();
                var bonusType = (BonusTypeEnum)Enum.Parse(typeof(BonusTypeEnum), value);
                comboBonusType.SelectedItem = BonusTypes.Get(bonusType);
            }
        }
        #endregion

        #region events
        private void chkEnabled_CheckedChanged(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.CheckEdit chkBox = sender as DevExpress.XtraEditors.CheckEdit;

            // Listeners are notified before the Enabled setter runs; turning the box off also
            // unchecks a checked Required box, which fires chkRequired_CheckedChanged and so
            // raises a second, REQUIRED event with false.
            if (BookmakerSelectedChanged != null)
            {
                var settingState = BookmakerSettingState.ENABLED;
                BookmakerSelectedChanged(this.Bookmaker, settingState, chkBox.Checked);
            }

            this.Enabled = chkBox.Checked;
        }

        private void chkRequired_CheckedChanged(object sender, System.EventArgs e)
        {
            DevExpress.XtraEditors.CheckEdit chkBox = sender as DevExpress.XtraEditors.CheckEdit;

            if (BookmakerSelectedChanged != null)
            {
                var settingState = BookmakerSettingState.REQUIRED;
                BookmakerSelectedChanged(this.Bookmaker, settingState, chkBox.Checked);
            }

            // Checking Required also checks Enabled, which raises an ENABLED event through
            // chkEnabled_CheckedChanged if it was off.
            this.Required = chkBox.Checked;
        }


        private void comboBonusType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A cleared selection leaves the row's state unchanged.
            if (comboBonusType.SelectedItem == null) return;

            if (BonusSelected)
            {
                comboBonusType.Font = new System.Drawing.Font(comboBonusType.Font, System.Drawing.FontStyle.Bold);
                Required = true;
                // With a bonus chosen the row must stay required, so the required box is locked
                // and the odds box opened; choosing NONE undoes both.
                chkRequired.Enabled = false;
                txtMinOdds.Enabled = true;
            }
            else
            {
                comboBonusType.Font = new System.Drawing.Font(comboBonusType.Font, System.Drawing.FontStyle.Regular);
                Required = false;
                chkRequired.Enabled = true;
                txtMinOdds.Enabled = false;
            }
        }

        private bool BonusSelected
        {
            get 
            {
                if (!(comboBonusType.SelectedItem is BonusType))
                    return false;

                var bonusType = (BonusType)comboBonusType.SelectedItem;
                // Compares names, so any type other than NONE counts as a bonus.
                return bonusType.Type.ToString() != BonusTypeEnum.NONE.ToString();
            }
        }

        /// <summary>
        /// For MB, to set fonts
        /// </summary>
        private void txtMinOdds_Validated(object sender, EventArgs e)
        {
            // Bold marks a non-zero minimum; unparsable text counts as zero through MinOdds.
            if (MinOdds == 0.0m)
                txtMinOdds.Font = new System.Drawing.Font(txtMinOdds.Font, System.Drawing.FontStyle.Regular);
            else
                txtMinOdds.Font = new System.Drawing.Font(txtMinOdds.Font, System.Drawing.FontStyle.Bold);
        }
        #endregion
    }
}
