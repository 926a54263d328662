/*
 * Shows and edits the settings of one bookmaker: currency, rounding, tax, commission, minimum
 * profit, domain and login details, with buttons to register at or visit the site. The host
 * constructs the control and then must call Initialize with a BookmakerSetting and a
 * BookmakerBase. Initialize fills the editors through LoadSettings, sizes the two groups, fixes
 * the height range and only then sets Ready. Before Ready, text changes do not mark the details as
 * edited. After Ready, the first username or password change sets detailsEdited, and leaving
 * either box raises DetailsChanged. The public properties read the editors back so the host can
 * save them.
 */
using ValnoLor.Bookmaker;
using ValnoLor.Calculate.Common.Currency;
using ValnoLor.Client.Core;
using ValnoLor.Client.Properties;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Windows.Forms;

namespace ValnoLor.Client.Controls
{
    public partial class BookmakerSetupControl : DevExpress.XtraEditors.XtraUserControl
    {
        #region Inner enum and classes

        /// <summary>
        /// Signature of the BookmakerSelectedChanged event: the bookmaker, its setting state and an
        /// activate flag.
        /// </summary>
        public delegate void OnBookmakerSelectedChanged(BookmakerEnum bookie, BookmakerSettingState state, bool activate);

        #endregion

        #region Member variables

        /// <summary>
        /// Backing field of Bookmaker; Initialize overwrites it with the bookmaker's NameEnum, and
        /// txtUsername_Validating compares it with Betfair.
        /// </summary>
        private BookmakerEnum bookmaker;
        /// <summary>
        /// Set by Initialize before LoadSettings runs, because InitDomains, SetAutoSurfAppearance
        /// and btnVisitBookie_Click all read it without a null check.
        /// </summary>
        private BookmakerBase _bookmakerBase;
        /// <summary>
        /// Set by txt_TextChanged once Ready is true; no shown code clears it again, so every later
        /// Leave of the login boxes raises DetailsChanged.
        /// </summary>
        private bool detailsEdited;

        #endregion

        #region Constructor

        /// <summary>
        /// Ready is false before InitializeComponent, so the TextChanged events raised by clearing
        /// UserName and Password below do not count as user edits. Setting Bookmaker to 999 goes
        /// through its setter, which labels the control with the All_None text in bold.
        /// HasCommission false hides the commission spinner and sets Commission to 0.
        /// </summary>
        public BookmakerSetupControl()
        {
            detailsEdited = false;
            Ready = false;

            InitializeComponent();

            this.Bookmaker = (BookmakerEnum)(999);
            this.UserName = "";
            this.Password = "";
            this.RegisterUrl = "";

            this.HasCommission = false;

        }

        #endregion

        #region Methods

        /// <summary>
        /// The order matters: both bookmaker fields are assigned before LoadSettings, which reads
        /// _bookmakerBase, and the size bounds are computed afterwards because LoadSettings sets
        /// the group heights they are based on. Ready is set last so the load does not mark details
        /// as edited.
        /// </summary>
        internal void Initialize(BookmakerSetting settings, BookmakerBase bookmakerBase)
        {
            this.bookmaker = bookmakerBase.NameEnum;
            this._bookmakerBase = bookmakerBase;
            LoadSettings(settings, bookmakerBase);

            // The width is pinned to the current width, so only the height can vary, between
            // SizeCollapsed (just above the upper group) and SizeExpanded (just below the lower
            // group); the control starts expanded.
            this.MaximumSize = new System.Drawing.Size(this.Width, this.SizeExpanded);
            this.MinimumSize = new System.Drawing.Size(this.Width, this.SizeCollapsed);
            this.Height = this.SizeExpanded;
            this.SetTabstopEnabledForCollapsableControls(true);

            // Betfair gets its own password tooltip; SetAutoSurfAppearance also disables the
            // password box for Betfair.
            if (bookmakerBase.NameEnum == BookmakerEnum.Betfair)
            {
                string txt = strings.BookmakerSetupControl_Betfair_doesn_t_allow_passwords_to_be_saved_for_security_reasons_;
                lblPassword.ToolTip = txt;
                txtPassword.ToolTip = txt;
            }
            else
            {
                lblPassword.ToolTip = strings.BookmakerSetupControl_Your_password_at_this_bookmaker;
                txtPassword.ToolTip = strings.BookmakerSetupControl_Your_password_at_this_bookmaker;
            }

            comboRounding.ToolTip = strings.Default_rounding;

            Ready = true;
        }

