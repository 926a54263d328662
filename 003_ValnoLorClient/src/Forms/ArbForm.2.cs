using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ValnoLor.Common.Controls;
using ValnoLor.Common.Alert;
using ValnoLor.Client.Common;
using ValnoLor.Client.Core;
using ValnoLor.Client.Exceptions;
using ValnoLor.Client.Forms.Bet;
using ValnoLor.Client.Properties;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Common.CurrencyUtil;
using ValnoLor.Common.DAO;
using ValnoLor.Bookmaker;
using ValnoLor.Logging;
using ValnoLor.Schema.Information;
using System.Data;
using System.Diagnostics;
using System.Timers;
using ValnoLor.Bookmaker.Constants;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using ValnoLor.Client.Common.Markets;
using ValnoLor.Calculate.Common;
using ValnoLor.Calculate.Common.Bets;
using ValnoLor.Calculate.Common.Odds;
using ValnoLor.AutoSurf.Bookmaker;
using DevExpress.XtraGrid.Views.Layout;
using System.Reflection;
using ValnoLor.Common.Controls.VerifiedBet;
using DevExpress.XtraBars;
using ValnoLor.Client.Controls;
using ValnoLor.Common.Ladder;
using ValnoLor.Common.Constants.Ladder;
using System.Web;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using System.IO;
using BetLog_6._0.Util;
using ValnoLor.Common.DeepCopy;
using ValnoLor.Client.Common.Util;

namespace ValnoLor.Client.Forms
{
    public partial class ArbForm : DevExpress.XtraEditors.XtraUserControl
    {
        private void gridViewDetails_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {

            // The user has changed the active check boxes, do not take these into account.

            if (e.Action == System.ComponentModel.CollectionChangeAction.Refresh)
                return;

            // Selecting or unselecting cells in code raises this event again, so the flag makes
            // those nested calls return here instead of recursing.
            if (selectingCells) return;

            DevExpress.XtraGrid.Views.Grid.GridView view = sender as DevExpress.XtraGrid.Views.Grid.GridView;

            GridCell[] cellsAfter = view.GetSelectedCells();



            this.FocusedRowHandle = -1;
            this.FocusedViewHandle = view;

            if (cellsAfter.Length > 1)
            {
                // A click adds one cell to the cached selection. Finding the cell that is not in
                // the cache tells this handler which cell the user just picked.
                List<GridCell> gridCells = GetNewCells(viewSelectionCache, cellsAfter);

                // Several new cells at once, as from a drag, are left as they are.
                if (gridCells.Count > 1)
                {
                    // Cant handle this now...
                    if (Debugger.IsAttached)
                        Debugger.Break();
                }
                else if (gridCells.Count == 1)
                {
                    // Keeps only the newly picked cell, so a click replaces the earlier choice
                    // rather than adding to it.
                    foreach (GridCell cell in cellsAfter)
                    {
                        if (!CellEquals(cell, gridCells[0]))
                        {
                            selectingCells = true;
                            view.UnselectCell(cell);
                            selectingCells = false;
                        }
                    }
                    cellsAfter = new GridCell[] { gridCells[0] };
                }
            }

            Boolean threeway = MasterOddsTypeThreeway(view);

            if (viewSelectionCache != null)
            {
                GridCell[] tmpcells = viewSelectionCache;
                // Expects at least one cell to be selected once the change is made.
                GridCell cell = cellsAfter[0];

                //
                // Replace the cache with the cell that has content (not empty).
                //

                foreach (GridCell tmp in tmpcells)
                {

                    if (tmp.Column.Name.Equals(cell.Column.Name))
                    {
                        // An empty cell never replaces the cached cell in its column, so clicking
                        // a blank slot keeps the earlier choice.
                        if (view.GetRowCellValue(cell.RowHandle, cell.Column).ToString().Length > 0)
                        {
                            // tmpcells is the cache array itself, so this write updates
                            // viewSelectionCache in place.
                            tmpcells[Array.IndexOf(tmpcells, tmp)] = cell;
                            break;
                        }

                    }

                }

                //
                // Remove clicked 'Empty' cell in selected rows
                //

                int indx = -1;

                for (int i = 0; i < tmpcells.Length; i++)
                {
                    GridCell tmp = tmpcells[i];

                    // Two-way markets have no third outcome, so any cell in Odds3Grouped is
                    // dropped. If there are several, only the last one found is skipped.
                    if (!threeway)
                    {

                        if (tmp.Column.FieldName.Equals("Odds3Grouped"))
                        {
                            indx = i;

                        }

                    }

                }

                // The grid is cleared and rebuilt from the cache under the flag, so the visible
                // selection always matches the cache with one cell per column.
                selectingCells = true;

                view.ClearSelection();

                for (int i = 0; i < tmpcells.Length; i++)
                {
                    if (indx == i) continue;

                    view.SelectCell(tmpcells[i]);
                }

                selectingCells = false;

            }

            if (OnSelectionComplete != null)
                OnSelectionComplete(view);

        }

