/*
 * Shows one row of bookmaker filter settings: an enabled check, a required check, a clickable name
 * label and, in the MB application, a min-odds box and a bonus-type combo. The parameterless
 * constructor builds an all/none header row marked by CHECK_ALL in Tag, and the settings
 * constructor fills a row from a BookmakerSetting. The BookmakerEnabled and Required setters keep
 * the two checks consistent, so required implies enabled and disabled implies not required, and
 * they refresh the label colour. The checkbox handlers raise BookmakerSelectedChanged and then
 * pass the new value back through those setters, and choosing a bonus forces Required on and locks
 * its check.
 */
using System;
using System.Windows.Forms;
using ValnoLor.Calculate.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Client.Properties;
using ValnoLor.Bookmaker;

namespace ValnoLor.Client.Controls
{

    public class BookmakerFiltersControl : DevExpress.XtraEditors.XtraUserControl
    {

        /// <summary>
        /// Stored in Tag on both the control and the label of the all/none header row;
        /// SetVisualAppearanceForApplication and UpdateBookmakerLabel test for it to treat that row
        /// differently.
        /// </summary>
        public const string CHECK_ALL = "ALL_NONE";

        private BookmakerEnum _bookmaker;

        private DevExpress.XtraEditors.CheckEdit chkEnabled;
        private DevExpress.XtraEditors.LabelControl lblBookmaker;
        private DevExpress.XtraEditors.TextEdit txtMinOdds;
        private DevExpress.XtraEditors.ComboBoxEdit comboBonusType;
        private DevExpress.XtraEditors.CheckEdit chkRequired;
        /// <summary>
        /// Designer container; it stays null here, so Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public BookmakerFiltersControl()
        {
            InitializeComponent();

            // Header row: the label reads all/none and starts bold, and the min-odds and bonus
            // edits stay hidden even in MB because Tag is CHECK_ALL.
            lblBookmaker.Text = strings.All_None;
            lblBookmaker.Tag = CHECK_ALL;
            lblBookmaker.Font = new System.Drawing.Font(lblBookmaker.Font, System.Drawing.FontStyle.Bold);

            this.Tag = CHECK_ALL;

            txtMinOdds.Visible = false;
            comboBonusType.Visible = false;

            this.SetVisualAppearanceForApplication();
        }

        /// <summary>
        /// Constructor taking a bookmaker settings, which will show required/min odds and bonus etc
        /// </summary>
        /// <param name="settings">The settings to set on the control</param>
        public BookmakerFiltersControl(BookmakerSetting settings)
        {
            InitializeComponent();

            this.comboBonusType.Properties.Items.Clear();
            // Selecting index 0 can raise comboBonusType_SelectedIndexChanged, which sets
            // Required; doing it before copying the settings keeps the handler from overwriting
            // settings.Required.
            this.comboBonusType.Properties.Items.AddRange(BonusTypes.GetAll());
            comboBonusType.SelectedIndex = 0;

            if (settings != null)
            {
                BookmakerEnabled = settings.Enabled;
                // Set after BookmakerEnabled, so a setting with Enabled false but Required true
                // still ends up enabled, because the Required setter checks chkEnabled.
                Required = settings.Required;
                this.Bookmaker = settings.NameEnum;

                MinOdds = settings.MinOdds;
                // resets the bold
                txtMinOdds_Validated(null, null);

                if (settings.BonusSettings != null)
                {
                    SelectedBonusType = settings.BonusSettings.BonusType;
                    // Makes sure a row with a real bonus ends up required even when setting the
                    // bonus did not itself turn Required on.
                    if (!this.Required)
                        this.Required = this.BonusSelected;
                }
            }

            this.SetVisualAppearanceForApplication();
        }