        /// <summary>
        /// The three Init calls run first so each combo already holds its items before a value is
        /// selected. InitDomains and InitTax read members of settings without a null check, so
        /// settings must not be null here.
        /// </summary>
        private void LoadSettings(BookmakerSetting settings, BookmakerBase bookmakerBase)
        {
            InitCurrency(settings);
            InitDomains(settings);
            InitTax(settings);

            // An empty display name leaves a single space as label and keeps RegisterUrl at the
            // value it already had.
            if (bookmakerBase == null || String.IsNullOrEmpty(bookmakerBase.DisplayName))
                this.lblBookmaker.Text = " ";
            else
            {
                this.lblBookmaker.Text = bookmakerBase.DisplayName;
                this.RegisterUrl = bookmakerBase.AffiliateURL;

                // For Smarkets the registration URL is rebuilt: the MD5 of the client login name
                // is encrypted with the current Unix time in seconds as the key, MD5 is applied to
                // that result, and the name, hash and time are all sent in the query.
                if (bookmakerBase.NameEnum == BookmakerEnum.Smarkets)
                {
                    var settingsClient = Properties.Settings.Current;
                    var ts = DateTimeHelper.UnixTimeSeconds(DateTime.UtcNow).ToString();
                    var username = MD5.Calculate(settingsClient.LoginUsername);
                    var md5 = Encryption.StringEncryption.Encrypt(username, ts);
                    var md5_2 = MD5.Calculate(md5);
                    var url = $"https://signup.example/subscribe/3etUserRegistration.aspx?username={HttpUtility.UrlEncode(settingsClient.LoginUsername)}&hash={md5_2}&ts={ts}";

                    this.RegisterUrl = url;
                }
            }

            // Both login boxes are cleared first, so without a stored login they stay empty;
            // SetRegisterButtonAppearance runs only when a stored login is found.
            if (settings != null)
            {
                this.txtUsername.Text = "";
                this.txtPassword.Text = "";

                // Get currency
                if (!String.IsNullOrEmpty(settings.Currency.Trim()))
                {
                    // FirstOrDefault gives null when the code is not in the list, which leaves no
                    // currency selected.
                    CurrencyConverter.CurrencyItem foundItem = comboCurrency.Properties.Items.Cast<CurrencyConverter.CurrencyItem>().FirstOrDefault(i => i.Code == settings.Currency);
                    comboCurrency.SelectedItem = foundItem;
                }

                // Round decimals
                comboRounding.EditValue = settings.Rounding;

                SetExchangeAppearance(bookmakerBase, settings);

                // With minimum profit enabled the stored value is written with "0.##", so 2.5
                // becomes "2.5" and 3 becomes "3"; otherwise the box shows "0".
                this.txtMinProfit.Text = (Properties.Settings.Current.BookmakerSettings.GetMinProfitEnabled(bookmakerBase.NameEnum))
                                             ? Properties.Settings.Current.BookmakerSettings.GetMinProfit(bookmakerBase.NameEnum)
                                                   .ToString("0.##")
                                             : "0";

                // Stored logins are read only once LoginInfo has been loaded; before that the
                // boxes stay empty.
                if (AutoSurf.LoginInfo.Instance.IsLoaded)
                {
                    var login = AutoSurf.LoginInfo.Instance.Current.GetLogin(settings.NameEnum);

                    if (login != null)
                    {
                        this.txtUsername.Text = login.UserName;
                        this.txtPassword.Text = login.Password;
                        SetRegisterButtonAppearance();
                    }
                }

                // Only Betfair reads login-at-startup from the client settings; for other
                // bookmakers the checkbox keeps its designer state and is hidden.
                if (bookmakerBase.NameEnum == BookmakerEnum.Betfair)
                    this.chkLoginAtStartup.Checked = Client.Properties.Settings.Current.BetfairLoginAtStartup;

                this.chkUseSystemBrowser.Checked = settings.BrowseInExternalBrowser;

            }

            // Runs even when settings is null, and after SetExchangeAppearance, because the
            // Betfair case copies the stakes group height.
            SetAutoSurfAppearance();
        }

