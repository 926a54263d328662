/*
 * Lets the user choose which sports and which markets (odds types) are enabled in the current
 * profile's market settings. The constructor first adds any sport or odds type missing from those
 * settings as enabled, and saves if InitSports or InitMarkets reports a change. On Load, each
 * group's panel is rebuilt with a select/deselect-all box followed by one checkbox per item. Each
 * item checkbox writes its state into the settings as soon as it changes, and SaveSettings
 * persists them. The _ready flag is cleared while code sets checkboxes itself, so the select-all
 * handlers ignore those changes.
 */
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using LinqExtensions;
using ValnoLor.Calculate.Common;

namespace ValnoLor.Client.Forms.Options
{
	public class OptionsSportsMarkets : OptionsPage
	{
		#region member variables
		/// <summary>
		/// Tag value that marks the select-all box, so GetSettingControls and the toggle loops skip
		/// it.
		/// </summary>
		public const string CHECK_ALL = "ALL_NONE";
		/// <summary>
		/// Value the sports select-all box applies on its next click; it is flipped on each click
		/// and resynced by UpdateCheckAllControlForSport.
		/// </summary>
		private bool allSportsEnabled = true;
		private bool allMarketsEnabled = true;
		private bool _delayedService;
		/// <summary>
		/// False while checkboxes are changed by code: the select-all handlers return early and
		/// item handlers skip resyncing the select-all box.
		/// </summary>
		private bool _ready;
		private CheckEdit topSportControl;
		private CheckEdit topMarketControl;
		private GroupControl groupSports;
		private FlowLayoutPanel flowLayoutPanelSports;
		private GroupControl groupMarkets;
		private FlowLayoutPanel flowLayoutPanelMarkets;
		private System.ComponentModel.IContainer components = null;
		#endregion

		public OptionsSportsMarkets()
		{
			_ready = false;

			InitializeComponent();

			InitValidationRules();

			DevExpress.Skins.SkinManager.EnableFormSkins();
			DevExpress.LookAndFeel.LookAndFeelHelper.ForceDefaultLookAndFeelChanged();

			ValnoLor.Client.Properties.Settings settings = current;
			// Read once here; in delayed mode the Create methods disable and uncheck items the
			// subscription excludes.
			_delayedService = SubscriptionUtil.IsDelayedMode(MainForm.Instance.SessionState.SubscribedService);

			// Init sports
			bool sportsAdded = InitSports(settings);

			// Init markets
			bool marketsAdded = InitMarkets(settings);

			// Save settings
			if (sportsAdded || marketsAdded)
				current.Save();

			_ready = true;
		}

		/// <summary>
		/// If no markets are stored yet, every odds type is added as enabled; otherwise the flag
		/// starts from CheckFormatMarkets and any odds type not yet stored is appended as enabled.
		/// Returns true when the settings need saving.
		/// </summary>
		internal static bool InitMarkets(ValnoLor.Client.Properties.Settings settings)
		{
			bool settingsAdded;
			List<string> oddsTypes = ValnoLor.Common.Constants.OddsType.GetNames();
			if (settings.UserSettings.CurrentProfile.MarketSettings.SelectedMarkets.None())
			{
				foreach (string oddsType in oddsTypes)
				{
					settings.UserSettings.CurrentProfile.MarketSettings.SelectedMarkets.Add(ValnoLor.Client.Properties.Settings.SettingsHelper.GetSettingsString(oddsType, true));
				}
				settingsAdded = true;
			}
			else
			{
				settingsAdded = ValnoLor.Client.Properties.Settings.SettingsHelper.CheckFormatMarkets();

				foreach (string oddsType in oddsTypes)
				{
					if (!ValnoLor.Client.Properties.Settings.SettingsHelper.ContainsMarket(oddsType))
					{
						settings.UserSettings.CurrentProfile.MarketSettings.SelectedMarkets.Add(ValnoLor.Client.Properties.Settings.SettingsHelper.GetSettingsString(oddsType, true));
						settingsAdded = true;
					}
				}
			}
			return settingsAdded;
		}

