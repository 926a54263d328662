/*
 * Shows historic Betfair bets page by page in a read-only grid. The constructor loads a controller
 * with the main form's Betfair session token, binds the grid to the controller's data and applies
 * a short date format to four date columns. The Previous and Next buttons move the controller one
 * page, rebind the grid and refresh both buttons' enabled state from the controller's paging
 * flags.
 */
namespace ValnoLor.Client.Forms.SubForm
{
    using System;
    using System.Windows.Forms;

    using DevExpress.Utils;

    using ValnoLor.Client.Common;
    using ValnoLor.Client.Properties;
    using ValnoLor.Common;

    /// <summary>
    /// Shows historic Betfair Bets
    /// </summary>
    public partial class BetfairBetsForm : DevExpress.XtraEditors.XtraForm
    {
        private DevExpress.XtraGrid.GridControl gridBets;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewBets;
        private DevExpress.XtraEditors.SimpleButton btnClose;

        /// <summary>
        /// Created by the field initializer, which runs before the constructor body, so the
        /// controller exists when Load is called.
        /// </summary>
        private BetfairBetFormController m_Controller = new BetfairBetFormController();
        private DevExpress.XtraEditors.SimpleButton btnNext;
        private DevExpress.XtraEditors.SimpleButton btnPrevious;
        private System.ComponentModel.IContainer components = null;

        public BetfairBetsForm()
        {
            this.InitializeComponent();

            this.Icon = ResourcesHelper.BetfairIcon;

            // This needs MainForm.Instance and its Betfair client to exist already. The data is
            // fetched here, before the grid is bound.
            this.m_Controller.Load(MainForm.Instance.Betfair.SessionToken);

            // datasource can only be set after controller has been loaded
            this.gridBets.DataSource = this.m_Controller.Data;

            // These names must match the grid's column field names.
            var dateFields = new[] { "BetPlaced", "DateMatched", "DateSettled", "MatchStart" };

            foreach (var field in dateFields)
            {
                // Any exception while formatting one column is swallowed, so the loop still
                // formats the remaining fields.
                try
                {
                    // in case columns are not shown
                    this.gridViewBets.Columns[field].DisplayFormat.FormatType = FormatType.DateTime;
                    this.gridViewBets.Columns[field].DisplayFormat.FormatString =
                        ValnoLor.Common.Constants.Format.DATE_SHORT_WITH_YEAR;
                }
                catch (Exception)
                {
                }
            }

            // Runs after the date formats are set, so the column widths are fitted to the
            // formatted text.
            this.gridViewBets.BestFitColumns();
        }

        #region Paging event handlers
        private void btnPrevious_Click(object sender, EventArgs e)
        {            
            this.m_Controller.PreviousPage();
            // DataSource is reassigned after each page move, so the grid shows whatever Data now
            // holds.
            gridBets.DataSource = this.m_Controller.Data;
            // Both buttons are recomputed after every move. For example, stepping back to the
            // first page disables Previous and re-enables Next.
            this.btnPrevious.Enabled = this.m_Controller.MorePreviousPages;
            this.btnNext.Enabled = this.m_Controller.MoreNextPages;
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            this.m_Controller.NextPage();
            gridBets.DataSource = this.m_Controller.Data;
            this.btnPrevious.Enabled = this.m_Controller.MorePreviousPages;
            this.btnNext.Enabled = this.m_Controller.MoreNextPages;
        }

        private void btnClose2_Click(object sender, EventArgs e)
        {
            // btnClose is also the form's CancelButton, so pressing Escape clicks it and runs this
            // handler too.
            this.Close();
        }        
        #endregion

        #region InitializeComponent
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (this.components != null) )
            {
                this.components.Dispose();
            }
            base.Dispose( disposing );
        }
		
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BetfairBetsForm));
            this.gridBets = new DevExpress.XtraGrid.GridControl();
            this.gridViewBets = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.btnNext = new DevExpress.XtraEditors.SimpleButton();
            this.btnPrevious = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridBets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewBets)).BeginInit();
            this.SuspendLayout();
            // 
            // gridBets
            // 
            resources.ApplyResources(this.gridBets, "gridBets");
            // 
            // gridBets.EmbeddedNavigator
            // 
            this.gridBets.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.gridBets.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.gridBets.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.gridBets.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.gridBets.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.gridBets.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.gridBets.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.gridBets.MainView = this.gridViewBets;
            this.gridBets.Name = "gridBets";
            this.gridBets.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewBets});
            // 
            // gridViewBets
            // 
            this.gridViewBets.GridControl = this.gridBets;
            this.gridViewBets.Name = "gridViewBets";
            this.gridViewBets.OptionsBehavior.Editable = false;
            this.gridViewBets.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewBets.OptionsCustomization.AllowGroup = false;
            this.gridViewBets.OptionsView.ShowGroupPanel = false;
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnClose2_Click);
            // 
            // btnNext
            // 
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.Name = "btnNext";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnPrevious
            // 
            resources.ApplyResources(this.btnPrevious, "btnPrevious");
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // BetfairBetsForm
            // 
            this.CancelButton = this.btnClose;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.btnPrevious);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.gridBets);
            this.Name = "BetfairBetsForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            ((System.ComponentModel.ISupportInitialize)(this.gridBets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewBets)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