        private void SetVisualAppearanceForApplication()
        {
            // Outside MB the row is narrowed to 160, which ends just before the min-odds box at x
            // 161, so only the checks and the label show.
            if (Program.ApplicationCode != "MB")
            {
                this.Width = 160;
            }
            else
            {
                // Tag is null on a settings row, so the cast yields null and the edits are shown;
                // only the header row keeps them hidden.
                if (!((string) this.Tag == CHECK_ALL))
                {
                    this.txtMinOdds.Visible = true;
                    this.comboBonusType.Visible = true;
                }

                chkEnabled.ToolTip = strings.BookmakerFiltersControl_MB_Enabled;
                chkRequired.ToolTip = strings.BookmakerFiltersControl_MB_Required;
            }
        }

        /// <summary>
        /// Whether bookmaker is enabled
        /// </summary>
        public bool BookmakerEnabled
        {
            get { return this.chkEnabled.Checked; }
            set
            {
                // Changing Checked raises chkEnabled_CheckedChanged, which calls this setter again
                // with the same value; the nested call changes no check, so the recursion stops
                // there.
                this.chkEnabled.Checked = value;

                // if we are turning this off, turn off 'required' too
                if (!value)
                {
                    // Clearing chkRequired raises its handler, so subscribers also get a Required
                    // false notification and the min-odds box is disabled.
                    this.chkRequired.Checked = false;
                }
                else
                {
                    if (this.BonusSelected)
                        this.chkRequired.Checked = true;
                }

                this.UpdateBookmakerLabel();
            }
        }

        /// <summary>
        /// Whether the bookmaker is required in a result (i.e. a plus EV arb)
        /// </summary>
        public bool Required
        {
            get { return this.chkRequired.Checked; }
            set
            {
                this.chkRequired.Checked = value;

                // Min odds can only be edited while the bookmaker is required.
                this.txtMinOdds.Enabled = value;

                if (value)
                {
                    this.chkEnabled.Checked = true;
                }

                this.UpdateBookmakerLabel();
            }
        }


        private void lblBookmaker_Click(object sender, System.EventArgs e)
        {
            // Clicking the name cycles the row through three states: disabled to enabled, enabled
            // to required, required to disabled.
            if (Required)
                BookmakerEnabled = false;
            else if (BookmakerEnabled)
                Required = true;
            else if (!BookmakerEnabled)
                BookmakerEnabled = true;
        }