        private void gridViewMain_MasterRowExpanded(object sender, CustomMasterRowEventArgs e)
        {
            SetMaxModeForDetailView(IsMaxMode);

            DevExpress.XtraGrid.Views.Grid.GridView view = GetCurrentDetailView(e.RowHandle);

            if (Program.IsVB)
            {
                view.Columns[colEmptyLeft.FieldName].OptionsColumn.FixedWidth = true;
                // Sizes the left spacer so the detail odds line up under the master's Bet1Grouped
                // column.
                view.Columns[colEmptyLeft.FieldName].Width = this.GetXLocationForColumn(colBet1Grouped) - 2;
                view.Columns[colEmptyRight.FieldName].OptionsColumn.FixedWidth = false;
            }

            SelectTopColumns(view, e.RowHandle);
            view.RefreshData();

        }

        private int GetXLocationForColumn(GridColumn column)
        {
            int x = 0;

            foreach (GridColumn col in gridViewMain.Columns)
            {
                // Hidden columns have a negative VisibleIndex and add no width.
                if (col.VisibleIndex < column.VisibleIndex && !(col.VisibleIndex < 0))
                    x += col.Width;
            }

            return x;
        }

        private void gridViewMain_MasterRowExpanding(object sender, MasterRowCanExpandEventArgs e)
        {
            // The cache belongs to one detail view, so it is reset before another row expands and
            // is not compared with a different view.
            viewSelectionCache = null;
        }

        private void gridViewMain_MasterRowCollapsed(object sender, CustomMasterRowEventArgs e)
        {
            viewSelectionCache = null;
            UpdateArbInfoPanel("gridViewMain_MasterRowCollapsed");
        }

        private void PrintFocusInfo()
        {
        }


        #region cell select
        private void SelectTopColumns(DevExpress.XtraGrid.Views.Grid.GridView view, int rowHandle)
        {
            view.ClearSelection();

            // The detail view's source row is used, not the rowHandle that was passed in.
            rowHandle = view.SourceRowHandle;

            DataRowView row = (DataRowView)view.ParentView.GetRow(rowHandle);

            int nrOutcomes = ArbHelper.NumberOfOutcomes(row.Row);
            // For each outcome, this selects the detail cell whose odds equal the master's best
            // odds. For example, outcome 3 reads "Bet3Grouped" and searches "Odds3Grouped".
            for (int i = 1; i <= nrOutcomes; i++)
            {

                SelectSpecificCell(view, i.ToString(), gridViewMain.GetRowCellValue(rowHandle, "Bet1Grouped".Replace("1", i.ToString())).ToString());
            }

            SaveSelectionForView(view);
            UpdateArbInfoPanel("SelectTopColumns");
        }