        /// <summary>
        /// The group ends just below the domain combo when the bookmaker has more than one known
        /// domain, and otherwise just below the browser checkbox, which hides the domain row.
        /// </summary>
        private void SetAutoSurfAppearance()
        {            
            if (_bookmakerBase != null && _bookmakerBase.KnownDomains.Count > 1)
                this.groupAutoSurf.Height = GetHeightIncludingControl(this.comboDomain);
            else
                this.groupAutoSurf.Height = GetHeightIncludingControl(this.chkUseSystemBrowser);

            // useDefaultBrowser is true only for Betfair; it disables the password box and shows
            // the login-at-startup controls and description.
            var useDefaultBrowser = this._bookmakerBase.NameEnum == BookmakerEnum.Betfair;

            this.txtPassword.Enabled = !useDefaultBrowser; 
            this.lblLoginAtStartup.Visible = useDefaultBrowser;
            this.chkLoginAtStartup.Visible = useDefaultBrowser;
            this.lblDescription.Visible = useDefaultBrowser;

            if (useDefaultBrowser)
            {
                // For Betfair the group gets the height of the stakes group, so both groups end
                // level.
                this.groupAutoSurf.Height = this.groupStakes.Height;
            }
        }

        /// <summary>
        /// Commission and minimum profit are shown only for bookmakers with HasCommission. The
        /// group height ends 20 px below the last visible row: for example, lblMinProfit at Y 120
        /// and 13 high gives 120 + 13 + 4 + 20 = 157.
        /// </summary>
        private void SetExchangeAppearance(BookmakerBase bookie, BookmakerSetting settings)
        {
            if (bookie != null && bookie.HasCommission)
            {
                this.spinCommission.Value = settings.Commission;

                this.lblCommission.Visible = true;
                this.spinCommission.Visible = true;

                this.lblMinProfit.Visible = true;
                this.txtMinProfit.Visible = true;

                this.groupStakes.Height = this.GetHeightIncludingControl(this.lblMinProfit) + 20;
            }
            else
            {
                this.lblCommission.Visible = false;
                this.spinCommission.Visible = false;

                this.lblMinProfit.Visible = false;
                this.txtMinProfit.Visible = false;

                this.groupStakes.Height = this.GetHeightIncludingControl(this.spinTaxAmount) + 20;
            }
        }

        /// <summary>
        /// Shows exactly one of the two buttons: Visit when any login detail is entered, Register
        /// otherwise.
        /// </summary>
        private void SetRegisterButtonAppearance()
        {
            if (LoginDetailsEntered)
            {
                this.btnRegisterBookie.Visible = false;     // No need for a register button when login details exist
                this.btnVisitBookie.Visible = true;
            }
            else
            {
                this.btnRegisterBookie.Visible = true;
                this.btnVisitBookie.Visible = false;
            }

        }

        #region Properties

        /// <summary>
        /// True when either the username or the password box holds text.
        /// </summary>
        private bool LoginDetailsEntered
        {
            get
            {
                return ((this.txtUsername.Text != String.Empty) || (this.txtPassword.Text != String.Empty));
            }
        }

        /// <summary>
        /// The list is rebuilt from KnownCurrencies on each call and sorted; its items are
        /// CurrencyItem objects, which the Currency getter relies on when it casts SelectedItem.
        /// </summary>
        private void InitCurrency(BookmakerSetting settings)
        {
            this.comboCurrency.Properties.Items.Clear();
            this.comboCurrency.Properties.Items.AddRange(CurrencyConverter.KnownCurrencies.Select(i => new CurrencyConverter.CurrencyItem() { Code = i.Key, Name = i.Value }).ToList());
            this.comboCurrency.Properties.Sorted = true;

            if (settings != null && !String.IsNullOrEmpty(settings.Currency.Trim()))
            {
                CurrencyConverter.CurrencyItem foundItem = comboCurrency.Properties.Items.Cast<CurrencyConverter.CurrencyItem>().FirstOrDefault(i => i.Code == settings.Currency);
                comboCurrency.SelectedItem = foundItem;
            }
        }

        /// <summary>
        /// Sorting is turned off so the combo keeps the order of KnownDomains. When the domain
        /// found for the saved setting is not among the items, DefaultDomain is selected instead.
        /// </summary>
        private void InitDomains(BookmakerSetting settings)
        {
            this.comboDomain.Properties.Items.Clear();
            this.comboDomain.Properties.Sorted = false;

            comboDomain.Properties.Items.AddRange(this._bookmakerBase.KnownDomains);

            var currentDomainInformation = this._bookmakerBase.GetDomainInfo(settings.Domain);

            if (comboDomain.Properties.Items.Contains(currentDomainInformation))
                comboDomain.SelectedItem = currentDomainInformation;
            else
                comboDomain.SelectedItem = this._bookmakerBase.DefaultDomain;
        }

