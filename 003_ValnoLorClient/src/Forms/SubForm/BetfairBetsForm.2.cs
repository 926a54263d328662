/*
 * Shows the bets of the logged-in Betfair session in a read-only grid, one page at a time. The
 * constructor loads the first page through a BetfairBetFormController using the main form's
 * Betfair session token and binds its Data to the grid. The Previous and Next handlers move the
 * controller's page, rebind Data and enable each button from the controller's page flags.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using ValnoLor.Common;
using ValnoLor.Client.Common;
using ValnoLor.Client.Properties;
using ValnoLor.BetfairAPI;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid.Drawing;

namespace ValnoLor.Client.Forms.SubForm
{
    public partial class BetfairBetsForm : XtraForm
    {
        public BetfairBetsForm()
        {
            InitializeComponent();

            Icon = Properties.ResourcesHelper.BetfairIcon;

            m_Controller.Load(MainForm.Instance.Betfair.SessionToken);
            // Load must run before this binding, because Data is read once here.
            gridBets.DataSource = m_Controller.Data;

            gridViewBets.Columns["BetPlaced"].DisplayFormat.FormatType = FormatType.DateTime;
            gridViewBets.Columns["DateMatched"].DisplayFormat.FormatType = FormatType.DateTime;
            gridViewBets.Columns["DateSettled"].DisplayFormat.FormatType = FormatType.DateTime;
            gridViewBets.Columns["BetPlaced"].DisplayFormat.FormatString = ValnoLor.Common.Constants.Format.DATE_SHORT_WITH_YEAR;
            gridViewBets.Columns["DateMatched"].DisplayFormat.FormatString = ValnoLor.Common.Constants.Format.DATE_SHORT_WITH_YEAR;
            gridViewBets.Columns["DateSettled"].DisplayFormat.FormatString = ValnoLor.Common.Constants.Format.DATE_SHORT_WITH_YEAR;
            // BestFitColumns comes after binding and after the date formats are set, so the column
            // widths fit the formatted text.
            gridViewBets.BestFitColumns();
        }


        #region Events
        private void btnPrevious_Click(object sender, EventArgs e)
        {
            m_Controller.PreviousPage();
            // Data is read again after the page change and reassigned, so the grid shows the new
            // page.
            gridBets.DataSource = m_Controller.Data;
            btnPrevious.Enabled = m_Controller.MorePreviousPages;
            btnNext.Enabled = m_Controller.MoreNextPages;
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            m_Controller.NextPage();
            gridBets.DataSource = m_Controller.Data;
            btnPrevious.Enabled = m_Controller.MorePreviousPages;
            btnNext.Enabled = m_Controller.MoreNextPages;
        }

        private void btnClose2_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        /// <summary>
        /// Initialized at its declaration, so it exists before the constructor body calls Load.
        /// </summary>
        private BetfairBetFormController m_Controller = new BetfairBetFormController();
    }
}