        private void SelectSpecificCell(DevExpress.XtraGrid.Views.Grid.GridView view, string column, string value)
        {
            column = "Odds" + column + "Grouped";

            bool found = false;
            for (int i = 0; i < view.RowCount; i++)
            {
                object valObj = view.GetRowCellValue(i, column);

                if (valObj != null && valObj.ToString() == value)
                {
                    view.SelectCells(i, view.Columns[column], i, view.Columns[column]);
                    found = true;
                    break;
                }
            }

            // Falls back to row 0 when no odds text matches exactly.
            if (!found)
            {
                view.SelectCells(0, view.Columns[column], 0, view.Columns[column]);
            }
        }

        private void SaveSelectionForView(DevExpress.XtraGrid.Views.Grid.GridView view)
        {
            GridCell[] cells = view.GetSelectedCells();
            // The cache is kept in column order, sorted by column handle.
            cells = BubbleSortCells(cells);
            this.viewSelectionCache = cells;
        }

        private DevExpress.XtraGrid.Views.Grid.GridView GetCurrentDetailView(int idx)
        {
            return (DevExpress.XtraGrid.Views.Grid.GridView)((DevExpress.XtraGrid.Views.Grid.GridView)gridControl1.Views[0]).GetDetailView(idx, 0);
        }

        private Boolean MasterOddsTypeThreeway(DevExpress.XtraGrid.Views.Grid.GridView view)
        {

            DataRowView data = (DataRowView)this.gridViewMain.GetRow(view.SourceRowHandle);

            // The market is three-way only when ArbOdds3 holds a value.
            return !(data["ArbOdds3"] == DBNull.Value);
        }

        private bool CellExists(GridCell[] cells, GridCell cell)
        {
            for (int i = 0; i < cells.Length; i++)
            {
                if (CellEquals(cells[i], cell)) return true;
            }
            return false;
        }

        private bool CellEquals(GridCell cell1, GridCell cell2)
        {
            // Cells are compared by column handle and row handle, not by reference.
            if (cell1.Column.ColumnHandle == cell2.Column.ColumnHandle
                && cell1.RowHandle == cell2.RowHandle) return true;
            else return false;
        }

        // Returns new GridCells of cellsAfter based on cellsBefore, eg changes made 
        private List<GridCell> GetNewCells(GridCell[] cellsBefore, GridCell[] cellsAfter)
        {
            List<GridCell> cells = new List<GridCell>(1);
            foreach (GridCell after in cellsAfter)
            {
                if (!CellExists(cellsBefore, after))
                    cells.Add(after);
            }
            return cells;

        }

        private string GetPossibleArbString(GridView view, int changedColumnIdx, int currentRowIdx)
        {
            if (this.viewSelectionCache == null) return "";

            // Works on a deep copy, so changing TopOutcomes here never alters the arb held in
            // m_Arbs.
            DataRowView viewRow = (DataRowView)view.SourceRow;
            string betId = viewRow.Row["ArbId"].ToString();
            IBetEntityLight originalBet = m_Arbs.FirstOrDefault(b => b.ID == betId);

            if (originalBet == null) return "";

            IBetEntityLight currentRow = originalBet.DeepCopy();

            // Returns an empty string when there is no cache, when the arb is not found, or when
            // the row index is past that outcome's odds list.
            if (currentRow.Outcomes[changedColumnIdx].Count <= currentRowIdx) return "";

            SportEnum sport;
            SportUtil.TryParse(SelectedArb.Row.Match.Sport, out sport);

            foreach (GridCell cell in this.viewSelectionCache)
            {
                int column = currentRowIdx;
                // Gets the zero-based outcome index from the field name. For example,
                // "Odds2Grouped" gives 1.
                int bookieIdx = int.Parse(cell.Column.FieldName.Replace("Odds", "").Replace("Grouped", ""))-1;
                // The column being changed uses the candidate row. Every other column keeps its
                // cached selected row.
                if(changedColumnIdx == bookieIdx)
                    currentRow.TopOutcomes[bookieIdx] = currentRow.Outcomes[bookieIdx][column];
                else
                    currentRow.TopOutcomes[bookieIdx] = currentRow.Outcomes[bookieIdx][cell.RowHandle];
            }

            BetBuilder builder = new BetBuilder(App.Instance.ApplicationCode, _oddsOperator);
            BetBase bet = builder.Create(currentRow);

            if (Program.IsMB)
            {
                BetNumberEnum bonus = BonusHelper.GetSideWithBonusActive(
                    currentRow.TopOutcomes.Select(o => o.Bookie).ToList(),
                    Settings.Current.BookmakerSettings);
                return bet.RetentionRate(bonus).ToString("0.0%");
            }

            // The "%" format multiplies by 100, so a Value of 2.5 becomes 0.025 and shows as
            // "2.5%".
            return (bet.Value / 100).ToString("0.0%");
        }