        /// <summary>
        /// The items are the names of TaxTypeEnum as strings, so the saved TaxType is matched as a
        /// string. A missing or unknown tax setting falls back to NoTax with 0 percent, and
        /// selecting an item fires comboTaxType_SelectedIndexChanged, which enables or disables the
        /// amount spinner.
        /// </summary>
        private void InitTax(BookmakerSetting settings)
        {
            this.comboTaxType.Properties.Items.Clear();
            this.comboTaxType.Properties.Sorted = false;

            var items = Enum.GetNames(typeof(TaxTypeEnum)).ToList();
            comboTaxType.Properties.Items.AddRange(items);

            if (settings.TaxSettings != null && comboTaxType.Properties.Items.Contains(settings.TaxSettings.TaxType))
            {
                comboTaxType.SelectedItem = settings.TaxSettings.TaxType;

                this.spinTaxAmount.Value = settings.TaxSettings.TaxPercent;
            }
            else
            {
                comboTaxType.SelectedItem = TaxTypeEnum.NoTax.ToString();

                this.spinTaxAmount.Value = 0;
            }
        }

        /// <summary>
        /// Bottom edge of the control plus a 4 px gap: Y 50 and height 20 give 74.
        /// </summary>
        private int GetHeightIncludingControl(Control c)
        {
            return c.Location.Y + c.Height + 4;
        }

        /// <summary>
        /// 2 px above whichever group starts higher: groups at Y 30 and 34 give 28.
        /// </summary>
        public int SizeCollapsed
        {
            get
            {
                return Math.Min(groupAutoSurf.Location.Y, this.groupStakes.Location.Y) - 2;
            }
        }

        /// <summary>
        /// 8 px below whichever group ends lower: bottoms at 34 + 150 = 184 and 34 + 170 = 204 give
        /// 212.
        /// </summary>
        public int SizeExpanded
        {
            get
            {
                return Math.Max(groupAutoSurf.Location.Y + groupAutoSurf.Height, this.groupStakes.Location.Y + this.groupStakes.Height) + 8;
            }
        }