        /// <summary>
        /// Updates the 'bookmaker' label depending on required/enabled/etc
        /// </summary>
        private void UpdateBookmakerLabel()
        {
            if (this.Required)
            {
                lblBookmaker.ForeColor = System.Drawing.Color.DarkRed;
                Bold(ref lblBookmaker, true);
            }
            else if (BookmakerEnabled)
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

        /// <summary>
        /// Returns early when the weight already matches, so a new Font is created only when the
        /// style really changes.
        /// </summary>
        private void Bold(ref DevExpress.XtraEditors.LabelControl label, bool bold)
        {
            if (bold == label.Font.Bold)
                return;

            if (bold)
                label.Font = new System.Drawing.Font(label.Font, System.Drawing.FontStyle.Bold);
            else
                label.Font = new System.Drawing.Font(label.Font, System.Drawing.FontStyle.Regular);
        }

        /// <summary>
        /// The bookmaker this control relates to
        /// </summary>
        public BookmakerEnum Bookmaker
        {
            get { return _bookmaker; }
            set
            {
                _bookmaker = value;
                lblBookmaker.Text = Bookmakers.GetDisplayName(_bookmaker);
            }
        }

        /// <summary>
        /// The min odds
        /// </summary>
        public decimal MinOdds
        {
            get
            {
                decimal minOdds;
                // Empty or unparsable text counts as 0, which txtMinOdds_Validated treats as no
                // minimum and shows in regular weight.
                if (!decimal.TryParse(this.txtMinOdds.Text, out minOdds))
                    return 0;

                return minOdds;
            }
            set { this.txtMinOdds.Text = value.ToString(Format.ODDSFORMAT); }
        }

        public string SelectedBonusType
        {
            get
            {
                // With nothing selected the getter reports the NoBonus name, so callers always get
                // an enum name.
                if (this.comboBonusType.SelectedItem == null)
                    return BonusTypes.Get(BonusTypeEnum.NoBonus).Type.ToString();

                return ((BonusType)this.comboBonusType.SelectedItem).Type.ToString();
            }
            set
            {
                // Enum.IsDefined with a string checks for an exact, case-sensitive member name;
                // any other text falls back to NoBonus before parsing.
                if (!Enum.IsDefined(typeof(BonusTypeEnum), value))
                    value = BonusTypeEnum.NoBonus.ToString();

                var bonusTypeEnum = (BonusTypeEnum)Enum.Parse(typeof(BonusTypeEnum), value);
                comboBonusType.SelectedItem = BonusTypes.Get(bonusTypeEnum);
            }
        }

        /// <summary>
        /// The state tells which check changed and activate is its new Checked value.
        /// </summary>
        public delegate void OnBookmakerSelectedChanged(BookmakerEnum bookie, BookmakerSettingState state, bool activate);
        public event OnBookmakerSelectedChanged BookmakerSelectedChanged;

        private void chkEnabled_CheckedChanged(object sender, System.EventArgs e)
        {
            var checkbox = sender as DevExpress.XtraEditors.CheckEdit;

            // The event fires before the setter updates the dependent state, so turning off a
            // required row first reports Enabled false and then Required false from the cascaded
            // uncheck.
            if (BookmakerSelectedChanged != null)
            {
                var state = BookmakerSettingState.Enabled;
                BookmakerSelectedChanged(Bookmaker, state, checkbox.Checked);
            }

            BookmakerEnabled = checkbox.Checked;
        }

        private void chkRequired_CheckedChanged(object sender, System.EventArgs e)
        {
            var checkbox = sender as DevExpress.XtraEditors.CheckEdit;

            if (BookmakerSelectedChanged != null)
            {
                var state = BookmakerSettingState.Required;
                BookmakerSelectedChanged(Bookmaker, state, checkbox.Checked);
            }

            Required = checkbox.Checked;
        }

        private void comboBonusType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBonusType.SelectedItem == null)
                return;

            // A real bonus forces the row required and disables chkRequired so it cannot be
            // unticked; choosing NoBonus clears Required and unlocks the check.
            if (this.BonusSelected)
            {
                this.comboBonusType.Font = new System.Drawing.Font(comboBonusType.Font, System.Drawing.FontStyle.Bold);
                this.Required = true;
                this.chkRequired.Enabled = false;
                this.txtMinOdds.Enabled = true;
            }
            else
            {
                this.comboBonusType.Font = new System.Drawing.Font(comboBonusType.Font, System.Drawing.FontStyle.Regular);
                this.Required = false;
                this.chkRequired.Enabled = true;
                this.txtMinOdds.Enabled = false;
            }
        }

        private bool BonusSelected
        {
            get
            {
                if (!(this.comboBonusType.SelectedItem is BonusType))
                    return false;

                var bonus = (BonusType)this.comboBonusType.SelectedItem;
                // Compares enum names, so any BonusType whose Type is not NoBonus counts as a
                // bonus.
                return bonus.Type.ToString() != BonusTypeEnum.NoBonus.ToString();
            }
        }

