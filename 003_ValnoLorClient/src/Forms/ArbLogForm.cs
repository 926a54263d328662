/*
 * Shows an arbitrage bet log in a DevExpress grid and lets the user edit, add, delete, reload and
 * save its rows. The grid is bound through bindingSource1 to the collection in Core.ArbLog.Data.
 * Grid and binding-source edit events set UnsavedChanges, which enables Apply and relabels the
 * Cancel button. Apply passes the bound collection to Core.ArbLog.Save and clears the flag only
 * when that returns true. Load and Cancel first go through CheckUnsavedChangesAndContinue, which
 * asks the user before pending edits are discarded.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using ValnoLor.Common.Constants;

namespace ValnoLor.Client.Forms
{
    public class ArbLogForm : XtraForm
    {
        /// <summary>
        /// Backing field for UnsavedChanges, starting false; set it through the property so the
        /// Apply and Cancel buttons stay in step with it.
        /// </summary>
        private bool m_UnsavedChanges = false;

        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn colEmpty;
        private DevExpress.XtraGrid.Columns.GridColumn col1Grouped;
        private DevExpress.XtraGrid.Columns.GridColumn col1Change;
        private DevExpress.XtraGrid.Columns.GridColumn col3Grouped;
        private DevExpress.XtraGrid.Columns.GridColumn col3Change;
        private DevExpress.XtraGrid.Columns.GridColumn col2Grouped;
        private DevExpress.XtraGrid.Columns.GridColumn col2Change;
        private DevExpress.XtraGrid.Columns.GridColumn colEmptyRight;
        private System.Windows.Forms.BindingSource bindingSource1;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnApply;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit repositoryItemMemoExNote;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEditArb;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEditOdds;
        private DevExpress.XtraEditors.SimpleButton btnNewRow;
        private DevExpress.XtraEditors.SimpleButton btnLoad;
        private DevExpress.XtraEditors.SimpleButton btnDeleteRow;
        private DevExpress.XtraGrid.Columns.GridColumn colBetDate;
        private DevExpress.XtraGrid.Columns.GridColumn colArbROI;
        private DevExpress.XtraGrid.Columns.GridColumn colStatus;
        private DevExpress.XtraGrid.Columns.GridColumn colParticipant1;
        private DevExpress.XtraGrid.Columns.GridColumn colParticipant2;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView advBandedGridView1;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
        private DevExpress.XtraGrid.Views.Layout.LayoutView layoutView1;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colBetDateD;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colMatchStartD;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colArbROId;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colParticipant1D;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colParticipant2D;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colEventD;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colSportD;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colStatusD;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colStake1D;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colStake2D;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colStake3D;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colOdds1D;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colOdds2D;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colOdds3D;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colBookie1D;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colBookie2D;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colBookie3D;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colProfitD;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colProfitBookie1D;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colProfitBookie2D;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colProfitBookie3D;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colNoteD;
        private DevExpress.XtraGrid.Columns.GridColumn colBookie1;
        private DevExpress.XtraGrid.Columns.GridColumn colBookie2;
        private DevExpress.XtraGrid.Columns.GridColumn colBookie3;
        private DevExpress.XtraGrid.Columns.GridColumn colOdds1;
        private DevExpress.XtraGrid.Columns.GridColumn colOdds2;
        private DevExpress.XtraGrid.Columns.GridColumn colOdds3;
        private DevExpress.XtraGrid.Columns.GridColumn colStake1;
        private DevExpress.XtraGrid.Columns.GridColumn colStake2;
        private DevExpress.XtraGrid.Columns.GridColumn colStake3;
        private DevExpress.XtraGrid.Columns.GridColumn colProfitBookie1;
        private DevExpress.XtraGrid.Columns.GridColumn colProfitBookie2;
        private DevExpress.XtraGrid.Columns.GridColumn colProfitBookie3;
        private DevExpress.XtraGrid.Columns.GridColumn colProfit;
        private DevExpress.XtraGrid.Columns.GridColumn colSport;
        private DevExpress.XtraGrid.Columns.GridColumn colEvent;
        private DevExpress.XtraGrid.Columns.GridColumn colMatchStart;
        private DevExpress.XtraGrid.Columns.GridColumn colNote;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colOddsTypeBookie1;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colOddsTypeBookie2;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colOddsTypeBookie3;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn1_1;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn2_1;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn3_1;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn4_1;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn5_1;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn6_1;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn7_1;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn8_1;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn9_1;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn10_1;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn11_1;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn14_1;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn15_1;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn16_1;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn18_1;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn19_1;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn20_1;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn21_1;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn22_1;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn23_1;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn24_1;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn26_1;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn1;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn1_2;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn1_3;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewCard layoutViewCard1;
        private DevExpress.XtraLayout.EmptySpaceItem item1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent builds the controls and wires every event handler below; the grid
        /// gets no data until the Load event runs RefreshGrid.
        /// </summary>
        public ArbLogForm()
        {
            InitializeComponent();
            this.Icon = global::ValnoLor.Client.Properties.Resources.ValnoLor;
        }

        /// <summary>
        /// Wired to the form's Load event, so the grid is filled the first time the form is shown.
        /// </summary>
        private void LogForm_Load(object sender, EventArgs e)
        {
            RefreshGrid();
        }

        /// <summary>
        /// Points the binding source at whatever collection Core.ArbLog.Data holds now, so call
        /// this again after any Core.ArbLog.Load to show the reloaded rows.
        /// </summary>
        internal void RefreshGrid()
        {
            bindingSource1.DataSource = Core.ArbLog.Data;

            gridControl1.DataSource = bindingSource1;
        }

        /// <summary>
        /// gridView1 is sorted by BetDate ascending, so the last row is the one with the latest bet
        /// date, not necessarily the last one added.
        /// </summary>
        public void MarkLastArb()
        {
            gridView1.MoveLast();
        }

        public bool UnsavedChanges
        {
            get
            {
                return m_UnsavedChanges;
            }
            // True enables Apply and labels the button Cancel; false disables Apply and labels it
            // Close. That button is also the form's CancelButton, so Escape goes through the same
            // check.
            set
            {
                m_UnsavedChanges = value;
                btnApply.Enabled = value;
                if (value)
                    btnCancel.Text = Properties.strings.ArbLogForm__CancelButton;
                else
                    btnCancel.Text = Properties.strings.ArbLogForm__CloseButton;
            }
        }

        /// <summary>
        /// Closes only when there are no pending edits or the user confirms with OK in the prompt.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (CheckUnsavedChangesAndContinue())
            {
                Close();
            }
        }

        /// <summary>
        /// The cast needs DataSource to be an ArbLogCollection, which RefreshGrid ensures; if Save
        /// returns false the flag stays set and Apply stays enabled so the user can retry.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            bool sucess = Core.ArbLog.Save((Core.ArbLogCollection)bindingSource1.DataSource);
            if (sucess)
                UnsavedChanges = false;
        }

        /// <summary>
        /// Any change to the current bound item counts as an unsaved edit.
        /// </summary>
        private void bindingSource1_CurrentItemChanged(object sender, EventArgs e)
        {
            UnsavedChanges = true;
        }

        /// <summary>
        /// Cell edits in the main view also mark the log as changed.
        /// </summary>
        private void gridView1_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            UnsavedChanges = true;
        }

        /// <summary>
        /// A committed row in the main view marks the log as changed too, covering rows added
        /// through the new-item row.
        /// </summary>
        private void gridView1_RowUpdated(object sender, DevExpress.XtraGrid.Views.Base.RowObjectEventArgs e)
        {
            UnsavedChanges = true;
        }

        /// <summary>
        /// Reloading replaces the bound collection with the stored log, so it runs only after the
        /// user agrees to drop pending edits.
        /// </summary>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            if (CheckUnsavedChangesAndContinue())
            {
                Core.ArbLog.Load();
                RefreshGrid();
            }
        }

        /// <summary>
        /// Returns true when nothing is pending or the user picks OK, and false only when the user
        /// picks Cancel in the OK/Cancel prompt.
        /// </summary>
        private bool CheckUnsavedChangesAndContinue()
        {
            if (UnsavedChanges)
            {
                DialogResult result = XtraMessageBox.Show(this,
                    global::ValnoLor.Client.Properties.strings.ArbLogForm_There_are_unsaved_changes__really_cancel_without_saving_,
                    global::ValnoLor.Client.Properties.strings.ArbLogForm_Cancel_without_saving_,
                    System.Windows.Forms.MessageBoxButtons.OKCancel,
                    System.Windows.Forms.MessageBoxIcon.Hand);
                if (result == DialogResult.Cancel)
                {
                    return false;
                }
            }
            return true;
        }

        private void btnNewRow_Click(object sender, EventArgs e)
        {
            AddRow(gridView1);
        }

        /// <summary>
        /// Builds a row with BetDate and MatchStart set to now, status New and sport Soccer, and
        /// hands it to Core.ArbLog.Add. On success the log is reloaded and rebound, then the editor
        /// opens on the last row. For example, if every other row has an earlier BetDate, the
        /// ascending BetDate sort puts the new row last.
        /// </summary>
        private void AddRow(GridView view)
        {
            Core.ArbLogRow newRow = new Core.ArbLogRow();
            newRow.BetDate = DateTime.Now;
            newRow.Status = ArbLogStatus.New;
            newRow.MatchStart = DateTime.Now;
            newRow.Sport = SportEnum.Soccer;
            newRow.Status = ArbLogStatus.New;

            // Nothing in the grid changes when Add returns false.
            bool success = Core.ArbLog.Add(newRow);

            if (success)
            {
                Core.ArbLog.Load();
                RefreshGrid();
                gridView1.MoveLast();
                gridView1.ShowEditor();
            }
        }

        /// <summary>
        /// Flags the editor as modified when it opens on the new-item row, so leaving the cell
        /// still posts its value and the row gets created.
        /// </summary>
        private void gridView1_ShownEditor(object sender, EventArgs e)
        {
            GridView view = sender as GridView;
            if (view.IsNewItemRow(view.FocusedRowHandle)) view.ActiveEditor.IsModified = true;
        }

        /// <summary>
        /// Stamps the current time into BetDate for a row started from the grid's "New Arb" row.
        /// </summary>
        private void gridView1_InitNewRow(object sender, DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs e)
        {
            gridView1.SetRowCellValue(e.RowHandle, colBetDate, DateTime.Now);
        }

        /// <summary>
        /// Supplies the object the binding source inserts for a new item, with BetDate now and
        /// status New.
        /// </summary>
        private void bindingSource1_AddingNew(object sender, System.ComponentModel.AddingNewEventArgs e)
        {
            Core.ArbLogRow row = new Core.ArbLogRow();
            row.BetDate = DateTime.Now;
            row.Status = ArbLogStatus.New;
            e.NewObject = row;
        }

        /// <summary>
        /// Position is -1 when the list is empty, so the guard stops RemoveCurrent on an empty
        /// list. Only the single current item is removed, and the editor is then reopened on the
        /// row that gets focus.
        /// </summary>
        private void btnDeleteRow_Click(object sender, EventArgs e)
        {
            if (bindingSource1.Position >= 0)
                bindingSource1.RemoveCurrent();
            RefreshGrid();
            gridView1.ShowEditor();
        }

        /// <summary>
        /// The banded view hides its column headers, so each cell carries its own label: a column
        /// whose string form is "Odds1" showing "2.10" displays "Odds1: 2.10".
        /// </summary>
        private void advBandedGridView1_CustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
            e.DisplayText = e.Column.ToString() + ": " + e.DisplayText;
        }

        /// <summary>
        /// Disposes the designer container, which owns bindingSource1, before the base form
        /// releases its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup. gridView1 is the main view, sorted by BetDate ascending, with only
        /// BetDate, ArbROI, Participant1, Participant2 and Status visible. layoutView1 is the card
        /// template for the "Detail" level, with fields in 20-pixel rows and the BetDate, ArbROI
        /// and Status fields hidden. The date editor, odds editor, ArbROI editor and note memo are
        /// registered with gridControl1. This method also wires all event handlers and the form's
        /// Load event.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition1 = new DevExpress.XtraGrid.StyleFormatCondition();
            DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition2 = new DevExpress.XtraGrid.StyleFormatCondition();
            this.layoutView1 = new DevExpress.XtraGrid.Views.Layout.LayoutView();
            this.colBetDateD = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_layoutViewColumn1_1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.colMatchStartD = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.repositoryItemDateEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.layoutViewField_layoutViewColumn2_1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.colArbROId = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.repositoryItemTextEditArb = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.layoutViewField_layoutViewColumn3_1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.colParticipant1D = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_layoutViewColumn4_1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.colParticipant2D = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_layoutViewColumn5_1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.colEventD = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_layoutViewColumn6_1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.colSportD = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_layoutViewColumn7_1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.colStatusD = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_layoutViewColumn8_1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.colStake1D = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_layoutViewColumn9_1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.colStake2D = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_layoutViewColumn10_1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.colStake3D = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_layoutViewColumn11_1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.colOdds1D = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.repositoryItemTextEditOdds = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.layoutViewField_layoutViewColumn14_1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.colOdds2D = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_layoutViewColumn15_1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.colOdds3D = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_layoutViewColumn16_1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.colBookie1D = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_layoutViewColumn18_1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.colBookie2D = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_layoutViewColumn19_1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.colBookie3D = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_layoutViewColumn20_1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.colProfitD = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_layoutViewColumn21_1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.colProfitBookie1D = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_layoutViewColumn22_1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.colProfitBookie2D = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_layoutViewColumn23_1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.colProfitBookie3D = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_layoutViewColumn24_1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.colNoteD = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.repositoryItemMemoExNote = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.layoutViewField_layoutViewColumn26_1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.colOddsTypeBookie1 = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_layoutViewColumn1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.colOddsTypeBookie2 = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_layoutViewColumn1_2 = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.colOddsTypeBookie3 = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_layoutViewColumn1_3 = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colBetDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colArbROI = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colParticipant1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colParticipant2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBookie1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBookie2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBookie3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOdds1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOdds2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOdds3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStake1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStake2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStake3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colProfitBookie1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colProfitBookie2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colProfitBookie3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colProfit = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSport = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEvent = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMatchStart = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNote = new DevExpress.XtraGrid.Columns.GridColumn();
            this.advBandedGridView1 = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.layoutViewCard1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewCard();
            this.item1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.colEmpty = new DevExpress.XtraGrid.Columns.GridColumn();
            this.col1Grouped = new DevExpress.XtraGrid.Columns.GridColumn();
            this.col1Change = new DevExpress.XtraGrid.Columns.GridColumn();
            this.col3Grouped = new DevExpress.XtraGrid.Columns.GridColumn();
            this.col3Change = new DevExpress.XtraGrid.Columns.GridColumn();
            this.col2Grouped = new DevExpress.XtraGrid.Columns.GridColumn();
            this.col2Change = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEmptyRight = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnApply = new DevExpress.XtraEditors.SimpleButton();
            this.btnNewRow = new DevExpress.XtraEditors.SimpleButton();
            this.btnLoad = new DevExpress.XtraEditors.SimpleButton();
            this.btnDeleteRow = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.layoutView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn1_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn2_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditArb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn3_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn4_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn5_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn6_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn7_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn8_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn9_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn10_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn11_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditOdds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn14_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn15_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn16_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn18_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn19_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn20_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn21_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn22_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn23_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn24_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoExNote)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn26_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn1_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn1_3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advBandedGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewCard1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.item1)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutView1
            // 
            this.layoutView1.CardHorzInterval = 1;
            this.layoutView1.CardMinSize = new System.Drawing.Size(678, 180);
            this.layoutView1.CardVertInterval = 1;
            this.layoutView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.LayoutViewColumn[] {
            this.colBetDateD,
            this.colMatchStartD,
            this.colArbROId,
            this.colParticipant1D,
            this.colParticipant2D,
            this.colEventD,
            this.colSportD,
            this.colStatusD,
            this.colStake1D,
            this.colStake2D,
            this.colStake3D,
            this.colOdds1D,
            this.colOdds2D,
            this.colOdds3D,
            this.colBookie1D,
            this.colBookie2D,
            this.colBookie3D,
            this.colProfitD,
            this.colProfitBookie1D,
            this.colProfitBookie2D,
            this.colProfitBookie3D,
            this.colNoteD,
            this.colOddsTypeBookie1,
            this.colOddsTypeBookie2,
            this.colOddsTypeBookie3});
            this.layoutView1.GridControl = this.gridControl1;
            this.layoutView1.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutViewField_layoutViewColumn3_1,
            this.layoutViewField_layoutViewColumn1_1,
            this.layoutViewField_layoutViewColumn8_1});
            this.layoutView1.Name = "layoutView1";
            this.layoutView1.OptionsCustomization.AllowFilter = false;
            this.layoutView1.OptionsCustomization.AllowSort = false;
            this.layoutView1.OptionsView.CardsAlignment = DevExpress.XtraGrid.Views.Layout.CardsAlignment.Near;
            this.layoutView1.OptionsView.ContentAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.layoutView1.OptionsView.FocusRectStyle = DevExpress.XtraGrid.Views.Layout.FocusRectStyle.None;
            this.layoutView1.OptionsView.ShowCardCaption = false;
            this.layoutView1.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.layoutView1.OptionsView.ShowHeaderPanel = false;
            this.layoutView1.TemplateCard = this.layoutViewCard1;
            // 
            // colBetDateD
            // 
            this.colBetDateD.FieldName = "BetDate";
            this.colBetDateD.LayoutViewField = this.layoutViewField_layoutViewColumn1_1;
            this.colBetDateD.Name = "colBetDateD";
            // 
            // layoutViewField_layoutViewColumn1_1
            // 
            this.layoutViewField_layoutViewColumn1_1.EditorPreferredWidth = 20;
            this.layoutViewField_layoutViewColumn1_1.Location = new System.Drawing.Point(0, 0);
            this.layoutViewField_layoutViewColumn1_1.Name = "layoutViewField_layoutViewColumn1_1";
            this.layoutViewField_layoutViewColumn1_1.Size = new System.Drawing.Size(927, 200);
            this.layoutViewField_layoutViewColumn1_1.TextSize = new System.Drawing.Size(70, 13);
            this.layoutViewField_layoutViewColumn1_1.TextToControlDistance = 5;
            // 
            // colMatchStartD
            // 
            this.colMatchStartD.ColumnEdit = this.repositoryItemDateEdit1;
            this.colMatchStartD.DisplayFormat.FormatString = "dd MMM yy HH:mm";
            this.colMatchStartD.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colMatchStartD.FieldName = "MatchStart";
            this.colMatchStartD.LayoutViewField = this.layoutViewField_layoutViewColumn2_1;
            this.colMatchStartD.Name = "colMatchStartD";
            // 
            // repositoryItemDateEdit1
            // 
            this.repositoryItemDateEdit1.AutoHeight = false;
            this.repositoryItemDateEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "", -1, true, false, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "", null, null, true)});
            this.repositoryItemDateEdit1.DisplayFormat.FormatString = "dd MMM yy HH:mm";
            this.repositoryItemDateEdit1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemDateEdit1.EditFormat.FormatString = "dd MMM yy HH:mm";
            this.repositoryItemDateEdit1.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemDateEdit1.Mask.EditMask = "dd MMM yy HH:mm";
            this.repositoryItemDateEdit1.Name = "repositoryItemDateEdit1";
            this.repositoryItemDateEdit1.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // layoutViewField_layoutViewColumn2_1
            // 
            this.layoutViewField_layoutViewColumn2_1.EditorPreferredWidth = 878;
            this.layoutViewField_layoutViewColumn2_1.Location = new System.Drawing.Point(0, 0);
            this.layoutViewField_layoutViewColumn2_1.Name = "layoutViewField_layoutViewColumn2_1";
            this.layoutViewField_layoutViewColumn2_1.Size = new System.Drawing.Size(947, 20);
            this.layoutViewField_layoutViewColumn2_1.TextSize = new System.Drawing.Size(60, 13);
            this.layoutViewField_layoutViewColumn2_1.TextToControlDistance = 5;
            // 
            // colArbROId
            // 
            this.colArbROId.ColumnEdit = this.repositoryItemTextEditArb;
            this.colArbROId.DisplayFormat.FormatString = "0.0#'%'";
            this.colArbROId.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colArbROId.FieldName = "ArbROI";
            this.colArbROId.LayoutViewField = this.layoutViewField_layoutViewColumn3_1;
            this.colArbROId.Name = "colArbROId";
            // 
            // repositoryItemTextEditArb
            // 
            this.repositoryItemTextEditArb.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.repositoryItemTextEditArb.AutoHeight = false;
            this.repositoryItemTextEditArb.DisplayFormat.FormatString = "0.00'%'";
            this.repositoryItemTextEditArb.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemTextEditArb.EditFormat.FormatString = "0.00";
            this.repositoryItemTextEditArb.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemTextEditArb.MaxLength = 5;
            this.repositoryItemTextEditArb.Name = "repositoryItemTextEditArb";
            // 
            // layoutViewField_layoutViewColumn3_1
            // 
            this.layoutViewField_layoutViewColumn3_1.EditorPreferredWidth = 20;
            this.layoutViewField_layoutViewColumn3_1.Location = new System.Drawing.Point(0, 0);
            this.layoutViewField_layoutViewColumn3_1.Name = "layoutViewField_layoutViewColumn3_1";
            this.layoutViewField_layoutViewColumn3_1.Size = new System.Drawing.Size(927, 200);
            this.layoutViewField_layoutViewColumn3_1.TextSize = new System.Drawing.Size(70, 13);
            this.layoutViewField_layoutViewColumn3_1.TextToControlDistance = 5;
            // 
            // colParticipant1D
            // 
            this.colParticipant1D.FieldName = "Participant1";
            this.colParticipant1D.LayoutViewField = this.layoutViewField_layoutViewColumn4_1;
            this.colParticipant1D.Name = "colParticipant1D";
            // 
            // layoutViewField_layoutViewColumn4_1
            // 
            this.layoutViewField_layoutViewColumn4_1.EditorPreferredWidth = 290;
            this.layoutViewField_layoutViewColumn4_1.Location = new System.Drawing.Point(0, 40);
            this.layoutViewField_layoutViewColumn4_1.Name = "layoutViewField_layoutViewColumn4_1";
            this.layoutViewField_layoutViewColumn4_1.Size = new System.Drawing.Size(294, 20);
            this.layoutViewField_layoutViewColumn4_1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutViewField_layoutViewColumn4_1.TextToControlDistance = 0;
            this.layoutViewField_layoutViewColumn4_1.TextVisible = false;
            // 
            // colParticipant2D
            // 
            this.colParticipant2D.FieldName = "Participant2";
            this.colParticipant2D.LayoutViewField = this.layoutViewField_layoutViewColumn5_1;
            this.colParticipant2D.Name = "colParticipant2D";
            // 
            // layoutViewField_layoutViewColumn5_1
            // 
            this.layoutViewField_layoutViewColumn5_1.EditorPreferredWidth = 338;
            this.layoutViewField_layoutViewColumn5_1.Location = new System.Drawing.Point(605, 40);
            this.layoutViewField_layoutViewColumn5_1.Name = "layoutViewField_layoutViewColumn5_1";
            this.layoutViewField_layoutViewColumn5_1.Size = new System.Drawing.Size(342, 20);
            this.layoutViewField_layoutViewColumn5_1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutViewField_layoutViewColumn5_1.TextToControlDistance = 0;
            this.layoutViewField_layoutViewColumn5_1.TextVisible = false;
            // 
            // colEventD
            // 
            this.colEventD.FieldName = "Event";
            this.colEventD.LayoutViewField = this.layoutViewField_layoutViewColumn6_1;
            this.colEventD.Name = "colEventD";
            this.colEventD.Width = 515;
            // 
            // layoutViewField_layoutViewColumn6_1
            // 
            this.layoutViewField_layoutViewColumn6_1.EditorPreferredWidth = 649;
            this.layoutViewField_layoutViewColumn6_1.Location = new System.Drawing.Point(294, 20);
            this.layoutViewField_layoutViewColumn6_1.Name = "layoutViewField_layoutViewColumn6_1";
            this.layoutViewField_layoutViewColumn6_1.Size = new System.Drawing.Size(653, 20);
            this.layoutViewField_layoutViewColumn6_1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutViewField_layoutViewColumn6_1.TextToControlDistance = 0;
            this.layoutViewField_layoutViewColumn6_1.TextVisible = false;
            // 
            // colSportD
            // 
            this.colSportD.FieldName = "Sport";
            this.colSportD.LayoutViewField = this.layoutViewField_layoutViewColumn7_1;
            this.colSportD.Name = "colSportD";
            // 
            // layoutViewField_layoutViewColumn7_1
            // 
            this.layoutViewField_layoutViewColumn7_1.EditorPreferredWidth = 290;
            this.layoutViewField_layoutViewColumn7_1.Location = new System.Drawing.Point(0, 20);
            this.layoutViewField_layoutViewColumn7_1.Name = "layoutViewField_layoutViewColumn7_1";
            this.layoutViewField_layoutViewColumn7_1.Size = new System.Drawing.Size(294, 20);
            this.layoutViewField_layoutViewColumn7_1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutViewField_layoutViewColumn7_1.TextToControlDistance = 0;
            this.layoutViewField_layoutViewColumn7_1.TextVisible = false;
            // 
            // colStatusD
            // 
            this.colStatusD.FieldName = "Status";
            this.colStatusD.LayoutViewField = this.layoutViewField_layoutViewColumn8_1;
            this.colStatusD.Name = "colStatusD";
            // 
            // layoutViewField_layoutViewColumn8_1
            // 
            this.layoutViewField_layoutViewColumn8_1.EditorPreferredWidth = 20;
            this.layoutViewField_layoutViewColumn8_1.Location = new System.Drawing.Point(0, 0);
            this.layoutViewField_layoutViewColumn8_1.Name = "layoutViewField_layoutViewColumn8_1";
            this.layoutViewField_layoutViewColumn8_1.Size = new System.Drawing.Size(927, 200);
            this.layoutViewField_layoutViewColumn8_1.TextSize = new System.Drawing.Size(70, 13);
            this.layoutViewField_layoutViewColumn8_1.TextToControlDistance = 5;
            // 
            // colStake1D
            // 
            this.colStake1D.Caption = "Stake";
            this.colStake1D.DisplayFormat.FormatString = "0.#0";
            this.colStake1D.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colStake1D.FieldName = "Stake1";
            this.colStake1D.LayoutViewField = this.layoutViewField_layoutViewColumn9_1;
            this.colStake1D.Name = "colStake1D";
            // 
            // layoutViewField_layoutViewColumn9_1
            // 
            this.layoutViewField_layoutViewColumn9_1.EditorPreferredWidth = 225;
            this.layoutViewField_layoutViewColumn9_1.Location = new System.Drawing.Point(0, 120);
            this.layoutViewField_layoutViewColumn9_1.Name = "layoutViewField_layoutViewColumn9_1";
            this.layoutViewField_layoutViewColumn9_1.Size = new System.Drawing.Size(294, 20);
            this.layoutViewField_layoutViewColumn9_1.TextSize = new System.Drawing.Size(60, 13);
            this.layoutViewField_layoutViewColumn9_1.TextToControlDistance = 5;
            // 
            // colStake2D
            // 
            this.colStake2D.Caption = "Stake";
            this.colStake2D.DisplayFormat.FormatString = "0.##";
            this.colStake2D.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colStake2D.FieldName = "Stake2";
            this.colStake2D.LayoutViewField = this.layoutViewField_layoutViewColumn10_1;
            this.colStake2D.Name = "colStake2D";
            // 
            // layoutViewField_layoutViewColumn10_1
            // 
            this.layoutViewField_layoutViewColumn10_1.EditorPreferredWidth = 242;
            this.layoutViewField_layoutViewColumn10_1.Location = new System.Drawing.Point(294, 120);
            this.layoutViewField_layoutViewColumn10_1.Name = "layoutViewField_layoutViewColumn10_1";
            this.layoutViewField_layoutViewColumn10_1.Size = new System.Drawing.Size(311, 20);
            this.layoutViewField_layoutViewColumn10_1.TextSize = new System.Drawing.Size(60, 13);
            this.layoutViewField_layoutViewColumn10_1.TextToControlDistance = 5;
            // 
            // colStake3D
            // 
            this.colStake3D.Caption = "Stake";
            this.colStake3D.DisplayFormat.FormatString = "0.00";
            this.colStake3D.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colStake3D.FieldName = "Stake3";
            this.colStake3D.LayoutViewField = this.layoutViewField_layoutViewColumn11_1;
            this.colStake3D.Name = "colStake3D";
            // 
            // layoutViewField_layoutViewColumn11_1
            // 
            this.layoutViewField_layoutViewColumn11_1.EditorPreferredWidth = 273;
            this.layoutViewField_layoutViewColumn11_1.Location = new System.Drawing.Point(605, 120);
            this.layoutViewField_layoutViewColumn11_1.Name = "layoutViewField_layoutViewColumn11_1";
            this.layoutViewField_layoutViewColumn11_1.Size = new System.Drawing.Size(342, 20);
            this.layoutViewField_layoutViewColumn11_1.TextSize = new System.Drawing.Size(60, 13);
            this.layoutViewField_layoutViewColumn11_1.TextToControlDistance = 5;
            // 
            // colOdds1D
            // 
            this.colOdds1D.Caption = "Odds";
            this.colOdds1D.ColumnEdit = this.repositoryItemTextEditOdds;
            this.colOdds1D.DisplayFormat.FormatString = "0.00";
            this.colOdds1D.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colOdds1D.FieldName = "Odds1";
            this.colOdds1D.LayoutViewField = this.layoutViewField_layoutViewColumn14_1;
            this.colOdds1D.Name = "colOdds1D";
            // 
            // repositoryItemTextEditOdds
            // 
            this.repositoryItemTextEditOdds.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemTextEditOdds.AutoHeight = false;
            this.repositoryItemTextEditOdds.DisplayFormat.FormatString = "0.00";
            this.repositoryItemTextEditOdds.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemTextEditOdds.EditFormat.FormatString = "0.00";
            this.repositoryItemTextEditOdds.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemTextEditOdds.Mask.EditMask = "0.00";
            this.repositoryItemTextEditOdds.Mask.ShowPlaceHolders = false;
            this.repositoryItemTextEditOdds.Name = "repositoryItemTextEditOdds";
            // 
            // layoutViewField_layoutViewColumn14_1
            // 
            this.layoutViewField_layoutViewColumn14_1.EditorPreferredWidth = 225;
            this.layoutViewField_layoutViewColumn14_1.Location = new System.Drawing.Point(0, 100);
            this.layoutViewField_layoutViewColumn14_1.Name = "layoutViewField_layoutViewColumn14_1";
            this.layoutViewField_layoutViewColumn14_1.Size = new System.Drawing.Size(294, 20);
            this.layoutViewField_layoutViewColumn14_1.TextSize = new System.Drawing.Size(60, 13);
            this.layoutViewField_layoutViewColumn14_1.TextToControlDistance = 5;
            // 
            // colOdds2D
            // 
            this.colOdds2D.Caption = "Odds";
            this.colOdds2D.ColumnEdit = this.repositoryItemTextEditOdds;
            this.colOdds2D.DisplayFormat.FormatString = "0.00";
            this.colOdds2D.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colOdds2D.FieldName = "Odds2";
            this.colOdds2D.LayoutViewField = this.layoutViewField_layoutViewColumn15_1;
            this.colOdds2D.Name = "colOdds2D";
            // 
            // layoutViewField_layoutViewColumn15_1
            // 
            this.layoutViewField_layoutViewColumn15_1.EditorPreferredWidth = 242;
            this.layoutViewField_layoutViewColumn15_1.Location = new System.Drawing.Point(294, 100);
            this.layoutViewField_layoutViewColumn15_1.Name = "layoutViewField_layoutViewColumn15_1";
            this.layoutViewField_layoutViewColumn15_1.Size = new System.Drawing.Size(311, 20);
            this.layoutViewField_layoutViewColumn15_1.TextSize = new System.Drawing.Size(60, 13);
            this.layoutViewField_layoutViewColumn15_1.TextToControlDistance = 5;
            // 
            // colOdds3D
            // 
            this.colOdds3D.Caption = "Odds";
            this.colOdds3D.ColumnEdit = this.repositoryItemTextEditOdds;
            this.colOdds3D.DisplayFormat.FormatString = "0.00";
            this.colOdds3D.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colOdds3D.FieldName = "Odds3";
            this.colOdds3D.LayoutViewField = this.layoutViewField_layoutViewColumn16_1;
            this.colOdds3D.Name = "colOdds3D";
            // 
            // layoutViewField_layoutViewColumn16_1
            // 
            this.layoutViewField_layoutViewColumn16_1.EditorPreferredWidth = 273;
            this.layoutViewField_layoutViewColumn16_1.Location = new System.Drawing.Point(605, 100);
            this.layoutViewField_layoutViewColumn16_1.Name = "layoutViewField_layoutViewColumn16_1";
            this.layoutViewField_layoutViewColumn16_1.Size = new System.Drawing.Size(342, 20);
            this.layoutViewField_layoutViewColumn16_1.TextSize = new System.Drawing.Size(60, 13);
            this.layoutViewField_layoutViewColumn16_1.TextToControlDistance = 5;
            // 
            // colBookie1D
            // 
            this.colBookie1D.AppearanceCell.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colBookie1D.AppearanceCell.Options.UseFont = true;
            this.colBookie1D.FieldName = "Bookie1";
            this.colBookie1D.LayoutViewField = this.layoutViewField_layoutViewColumn18_1;
            this.colBookie1D.Name = "colBookie1D";
            // 
            // layoutViewField_layoutViewColumn18_1
            // 
            this.layoutViewField_layoutViewColumn18_1.EditorPreferredWidth = 290;
            this.layoutViewField_layoutViewColumn18_1.Location = new System.Drawing.Point(0, 80);
            this.layoutViewField_layoutViewColumn18_1.Name = "layoutViewField_layoutViewColumn18_1";
            this.layoutViewField_layoutViewColumn18_1.Size = new System.Drawing.Size(294, 20);
            this.layoutViewField_layoutViewColumn18_1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutViewField_layoutViewColumn18_1.TextToControlDistance = 0;
            this.layoutViewField_layoutViewColumn18_1.TextVisible = false;
            // 
            // colBookie2D
            // 
            this.colBookie2D.AppearanceCell.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colBookie2D.AppearanceCell.Options.UseFont = true;
            this.colBookie2D.FieldName = "Bookie2";
            this.colBookie2D.LayoutViewField = this.layoutViewField_layoutViewColumn19_1;
            this.colBookie2D.Name = "colBookie2D";
            // 
            // layoutViewField_layoutViewColumn19_1
            // 
            this.layoutViewField_layoutViewColumn19_1.EditorPreferredWidth = 307;
            this.layoutViewField_layoutViewColumn19_1.Location = new System.Drawing.Point(294, 80);
            this.layoutViewField_layoutViewColumn19_1.Name = "layoutViewField_layoutViewColumn19_1";
            this.layoutViewField_layoutViewColumn19_1.Size = new System.Drawing.Size(311, 20);
            this.layoutViewField_layoutViewColumn19_1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutViewField_layoutViewColumn19_1.TextToControlDistance = 0;
            this.layoutViewField_layoutViewColumn19_1.TextVisible = false;
            // 
            // colBookie3D
            // 
            this.colBookie3D.AppearanceCell.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colBookie3D.AppearanceCell.Options.UseFont = true;
            this.colBookie3D.FieldName = "Bookie3";
            this.colBookie3D.LayoutViewField = this.layoutViewField_layoutViewColumn20_1;
            this.colBookie3D.Name = "colBookie3D";
            // 
            // layoutViewField_layoutViewColumn20_1
            // 
            this.layoutViewField_layoutViewColumn20_1.EditorPreferredWidth = 338;
            this.layoutViewField_layoutViewColumn20_1.Location = new System.Drawing.Point(605, 80);
            this.layoutViewField_layoutViewColumn20_1.Name = "layoutViewField_layoutViewColumn20_1";
            this.layoutViewField_layoutViewColumn20_1.Size = new System.Drawing.Size(342, 20);
            this.layoutViewField_layoutViewColumn20_1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutViewField_layoutViewColumn20_1.TextToControlDistance = 0;
            this.layoutViewField_layoutViewColumn20_1.TextVisible = false;
            // 
            // colProfitD
            // 
            this.colProfitD.Caption = "Total Profit";
            this.colProfitD.DisplayFormat.FormatString = "0.00";
            this.colProfitD.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colProfitD.FieldName = "Profit";
            this.colProfitD.LayoutViewField = this.layoutViewField_layoutViewColumn21_1;
            this.colProfitD.Name = "colProfitD";
            this.colProfitD.OptionsColumn.ReadOnly = true;
            // 
            // layoutViewField_layoutViewColumn21_1
            // 
            this.layoutViewField_layoutViewColumn21_1.EditorPreferredWidth = 878;
            this.layoutViewField_layoutViewColumn21_1.Location = new System.Drawing.Point(0, 160);
            this.layoutViewField_layoutViewColumn21_1.Name = "layoutViewField_layoutViewColumn21_1";
            this.layoutViewField_layoutViewColumn21_1.Size = new System.Drawing.Size(947, 20);
            this.layoutViewField_layoutViewColumn21_1.TextSize = new System.Drawing.Size(60, 13);
            this.layoutViewField_layoutViewColumn21_1.TextToControlDistance = 5;
            // 
            // colProfitBookie1D
            // 
            this.colProfitBookie1D.Caption = "Profit";
            this.colProfitBookie1D.DisplayFormat.FormatString = "0.00";
            this.colProfitBookie1D.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colProfitBookie1D.FieldName = "ProfitBookie1";
            this.colProfitBookie1D.LayoutViewField = this.layoutViewField_layoutViewColumn22_1;
            this.colProfitBookie1D.Name = "colProfitBookie1D";
            // 
            // layoutViewField_layoutViewColumn22_1
            // 
            this.layoutViewField_layoutViewColumn22_1.EditorPreferredWidth = 225;
            this.layoutViewField_layoutViewColumn22_1.Location = new System.Drawing.Point(0, 140);
            this.layoutViewField_layoutViewColumn22_1.Name = "layoutViewField_layoutViewColumn22_1";
            this.layoutViewField_layoutViewColumn22_1.Size = new System.Drawing.Size(294, 20);
            this.layoutViewField_layoutViewColumn22_1.TextSize = new System.Drawing.Size(60, 13);
            this.layoutViewField_layoutViewColumn22_1.TextToControlDistance = 5;
            // 
            // colProfitBookie2D
            // 
            this.colProfitBookie2D.Caption = "Profit";
            this.colProfitBookie2D.DisplayFormat.FormatString = "0.00";
            this.colProfitBookie2D.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colProfitBookie2D.FieldName = "ProfitBookie2";
            this.colProfitBookie2D.LayoutViewField = this.layoutViewField_layoutViewColumn23_1;
            this.colProfitBookie2D.Name = "colProfitBookie2D";
            // 
            // layoutViewField_layoutViewColumn23_1
            // 
            this.layoutViewField_layoutViewColumn23_1.EditorPreferredWidth = 242;
            this.layoutViewField_layoutViewColumn23_1.Location = new System.Drawing.Point(294, 140);
            this.layoutViewField_layoutViewColumn23_1.Name = "layoutViewField_layoutViewColumn23_1";
            this.layoutViewField_layoutViewColumn23_1.Size = new System.Drawing.Size(311, 20);
            this.layoutViewField_layoutViewColumn23_1.TextSize = new System.Drawing.Size(60, 13);
            this.layoutViewField_layoutViewColumn23_1.TextToControlDistance = 5;
            // 
            // colProfitBookie3D
            // 
            this.colProfitBookie3D.Caption = "Profit";
            this.colProfitBookie3D.DisplayFormat.FormatString = "0.00";
            this.colProfitBookie3D.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colProfitBookie3D.FieldName = "ProfitBookie3";
            this.colProfitBookie3D.LayoutViewField = this.layoutViewField_layoutViewColumn24_1;
            this.colProfitBookie3D.Name = "colProfitBookie3D";
            // 
            // layoutViewField_layoutViewColumn24_1
            // 
            this.layoutViewField_layoutViewColumn24_1.EditorPreferredWidth = 273;
            this.layoutViewField_layoutViewColumn24_1.Location = new System.Drawing.Point(605, 140);
            this.layoutViewField_layoutViewColumn24_1.Name = "layoutViewField_layoutViewColumn24_1";
            this.layoutViewField_layoutViewColumn24_1.Size = new System.Drawing.Size(342, 20);
            this.layoutViewField_layoutViewColumn24_1.TextSize = new System.Drawing.Size(60, 13);
            this.layoutViewField_layoutViewColumn24_1.TextToControlDistance = 5;
            // 
            // colNoteD
            // 
            this.colNoteD.ColumnEdit = this.repositoryItemMemoExNote;
            this.colNoteD.FieldName = "Note";
            this.colNoteD.LayoutViewField = this.layoutViewField_layoutViewColumn26_1;
            this.colNoteD.Name = "colNoteD";
            // 
            // repositoryItemMemoExNote
            // 
            this.repositoryItemMemoExNote.AutoHeight = false;
            this.repositoryItemMemoExNote.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemMemoExNote.Name = "repositoryItemMemoExNote";
            this.repositoryItemMemoExNote.PopupFormMinSize = new System.Drawing.Size(400, 100);
            this.repositoryItemMemoExNote.PopupFormSize = new System.Drawing.Size(600, 120);
            this.repositoryItemMemoExNote.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.repositoryItemMemoExNote.ShowIcon = false;
            this.repositoryItemMemoExNote.WordWrap = false;
            // 
            // layoutViewField_layoutViewColumn26_1
            // 
            this.layoutViewField_layoutViewColumn26_1.EditorPreferredWidth = 878;
            this.layoutViewField_layoutViewColumn26_1.Location = new System.Drawing.Point(0, 180);
            this.layoutViewField_layoutViewColumn26_1.Name = "layoutViewField_layoutViewColumn26_1";
            this.layoutViewField_layoutViewColumn26_1.Size = new System.Drawing.Size(947, 20);
            this.layoutViewField_layoutViewColumn26_1.TextSize = new System.Drawing.Size(60, 13);
            this.layoutViewField_layoutViewColumn26_1.TextToControlDistance = 5;
            // 
            // colOddsTypeBookie1
            // 
            this.colOddsTypeBookie1.FieldName = "OddsTypeBookie1";
            this.colOddsTypeBookie1.LayoutViewField = this.layoutViewField_layoutViewColumn1;
            this.colOddsTypeBookie1.Name = "colOddsTypeBookie1";
            // 
            // layoutViewField_layoutViewColumn1
            // 
            this.layoutViewField_layoutViewColumn1.EditorPreferredWidth = 290;
            this.layoutViewField_layoutViewColumn1.Location = new System.Drawing.Point(0, 60);
            this.layoutViewField_layoutViewColumn1.Name = "layoutViewField_layoutViewColumn1";
            this.layoutViewField_layoutViewColumn1.Size = new System.Drawing.Size(294, 20);
            this.layoutViewField_layoutViewColumn1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutViewField_layoutViewColumn1.TextToControlDistance = 0;
            this.layoutViewField_layoutViewColumn1.TextVisible = false;
            // 
            // colOddsTypeBookie2
            // 
            this.colOddsTypeBookie2.FieldName = "OddsTypeBookie2";
            this.colOddsTypeBookie2.LayoutViewField = this.layoutViewField_layoutViewColumn1_2;
            this.colOddsTypeBookie2.Name = "colOddsTypeBookie2";
            // 
            // layoutViewField_layoutViewColumn1_2
            // 
            this.layoutViewField_layoutViewColumn1_2.EditorPreferredWidth = 307;
            this.layoutViewField_layoutViewColumn1_2.Location = new System.Drawing.Point(294, 60);
            this.layoutViewField_layoutViewColumn1_2.Name = "layoutViewField_layoutViewColumn1_2";
            this.layoutViewField_layoutViewColumn1_2.Size = new System.Drawing.Size(311, 20);
            this.layoutViewField_layoutViewColumn1_2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutViewField_layoutViewColumn1_2.TextToControlDistance = 0;
            this.layoutViewField_layoutViewColumn1_2.TextVisible = false;
            // 
            // colOddsTypeBookie3
            // 
            this.colOddsTypeBookie3.FieldName = "OddsTypeBookie3";
            this.colOddsTypeBookie3.LayoutViewField = this.layoutViewField_layoutViewColumn1_3;
            this.colOddsTypeBookie3.Name = "colOddsTypeBookie3";
            // 
            // layoutViewField_layoutViewColumn1_3
            // 
            this.layoutViewField_layoutViewColumn1_3.EditorPreferredWidth = 338;
            this.layoutViewField_layoutViewColumn1_3.Location = new System.Drawing.Point(605, 60);
            this.layoutViewField_layoutViewColumn1_3.Name = "layoutViewField_layoutViewColumn1_3";
            this.layoutViewField_layoutViewColumn1_3.Size = new System.Drawing.Size(342, 20);
            this.layoutViewField_layoutViewColumn1_3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutViewField_layoutViewColumn1_3.TextToControlDistance = 0;
            this.layoutViewField_layoutViewColumn1_3.TextVisible = false;
            // 
            // gridControl1
            // 
            this.gridControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControl1.DataSource = this.bindingSource1;
            gridLevelNode1.LevelTemplate = this.layoutView1;
            gridLevelNode1.RelationName = "Detail";
            this.gridControl1.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gridControl1.Location = new System.Drawing.Point(12, 12);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemDateEdit1,
            this.repositoryItemMemoExNote,
            this.repositoryItemTextEditArb,
            this.repositoryItemTextEditOdds});
            this.gridControl1.Size = new System.Drawing.Size(1175, 425);
            this.gridControl1.TabIndex = 3;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1,
            this.advBandedGridView1,
            this.layoutView1});
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(ValnoLor.Client.Core.ArbLogRow);
            this.bindingSource1.AddingNew += new System.ComponentModel.AddingNewEventHandler(this.bindingSource1_AddingNew);
            this.bindingSource1.CurrentItemChanged += new System.EventHandler(this.bindingSource1_CurrentItemChanged);
            // 
            // gridView1
            // 
            this.gridView1.BestFitMaxRowCount = 50;
            this.gridView1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colBetDate,
            this.colArbROI,
            this.colStatus,
            this.colParticipant1,
            this.colParticipant2,
            this.colBookie1,
            this.colBookie2,
            this.colBookie3,
            this.colOdds1,
            this.colOdds2,
            this.colOdds3,
            this.colStake1,
            this.colStake2,
            this.colStake3,
            this.colProfitBookie1,
            this.colProfitBookie2,
            this.colProfitBookie3,
            this.colProfit,
            this.colSport,
            this.colEvent,
            this.colMatchStart,
            this.colNote});
            this.gridView1.CustomizationFormBounds = new System.Drawing.Rectangle(1072, 403, 208, 191);
            this.gridView1.DetailHeight = 200;
            this.gridView1.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            styleFormatCondition1.Appearance.ForeColor = System.Drawing.Color.Transparent;
            styleFormatCondition1.Appearance.Options.UseForeColor = true;
            styleFormatCondition1.Condition = DevExpress.XtraGrid.FormatConditionEnum.Equal;
            styleFormatCondition1.Value1 = 0D;
            styleFormatCondition2.Appearance.ForeColor = System.Drawing.Color.Transparent;
            styleFormatCondition2.Appearance.Options.UseForeColor = true;
            styleFormatCondition2.Condition = DevExpress.XtraGrid.FormatConditionEnum.Equal;
            styleFormatCondition2.Value1 = 0D;
            this.gridView1.FormatConditions.AddRange(new DevExpress.XtraGrid.StyleFormatCondition[] {
            styleFormatCondition1,
            styleFormatCondition2});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.GroupFormat = "[#image]{1}s {2}";
            this.gridView1.GroupRowHeight = 20;
            this.gridView1.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Count, "BetType", null, "({0})")});
            this.gridView1.LevelIndent = 30;
            this.gridView1.Name = "gridView1";
            this.gridView1.NewItemRowText = "New Arb";
            this.gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridView1.OptionsBehavior.AllowIncrementalSearch = true;
            this.gridView1.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView1.OptionsDetail.ShowDetailTabs = false;
            this.gridView1.OptionsDetail.SmartDetailExpandButtonMode = DevExpress.XtraGrid.Views.Grid.DetailExpandButtonMode.AlwaysEnabled;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsNavigation.AutoMoveRowFocus = false;
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.EnableAppearanceEvenRow = true;
            this.gridView1.OptionsView.EnableAppearanceOddRow = true;
            this.gridView1.OptionsView.HeaderFilterButtonShowMode = DevExpress.XtraEditors.Controls.FilterButtonShowMode.SmartTag;
            this.gridView1.OptionsView.ShowAutoFilterRow = true;
            this.gridView1.OptionsView.ShowChildrenInGroupPanel = true;
            this.gridView1.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.ShowAlways;
            this.gridView1.OptionsView.ShowGroupedColumns = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colBetDate, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridView1.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.gridView1_InitNewRow);
            this.gridView1.ShownEditor += new System.EventHandler(this.gridView1_ShownEditor);
            this.gridView1.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridView1_CellValueChanged);
            this.gridView1.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler(this.gridView1_RowUpdated);
            // 
            // colBetDate
            // 
            this.colBetDate.FieldName = "BetDate";
            this.colBetDate.Name = "colBetDate";
            this.colBetDate.Visible = true;
            this.colBetDate.VisibleIndex = 0;
            // 
            // colArbROI
            // 
            this.colArbROI.FieldName = "ArbROI";
            this.colArbROI.Name = "colArbROI";
            this.colArbROI.Visible = true;
            this.colArbROI.VisibleIndex = 1;
            // 
            // colStatus
            // 
            this.colStatus.FieldName = "Status";
            this.colStatus.Name = "colStatus";
            this.colStatus.Visible = true;
            this.colStatus.VisibleIndex = 4;
            // 
            // colParticipant1
            // 
            this.colParticipant1.FieldName = "Participant1";
            this.colParticipant1.Name = "colParticipant1";
            this.colParticipant1.Visible = true;
            this.colParticipant1.VisibleIndex = 2;
            this.colParticipant1.Width = 140;
            // 
            // colParticipant2
            // 
            this.colParticipant2.FieldName = "Participant2";
            this.colParticipant2.Name = "colParticipant2";
            this.colParticipant2.Visible = true;
            this.colParticipant2.VisibleIndex = 3;
            this.colParticipant2.Width = 140;
            // 
            // colBookie1
            // 
            this.colBookie1.FieldName = "Bookie1";
            this.colBookie1.Name = "colBookie1";
            // 
            // colBookie2
            // 
            this.colBookie2.FieldName = "Bookie2";
            this.colBookie2.Name = "colBookie2";
            // 
            // colBookie3
            // 
            this.colBookie3.FieldName = "Bookie3";
            this.colBookie3.Name = "colBookie3";
            // 
            // colOdds1
            // 
            this.colOdds1.FieldName = "Odds1";
            this.colOdds1.Name = "colOdds1";
            // 
            // colOdds2
            // 
            this.colOdds2.FieldName = "Odds2";
            this.colOdds2.Name = "colOdds2";
            // 
            // colOdds3
            // 
            this.colOdds3.FieldName = "Odds3";
            this.colOdds3.Name = "colOdds3";
            // 
            // colStake1
            // 
            this.colStake1.FieldName = "Stake1";
            this.colStake1.Name = "colStake1";
            // 
            // colStake2
            // 
            this.colStake2.FieldName = "Stake2";
            this.colStake2.Name = "colStake2";
            // 
            // colStake3
            // 
            this.colStake3.FieldName = "Stake3";
            this.colStake3.Name = "colStake3";
            // 
            // colProfitBookie1
            // 
            this.colProfitBookie1.FieldName = "ProfitBookie1";
            this.colProfitBookie1.Name = "colProfitBookie1";
            // 
            // colProfitBookie2
            // 
            this.colProfitBookie2.FieldName = "ProfitBookie2";
            this.colProfitBookie2.Name = "colProfitBookie2";
            // 
            // colProfitBookie3
            // 
            this.colProfitBookie3.FieldName = "ProfitBookie3";
            this.colProfitBookie3.Name = "colProfitBookie3";
            // 
            // colProfit
            // 
            this.colProfit.FieldName = "Profit";
            this.colProfit.Name = "colProfit";
            // 
            // colSport
            // 
            this.colSport.FieldName = "Sport";
            this.colSport.Name = "colSport";
            // 
            // colEvent
            // 
            this.colEvent.FieldName = "Event";
            this.colEvent.Name = "colEvent";
            // 
            // colMatchStart
            // 
            this.colMatchStart.FieldName = "MatchStart";
            this.colMatchStart.Name = "colMatchStart";
            // 
            // colNote
            // 
            this.colNote.FieldName = "Note";
            this.colNote.Name = "colNote";
            // 
            // advBandedGridView1
            // 
            this.advBandedGridView1.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand1});
            this.advBandedGridView1.GridControl = this.gridControl1;
            this.advBandedGridView1.Name = "advBandedGridView1";
            this.advBandedGridView1.OptionsCustomization.AllowColumnMoving = false;
            this.advBandedGridView1.OptionsCustomization.AllowFilter = false;
            this.advBandedGridView1.OptionsCustomization.AllowGroup = false;
            this.advBandedGridView1.OptionsCustomization.AllowSort = false;
            this.advBandedGridView1.OptionsDetail.ShowDetailTabs = false;
            this.advBandedGridView1.OptionsView.ShowBands = false;
            this.advBandedGridView1.OptionsView.ShowColumnHeaders = false;
            this.advBandedGridView1.OptionsView.ShowGroupPanel = false;
            this.advBandedGridView1.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.advBandedGridView1_CustomColumnDisplayText);
            // 
            // gridBand1
            // 
            this.gridBand1.Caption = "Arb";
            this.gridBand1.Name = "gridBand1";
            this.gridBand1.OptionsBand.AllowMove = false;
            this.gridBand1.Width = 590;
            // 
            // layoutViewCard1
            // 
            this.layoutViewCard1.CustomizationFormText = "TemplateCard";
            this.layoutViewCard1.ExpandButtonLocation = DevExpress.Utils.GroupElementLocation.AfterText;
            this.layoutViewCard1.GroupBordersVisible = false;
            this.layoutViewCard1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutViewField_layoutViewColumn2_1,
            this.layoutViewField_layoutViewColumn4_1,
            this.layoutViewField_layoutViewColumn24_1,
            this.layoutViewField_layoutViewColumn23_1,
            this.layoutViewField_layoutViewColumn22_1,
            this.layoutViewField_layoutViewColumn14_1,
            this.layoutViewField_layoutViewColumn15_1,
            this.layoutViewField_layoutViewColumn16_1,
            this.layoutViewField_layoutViewColumn18_1,
            this.layoutViewField_layoutViewColumn19_1,
            this.layoutViewField_layoutViewColumn20_1,
            this.layoutViewField_layoutViewColumn9_1,
            this.layoutViewField_layoutViewColumn10_1,
            this.layoutViewField_layoutViewColumn11_1,
            this.layoutViewField_layoutViewColumn21_1,
            this.layoutViewField_layoutViewColumn26_1,
            this.layoutViewField_layoutViewColumn5_1,
            this.layoutViewField_layoutViewColumn7_1,
            this.layoutViewField_layoutViewColumn6_1,
            this.item1,
            this.layoutViewField_layoutViewColumn1,
            this.layoutViewField_layoutViewColumn1_2,
            this.layoutViewField_layoutViewColumn1_3});
            this.layoutViewCard1.Name = "layoutViewTemplateCard";
            this.layoutViewCard1.OptionsItemText.TextToControlDistance = 5;
            this.layoutViewCard1.Text = "TemplateCard";
            // 
            // item1
            // 
            this.item1.AllowHotTrack = false;
            this.item1.CustomizationFormText = "item1";
            this.item1.Location = new System.Drawing.Point(294, 40);
            this.item1.Name = "item1";
            this.item1.Size = new System.Drawing.Size(311, 20);
            this.item1.Text = "item1";
            this.item1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // colEmpty
            // 
            this.colEmpty.AppearanceCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(242)))), ((int)(((byte)(254)))));
            this.colEmpty.Caption = "Empty";
            this.colEmpty.FieldName = "Empty";
            this.colEmpty.MinWidth = 278;
            this.colEmpty.Name = "colEmpty";
            this.colEmpty.OptionsColumn.AllowEdit = false;
            this.colEmpty.OptionsColumn.AllowFocus = false;
            this.colEmpty.OptionsColumn.ShowCaption = false;
            this.colEmpty.Visible = true;
            this.colEmpty.VisibleIndex = 0;
            this.colEmpty.Width = 278;
            // 
            // col1Grouped
            // 
            this.col1Grouped.Caption = "Bet 1";
            this.col1Grouped.FieldName = "Odds1Grouped";
            this.col1Grouped.Name = "col1Grouped";
            this.col1Grouped.OptionsColumn.AllowEdit = false;
            this.col1Grouped.OptionsColumn.FixedWidth = true;
            this.col1Grouped.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.col1Grouped.Visible = true;
            this.col1Grouped.VisibleIndex = 1;
            this.col1Grouped.Width = 130;
            // 
            // col1Change
            // 
            this.col1Change.AppearanceCell.Options.UseTextOptions = true;
            this.col1Change.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.col1Change.AppearanceHeader.Options.UseTextOptions = true;
            this.col1Change.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.col1Change.Caption = "gridColumn1";
            this.col1Change.FieldName = "col1Change";
            this.col1Change.Name = "col1Change";
            this.col1Change.OptionsColumn.AllowEdit = false;
            this.col1Change.OptionsColumn.AllowFocus = false;
            this.col1Change.OptionsColumn.FixedWidth = true;
            this.col1Change.OptionsColumn.ShowCaption = false;
            this.col1Change.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.col1Change.Visible = true;
            this.col1Change.VisibleIndex = 2;
            this.col1Change.Width = 50;
            // 
            // col3Grouped
            // 
            this.col3Grouped.Caption = "Bet X";
            this.col3Grouped.FieldName = "Odds3Grouped";
            this.col3Grouped.Name = "col3Grouped";
            this.col3Grouped.OptionsColumn.AllowEdit = false;
            this.col3Grouped.OptionsColumn.FixedWidth = true;
            this.col3Grouped.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.col3Grouped.Visible = true;
            this.col3Grouped.VisibleIndex = 3;
            this.col3Grouped.Width = 130;
            // 
            // col3Change
            // 
            this.col3Change.AppearanceCell.Options.UseTextOptions = true;
            this.col3Change.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.col3Change.AppearanceHeader.Options.UseTextOptions = true;
            this.col3Change.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.col3Change.Caption = "gridColumn1";
            this.col3Change.FieldName = "col3Change";
            this.col3Change.Name = "col3Change";
            this.col3Change.OptionsColumn.AllowEdit = false;
            this.col3Change.OptionsColumn.AllowFocus = false;
            this.col3Change.OptionsColumn.FixedWidth = true;
            this.col3Change.OptionsColumn.ShowCaption = false;
            this.col3Change.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.col3Change.Visible = true;
            this.col3Change.VisibleIndex = 4;
            this.col3Change.Width = 50;
            // 
            // col2Grouped
            // 
            this.col2Grouped.Caption = "Bet 2";
            this.col2Grouped.FieldName = "Odds2Grouped";
            this.col2Grouped.Name = "col2Grouped";
            this.col2Grouped.OptionsColumn.AllowEdit = false;
            this.col2Grouped.OptionsColumn.FixedWidth = true;
            this.col2Grouped.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.col2Grouped.Visible = true;
            this.col2Grouped.VisibleIndex = 5;
            this.col2Grouped.Width = 130;
            // 
            // col2Change
            // 
            this.col2Change.AppearanceCell.Options.UseTextOptions = true;
            this.col2Change.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.col2Change.AppearanceHeader.Options.UseTextOptions = true;
            this.col2Change.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.col2Change.Caption = "gridColumn1";
            this.col2Change.FieldName = "col2Change";
            this.col2Change.Name = "col2Change";
            this.col2Change.OptionsColumn.AllowEdit = false;
            this.col2Change.OptionsColumn.AllowFocus = false;
            this.col2Change.OptionsColumn.FixedWidth = true;
            this.col2Change.OptionsColumn.ShowCaption = false;
            this.col2Change.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.col2Change.Visible = true;
            this.col2Change.VisibleIndex = 6;
            this.col2Change.Width = 50;
            // 
            // colEmptyRight
            // 
            this.colEmptyRight.Caption = "Empty";
            this.colEmptyRight.FieldName = "emptyRight";
            this.colEmptyRight.Name = "colEmptyRight";
            this.colEmptyRight.OptionsColumn.AllowEdit = false;
            this.colEmptyRight.OptionsColumn.AllowFocus = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(1102, 455);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 23);
            this.btnCancel.TabIndex = 1034;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnApply
            // 
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApply.Location = new System.Drawing.Point(1011, 455);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(85, 23);
            this.btnApply.TabIndex = 1035;
            this.btnApply.Text = "&Apply";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnNewRow
            // 
            this.btnNewRow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnNewRow.Location = new System.Drawing.Point(12, 455);
            this.btnNewRow.Name = "btnNewRow";
            this.btnNewRow.Size = new System.Drawing.Size(85, 23);
            this.btnNewRow.TabIndex = 1036;
            this.btnNewRow.Text = "&New Row";
            this.btnNewRow.Click += new System.EventHandler(this.btnNewRow_Click);
            // 
            // btnLoad
            // 
            this.btnLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnLoad.Location = new System.Drawing.Point(223, 455);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(85, 23);
            this.btnLoad.TabIndex = 1037;
            this.btnLoad.Text = "&Load Log";
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // btnDeleteRow
            // 
            this.btnDeleteRow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDeleteRow.Location = new System.Drawing.Point(103, 455);
            this.btnDeleteRow.Name = "btnDeleteRow";
            this.btnDeleteRow.Size = new System.Drawing.Size(85, 23);
            this.btnDeleteRow.TabIndex = 1037;
            this.btnDeleteRow.Text = "Delete Row";
            this.btnDeleteRow.Click += new System.EventHandler(this.btnDeleteRow_Click);
            // 
            // ArbLogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(1199, 490);
            this.Controls.Add(this.btnDeleteRow);
            this.Controls.Add(this.btnLoad);
            this.Controls.Add(this.btnNewRow);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.gridControl1);
            this.Name = "ArbLogForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Arb Log";
            this.Load += new System.EventHandler(this.LogForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.layoutView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn1_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn2_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditArb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn3_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn4_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn5_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn6_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn7_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn8_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn9_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn10_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn11_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditOdds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn14_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn15_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn16_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn18_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn19_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn20_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn21_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn22_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn23_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn24_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoExNote)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn26_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn1_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn1_3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advBandedGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewCard1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.item1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
