namespace ValnoLor.Client.Forms.SubForm
{
    partial class BetfairBetsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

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

        private DevExpress.XtraGrid.GridControl gridBets;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewBets;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.SimpleButton btnNext;
        private DevExpress.XtraEditors.SimpleButton btnPrevious;
    }
}