		/// <summary>
		/// Same scheme as InitMarkets, applied to the client sport names and SelectedSports.
		/// </summary>
		internal static bool InitSports(ValnoLor.Client.Properties.Settings settings)
		{
			bool settingsAdded;
			IEnumerable<string> sports = ValnoLor.Common.Constants.SportUtil.GetNamesForClient();
			if (settings.UserSettings.CurrentProfile.MarketSettings.SelectedSports.None())
			{
				foreach (string sport in sports)
				{
					settings.UserSettings.CurrentProfile.MarketSettings.SelectedSports.Add(ValnoLor.Client.Properties.Settings.SettingsHelper.GetSettingsString(sport, true));
				}
				settingsAdded = true;
			}
			else
			{
				settingsAdded = ValnoLor.Client.Properties.Settings.SettingsHelper.CheckFormatSports();

				foreach (string sport in sports)
				{
					if (!ValnoLor.Client.Properties.Settings.SettingsHelper.ContainsSport(sport))
					{
						settings.UserSettings.CurrentProfile.MarketSettings.SelectedSports.Add(ValnoLor.Client.Properties.Settings.SettingsHelper.GetSettingsString(sport, true));
						settingsAdded = true;
					}
				}
			}
			return settingsAdded;
		}

		/// <summary>
		/// Dynamic create all checkboxes for all sports to choose from
		/// </summary>
		private void CreateSportControls()
		{
			// Clearing the panel first lets a repeated Load rebuild the list without duplicating
			// checkboxes.
			IEnumerable<ValnoLor.Common.Constants.SportEnum> sportsList = ValnoLor.Common.Constants.SportUtil.GetValuesForClient();
			flowLayoutPanelSports.Controls.Clear();
			allSportsEnabled = true;

			topSportControl = new CheckEdit();
			topSportControl.Checked = true;
			topSportControl.Tag = CHECK_ALL;
			topSportControl.Text = "Select / deselect all";
			topSportControl.CheckedChanged += new System.EventHandler(TopSportsControl_CheckedChanged);
			// Width fills the panel less its margin, so the flow layout gives each checkbox its
			// own row.
			topSportControl.Width = flowLayoutPanelSports.Width - flowLayoutPanelSports.Margin.Size.Width;

			flowLayoutPanelSports.Controls.Add(topSportControl);

			foreach (ValnoLor.Common.Constants.SportEnum sport in sportsList)
			{
				CheckEdit checkEdit = new CheckEdit();
				checkEdit.Tag = sport.ToString();
				checkEdit.Text = ValnoLor.Common.Constants.SportUtil.GetLocalizedString(sport);
				checkEdit.Visible = true;
				checkEdit.Checked = ValnoLor.Client.Properties.Settings.SettingsHelper.GetEnabledSport(sport.ToString());
				// The handler is attached after the stored state is applied, so that first
				// assignment does not write back to the settings.
				checkEdit.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedSportChanged);
				checkEdit.Width = flowLayoutPanelSports.Width - flowLayoutPanelSports.Margin.Size.Width;

				if (_delayedService)
				{
					if (!SubscriptionUtil.SportEnabled(MainForm.Instance.SessionState.SubscribedService, sport))
					{
						checkEdit.Enabled = false;
						// This assignment fires the handler when the box was checked, so the sport
						// is stored as disabled in the settings.
						checkEdit.Checked = false;
					}
				}

				// Each checkbox is built, but only sports enabled for the application code are
				// added to the panel and shown.
				if (ValnoLor.Common.Constants.ApplicationCode.SportEnabled(Program.ApplicationCode, sport))
					flowLayoutPanelSports.Controls.Add(checkEdit);
			}

			UpdateCheckAllControlForSport();
		}

		void TopSportsControl_CheckedChanged(object sender, System.EventArgs e)
		{
			// Ignores changes made by UpdateCheckAllControlForSport, which sets this box's Checked
			// while _ready is false.
			if (!_ready)
				return;

			// Toggle all sports checkboxes
			allSportsEnabled = !allSportsEnabled;

			var panelControls = GetSettingControls(flowLayoutPanelSports);

			// While cleared, each item handler still stores its sport but does not recompute the
			// select-all box once per checkbox.
			_ready = false;
			// Disabled checkboxes are left alone, so sports the subscription excludes stay
			// unchecked.
			foreach (CheckEdit checkbox in panelControls)
			{
				// Avoid the top control tag
				if (checkbox.Tag == null || checkbox.Tag.ToString() != CHECK_ALL)
					if (checkbox.Enabled)
						checkbox.Checked = allSportsEnabled;
			}
			_ready = true;
		}

