/*
 * Shows one settings page at a time inside panel1, chosen from two nav bars, and saves or discards
 * all of them on OK or Cancel. Each page is built on first visit and cached per enum key, so edits
 * on a page survive switching away and back. Only the cached pages are validated and saved on OK.
 * The static lastOptionsPage carries the last shown page over to the next instance of the form,
 * and CrossOptionsPageChange evicts a cached page so that it is rebuilt on its next visit.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using ValnoLor.Client.Core;
using ValnoLor.Client.Properties;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;

namespace ValnoLor.Client.Forms.Options
{
    public partial class OptionsFormNew : XtraForm
    {
        /// <summary>
        /// The order of the first seven values must match the nav links: the first three index
        /// navBarGroup1 and the next four index navBarGroup2, through the arithmetic in
        /// ShowOptionPage.
        /// </summary>
        public enum OptionPageEnum
        {
            ArbitragesFilters,
            BookmakerFilters,
            SportsMarketsFilters,
            AlertsOptions,
            ApplicationOptions,
            BookmakerSetup,
            UserOptions,
            LastVisitedPage,
            BookmakerSetupBetfair
        }

        private OptionPageEnum _startPage = OptionPageEnum.LastVisitedPage;

        /// <summary>
        /// BookmakerSetup and BookmakerSetupBetfair share the BookmakerSetup key, so both show one
        /// cached instance. The 6 is only an initial capacity.
        /// </summary>
        private Dictionary<OptionPageEnum, OptionsPage> optionsPages = new Dictionary<OptionPageEnum, OptionsPage>(6);
        /// <summary>
        /// This field is static, so every instance of the form shares it for the life of the
        /// process.
        /// </summary>
        private static OptionPageEnum lastOptionsPage = OptionPageEnum.ArbitragesFilters;


        /// <summary>
        /// This holds the requested value, which can be BookmakerSetupBetfair, while the cache key
        /// folds that value into BookmakerSetup.
        /// </summary>
        private OptionPageEnum currentPage;
        private OptionsPage optionsPage = null;

        public OptionsFormNew(OptionPageEnum startPage = OptionPageEnum.LastVisitedPage)
        {

            InitializeComponent();
            // For code "MB" the bookmaker filter item is forced visible; other codes keep the
            // visibility from the designer resources.
            if (Program.ApplicationCode == "MB")
            {
                navBookmakerFilters.Visible = true;
            }
            Icon = ResourcesHelper.Icon;
            OptionsPage.CrossOptionsPageChange += OptionsPage_CrossOptionsPageChange;
            _startPage = startPage;
        }

        /// <summary>
        /// Once a page is evicted, SaveAll skips it and the next visit builds a fresh instance. A
        /// copy already in panel1 stays on screen.
        /// </summary>
        private void OptionsPage_CrossOptionsPageChange(OptionPageEnum affectedOptionspage)
        {
            if (optionsPages.ContainsKey(affectedOptionspage))
                optionsPages.Remove(affectedOptionspage);
        }

        private void OptionsFormNew_Load(object sender, EventArgs e)
        {
            if (_startPage == OptionPageEnum.LastVisitedPage)
            {
                ShowOptionPage(lastOptionsPage);
            }
            else
                ShowOptionPage(_startPage);

            // The cast holds because both setup values build or reuse an OptionsBookmakerSetup.
            if (currentPage == OptionPageEnum.BookmakerSetupBetfair)
            {
                ((OptionsBookmakerSetup)optionsPage).SelectBookmaker(BookmakerEnum.Betfair);
            }
        }

        internal void ShowOptionPage(OptionPageEnum page)
        {
            ShowOptionPage(page, false);
        }

        /// <summary>
        /// navSecurity and navBarItem7 have no case here; they only break into an attached debugger
        /// and otherwise do nothing.
        /// </summary>
        private void ShowOptionPage(NavBarItemLink link)
        {
            if (link.Item == navArbitragesFilters)
                ShowOptionPage(OptionPageEnum.ArbitragesFilters);
            else if (link.Item == navSportsMarketsFilters)
                ShowOptionPage(OptionPageEnum.SportsMarketsFilters);
            else if (link.Item == navBookmakerFilters)
                ShowOptionPage(OptionPageEnum.BookmakerFilters);
            else if (link.Item == navAlertsOptions)
                ShowOptionPage(OptionPageEnum.AlertsOptions);
            else if (link.Item == navApplicationOptions)
                ShowOptionPage(OptionPageEnum.ApplicationOptions);
            else if (link.Item == navBookmakerOptions)
                ShowOptionPage(OptionPageEnum.BookmakerSetup);
            else if (link.Item == navUserOptions)
                ShowOptionPage(OptionPageEnum.UserOptions);
            else if (System.Diagnostics.Debugger.IsAttached)
                System.Diagnostics.Debugger.Break();
        }

        /// <summary>
        /// With forceNew set, the cached instance is replaced by a new one, which drops any unsaved
        /// edits on that page.
        /// </summary>
        internal void ShowOptionPage(OptionPageEnum page, bool forceNew)
        {
            currentPage = page;
            // For example, BookmakerSetupBetfair maps to the BookmakerSetup key.
            var pageKey = page == OptionPageEnum.BookmakerSetupBetfair ? OptionPageEnum.BookmakerSetup : page;

            if (forceNew || !optionsPages.ContainsKey(pageKey))
            {
                switch (page)
                {
                    case OptionPageEnum.ArbitragesFilters:
                        optionsPage = new OptionsArbitrages();
                        break;
                    case OptionPageEnum.BookmakerFilters:
                        optionsPage = new OptionsBookmakerFilter();
                        break;
                    case OptionPageEnum.SportsMarketsFilters:
                        optionsPage = new OptionsSportsMarkets();
                        break;
                    case OptionPageEnum.AlertsOptions:
                        optionsPage = new OptionsAlerts();
                        break;
                    case OptionPageEnum.ApplicationOptions:
                        optionsPage = new OptionsApplication();
                        break;
                    case OptionPageEnum.BookmakerSetup:
                    case OptionPageEnum.BookmakerSetupBetfair:
                        optionsPage = new OptionsBookmakerSetup();
                        break;
                    case OptionPageEnum.UserOptions:
                        optionsPage = new OptionsUser();
                        break;
                }

                // The field is null only when no page was ever built on this form and page matched
                // no case.
                if (optionsPage == null)
                    return;

                optionsPage.Dock = DockStyle.Fill;

                // Dictionary.Add throws on a duplicate key, which a forceNew rebuild of a cached
                // page would otherwise hit.
                if (optionsPages.ContainsKey(pageKey))
                    optionsPages.Remove(pageKey);

                optionsPages.Add(pageKey, optionsPage);
            }
            else
            {
                optionsPage = optionsPages[pageKey];
            }

            // Clear removes the previous page without disposing it, so it stays usable from the
            // cache.
            panel1.Controls.Clear();
            // Made visible once it is in the panel: Mono sets up a page's scroll bars when it becomes
            // visible, not when it is first laid out.
            optionsPage.Visible = false;
            panel1.Controls.Add(optionsPage);
            optionsPage.Visible = true;
            // This stores page rather than pageKey, so a Betfair start is remembered as Betfair.
            lastOptionsPage = page;

            // With three links in group 1, AlertsOptions (3) selects group 2 index 0 and
            // SportsMarketsFilters (2) selects group 1 index 2. Setting -1 clears the selection in
            // the other group.
            if ((int) page > navBarGroup1.ItemLinks.Count - 1)
            {
                navBarGroup2.SelectedLinkIndex = (int) page - navBarGroup1.ItemLinks.Count;
                navBarGroup1.SelectedLinkIndex = -1;
            }
            else
            {
                navBarGroup1.SelectedLinkIndex = (int) page;
                navBarGroup2.SelectedLinkIndex = -1;
            }
        }

        /// <summary>
        /// btnOk has no DialogResult, so the form stays open when saving fails.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            var saveResult = SaveAll();

            if (saveResult)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // This discards unsaved in-memory changes before Init runs on the reloaded settings.
            // The Escape key reaches this handler too, because btnCancel is the CancelButton.
            Settings.Current.Reload();
            Settings.Current.Init();

            DialogResult = DialogResult.Cancel;
            Close();
        }

        private bool SaveAll()
        {
            try
            {
                bool complete = true;

                foreach (var optionsPagePair in optionsPages)
                {
                    var page = optionsPagePair.Value;
                    // A failed validation stops at once, but pages enumerated earlier have already
                    // been saved.
                    if (!page.ValidateSettings())
                    {
                        return false;
                    }

                    // A failed save does not stop the loop; the remaining pages are still saved
                    // and the result becomes false.
                    if (!page.SaveSettings())
                    {
                        complete = false;
                        var message = "Error when saving settings!";
                        Log.Print(message, LogLevel.Error
                            );
                        MainForm.Instance.PrintStatus(message);
                    }
                }
                return complete;
            }
            catch (Exception ex)
            {
                Log.Print("OptionsForm.SaveAll: " + ex, LogLevel.Error);
                XtraMessageBox.Show("Error when saving options. Please contact support! Message: " + ex.Message, "Error when saving options", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
        }

        private void navBarControl_LinkPressed(object sender, NavBarLinkEventArgs e)
        {
            // Pressing the link that is already selected does nothing. Both nav bars share this
            // handler.
            if (e.Link.Group.SelectedLink == e.Link)
                return;

            // This assumes a page is already in the panel, which OptionsFormNew_Load puts there.
            var optionsPage = (OptionsPage)panel1.Controls[0];
            if (!optionsPage.ValidateSettings())
            {
                System.Windows.Forms.MessageBox.Show("Please correct the highlighted options", "Invalid settings");
            }
            else
            {

                // On invalid settings, the selection and the page stay where they were.
                e.Link.Group.SelectedLink = e.Link;
                ShowOptionPage(e.Link);
            }
        }
    }
}