        /// <summary>
        /// Ignores its arguments, which is why the settings constructor can call it with nulls; a
        /// non-zero minimum is shown in bold.
        /// </summary>
        private void txtMinOdds_Validated(object sender, EventArgs e)
        {
            if (MinOdds == 0)
                this.txtMinOdds.Font = new System.Drawing.Font(txtMinOdds.Font, System.Drawing.FontStyle.Regular);
            else
                this.txtMinOdds.Font = new System.Drawing.Font(txtMinOdds.Font, System.Drawing.FontStyle.Bold);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the checks sit at x 3 and 23, the label at 46, min odds at 161 and the
        /// bonus combo at 220 in a 464-wide row; both edits start hidden, and the min-odds mask
        /// allows two decimals.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkEnabled = new DevExpress.XtraEditors.CheckEdit();
            this.lblBookmaker = new DevExpress.XtraEditors.LabelControl();
            this.txtMinOdds = new DevExpress.XtraEditors.TextEdit();
            this.comboBonusType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.chkRequired = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnabled.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMinOdds.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBonusType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRequired.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // chkEnabled
            // 
            this.chkEnabled.Location = new System.Drawing.Point(3, 1);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.Properties.Appearance.BackColor = System.Drawing.SystemColors.ControlLight;
            this.chkEnabled.Properties.Appearance.Options.UseBackColor = true;
            this.chkEnabled.Properties.Caption = "";
            this.chkEnabled.Size = new System.Drawing.Size(22, 19);
            this.chkEnabled.TabIndex = 3;
            this.chkEnabled.ToolTip = "Arbs involving this bookmaker will show";
            this.chkEnabled.CheckedChanged += new System.EventHandler(this.chkEnabled_CheckedChanged);
            // 
            // lblBookmaker
            // 
            this.lblBookmaker.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblBookmaker.Location = new System.Drawing.Point(46, 3);
            this.lblBookmaker.Name = "lblBookmaker";
            this.lblBookmaker.Size = new System.Drawing.Size(91, 13);
            this.lblBookmaker.TabIndex = 5;
            this.lblBookmaker.Text = "VictorChandler";
            this.lblBookmaker.Click += new System.EventHandler(this.lblBookmaker_Click);
            // 
            // txtMinOdds
            // 
            this.txtMinOdds.Location = new System.Drawing.Point(161, 1);
            this.txtMinOdds.Name = "txtMinOdds";
            this.txtMinOdds.Properties.Mask.EditMask = "f2";
            this.txtMinOdds.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txtMinOdds.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.txtMinOdds.Size = new System.Drawing.Size(53, 20);
            this.txtMinOdds.TabIndex = 6;
            this.txtMinOdds.Visible = false;
            this.txtMinOdds.Validated += new System.EventHandler(this.txtMinOdds_Validated);
            // 
            // comboBonusType
            // 
            this.comboBonusType.EditValue = "";
            this.comboBonusType.Location = new System.Drawing.Point(220, 1);
            this.comboBonusType.Name = "comboBonusType";
            this.comboBonusType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBonusType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBonusType.Size = new System.Drawing.Size(217, 20);
            this.comboBonusType.TabIndex = 8;
            this.comboBonusType.Visible = false;
            this.comboBonusType.SelectedIndexChanged += new System.EventHandler(this.comboBonusType_SelectedIndexChanged);
            // 
            // chkRequired
            // 
            this.chkRequired.Location = new System.Drawing.Point(23, 1);
            this.chkRequired.Name = "chkRequired";
            this.chkRequired.Properties.Appearance.BackColor = System.Drawing.SystemColors.ControlLight;
            this.chkRequired.Properties.Appearance.Options.UseBackColor = true;
            this.chkRequired.Properties.Caption = "";
            this.chkRequired.Size = new System.Drawing.Size(22, 19);
            this.chkRequired.TabIndex = 3;
            this.chkRequired.ToolTip = "Arb must involve this bookmaker to show";
            this.chkRequired.CheckedChanged += new System.EventHandler(this.chkRequired_CheckedChanged);
            // 
            // BookmakerFiltersControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboBonusType);
            this.Controls.Add(this.txtMinOdds);
            this.Controls.Add(this.chkRequired);
            this.Controls.Add(this.chkEnabled);
            this.Controls.Add(this.lblBookmaker);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "BookmakerFiltersControl";
            this.Size = new System.Drawing.Size(464, 22);
            ((System.ComponentModel.ISupportInitialize)(this.chkEnabled.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMinOdds.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBonusType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRequired.Properties)).EndInit();
            this.ResumeLayout(false);
        }

    }
}