		void TopMarketsControl_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!_ready)
				return;

			// Toggle all markets checkboxes
			allMarketsEnabled = !allMarketsEnabled;

			var panelControls = GetSettingControls(flowLayoutPanelMarkets);

			_ready = false;
			foreach (CheckEdit checkbox in panelControls)
			{
				// Avoid the top control tag
				if (checkbox.Tag == null || checkbox.Tag.ToString() != CHECK_ALL)
					if (checkbox.Enabled)
						checkbox.Checked = allMarketsEnabled;
			}
			_ready = true;
		}

		IEnumerable<CheckEdit> GetSettingControls(FlowLayoutPanel panel)
		{
			List<CheckEdit> checkControlsList = new List<CheckEdit>();

			foreach (Control ctrl in panel.Controls)
			{
				// A control with no Tag is still treated as an item; only the CHECK_ALL tag
				// excludes it.
				if (ctrl is CheckEdit && (ctrl.Tag == null || ctrl.Tag.ToString() != CHECK_ALL))
					checkControlsList.Add((CheckEdit)ctrl);
			}

			return checkControlsList;
		}

		/// <summary>
		/// Dynamic create all checkboxes for all markets to choose from
		/// </summary>
		private void CreateMarketControls()
		{
			// Mirrors CreateSportControls, with odds types, their tooltips and market settings.
			List<string> oddsTypes = ValnoLor.Common.Constants.OddsType.GetNames();
			flowLayoutPanelMarkets.Controls.Clear();
			allMarketsEnabled = true;

			// Add top control
			topMarketControl = new CheckEdit();
			topMarketControl.Checked = true;
			topMarketControl.Tag = CHECK_ALL;
			topMarketControl.Text = "Select / deselect all";
			topMarketControl.CheckedChanged += new System.EventHandler(TopMarketsControl_CheckedChanged);
			topMarketControl.Width = flowLayoutPanelMarkets.Width - flowLayoutPanelMarkets.Margin.Size.Width;

			flowLayoutPanelMarkets.Controls.Add(topMarketControl);

			foreach (string oddsType in oddsTypes)
			{
				CheckEdit checkEdit = new CheckEdit();
				checkEdit.Tag = oddsType;
				checkEdit.Text = ValnoLor.Common.StringHelper.FormatOddsType(oddsType, false);
				checkEdit.Visible = true;
				checkEdit.Checked = ValnoLor.Client.Properties.Settings.SettingsHelper.GetEnabledMarket(oddsType);
				checkEdit.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedMarketChanged);
				checkEdit.Width = flowLayoutPanelMarkets.Width - flowLayoutPanelMarkets.Margin.Size.Width;
				checkEdit.ToolTip = ValnoLor.Common.StringHelper.FormatOddsTypeDescription(oddsType);

				if (_delayedService)
				{
					if (!SubscriptionUtil.OddsTypeEnabled(MainForm.Instance.SessionState.SubscribedService, oddsType))
					{
						checkEdit.Enabled = false;
						// As with sports, this can fire checkEdit_CheckedMarketChanged and store
						// the market as disabled.
						checkEdit.Checked = false;
					}
				}

				if (ValnoLor.Common.Constants.ApplicationCode.MarketEnabled(Program.ApplicationCode, oddsType))
				{
					flowLayoutPanelMarkets.Controls.Add(checkEdit);
				}
			}

			UpdateCheckAllControlForMarkets();
		}

		private void UpdateCheckAllControlForSport()
		{
			var panelControls = GetSettingControls(flowLayoutPanelSports);

			// Cleared so setting the select-all box below does not trigger
			// TopSportsControl_CheckedChanged.
			_ready = false;

			// Example: with three visible sports and two checked the box is unchecked, so the next
			// click checks all three; with no items All returns true and the box is checked.
			topSportControl.Checked = panelControls.All(s => s.Checked);
			allSportsEnabled = topSportControl.Checked;

			// This sets _ready to true even when the caller had cleared it, so it is already true
			// while OptionsSportsMarkets_Load runs CreateMarketControls.
			_ready = true;
		}

		private void UpdateCheckAllControlForMarkets()
		{
			var panelControls = GetSettingControls(flowLayoutPanelMarkets);

			_ready = false;

			topMarketControl.Checked = panelControls.All(s => s.Checked);
			allMarketsEnabled = topMarketControl.Checked;

			_ready = true;
		}

		/// <summary>
		/// Event is fired when the sports checkbox is checked/unchecked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void checkEdit_CheckedSportChanged(object sender, System.EventArgs e)
		{
			// Store the change in the settings
			CheckEdit ce = (CheckEdit)sender;
			// The Tag holds the sport name, which serves as the settings key.
			string tag = ce.Tag.ToString();
			ValnoLor.Client.Properties.Settings.SettingsHelper.SetEnabledSport(tag, ce.Checked);

			// Skipped during bulk toggles and while the controls are being built.
			if (_ready) UpdateCheckAllControlForSport();
		}

		/// <summary>
		/// Event is fired when the market checkbox is checked/unchecked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void checkEdit_CheckedMarketChanged(object sender, System.EventArgs e)
		{
			// Store the change in the settings
			CheckEdit ce = (CheckEdit)sender;
			string tag = ce.Tag.ToString();
			ValnoLor.Client.Properties.Settings.SettingsHelper.SetEnabledMarket(tag, ce.Checked);

			// Like the sports handler: the market is stored first, then the select-all box is
			// resynced only when _ready.
			if (_ready) UpdateCheckAllControlForMarkets();
		}

		private void InitValidationRules()
		{
		}

		/// <summary>
		/// Runs through the Load event wired in InitializeComponent; both panels are built here,
		/// after construction has completed the settings.
		/// </summary>
		void OptionsSportsMarkets_Load(object sender, System.EventArgs e)
		{
			_ready = false;
			CreateSportControls();
			CreateMarketControls();
			_ready = true;
		}

		#region Options
		public override void LoadSettings()
		{
		}

		/// <summary>
		/// Checkbox state is always valid, so validation has nothing to reject.
		/// </summary>
		public override bool ValidateSettings()
		{
			return true;
		}

		public override bool SaveSettings()
		{
			// The checkbox handlers have already changed the settings object; this call persists
			// those changes.
			current.Save();
			return true;
		}
		#endregion

		#region Designer
		protected override void Dispose(bool disposing)
		{
			// Releases designer components first, then the base control's resources.
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the two groups and their empty flow panels, applies their layout from resources
		/// and attaches the Load handler that fills them.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsSportsMarkets));
			this.groupSports = new GroupControl();
			this.flowLayoutPanelSports = new FlowLayoutPanel();
			this.groupMarkets = new GroupControl();
			this.flowLayoutPanelMarkets = new FlowLayoutPanel();
			((System.ComponentModel.ISupportInitialize)(this.groupSports)).BeginInit();
			this.groupSports.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupMarkets)).BeginInit();
			this.groupMarkets.SuspendLayout();
			this.SuspendLayout();

			// groupSports
			this.groupSports.Controls.Add(this.flowLayoutPanelSports);
			resources.ApplyResources(this.groupSports, "groupSports");
			this.groupSports.Name = "groupSports";
			this.groupSports.TabStop = true;

			// flowLayoutPanelSports
			resources.ApplyResources(this.flowLayoutPanelSports, "flowLayoutPanelSports");
			this.flowLayoutPanelSports.Name = "flowLayoutPanelSports";

			// groupMarkets
			this.groupMarkets.Controls.Add(this.flowLayoutPanelMarkets);
			resources.ApplyResources(this.groupMarkets, "groupMarkets");
			this.groupMarkets.Name = "groupMarkets";
			this.groupMarkets.TabStop = true;

			// flowLayoutPanelMarkets
			resources.ApplyResources(this.flowLayoutPanelMarkets, "flowLayoutPanelMarkets");
			this.flowLayoutPanelMarkets.Name = "flowLayoutPanelMarkets";

			// OptionsSportsMarkets
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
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
	}
}