        #endregion

        #region Restore Selection State

        /// <summary>
        /// Re-expands every row that had saved state and reselects its cells by text. Row handles
        /// are not reused because they can change after a refresh.
        /// </summary>
        private void RestoreLayoutState()
        {
            try
            {
                if (this.ControlIsNullOrDisposed()) return;

                DevExpress.XtraGrid.Views.Grid.GridView parent = (DevExpress.XtraGrid.Views.Grid.GridView)gridControl1.Views[0];

                int rowCount = parent.RowCount;

                for (int x = 0; x < rowCount; x++)
                {
                    DataRowView row = (DataRowView)parent.GetRow(x);

                    if (row == null) continue;

                    String betId = row["ArbId"].ToString();

                    if (gridSelectionState.ContainsKey(betId))
                    {
                        parent.ExpandMasterRow(x);

                        DevExpress.XtraGrid.Views.Grid.GridView view = (DevExpress.XtraGrid.Views.Grid.GridView)parent.GetDetailView(x, 0);

                        // A missing detail view ends the whole restore, not just this row.
                        if (view == null) return;

                        selectingCells = true;

                        view.ClearSelection();

                        selectingCells = false;

                        List<GridCellInfo> cells = gridSelectionState[betId];

                        foreach (GridCellInfo c in cells)
                        {

                            GridColumn col = view.Columns[c.Column];

                            Boolean found = false;

                            for (int i = 0; i < view.RowCount; i++)
                            {

                                String text = view.GetRowCellValue(i, col).ToString();

                                // The match is on contained text, so the first row whose text
                                // contains the saved text is selected.
                                if (text.Contains(c.Text))
                                {

                                    selectingCells = true;

                                    view.SelectCell(i, col);

                                    selectingCells = false;

                                    found = true;

                                    break;
                                }

                            }

                            // When no row matches, row 0 in that column is selected, as in
                            // SelectSpecificCell.
                            if (!found)
                            {
                                selectingCells = true;
                                view.SelectCell(0, col);
                                selectingCells = false;
                            }

                        }

                        view.RefreshData();

                        // The restored selection becomes the new baseline for the next click.
                        SaveSelectionForView(view);

                    }
                }

            }
            catch (Exception ex)
            {
                Log.Print("Error when restoring layout state: " + ex.ToString(), LogLevel.Critical);
            }
        }

        private void SaveLayoutState()
        {

            // Only master rows that are expanded are saved. Each is keyed by ArbId and stores
            // field name and cell text, so it can be found again after the data is reloaded.
            gridSelectionState.Clear();

            if (gridControl1.FocusedView.Name.Equals("gridViewMain"))
            {

                // The focus counts as being on the detail when the focused main row is the source
                // row of the open detail view.
                if (gridControl1.Views.Count > 1 && gridControl1.Views[1] != null && gridControl1.Views[1].SourceRowHandle == ((GridView)gridControl1.FocusedView).FocusedRowHandle)
                    detailFocused = true;
                else
                    detailFocused = false;

            }
            else
            {
                detailFocused = true;
            }

            DevExpress.XtraGrid.Views.Grid.GridView parent = (DevExpress.XtraGrid.Views.Grid.GridView)gridControl1.Views[0];

            int rowCount = parent.RowCount;
            int[] selectedIds = parent.GetSelectedRows();
            int idxId = -1;

            if (selectedIds.Length > 0)
                idxId = selectedIds[0];

            for (int i = 0; i < rowCount; i++)
            {
                DataRowView row = (DataRowView)parent.GetRow(i);

                if (row == null) continue;

                if (row["ArbId"] == DBNull.Value) continue;

                String ArbId = row["ArbId"].ToString();

                if (parent.GetMasterRowExpanded(i))
                {

                    DevExpress.XtraGrid.Views.Grid.GridView view = (DevExpress.XtraGrid.Views.Grid.GridView)parent.GetDetailView(i, 0);

                    GridCell[] cells = BubbleSortCells(view.GetSelectedCells());

                    List<GridCellInfo> cellInfo = new List<GridCellInfo>();
                    foreach (GridCell cell in cells)
                    {
                        cellInfo.Add(new GridCellInfo()
                        {
                            Column = cell.Column.FieldName,
                            Text = view.GetRowCellValue(cell.RowHandle, cell.Column).ToString()
                        });
                    }
                    gridSelectionState.Add(ArbId, cellInfo);
                }

            }
        }

