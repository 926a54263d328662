/*
 * Shows one filter row per bookmaker on an options page and writes the user's choices back to the
 * settings object. The constructor first adds a setting for each bookmaker the settings lack,
 * including service-specific ones, and saves if it added any. It then builds the rows and only
 * afterwards marks the page ready. A leading check-all row toggles the enabled or required state
 * of the other rows through CheckAllChanged. SaveSettings later copies each row's values into the
 * matching setting and saves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using ValnoLor.Bookmaker;
using ValnoLor.Client.Controls;
using ValnoLor.Client.Properties;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Calculate.Common;


namespace ValnoLor.Client.Forms.Options
{
    public class OptionsBookmakerFilter : OptionsPage
    {
        /// <summary>
        /// Tag value that marks a control as the check-all row, so row lookups can leave it out.
        /// </summary>
        public const string CHECK_ALL = "ALL_NONE";

        /// <summary>
        /// Stays false during construction, so CheckAllChanged ignores events raised while the rows
        /// are built.
        /// </summary>
        readonly bool _ready;
        /// <summary>
        /// Tracks whether every row is enabled. CreateSettingsControls recomputes it and
        /// CheckAllChanged flips it on each check-all click.
        /// </summary>
        private bool allEnabled = true;
        private bool allRequired = false;


        #region Contructors

        public OptionsBookmakerFilter()
        {
            _ready = false;

            InitializeComponent();
            InitValidationRules();

            // Check for new bookmakers
            List<BookmakerEnum> allBookies = Bookmakers.GetNames();
            // Appends bookmakers tied to the session's subscribed service, so they get settings
            // too.
            Bookmakers.AddServiceSpecificBookmakers(allBookies, MainForm.Instance.SessionState.SubscribedService);


            bool bookieAdded = false;
            foreach (BookmakerEnum bookmaker in allBookies)
            {
                BookmakerSetting bookieSetting;
                // Only bookmakers without a setting get a new one; existing settings keep their
                // stored values.
                if (!current.BookmakerSettings.Contains(bookmaker))
                {
                    bookieSetting = new BookmakerSetting(bookmaker, true);
                    current.BookmakerSettings.Add(bookieSetting);
                    bookieAdded = true;
                }
            }

            // Saves only when a setting was added, so opening the page does not always write.
            if (bookieAdded)
                current.Save();


            CreateSettingsControls();
            SetVisualAppearanceForApplication();

            _ready = true;
        }

        #endregion


        public override bool ValidateSettings()
        {
            return true;
        }

        public override bool SaveSettings()
        {
            foreach (Control singleControl in flowLayoutPanel1.Controls)
            {
                if (!(singleControl is BookmakerFiltersControl))
                    continue;

                var filterControl = (BookmakerFiltersControl)singleControl;
                BookmakerSetting setting;

                // Rows whose bookmaker has no stored setting are skipped rather than given a new
                // one.
                if (!current.BookmakerSettings.Get(filterControl.Bookmaker, out setting))
                    continue;

                setting.Enabled = filterControl.Enabled;
                setting.Required = filterControl.Required;
                setting.MinOdds = filterControl.MinOdds;

                // Makes sure a bonus object exists before the selected bonus type is written to
                // it.
                if (setting.BonusSettings == null)
                    setting.BonusSettings = new BookmakerSetting.BonusSetting();
                setting.BonusSettings.BonusType = filterControl.SelectedBonusType;


                // For example, a row marked required with any bonus type other than NOBONUS is
                // saved with Required false, so that row's required choice is dropped.
                if (setting.BonusSettings.BonusType != BonusTypeEnum.NOBONUS.ToString()) // Bonus bookies cannot be required
                    if (setting.Required)
                        setting.Required = false;
            }

            // Saves once, after every row has been copied.
            current.Save();
            return true;
        }

        private void SetVisualAppearanceForApplication()
        {
            // Shows the min-odds and bonus-type headers only for the MB application code;
            // otherwise they keep the visibility the designer gave them.
            if (Program.ApplicationCode == "MB")
            {
                lblMinOdds.Visible = true;
                lblBonusType.Visible = true;
            }


        }

        private void CreateSettingsControls()
        {
	        List<BookmakerEnum> allBookies = Bookmakers.GetNames();
	        // Both flags start true, and any row that is not enabled or not required clears them;
	        // with no rows they stay true. Example: three rows with one disabled leave allEnabled
	        // false, so the check-all row starts unchecked.
	        allEnabled = true;
			allRequired = true;

            // Clearing first lets the rows be rebuilt without duplicates.
            flowLayoutPanel1.Controls.Clear();

            // Check all control
            var checkAllControl = new BookmakerFiltersControl();
            // The check-all row is added first, and its change event drives CheckAllChanged.
            checkAllControl.BookmakerSelectedChanged += CheckAllChanged;
            flowLayoutPanel1.Controls.Add(checkAllControl);

            // Add settings controls
            foreach (BookmakerEnum bookmaker in allBookies)
            {
                BookmakerSetting setting;
                if (!Settings.Current.BookmakerSettings.Get(bookmaker, out setting))
                    continue;

                // Rows need a bonus object, so a missing one is created on the setting before its
                // row is built.
                if (setting.BonusSettings == null)
                    setting.BonusSettings = new BookmakerSetting.BonusSetting();
	            BookmakerFiltersControl control = new BookmakerFiltersControl(setting);
	            flowLayoutPanel1.Controls.Add(control);

	            if (!control.Enabled)
		            allEnabled = false;
	            if (!control.Required)
		            allRequired = false;
            }
			checkAllControl.Enabled = allEnabled;
	        checkAllControl.Required = allRequired;
		}


	    /// <summary>
	    /// Each click flips the matching global flag and pushes it to every bookmaker row. Example:
	    /// with all rows enabled, allEnabled is true; a click on the check-all row makes it false
	    /// and unchecks every row. Any state other than Checked or Required throws.
	    /// </summary>
	    private void CheckAllChanged(BookmakerEnum bookie, BookmakerSettingState state,bool activate)
	    {
		    if (!_ready) return; //Handle Event after Startup

		    //Toggle global 
			if (state == BookmakerSettingState.Checked)
				allEnabled = !allEnabled;
		    else if (state == BookmakerSettingState.Required)
			    allRequired = !allRequired;
		    else
			    throw new NotImplementedException("No other check all/none states implemented");

		    var filterControls = GetSettingControls();
		    foreach (BookmakerFiltersControl filterControl in filterControls)
			{
			    if (filterControl.Tag == null || filterControl.Tag.ToString() != CHECK_ALL)
			    {
				    if (state == BookmakerSettingState.Checked)
					    filterControl.Enabled = allEnabled;
				    else if (state == BookmakerSettingState.Required)
					    filterControl.Required = allRequired;
				}
		    }
		}

	    /// <summary>
	    /// Collects the bookmaker rows into a new list, leaving out any control tagged with
	    /// CHECK_ALL.
	    /// </summary>
	    private IEnumerable<BookmakerFiltersControl> GetSettingControls()
	    {
		    List<BookmakerFiltersControl> controls = new List<BookmakerFiltersControl>();
			foreach (Control control in flowLayoutPanel1.Controls)
			{
			    if (control is BookmakerFiltersControl && (control.Tag == null || control.Tag.ToString() != CHECK_ALL))
				    controls.Add((BookmakerFiltersControl)control);
		    }
		    return controls;
	    }

		#region BookieValidationRule Rule

		public class BookieValidationRule : ValidationRule
        {
            public override bool Validate(Control control, object value)
            {
                return false;
            }
        }

        #endregion

        #region SportValidationRule Rule

        public class SportValidationRule : ValidationRule
        {
            public override bool Validate(Control control, object value)
            {
                return true;
            }
        }

        #endregion


        #region Validation Rules

        /// <summary>
        /// Some common validation rules
        /// </summary>
        void InitValidationRules()
        {
            var rule_ProgramOrService = new BookieValidationRule();
            rule_ProgramOrService.ErrorText = strings.OptionsBookmakers_Please_select_atleast_one_bookie;
            rule_ProgramOrService.ErrorType = ErrorType.Critical;
            // Attaches the rule to the whole panel as a critical error with the localized message,
            // and the provider runs it in automatic mode.
            dxValidationProvider1.SetValidationRule(flowLayoutPanel1, rule_ProgramOrService);
        }

        #endregion

        #region Windows Form Designer generated code

        private IContainer components = null;

        private FlowLayoutPanel flowLayoutPanel1;
        private GroupControl groupControl1;
        private LabelControl lblBonusType;
        private LabelControl lblMinOdds;
        private LabelControl labelControl1;
        private LabelControl lblRequired;
        private LabelControl labelControl2;
        private LabelControl labelControl5;
        private LabelControl labelControl3;
        private LabelControl labelControl4;
        private LabelControl labelControl6;
        private LabelControl labelControl7;
        private LabelControl labelControl8;
        private DXValidationProvider dxValidationProvider1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(OptionsBookmakerFilter));
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.groupControl1 = new GroupControl();
            this.labelControl1 = new LabelControl();
            this.lblBonusType = new LabelControl();
            this.lblRequired = new LabelControl();
            this.labelControl2 = new LabelControl();
            this.lblMinOdds = new LabelControl();
            this.labelControl5 = new LabelControl();
            this.labelControl3 = new LabelControl();
            this.labelControl4 = new LabelControl();
            this.labelControl6 = new LabelControl();
            this.labelControl7 = new LabelControl();
            this.labelControl8 = new LabelControl();
            this.dxValidationProvider1 = new DXValidationProvider(this.components);
            ((ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((ISupportInitialize)(this.dxValidationProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // groupControl1
            // 
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Controls.Add(this.lblBonusType);
            this.groupControl1.Controls.Add(this.lblRequired);
            this.groupControl1.Controls.Add(this.labelControl2);
            this.groupControl1.Controls.Add(this.lblMinOdds);
            this.groupControl1.Controls.Add(this.flowLayoutPanel1);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.UseDisabledStatePainter = false;
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // lblBonusType
            // 
            resources.ApplyResources(this.lblBonusType, "lblBonusType");
            this.lblBonusType.Name = "lblBonusType";
            // 
            // lblRequired
            // 
            resources.ApplyResources(this.lblRequired, "lblRequired");
            this.lblRequired.Name = "lblRequired";
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // lblMinOdds
            // 
            resources.ApplyResources(this.lblMinOdds, "lblMinOdds");
            this.lblMinOdds.Name = "lblMinOdds";
            // 
            // labelControl5
            // 
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.Appearance.ForeColor = ((Color)(resources.GetObject("labelControl5.Appearance.ForeColor")));
            this.labelControl5.Name = "labelControl5";
            // 
            // labelControl3
            // 
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Appearance.ForeColor = ((Color)(resources.GetObject("labelControl3.Appearance.ForeColor")));
            this.labelControl3.Name = "labelControl3";
            // 
            // labelControl4
            // 
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Appearance.ForeColor = ((Color)(resources.GetObject("labelControl4.Appearance.ForeColor")));
            this.labelControl4.Name = "labelControl4";
            // 
            // labelControl6
            // 
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.Appearance.Font = ((Font)(resources.GetObject("labelControl6.Appearance.Font")));
            this.labelControl6.Appearance.ForeColor = ((Color)(resources.GetObject("labelControl6.Appearance.ForeColor")));
            this.labelControl6.Name = "labelControl6";
            // 
            // labelControl7
            // 
            resources.ApplyResources(this.labelControl7, "labelControl7");
            this.labelControl7.Appearance.ForeColor = ((Color)(resources.GetObject("labelControl7.Appearance.ForeColor")));
            this.labelControl7.Name = "labelControl7";
            // 
            // labelControl8
            // 
            resources.ApplyResources(this.labelControl8, "labelControl8");
            this.labelControl8.Name = "labelControl8";
            // 
            // dxValidationProvider1
            // 
            this.dxValidationProvider1.ValidationMode = ValidationMode.Auto;
            // 
            // OptionsBookmakerFilter
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.labelControl6);
            this.Controls.Add(this.labelControl7);
            this.Controls.Add(this.labelControl8);
            this.Controls.Add(this.groupControl1);
            this.Name = "OptionsBookmakerFilter";
            ((ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((ISupportInitialize)(this.dxValidationProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