        /// <summary>
        /// False until Initialize has finished; txt_TextChanged ignores changes while it is false.
        /// </summary>
        public bool Ready { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Affects only these five editors; Initialize passes true.
        /// </summary>
        private void SetTabstopEnabledForCollapsableControls(bool tabEnabled)
        {
            txtUsername.TabStop = tabEnabled;
            txtPassword.TabStop = tabEnabled;
            comboCurrency.TabStop = tabEnabled;
            comboRounding.TabStop = tabEnabled;
            spinCommission.TabStop = tabEnabled;
        }

        #endregion

        #endregion

        #region Event

        /// <summary>
        /// Marks the login details as edited, but only after Initialize has set Ready.
        /// </summary>
        private void txt_TextChanged(object sender, EventArgs e)
        {
            if (this.Ready)
            {
                if (!detailsEdited)
                {
                    detailsEdited = true;
                }
             }
        }

        /// <summary>
        /// Raises DetailsChanged on leaving a login box, provided an edit has been recorded.
        /// </summary>
        private void txt_TxtLeave(object sender, EventArgs e)
        {

            if (this.detailsEdited)
            {
                if (this.DetailsChanged != null)
                    this.DetailsChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Does nothing when RegisterUrl is empty. On failure the error is logged, a message
        /// showing the URL is displayed and the URL is copied to the clipboard.
        /// </summary>
        private void btnRegisterBookie_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(RegisterUrl))
            {
                try
                {
                    OpenWebPage.OpenWebPageSync(this.RegisterUrl);
                }
                catch (Exception ex)
                {
                    Log.Print("Error when clicking Register! URL: " + this.RegisterUrl + " ERROR: " + ex.ToString(), LogLevel.Error);

                    DevExpress.XtraEditors.XtraMessageBox.Show(String.Format(strings.BookmakerSettingsControl_Could_not_open_bookmaker_in_your_web_browser, this.RegisterUrl), strings.BookmakerSettingsControl_Could_not_open_bookmaker_in_your_web_browser_title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Clipboard.SetText(this.RegisterUrl);
                }
            }
        }

        /// <summary>
        /// Same handling as the register button, but with the bookmaker's LoginURL.
        /// </summary>
        private void btnVisitBookie_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(this._bookmakerBase.LoginURL))
            {
                try
                {
                    OpenWebPage.OpenWebPageSync(this._bookmakerBase.LoginURL);
                }
                catch (Exception ex)
                {
                    Log.Print("Error when clicking Visit! URL: " + this._bookmakerBase.LoginURL + " ERROR: " + ex.ToString(), LogLevel.Error);

                    DevExpress.XtraEditors.XtraMessageBox.Show(String.Format(strings.BookmakerSettingsControl_Could_not_open_bookmaker_in_your_web_browser, this._bookmakerBase.LoginURL), strings.BookmakerSettingsControl_Could_not_open_bookmaker_in_your_web_browser_title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Clipboard.SetText(this._bookmakerBase.LoginURL);
                }
            }
        }
        #endregion

        #region fields

        /// <summary>
        /// In the designer a placeholder is returned. The setter falls back to
        /// CurrencyCode.ReferenceCurrency for codes absent from KnownCurrencies, so an unknown code
        /// selects the reference currency.
        /// </summary>
        public string Currency
        {
            get
            {
                if (DesignMode)
                    return "currency";

                return ((CurrencyConverter.CurrencyItem)this.comboCurrency.SelectedItem).Code;
            }
            set
            {
                var actualCurrencyCode = CurrencyCode.ReferenceCurrency;
                
                if (CurrencyConverter.KnownCurrencies.ContainsKey(value))
                {
                    actualCurrencyCode = value;
                }

                CurrencyConverter.CurrencyItem foundItem = comboCurrency.Properties.Items.Cast<CurrencyConverter.CurrencyItem>().FirstOrDefault(i => i.Code == actualCurrencyCode);
                comboCurrency.SelectedItem = foundItem;
            }
        }

        /// <summary>
        /// The getter returns the combo's EditValue as text; the setter assigns the value
        /// unchanged.
        /// </summary>
        public string Domain
        {
            get
            {
                if (DesignMode)
                    return "domain.com";

                return this.comboDomain.EditValue.ToString();
            }
            set
            {
                this.comboDomain.EditValue = value;
            }
        }

        /// <summary>
        /// Builds a new TaxSetting on each read, with the tax type as the enum name string shown in
        /// the combo.
        /// </summary>
        public BookmakerSetting.TaxSetting TaxSettings
        {
            get
            {
                return new BookmakerSetting.TaxSetting()
                           {
                               TaxType = this.comboTaxType.SelectedItem.ToString(),
                               TaxPercent = this.spinTaxAmount.Value
                           };
            }
        }

        /// <summary>
        /// Parsed from the text box, which holds "0" when minimum profit was disabled at load.
        /// </summary>
        public decimal MinimumProfit
        {
            get
            {
                return decimal.Parse(this.txtMinProfit.Text);
            }
        }

        public bool BrowseInExternalBrowser
        {
            get
            {
                return this.chkUseSystemBrowser.Checked;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Setting the text fires TextChanged, which marks the details edited only once Ready is
        /// true.
        /// </summary>
        public string UserName
        {
            get
            {
                {
                    return this.txtUsername.Text;
                }
            }
            set
            {
                this.txtUsername.Text = value;
            }
        }

        public string Password
        {
            get
            {
                {
                    return this.txtPassword.Text;
                }
            }
            set
            {
                this.txtPassword.Text = value;
            }
        }

        /// <summary>
        /// Empty means the register button does nothing; LoadSettings sets it from the bookmaker.
        /// </summary>
        public string RegisterUrl { get; set; }

        /// <summary>
        /// The value 999, which the constructor uses, shows the All_None text in bold and tags the
        /// label; any other value shows the bookmaker's display name in regular style. Each branch
        /// creates a new Font from the current one.
        /// </summary>
        public BookmakerEnum Bookmaker
        {
            get
            {
                return this.bookmaker;
            }
            set
            {
                this.bookmaker = value;

                if (value == ((BookmakerEnum)999))
                {
                    this.lblBookmaker.Text = strings.All_None;
                    this.lblBookmaker.Tag = "ALL_NONE";
                    this.lblBookmaker.Font = new System.Drawing.Font(this.lblBookmaker.Font, System.Drawing.FontStyle.Bold);
                }
                else
                {
                    this.lblBookmaker.Text = Bookmakers.GetDisplayName(this.bookmaker);
                    this.lblBookmaker.Font = new System.Drawing.Font(this.lblBookmaker.Font, System.Drawing.FontStyle.Regular);
                }
            }
        }

        /// <summary>
        /// Visibility is only written when it differs from the requested value.
        /// </summary>
        public bool DetailsVisible
        {
            set
            {
                if (this.txtUsername.Visible != value)
                    this.txtUsername.Visible = value;
                if (this.txtPassword.Visible != value)
                    this.txtPassword.Visible = value;
                if (this.btnRegisterBookie.Visible != value)
                    this.btnRegisterBookie.Visible = value;
            }
        }

        /// <summary>
        /// Write-only; false also sets Commission to 0.
        /// </summary>
        public bool HasCommission
        {
            set
            {
                this.spinCommission.Visible = value;

                if (!value)
                    Commission = 0;
            }
        }

        public decimal Commission
        {
            get
            {
                {
                    return spinCommission.Value;
                }
            }
            set
            {
                this.spinCommission.Value = value;
            }
        }

        /// <summary>
        /// Toggles the same rounding combo as RoundingVisible.
        /// </summary>
        public bool DecimalsVisible
        {
            set
            {
                this.comboRounding.Visible = value;
            }
        }

        /// <summary>
        /// The getter returns the selected rounding item as text; the setter selects the matching
        /// item.
        /// </summary>
        public string Rounding
        {
            get
            {
                {
                    return (comboRounding.SelectedItem.ToString());
                }
            }
            set
            {
                comboRounding.SelectedItem = value;
            }
        }

        public bool RoundingVisible
        {
            set
            {
                this.comboRounding.Visible = value;
            }
        }

        public bool CurrencyVisible
        {
            set
            {
                this.comboCurrency.Visible = value;
            }
        }

        #region Betfair

        /// <summary>
        /// Returns false whenever the checkbox is hidden, which SetAutoSurfAppearance does for
        /// every bookmaker except Betfair, whatever its checked state.
        /// </summary>
        public bool LoginAtStartup
        {
            get
            {
                if (this.chkLoginAtStartup.Visible)
                    return this.chkLoginAtStartup.Checked;

                return false;
            }
        }

        #endregion

        #endregion
        
        /// <summary>
        /// DetailsChanged is raised from txt_TxtLeave with this control as sender.
        /// </summary>
        public event OnBookmakerSelectedChanged BookmakerSelectedChanged;
        public event EventHandler DetailsChanged;

        /// <summary>
        /// Selects all of spinCommission's text on entry so typing replaces the value.
        /// </summary>
        private void spinCommission_Enter(object sender, EventArgs e)
        {
            this.spinCommission.SelectAll();
        }

        /// <summary>
        /// The tax amount can be edited only when a tax type other than NoTax is selected.
        /// </summary>
        private void comboTaxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            var taxTypeStr = this.comboTaxType.SelectedItem.ToString();
            this.spinTaxAmount.Enabled = taxTypeStr != TaxTypeEnum.NoTax.ToString();
        }

        /// <summary>
        /// The three label handlers open help pages asynchronously, built from the application
        /// code.
        /// </summary>
        private void lblDomain_Click(object sender, EventArgs e)
        {
            OpenWebPage.OpenWebPageAsync(URLs.AlternativeDomainExplained(Program.ApplicationCode));
        }

        private void lblTax_Click(object sender, EventArgs e)
        {
            OpenWebPage.OpenWebPageAsync(URLs.TaxExplained(Program.ApplicationCode));
        }

        private void lblLoginAtStartup_Click(object sender, EventArgs e)
        {
            OpenWebPage.OpenWebPageAsync(URLs.BetfairLoginAtStartup(Program.ApplicationCode));
        }

        /// <summary>
        /// Applies only to Betfair with a non-empty username and a stored login that differs from
        /// it. The user is asked whether to store the name, with Cancel as the default; Cancel
        /// keeps focus in the box and clears it, while OK lets the new name stand.
        /// </summary>
        private void txtUsername_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.bookmaker == BookmakerEnum.Betfair && this.txtUsername.Text.Length > 0)
            {
                if (AutoSurf.LoginInfo.Instance.IsLoaded)
                {
                    var login = AutoSurf.LoginInfo.Instance.Current.GetLogin(this.bookmaker);

                    if (login != null)
                    {
                        if (login.UserName != this.txtUsername.Text)
                        {   // Different

                            var question = strings.BookmakerSetupControl_Do_you_want_to_store_your_Betfair_username_locally_for_faster_logins_;
                            var title = strings.BookmakerSetupControl_Betfair_notice;

                            var result = DevExpress.XtraEditors.XtraMessageBox.Show(question, title, MessageBoxButtons.OKCancel, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2);
                            if (result == DialogResult.Cancel)
                            {
                                e.Cancel = true;
                                this.txtUsername.Text = "";
                            }
                        }
                    }
                }
            }
        }

    }
}