        private void ArbForm_OnSelectionComplete(GridView detailView)
        {

            GridCell[] cells = detailView.GetSelectedCells();
            detailView.RefreshData();

            UpdateArbInfoPanel("ArbForm_OnSelectionComplete");
            PrimeToGetArbData();

        }

        /// <summary>
        /// Sorts in place by ascending column handle and returns the same array.
        /// </summary>
        private GridCell[] BubbleSortCells(GridCell[] cells)
        {

            for (int i = 0; i < cells.Length; i++)
            {
                for (int j = 1; j < cells.Length - i; j++)
                {
                    if (cells[j - 1].Column.ColumnHandle > cells[j].Column.ColumnHandle)
                    {
                        GridCell tmp = cells[j];
                        cells[j] = cells[j - 1];
                        cells[j - 1] = tmp;
                    }
                }
            }
            return cells;

        }

        #endregion

        private void gridViewDetails_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {

            DevExpress.XtraGrid.Views.Grid.GridView view = sender as DevExpress.XtraGrid.Views.Grid.GridView;

            if (e.Column.FieldName == "Odds1Grouped" || e.Column.FieldName == "Odds2Grouped" || e.Column.FieldName == "Odds3Grouped")
            {

                if (e.DisplayText.Length > 0)
                {

                    BookmakerEnum bookie = GetBookie(view, e.RowHandle, e.Column.FieldName);

                    // Colours are checked in order: not supported first, then not enabled. The 999
                    // value is what GetBookie returns for an empty bookie name.
                    if ((bookie == (BookmakerEnum)999) || AutoSurfBookmakerFactory.Get(bookie) == null || !AutoSurfBookmakerFactory.Get(bookie).AutoSurfSupported)
                        e.Appearance.ForeColor = ColorNotSupportedBookie;
                    else if (!Settings.Current.BookmakerSettings.GetEnabled(bookie))
                        e.Appearance.ForeColor = ColorNotEnabledBookie;
                }

            }

            if (e.Column.FieldName == "col1Change" || e.Column.FieldName == "col2Change" || e.Column.FieldName == "col3Change")
            {
                BookmakerEnum bookie = GetBookie(view, e.RowHandle, e.Column.FieldName);

                if ((bookie == (BookmakerEnum)999) || AutoSurfBookmakerFactory.Get(bookie) == null || !AutoSurfBookmakerFactory.Get(bookie).AutoSurfSupported)
                    e.Appearance.ForeColor = ColorNotSupportedBookie;
                else if (!Settings.Current.BookmakerSettings.GetEnabled(bookie))
                    e.Appearance.ForeColor = ColorNotEnabledBookie;
                else if (e.DisplayText.StartsWith("-"))
                    e.Appearance.ForeColor = ColorNegativeArb;
            }

        }

