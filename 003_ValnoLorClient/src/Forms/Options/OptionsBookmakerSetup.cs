/*
 * Lets the user edit per-bookmaker settings on an options page. A list box shows bookmakers that
 * have both a factory entry and a stored setting, and choosing one loads that setting into a
 * single shared setup control. The constructor first makes sure a setting exists for each
 * bookmaker that applies to the subscription and application. The Load handler then fills the list
 * and reselects the last choice. Before another bookmaker is shown, and when the page is saved,
 * the control's current values are written back into Settings.Current.BookmakerSettings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ValnoLor.AutoSurf;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Calculate.Common;
using ValnoLor.Client.Core;
using ValnoLor.Client.Properties;
using ValnoLor.Logging;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using ValnoLor.Client.Controls;


namespace ValnoLor.Client.Forms.Options {

	public partial class OptionsBookmakerSetup : OptionsPage {
		#region member variables
		/// <summary>
		/// Static, so the choice survives closing and reopening the page within the process; None
		/// means nothing has been selected yet.
		/// </summary>
		private static BookmakerEnum _lastSelectedBookmaker = BookmakerEnum.None;
		/// <summary>
		/// Stays false until OptionsForm_Load has made its first selection, so index changes raised
		/// while the list is being bound are ignored.
		/// </summary>
		private bool _ready;
		/// <summary>
		/// Computed once from the subscribed service; when true, PopulateListBox also hides
		/// bookmakers the subscription does not enable.
		/// </summary>
		private bool _delayedService;

		/// <summary>
		/// Set by the setup control's DetailsChanged event and never reset here, so after one
		/// change every later save also stores the shown user name and password, subject to the
		/// security level.
		/// </summary>
		private bool userOrPasswordChanged = false;
		#endregion

		#region constructor
		public OptionsBookmakerSetup() {
			InitializeComponent();

			// Runs before the list is filled, so PopulateListBox finds a stored setting for each
			// bookmaker added here.
			CreateNewBookmakerSettings();

			_delayedService = SubscriptionUtil.IsDelayedMode(MainForm.Instance.SessionState.SubscribedService);

			bookmakerSetupControl1.DetailsChanged += BookmakerDetailsChanged;
			// Hidden until SelectBookmaker initializes it; SaveCurrentBookmakerSettings does
			// nothing while it is hidden, so the designer placeholder values are never saved.
			bookmakerSetupControl1.Visible = false;
        }
		#endregion

        #region public methods
        public void OptionsForm_Load(Object sender, EventArgs e) {
            PopulateListBox();

            // first time -> select the first bookmaker
            if(_lastSelectedBookmaker == BookmakerEnum.None)
                SelectBookmaker((BookmakerEnum)listBookmakers.SelectedValue);

            // select last selected bookmaker
            else
                SelectBookmaker(_lastSelectedBookmaker);

            // Setting this only after the first selection keeps
            // listBookmakers_SelectedIndexChanged from acting on the changes caused by binding and
            // by that selection.
            _ready = true;

        }

        private void listBookmakers_SelectedIndexChanged(object sender, EventArgs e) {
            if(!_ready) return;

            BookmakerEnum bookie = (BookmakerEnum)listBookmakers.SelectedValue;
            SelectBookmaker(bookie);
        }

        /// <summary>
        /// A bookmaker is skipped when the factory returns null for it, when it has no stored
        /// setting, or, in delayed mode, when the subscription does not enable it.
        /// </summary>
        private void PopulateListBox() {
            listBookmakers.DisplayMember = "DisplayName";
            listBookmakers.ValueMember = "Enum";

            List<BookmakerEnum> allBookmakerNames = Bookmakers.GetNames();

            // Need to show the form before binding
            Show();           

            var list = new List<SelectedBookmaker>();
            foreach(BookmakerEnum bookie in allBookmakerNames) {
                // Figure out if this bookmaker is available for this client
                var bookmaker = BookmakerFactory.Get(bookie);
                if(bookmaker == null)
                        continue;

                BookmakerSetting setting;
                if(!Settings.Current.BookmakerSettings.Get(bookie, out setting))
                    continue;

                if(_delayedService) {
                    if(!SubscriptionUtil.BookmakerEnabled(MainForm.Instance.SessionState.SubscribedService, bookie)) {
                        continue;
                    }
                }

                // Enum and DisplayName must match the ValueMember and DisplayMember strings set
                // above, or binding cannot read them.
                list.Add(new SelectedBookmaker() { Enum = bookie, DisplayName = Bookmakers.GetDisplayName(bookie) });
            }

            listBookmakers.DataSource = list;
        }

        /// <summary>
        /// The order matters: the control still holds the previous bookmaker's values, so they are
        /// saved first. For example, switching from A to B stores A's commission before B's setting
        /// replaces it in the control.
        /// </summary>
        internal void SelectBookmaker(BookmakerEnum bookie) {
            if(bookie == BookmakerEnum.None)
                return;

            SaveCurrentBookmakerSettings();

            // Select bookmaker in the listbox in case there was called programatically for eg. Right click in the search form
            // If they clicked in the listbox the bookmaker would already be selected
            listBookmakers.SelectedValue = bookie;
            _lastSelectedBookmaker = bookie;


            BookmakerSetting setting;
            BookmakerBase bb = BookmakerFactory.Get(bookie);
            bool inCollection = bb != null;
            bool foundSetting = Settings.Current.BookmakerSettings.Get(bookie, out setting);

            // If either lookup fails, only an error is logged and the control keeps showing
            // whatever it showed before.
            if(inCollection && foundSetting) {
                bookmakerSetupControl1.Initialize(setting, bb);
                bookmakerSetupControl1.Visible = true;
            }
            else {
                Log.Print("Can't open bookmaker setup for bookie " + bookie.ToString(), LogLevel.Error);
            }
        }

        private void BookmakerDetailsChanged(object sender, EventArgs e) {
            userOrPasswordChanged = true;
        }

        public override void LoadSettings() {
        }

        /// <summary>
        /// Returns false as soon as one check fails, so ValidateCurrency runs only when the
        /// validation provider's rules pass.
        /// </summary>
        public override bool ValidateSettings() {
            if(!this.dxValidationProvider1.Validate())
                return false;

            if(!ValidateCurrency())
                return false;
            
            return true;
        }

        /// <summary>
        /// Save current bookmaker settings in case user switched to a different bookamkers
        /// </summary>
        /// <returns></returns>
        public override bool SaveSettings() {
            SaveCurrentBookmakerSettings();           
            return true;
        }

        /// <summary>
        /// Copies every field of the shared control into the settings of the bookmaker the control
        /// currently holds.
        /// </summary>
        private void SaveCurrentBookmakerSettings() {
            var currentDisplay = bookmakerSetupControl1;
            var bookie = currentDisplay.Bookmaker;

            // The control hasnt been used yet for this bookie, nothing to do
            if(bookie == BookmakerEnum.None || currentDisplay.Visible == false)
                return;

            // Save last logged in user name
            if(userOrPasswordChanged) {
                // Login details are written only when the security level is below 2 and a change
                // was reported.
                if(Settings.Current.SecurityLevel < 2) {
                    LoginInfo.Instance.Current.SetLogin(currentDisplay.Bookmaker, currentDisplay.UserName, currentDisplay.Password);
                    Settings.Current.SaveLoginInfo();

                    if(!LoginInfo.Instance.IsLoaded)
                        LoginInfo.Instance.IsLoaded = true;
                }
            }

            // If this is the first time the user logs in with master password, we need to ask for a new master password
            if(Settings.Current.SecurityLevel != 0)
                Settings.Current.MasterPassword = null;  // reset this -> so we'll ask for a new one

            Settings.Current.BookmakerSettings.SetCommission(currentDisplay.Bookmaker, currentDisplay.Commission);
            // Decimal.Parse uses the current culture and throws FormatException if the rounding
            // text is not a number.
            Settings.Current.BookmakerSettings.SetRounding(currentDisplay.Bookmaker, Decimal.Parse(currentDisplay.Rounding));
            Settings.Current.BookmakerSettings.SetCurrency(currentDisplay.Bookmaker, currentDisplay.Currency);
            Settings.Current.BookmakerSettings.SetDomain(currentDisplay.Bookmaker, currentDisplay.Domain);
            Settings.Current.BookmakerSettings.SetTax(currentDisplay.Bookmaker, currentDisplay.TaxSettings);
            Settings.Current.BookmakerSettings.SetMinProfit(currentDisplay.Bookmaker, currentDisplay.MinimumProfit);
            // Derived from the profit value: 0 or a negative value disables it, while 1.5 enables
            // it.
            Settings.Current.BookmakerSettings.SetMinProfitEnabled(currentDisplay.Bookmaker, currentDisplay.MinimumProfit > 0);
            Settings.Current.BookmakerSettings.SetBrowseInExternalBrowser(currentDisplay.Bookmaker, currentDisplay.BrowseInExternalBrowser);

            // Only Betfair has a startup-login option; turning it on also clears
            // DontLoginThisSession, while turning it off leaves that flag as it is.
            if(currentDisplay.Bookmaker == BookmakerEnum.Betfair) {
                Settings.Current.BetfairLoginAtStartup = currentDisplay.LoginAtStartup;
                if(currentDisplay.LoginAtStartup)
                    MainForm.Instance.Betfair.DontLoginThisSession = false;
            }

            current.Save();
        }

        /// <summary>
        /// Always returns true, so ValidateSettings depends only on the validation provider.
        /// </summary>
        private bool ValidateCurrency() {
            return true;
        }

        #endregion

        /// <summary>
        /// The bookmaker list is all names, plus those specific to the subscribed service, minus
        /// those excluded for this application.
        /// </summary>
        private void CreateNewBookmakerSettings() {
            List<ValnoLor.Common.Constants.BookmakerEnum> bookies = ValnoLor.Bookmaker.Bookmakers.GetNames();

            ValnoLor.Bookmaker.Bookmakers.AddServiceSpecificBookmakers(bookies, MainForm.Instance.SessionState.SubscribedService);

            // Don't include bookmakers in settings list that are not used in the application
            ValnoLor.Bookmaker.Bookmakers.RemoveApplicationSpecificBookmakers(bookies, Program.ApplicationCode);

            // Empty setting -> create new bookmaker setting list
            if(current.BookmakerSettings.Count == 0) {
                // With an empty collection, a setting is created for each bookmaker in the list,
                // and this branch does not call Save.
                foreach(BookmakerEnum bookie in bookies) {
                    var bs = new ValnoLor.Bookmaker.BookmakerSetting(bookie, true);
                    current.BookmakerSettings.Add(bs);
                }
            }
            else {
                // Otherwise only missing bookmakers are added, and Save runs only if at least one
                // was added.
                bool changesMade = false;
                foreach(BookmakerEnum bookie in bookies) {
                    if(!Settings.Current.BookmakerSettings.Contains(bookie)) {
                        var bs = new ValnoLor.Bookmaker.BookmakerSetting(bookie, true);
                        current.BookmakerSettings.Add(bs);
                        changesMade = true;
                    }
                }

                // Save changes
                if(changesMade)
                    current.Save();
            }
        }

        /// <summary>
        /// Draws each row itself and sets Handled so the default drawing is skipped.
        /// </summary>
        private void listBookmakers_DrawItem(object sender, ListBoxDrawItemEventArgs e) {
            var backgroundBrushOdd = new SolidBrush(Color.FromArgb(231, 242, 254));
            var backgroundBrushEven = new SolidBrush(Color.White);
            var selectedBrush = new SolidBrush(Color.FromArgb(136, 183, 255));

            string itemString = null;

            // The leading space keeps the text from touching the row's left edge.
            itemString = " " + listBookmakers.GetItemText(e.Index);

            FontStyle itemFontStyle = FontStyle.Regular;
            var setting = (BookmakerEnum)listBookmakers.GetItemValue(e.Index);
            var login = LoginInfo.Instance.Current.GetLogin(setting);
            // Bold marks a bookmaker that has a stored login with a non-empty user name.
            if(login != null && login.UserName.Length > 0)
                itemFontStyle = FontStyle.Bold;

            if((e.State & DrawItemState.Selected) != 0) {
                // Selected item
                e.Cache.FillRectangle(selectedBrush, e.Bounds);

                e.Cache.DrawString(itemString, new Font(e.Appearance.Font.Name, e.Appearance.Font.Size, itemFontStyle), new SolidBrush(Color.White), e.Bounds, e.Appearance.GetStringFormat());
                e.Handled = true;
            }
            else {
                // Unselected items
                if(e.Index % 2 == 0) {
                    e.Cache.FillRectangle(backgroundBrushEven, e.Bounds);
                }
                else {
                    e.Cache.FillRectangle(backgroundBrushOdd, e.Bounds);
                }
                e.Cache.DrawString(itemString, new Font(e.Appearance.Font.Name, e.Appearance.Font.Size, itemFontStyle), new SolidBrush(Color.Black), e.Bounds, e.Appearance.GetStringFormat());
                e.Handled = true;
            }
        }

        /// <summary>
        /// Row item bound to the list box; its property names are the strings given as
        /// DisplayMember and ValueMember.
        /// </summary>
        private struct SelectedBookmaker {
            public BookmakerEnum Enum { get; set; }
            public string DisplayName { get; set; }
        }
	}
}
