/*
 * Manages per-bookmaker settings on an options page. Construction makes sure every known bookmaker
 * has a settings entry. Load fills the list and selects a bookmaker, and each selection first
 * saves the shared setup control's current values and then loads the new bookmaker into it. The
 * static last-selected value outlives the page, so a page opened again returns to the same
 * bookmaker. Saving writes commission, rounding, currency, domain and tax, and writes the login
 * only when the details changed and the security level allows it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ValnoLor.Client.Controls;
using ValnoLor.AutoSurf;
using ValnoLor.Bookmaker;
using ValnoLor.Bookmaker.Oddset;
using ValnoLor.Bookmaker.Svenskaspel;
using ValnoLor.Client.Core;
using ValnoLor.Client.Properties;
using ValnoLor.Common.Constants;
using ValnoLor.Client.Common;

namespace ValnoLor.Client.Forms.Options
{
    public partial class OptionsBookmakerSetup :  OptionsPage
    {
        /// <summary>
        /// Holds a reference to the last selected bookmaker in the listbox making it possible to return to the last selected. 
        /// </summary>
        static BookmakerEnum _lastSelectedBookmaker = BookmakerEnum.NoBookie;

      /// <summary>
      /// The setup control stays hidden until SelectBookmaker initializes it.
      /// SaveCurrentBookmakerSettings relies on this and skips a hidden control, so nothing is
      /// saved before a real bookmaker is loaded.
      /// </summary>
      public OptionsBookmakerSetup()
        {
            InitializeComponent();
            CreateNewBookmakerSettings();

            bookmakerSetupControl1.DetailsChanged += BookmakerDetailsChanged;
            bookmakerSetupControl1.Visible = false;

      }
        

        /// <summary>
        /// Stays false during OptionsForm_Load, so selection-change events raised by binding the
        /// DataSource or setting SelectedValue do not run SelectBookmaker before loading has
        /// finished.
        /// </summary>
        private bool _ready;

        /// <summary>
        /// If no earlier choice is stored, the list's current SelectedValue after binding picks the
        /// bookmaker to show.
        /// </summary>
        public void OptionsForm_Load(object sender, EventArgs e)
        {
            PopulateListBox();

            // Select the last selected bookie in tthe listbox 
            if (_lastSelectedBookmaker != BookmakerEnum.NoBookie)
            {
                 SelectBookmaker(_lastSelectedBookmaker);
            } else
            // Select the first bookie in the listbox 
            SelectBookmaker((BookmakerEnum)listBookmakers.SelectedValue);
            _ready = true;
        }


        /// <summary>
        /// Handles the user changing bookmaker in the list. 
        /// Inits the control with the correct bookmaker and its settings
        /// </summary>
        private void listBookmakers_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_ready) return;

            var bookie = (BookmakerEnum)listBookmakers.SelectedValue;
            SelectBookmaker(bookie);
        }

        /// <summary>
        /// Creates the values in the listbox
        /// </summary>
        private void PopulateListBox()
        {
            listBookmakers.DisplayMember = "DisplayName";
            listBookmakers.ValueMember = "Enum";

            // Uses the plain GetNames list without AddServiceSpecificBookmakers, so bookmakers
            // added only by that call are never listed here.
            List<BookmakerEnum> bookies = Bookmakers.GetNames();
            Show(); // Needed to make DataSource work

            List<SelectedBookmaker> source = new List<SelectedBookmaker>();

            // A bookmaker is listed only if the factory returns an instance, it is not Mock, and a
            // settings entry exists for it. A bookmaker without a settings entry is skipped even
            // if the factory knows it.
            foreach (BookmakerEnum bookie in bookies)
            {
                BookmakerBase bm = BookmakerFactory.Get(bookie);
                if (bm == null)
                {
                    continue;
                }

                if (bm.NameEnum == BookmakerEnum.Mock)
                    continue;

                BookmakerSetting setting;
                if (!Settings.Current.BookmakerSettings.Get(bookie, out setting))
                {
                    // this page just don't exist
                    continue;
                }

                // The property names must match the DisplayMember and ValueMember strings set
                // above, or binding shows and returns the wrong members.
                source.Add(new SelectedBookmaker() { Enum = bookie, DisplayName = Bookmakers.GetDisplayName(bookie) });
            }

            listBookmakers.DataSource = source;
        }

        /// <summary>
        /// Inits the control with all the bookmaker settings
        /// </summary>
        internal void SelectBookmaker(BookmakerEnum bookie)
        {
            // NoBookie is ignored, so the previous bookmaker's unsaved edits stay in the control.
            if (bookie == BookmakerEnum.NoBookie) return;

            // Saving must come before Initialize, because Initialize overwrites the control's
            // fields with the new bookmaker's values and the old edits would be lost.
            SaveCurrentBookmakerSettings();

            listBookmakers.SelectedValue = bookie;
            _lastSelectedBookmaker = bookie;
          
            BookmakerSetting setting;
            BookmakerBase bookMaker =  BookmakerFactory.Get(bookie);

            // Both a factory instance and a stored setting are required. If either is missing,
            // only a debug line is logged and the control keeps showing whatever it showed before.
            bool bankOk = bookMaker != null;
            bool settingOk = Settings.Current.BookmakerSettings.Get(bookie, out setting);


            if (bankOk && settingOk)
            {
                bookmakerSetupControl1.Initialize(setting, bookMaker);
                bookmakerSetupControl1.Visible = true;
            }
            else
            {
                Log.Print("Can't open bookmaker setup for bookie " + bookie, Logging.LogLevel.Debug);
            }
        }
        
        /// <summary>
        /// Raised by the setup control when its details change. The flag tells
        /// SaveCurrentBookmakerSettings to write the user name and password.
        /// </summary>
        private void BookmakerDetailsChanged(object sender, EventArgs e)
        {
            userOrPasswordChanged = true;
        }
        #region ISettingsPage Members

        public override void LoadSettings()
        {
        }

        /// <summary>
        /// Checks run in order and the first failure returns false: first the DevExpress validation
        /// rules on the page's editors, then the currency check.
        /// </summary>
        public override bool ValidateSettings()
        {
            // Validate the screen controls
            if (!dxValidationProvider1.Validate())
                return false;
            
            // Validate the currency settings on screen
            if (!ValidateCurrency())
                return false;

            return true;
        }

       /// <summary> 
       /// Gets called when the screen is to refresh
       /// Saves off the settings for the current bookmaker control
       /// </summary> 
        public override bool SaveSettings()
        {
            SaveCurrentBookmakerSettings();
            
            return true;
        }
        #endregion


        private bool userOrPasswordChanged;

        /// <summary>
        /// Writes the control's values into the settings of the bookmaker currently loaded in it,
        /// then persists them. Login details are stored only when they changed and SecurityLevel is
        /// 0 or 1. Any nonzero level clears the master password on every save.
        /// </summary>
        private void SaveCurrentBookmakerSettings()
        {
            BookmakerSetupControl edit = bookmakerSetupControl1;
            if (edit.Bookmaker == BookmakerEnum.NoBookie || !edit.Visible)
                return;

            if (userOrPasswordChanged)
            {
                if (Settings.Current.SecurityLevel < 2)
                {
                    LoginInfo.Instance.Current.SetLogin(edit.Bookmaker, edit.UserName, edit.Password);
                    Settings.Current.SaveLoginInfo();
                    if (!LoginInfo.Instance.IsLoaded)
                        LoginInfo.Instance.IsLoaded = true;
                }
            }

            if (Settings.Current.SecurityLevel != 0)
                Settings.Current.MasterPassword = null;

            Settings.Current.BookmakerSettings.SetCommission(edit.Bookmaker, edit.Commission);
            // decimal.Parse uses the current culture and throws on text that is not a number, so
            // the Rounding text must be numeric when this runs.
            Settings.Current.BookmakerSettings.SetRounding(edit.Bookmaker, decimal.Parse(edit.Rounding));
            Settings.Current.BookmakerSettings.SetCurrency(edit.Bookmaker, edit.Currency);
            Settings.Current.BookmakerSettings.SetDomain(edit.Bookmaker, edit.Domain);
            Settings.Current.BookmakerSettings.SetTax(edit.Bookmaker, edit.TaxSettings);

            if (edit.Bookmaker == BookmakerEnum.Betfair)
            {
                Settings.Current.BetfairLoginAtStartup = edit.LoginAtStartup;
                // Enabling login at startup clears the session's do-not-login flag. Disabling it
                // leaves that flag as it is.
                if (edit.LoginAtStartup)
                    MainForm.Instance.Betfair.DontLoginThisSession = false;
            }

            Settings.Current.Save();
        }


        bool ValidateCurrency()
        {
            return true;
        }

        /// <summary>
        /// Collects each distinct currency from the controls that has no entry in existingRates, in
        /// first-seen order. Example: controls with EUR, SEK, EUR and rates holding only EUR give
        /// the list [SEK].
        /// </summary>
        private List<string> GetMissingRates(List<BookmakerSetupControl> controls, Dictionary<string, decimal> existingRates)
        {
            List<string> missingCurrency = new List<string>();

            foreach (var ctrl in controls)
            {
                // For every new currency that user has entered, make sure that we have the
                // rates to for that currency. If that currency isn't already added to the 
                // missingCurrency list, add it.
                if (!existingRates.ContainsKey(ctrl.Currency) && !missingCurrency.Contains(ctrl.Currency))
                    missingCurrency.Add(ctrl.Currency);
            }

            return missingCurrency;
        }

        /// <summary>
        /// Builds the full bookmaker list, including those added for the subscribed service. When
        /// no settings exist yet, it adds one for every bookmaker without calling Save. Otherwise
        /// it adds only the missing ones and saves only if at least one was added.
        /// </summary>
        private void CreateNewBookmakerSettings()
        {
            // add any new bookmakers in the settings
            List<BookmakerEnum> allBookmakerBot = Bookmakers.GetNames();
            Bookmakers.AddServiceSpecificBookmakers(allBookmakerBot, MainForm.Instance.SessionState.SubscribedService);

            if(Settings.Current.BookmakerSettings.Count == 0)
            {
                // Will be adding these the first time
                foreach(BookmakerEnum bookMaker in allBookmakerBot)
                {
                    BookmakerEnum name = bookMaker;
                    BookmakerSetting newSetting = new BookmakerSetting(name, true);
                    Settings.Current.BookmakerSettings.Add(newSetting);    
                }    
            }
            else
            {
                // One or more new settings need to be added
                bool needToSave = false;
                foreach (BookmakerEnum bookMaker in allBookmakerBot)
                {
                    BookmakerEnum name = bookMaker;
                    if (!Settings.Current.BookmakerSettings.Contains(name))
                    {
                        BookmakerSetting newSetting = new BookmakerSetting(name, true);
                        Settings.Current.BookmakerSettings.Add(newSetting);
                        needToSave = true;
                    }
                }

                if(needToSave)
                    Settings.Current.Save();
            }
        }

        /// <summary>
        /// Row item bound to the list box.
        /// </summary>
        struct SelectedBookmaker
        {
            public BookmakerEnum Enum { get; set; }
            public string DisplayName { get; set; }
        }


        /// <summary>
        /// Paints each row itself and sets Handled so the default drawing is skipped. The selected
        /// row gets a blue fill and white text. Other rows alternate by index, so index 0 is white,
        /// index 1 light blue, index 2 white. The text is bold when a stored login with a non-empty
        /// user name exists for that bookmaker.
        /// </summary>
        private void listBookmakers_DrawItem(object sender, DevExpress.XtraEditors.ListBoxDrawItemEventArgs e)
        {

            var highColor = new SolidBrush(Color.FromArgb(231, 242, 254));
            var defaultColor = new SolidBrush(Color.White);
            var selected = new SolidBrush(Color.FromArgb(136, 183, 255));
            string text = null;
            text = " " + listBookmakers.GetItemText(e.Index);
            var style = FontStyle.Regular;

            var value = (BookmakerEnum)listBookmakers.GetItemValue(e.Index);
            var savedLogin = LoginInfo.Instance.Current.GetLogin(value);
            // The null check short-circuits first, so UserName is read only when a login was
            // found.
            if (savedLogin != null && savedLogin.UserName.Length > 0)
                style = FontStyle.Bold;

            if ((e.State & DrawItemState.Selected) != 0)
            {
                e.Cache.FillRectangle(selected, e.Bounds);
                e.Cache.DrawString(text, new Font(e.Appearance.Font.Name, e.Appearance.Font.Size, style), new SolidBrush(Color.White), e.Bounds, e.Appearance.GetStringFormat());
                e.Handled = true;
            }
            else
            {

                if (e.Index % 2 == 0) // paint background every other line in the list
                {
                    e.Cache.FillRectangle(defaultColor, e.Bounds);
                } else
                {
                    e.Cache.FillRectangle(highColor, e.Bounds);
                }

                e.Cache.DrawString(text, new Font(e.Appearance.Font.Name, e.Appearance.Font.Size, style), new SolidBrush(Color.Black), e.Bounds, e.Appearance.GetStringFormat());
                e.Handled = true;
            }

        }
    }
}