        private BookmakerEnum GetBookie(GridView view, int rowHandle, string column)
        {

            DataRow row = view.GetDataRow(rowHandle);
            string bookieColumn = "Bookie1";
            // The digit in the column name picks the bookie column. Names with neither 2 nor 3,
            // such as "Odds1Grouped", use Bookie1.
            if (column.Contains("2")) bookieColumn = "Bookie2";
            else if (column.Contains("3")) bookieColumn = "Bookie3";
            string bookieName = row[bookieColumn].ToString();
            if (bookieName == "") return (BookmakerEnum)999;

            BookmakerEnum b = ValnoLor.Bookmaker.Bookmakers.ParseToEnum(bookieName);

            return b;
        }

        internal void SetSelectedRowExpanded(bool expand)
        {
            //*** HACK ALERT ***
            GridView parent = (GridView)this.gridControl1.MainView;

            // Calls a non-public DevExpress method through reflection, so this depends on that
            // member existing in the grid version in use. The 0 is the detail relation index.
            MethodInfo mi = parent.GetType().GetMethod("VisualSetMasterRowExpandedEx", BindingFlags.Instance | BindingFlags.NonPublic);
            int column = 0;

            mi.Invoke(parent, new object[] { parent.FocusedRowHandle, column, expand });
        }

        private void PrimeToGetArbData()
        {
            // Each call restarts the timer. A burst of selection changes therefore triggers one
            // fetch after the last change.
            delayTimer.Stop();
            delayTimer.Start();
        }

        void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            FireGetArbDataAfterDelay();
        }

        void FireGetArbDataAfterDelay()
        {
            // The System.Timers elapsed handler can run off the UI thread, so the call is
            // marshalled back before the controls are touched.
            if (InvokeRequired)
            {
                BeginInvoke(new VoidDelegate(FireGetArbDataAfterDelay));
            }
            else
            {
                try
                {
                    var selectedRow = SelectedArb.Row;
                    // Full arb data is fetched only when one of the selected arb's outcomes comes
                    // from Bet24.
                    if (selectedRow.AllOutcomes.Any(o => o.Bookmaker == BookmakerEnum.Bet24.ToString()))
                        arbInfo1.GetFullArbData();
                }
                catch (Exception ex)
                {
                    LogEngine.Log(String.Format("Failed to get arb data after delay. {0}", ex), LogLevel.Critical);
                }
            }
        }

        private int NrRowsVisible
        {
            get
            {
                // Integer division, so a partly visible row is not counted.
                return gridControl1.Height / 21;
            }
        }

        private void gridControl1_ViewRegistered(object sender, ViewOperationEventArgs e)
        {
            if (e.View.Name == gridViewDetails.Name)
            {
                (e.View as DevExpress.XtraGrid.Views.Grid.GridView).LeftCoord = 0;//fixed txtbox 1 after Num when clicked+selected for BetLog...
            }
        }

        private void gridViewMain_CustomRowFilter(object sender, RowFilterEventArgs e)
        {
            GridView view = sender as GridView;

            DataView dataView = (view.DataSource as System.Windows.Forms.BindingSource).DataSource as DataView;

            DataRow row = dataView[e.ListSourceRow].Row;

            if (row == null) return;

            string arbId = (string)row["ArbId"];

            if (this.hiddenRows.Contains(arbId))
            {
                // Handled overrides the grid's own filter for hidden ArbIds. Other rows are left
                // to the normal filter.
                e.Visible = false;
                e.Handled = true;
            }

        }
        internal void SetDebugMode(bool debugMode)
        {
            gridViewMain.OptionsCustomization.AllowColumnMoving = debugMode;
            gridViewMain.OptionsCustomization.AllowGroup = debugMode;
        }

        internal void SetBannerImages(List<Image> newBanners)
        {
            this.bannerControl.SetImages(newBanners);
            this.SetCurrentBanner();
        }

        private void popupMenu2_BeforePopup(object sender, CancelEventArgs e)
        {
            // Only admin sessions see the confirm-placed-bet item.
            barBtnConfirmPlacedBet.Visibility = (MainForm.Instance.SessionState.Admin) ? BarItemVisibility.Always : BarItemVisibility.Never;
        }

        /// Clean up any resources being used.
        /// true if managed resources should be disposed; otherwise, false.
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
