/*
 * Handles the odds cells picked in the detail grid under each master arb row, keeps the arb info
 * panel and calculator in step with that pick, and controls which master and detail columns are
 * shown. When a master row expands, SelectTopColumns picks one cell per outcome and stores the
 * sorted pick in viewSelectionCache. gridViewDetails_SelectionChanged then swaps each newly
 * clicked cell into that cache and reselects it, so each column keeps a single pick, before
 * raising OnSelectionComplete. UpdateArbInfoPanel turns the focused row and the pick into a
 * DataRow and an IBetEntityLight, stores both in SelectedArb and feeds arbInfo1. SaveLayoutState
 * and RestoreLayoutState keep picks per ArbId as column name plus cell text across reloads, and
 * every selection the code makes itself is wrapped in the selectingCells flag so the handler
 * ignores it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ValnoLor.Common.Controls;
using ValnoLor.Client.Common;
using ArbHelper = ValnoLor.Client.Common.ArbHelper;
using ValnoLor.Calculate.Common.Market;
using ValnoLor.AutoSurf;
using ValnoLor.Schema;
using ValnoLor.Client.Core;
using ValnoLor.Client.Properties;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Bookmaker;
using ValnoLor.Logging;
using System.Data;
using System.Diagnostics;
using System.Timers;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using ValnoLor.Calculate.Common;
using ValnoLor.Calculate.Common.Bets;
using ValnoLor.AutoSurf.Bookmaker;
using DevExpress.XtraGrid.Views.Layout;
using System.Reflection;
using DevExpress.XtraBars;
using ValnoLor.Client.Controls;
using System.Web;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using System.IO;
using static ValnoLor.Client.Common.Util;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.Client.Forms
{
    public partial class ArbForm : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Runs on every selection change in a detail view and narrows the result back to one cell
        /// per column, using viewSelectionCache as the reference of what was picked before.
        /// </summary>
        private void gridViewDetails_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {

            // The user has changed the active check boxes, do not take these into account.

            if (e.Action == System.ComponentModel.CollectionChangeAction.Refresh)
                return;

            // selectingCells is raised around each SelectCell, UnselectCell and ClearSelection
            // made below and in RestoreLayoutState; returning here stops those calls from
            // re-entering this handler and rewriting the cache halfway.
            if (selectingCells) return;

            DevExpress.XtraGrid.Views.Grid.GridView view = sender as DevExpress.XtraGrid.Views.Grid.GridView;

            GridCell[] cellsAfter = view.GetSelectedCells();



            // Focus now belongs to the detail view with no master row handle;
            // gridViewMain_FocusedRowChanged sets the reverse.
            this.FocusedRowHandle = -1;
            this.FocusedViewHandle = view;

            // Only a multi-cell result with a cache to compare against is narrowed; a plain single
            // click passes straight through.
            if (cellsAfter.Length > 1 && viewSelectionCache != null)
            {
                // Example: the cache holds (row 0, Odds1Grouped) and (row 0, Odds2Grouped) and the
                // user adds (row 3, Odds2Grouped); GetNewCells returns just that one cell.
                List<GridCell> gridCells = GetNewCells(viewSelectionCache, cellsAfter);

                // Several new cells at once, for example a drag over rows, are left as they are;
                // only an attached debugger stops here.
                if (gridCells.Count > 1)
                {
                    // Cant handle this now...
                    if (Debugger.IsAttached)
                        Debugger.Break();
                }
                else if (gridCells.Count == 1)
                {
                    // Every selected cell other than the new one is unselected, under the flag so
                    // the handler does not run again for each removal.
                    foreach (GridCell cell in cellsAfter)
                    {
                        if (!CellEquals(cell, gridCells[0]))
                        {
                            selectingCells = true;
                            view.UnselectCell(cell);
                            selectingCells = false;
                        }
                    }
                    // From here on only the new cell counts as the user's choice; the cache merge
                    // below reads cellsAfter[0].
                    cellsAfter = new GridCell[] { gridCells[0] };
                }
            }

            // True when the master row has a third outcome, i.e. its ArbOdds3 is not DBNull.
            Boolean threeway = MasterOddsTypeThreeway(view);

            if (viewSelectionCache != null)
            {
                // tmpcells is the same array object as viewSelectionCache, so writing into it
                // changes the cache directly.
                GridCell[] tmpcells = viewSelectionCache;
                GridCell cell = cellsAfter[0];

                //
                // Replace the cache with the cell that has content (not empty).
                //

                foreach (GridCell tmp in tmpcells)
                {

                    // The first cached cell of the same column is replaced, but only when the
                    // clicked cell shows text. Example: a click on (row 2, Odds1Grouped) showing
                    // "2.10" replaces the cached Odds1 cell; a click on an empty cell leaves the
                    // cache as it was, and the old pick is reselected below.
                    if (tmp.Column.Name.Equals(cell.Column.Name))
                    {
                        if (view.GetRowCellValue(cell.RowHandle, cell.Column).ToString().Length > 0)
                        {
                            tmpcells[Array.IndexOf(tmpcells, tmp)] = cell;
                            break;
                        }

                    }

                }

                //
                // Remove clicked 'Empty' cell in selected rows
                //

                int indx = -1;

                // In a two-outcome arb an Odds3Grouped entry is marked so it is not reselected; if
                // there were several such entries only the last index found would be skipped.
                for (int i = 0; i < tmpcells.Length; i++)
                {
                    GridCell tmp = tmpcells[i];

                    if (!threeway)
                    {

                        if (tmp.Column.FieldName.Equals("Odds3Grouped"))
                        {
                            indx = i;

                        }

                    }

                }

                // The view is cleared and the whole cache reselected so the grid shows exactly the
                // cached picks, one per column, whatever the user's click added or removed.
                selectingCells = true;

                view.ClearSelection();

                for (int i = 0; i < tmpcells.Length; i++)
                {
                    if (indx == i) continue;

                    view.SelectCell(tmpcells[i]);
                }

                selectingCells = false;

            }

            // Listeners get the detail view only after the selection has settled and the flag is
            // down again.
            if (OnSelectionComplete != null)
                OnSelectionComplete(view);

        }

        /// <summary>
        /// After a master row opens, its detail view gets the current max-mode layout, the top odds
        /// are preselected and the view is refreshed.
        /// </summary>
        private void gridViewMain_MasterRowExpanded(object sender, CustomMasterRowEventArgs e)
        {
            SetMaxModeForDetailView(IsMaxMode);

            DevExpress.XtraGrid.Views.Grid.GridView view = GetCurrentDetailView(e.RowHandle);

            // In VB builds the left spacer column is fixed to the x offset of colBet1Grouped in
            // the master grid, less 2, so the detail odds columns start under the master bet
            // columns.
            if (Program.IsVB)
            {
                view.Columns[colEmptyLeft.FieldName].OptionsColumn.FixedWidth = true;
                view.Columns[colEmptyLeft.FieldName].Width = this.GetXLocationForColumn(colBet1Grouped) - 2;
                view.Columns[colEmptyRight.FieldName].OptionsColumn.FixedWidth = false;
            }

            SelectTopColumns(view, e.RowHandle);
            view.RefreshData();

        }

        /// <summary>
        /// Sums the widths of visible master columns placed left of the given one; hidden columns
        /// have VisibleIndex -1 and are skipped. Example: visible widths 60 and 80 before the
        /// target give 140.
        /// </summary>
        private int GetXLocationForColumn(GridColumn column)
        {
            int x = 0;

            foreach (GridColumn col in gridViewMain.Columns)
            {
                if (col.VisibleIndex < column.VisibleIndex && !(col.VisibleIndex < 0))
                    x += col.Width;
            }

            return x;
        }

        /// <summary>
        /// The old cache belongs to another detail view; clearing it before the new view fires
        /// selection events stops the handler from merging cells of the wrong arb until
        /// SelectTopColumns rebuilds it.
        /// </summary>
        private void gridViewMain_MasterRowExpanding(object sender, MasterRowCanExpandEventArgs e)
        {
            viewSelectionCache = null;
        }

        /// <summary>
        /// With the detail gone the cache is dropped and the panel is rebuilt from the master row
        /// alone.
        /// </summary>
        private void gridViewMain_MasterRowCollapsed(object sender, CustomMasterRowEventArgs e)
        {
            viewSelectionCache = null;
            UpdateArbInfoPanel("gridViewMain_MasterRowCollapsed");
        }

        private void PrintFocusInfo()
        {
        }


        #region cell select
        /// <summary>
        /// For each outcome N, picks the detail cell in OddsNGrouped whose text equals the master
        /// row's BetNGrouped text, then caches the sorted pick and refreshes the panel.
        /// </summary>
        private void SelectTopColumns(DevExpress.XtraGrid.Views.Grid.GridView view, int rowHandle)
        {
            view.ClearSelection();

            // The rowHandle argument is replaced by the master row this detail view belongs to, so
            // the caller's value is not used further.
            rowHandle = view.SourceRowHandle;

            DataRowView row = (DataRowView)view.ParentView.GetRow(rowHandle);

            int nrOutcomes = ArbHelper.NumberOfOutcomes(row.Row);
            for (int i = 1; i <= nrOutcomes; i++)
            {

                // Replace turns "Bet1Grouped" into "Bet2Grouped" and so on; the number passed as a
                // string becomes part of "OddsNGrouped" inside SelectSpecificCell.
                SelectSpecificCell(view, i.ToString(), gridViewMain.GetRowCellValue(rowHandle, "Bet1Grouped".Replace("1", i.ToString())).ToString());
            }

            SaveSelectionForView(view);
            UpdateArbInfoPanel("SelectTopColumns");
        }

        /// <summary>
        /// Scans the detail rows top down for the first exact text match and selects just that
        /// cell; with no match row 0 of the column is selected, so each outcome always ends up with
        /// one pick. Example: column "2" and value "1.95" select the first row whose Odds2Grouped
        /// text is "1.95".
        /// </summary>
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

            if (!found)
            {
                view.SelectCells(0, view.Columns[column], 0, view.Columns[column]);
            }
        }

        /// <summary>
        /// Sorting by ColumnHandle makes the cache follow column order, whatever order the grid
        /// returned the cells in.
        /// </summary>
        private void SaveSelectionForView(DevExpress.XtraGrid.Views.Grid.GridView view)
        {
            GridCell[] cells = view.GetSelectedCells();
            cells = BubbleSortCells(cells);
            this.viewSelectionCache = cells;
        }

        private DevExpress.XtraGrid.Views.Grid.GridView GetCurrentDetailView(int idx)
        {
            // Views[0] is the master grid view; relation index 0 is the only detail relation this
            // code asks for.
            return (DevExpress.XtraGrid.Views.Grid.GridView)((DevExpress.XtraGrid.Views.Grid.GridView)gridControl1.Views[0]).GetDetailView(idx, 0);
        }

        private Boolean MasterOddsTypeThreeway(DevExpress.XtraGrid.Views.Grid.GridView view)
        {

            DataRowView data = (DataRowView)this.gridViewMain.GetRow(view.SourceRowHandle);

            // Reads the master row behind this detail view; a DBNull third odds value means a
            // two-outcome arb.
            return !(data["ArbOdds3"] == DBNull.Value);
        }

        /// <summary>
        /// Linear search using CellEquals, so a cell counts as present when column and row match,
        /// not only when it is the same object.
        /// </summary>
        private bool CellExists(GridCell[] cells, GridCell cell)
        {
            for (int i = 0; i < cells.Length; i++)
            {
                if (CellEquals(cells[i], cell)) return true;
            }
            return false;
        }

        /// <summary>
        /// Two cells are equal when both the column handle and the row handle match.
        /// </summary>
        private bool CellEquals(GridCell cell1, GridCell cell2)
        {
            if (cell1.Column.ColumnHandle == cell2.Column.ColumnHandle
                && cell1.RowHandle == cell2.RowHandle) return true;
            else return false;
        }

        // Returns new GridCells of cellsAfter based on cellsBefore, eg changes made 
        private List<GridCell> GetNewCells(GridCell[] cellsBefore, GridCell[] cellsAfter)
        {
            // Cells of cellsAfter missing from cellsBefore, in cellsAfter order; the list is empty
            // when nothing was added.
            List<GridCell> cells = new List<GridCell>(1);
            foreach (GridCell after in cellsAfter)
            {
                if (!CellExists(cellsBefore, after))
                    cells.Add(after);
            }
            return cells;

        }

        /// <summary>
        /// Builds the arb value text for a hypothetical pick: the column changedColumnIdx uses
        /// detail row currentRowIdx and every other column keeps its cached row. Returns an empty
        /// string when there is no cache, the arb id is not in Arbs, or the row lies beyond that
        /// outcome's list.
        /// </summary>
        private string GetPossibleArbString(GridView view, int changedColumnIdx, int currentRowIdx)
        {
            if (this.viewSelectionCache == null) return "";

            DataRowView viewRow = (DataRowView)view.SourceRow;
            string betId = viewRow.Row["ArbId"].ToString();
            IBetEntityLight originalBet = Arbs.FirstOrDefault(b => b.ID == betId);

            if (originalBet == null) return "";

            // A deep copy is changed so the entry in Arbs keeps its own top outcomes.
            IBetEntityLight currentRow = originalBet.DeepCopy();

            if (currentRow.Outcomes[changedColumnIdx].Count <= currentRowIdx) return "";

            SportEnum sport;
            SportUtil.TryParse(SelectedArb.Row.Match.Sport, out sport);

            foreach (GridCell cell in this.viewSelectionCache)
            {
                int column = currentRowIdx;
                // The outcome index comes from the field name: "Odds2Grouped" gives "2", then 1.
                // Every cached cell must be in an OddsNGrouped column or int.Parse throws.
                int bookieIdx = int.Parse(cell.Column.FieldName.Replace("Odds", "").Replace("Grouped", ""))-1;
                // Only the changed column takes the hypothetical row; the others take the row
                // handle of their cached cell.
                if(changedColumnIdx == bookieIdx)
                    currentRow.TopOutcomes[bookieIdx] = currentRow.Outcomes[bookieIdx][column];
                else
                    currentRow.TopOutcomes[bookieIdx] = currentRow.Outcomes[bookieIdx][cell.RowHandle];
            }

            BetBuilder builder = new BetBuilder(Program.ApplicationCode, _oddsOperator);
            BetBase bet = builder.Create(currentRow);

            // MB builds show the retention rate for the side with an active bonus; other builds
            // show Value divided by 100, so a Value of 2.5 becomes 0.025 and prints as "2.5%".
            if (Program.IsMB)
            {
                BetNumberEnum bonus = BonusHelper.GetSideWithBonusActive(
                    currentRow.TopOutcomes.Select(o => o.Bookie).ToList(),
                    Settings.Current.BookmakerSettings);
                return bet.RetentionRate(bonus).ToString("0.0%");
            }

            return (bet.Value / 100).ToString("0.0%");
        }

        #endregion

        #region Restore Selection State

        /// <summary>
        /// Re-expands each master row whose ArbId has saved picks and reselects them by text. Any
        /// exception is logged as critical rather than thrown.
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

                    // Rows without saved state are left collapsed or expanded as the grid has
                    // them.
                    if (gridSelectionState.ContainsKey(betId))
                    {
                        parent.ExpandMasterRow(x);

                        DevExpress.XtraGrid.Views.Grid.GridView view = (DevExpress.XtraGrid.Views.Grid.GridView)parent.GetDetailView(x, 0);

                        // A missing detail view ends the whole restore, not only the current row.
                        if (view == null) return;

                        selectingCells = true;

                        view.ClearSelection();

                        selectingCells = false;

                        // Each saved entry gives a column field name and the text the picked cell
                        // showed.
                        List<GridCellInfo> cells = gridSelectionState[betId];

                        foreach (GridCellInfo c in cells)
                        {

                            GridColumn col = view.Columns[c.Column];

                            Boolean found = false;

                            for (int i = 0; i < view.RowCount; i++)
                            {

                                String text = view.GetRowCellValue(i, col).ToString();

                                // Contains rather than equality, so saved text "2.1" also matches
                                // a cell showing "2.15"; the first matching row wins.
                                if (text.Contains(c.Text))
                                {

                                    selectingCells = true;

                                    view.SelectCell(i, col);

                                    selectingCells = false;

                                    found = true;

                                    break;
                                }

                            }

                            // With no match row 0 is picked so the column still has one selected
                            // cell.
                            if (!found)
                            {
                                selectingCells = true;
                                view.SelectCell(0, col);
                                selectingCells = false;
                            }

                        }

                        view.RefreshData();

                        // The cache is overwritten for each restored row, so it ends up holding
                        // the last restored detail view's pick.
                        SaveSelectionForView(view);

                    }
                }

            }
            catch (Exception ex)
            {
                Log.Print("Error when restoring layout state: " + ex.ToString(), LogLevel.Critical);
            }
        }

        /// <summary>
        /// Records, for every expanded master row with an ArbId, its detail pick as column name and
        /// text, so RestoreLayoutState can find the cells again by content after the rows change.
        /// The previous state is cleared first.
        /// </summary>
        private void SaveLayoutState()
        {

            gridSelectionState.Clear();

            // detailFocused is true when a detail view has focus, or when the master has focus and
            // the first detail view belongs to the focused master row.
            if (gridControl1.FocusedView.Name.Equals("gridViewMain"))
            {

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

                // Rows without an ArbId cannot be keyed and are skipped.
                if (row["ArbId"] == DBNull.Value) continue;

                String ArbId = row["ArbId"].ToString();

                if (parent.GetMasterRowExpanded(i))
                {

                    DevExpress.XtraGrid.Views.Grid.GridView view = (DevExpress.XtraGrid.Views.Grid.GridView)parent.GetDetailView(i, 0);

                    // Sorted so saved entries follow column order, matching what
                    // SaveSelectionForView caches.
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

        /// <summary>
        /// Reached when a detail pick settles: repaints the view, rebuilds the panel from the new
        /// pick and restarts the delay before fetching full arb data.
        /// </summary>
        private void ArbForm_OnSelectionComplete(GridView detailView)
        {

            GridCell[] cells = detailView.GetSelectedCells();
            detailView.RefreshData();

            UpdateArbInfoPanel("ArbForm_OnSelectionComplete");
            PrimeToGetArbData();

        }

        /// <summary>
        /// Sorts in place by ascending ColumnHandle and returns the same array; equal handles are
        /// never swapped, so their order stays. Example: handles 5, 2, 3 become 2, 3, 5. An empty
        /// or one-cell array comes back unchanged.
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

        /// <summary>
        /// Colours detail cells by bookmaker: odds cells with text and all change cells turn
        /// grey-style "not supported" when the bookmaker is missing, unknown to
        /// AutoSurfBookmakerFactory or without AutoSurf support, otherwise "not enabled" when
        /// settings disable it.
        /// </summary>
        private void gridViewDetails_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {

            DevExpress.XtraGrid.Views.Grid.GridView view = sender as DevExpress.XtraGrid.Views.Grid.GridView;

            if (e.Column.FieldName == "Odds1Grouped" || e.Column.FieldName == "Odds2Grouped" || e.Column.FieldName == "Odds3Grouped")
            {

                if (e.DisplayText.Length > 0)
                {

                    BookmakerEnum bookie = GetBookie(view, e.RowHandle, e.Column.FieldName);

                    if ((bookie == (BookmakerEnum)999) || AutoSurfBookmakerFactory.Get(bookie) == null || !AutoSurfBookmakerFactory.Get(bookie).AutoSurfSupported)
                        e.Appearance.ForeColor = ColorNotSupportedBookie;
                    else if (!Settings.Current.BookmakerSettings.GetEnabled(bookie))
                        e.Appearance.ForeColor = ColorNotEnabledBookie;
                }

            }

            // Change cells are coloured even when empty, and only they get the negative colour,
            // when their text starts with "-", after both bookmaker checks pass.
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

        /// <summary>
        /// Picks Bookie1, Bookie2 or Bookie3 by the digit in the column name: "Odds3Grouped" and
        /// "col3Change" give Bookie3; a name with no 2 or 3 gives Bookie1. An empty name returns
        /// (BookmakerEnum)999, which CustomDrawCell treats as not supported.
        /// </summary>
        private BookmakerEnum GetBookie(GridView view, int rowHandle, string column)
        {

            DataRow row = view.GetDataRow(rowHandle);
            string bookieColumn = "Bookie1";
            if (column.Contains("2")) bookieColumn = "Bookie2";
            else if (column.Contains("3")) bookieColumn = "Bookie3";
            string bookieName = row[bookieColumn].ToString();
            if (bookieName == "") return (BookmakerEnum)999;

            BookmakerEnum b = ValnoLor.Bookmaker.Bookmakers.ParseToEnum(bookieName);

            return b;
        }

        /// <summary>
        /// Expands or collapses the focused master row, relation 0, through a non-public grid
        /// method found by reflection at each call.
        /// </summary>
        internal void SetSelectedRowExpanded(bool expand)
        {
            //*** HACK ALERT ***
            GridView parent = (GridView)this.gridControl1.MainView;

            MethodInfo mi = parent.GetType().GetMethod("VisualSetMasterRowExpandedEx", BindingFlags.Instance | BindingFlags.NonPublic);
            int column = 0;

            mi.Invoke(parent, new object[] { parent.FocusedRowHandle, column, expand });
        }

        /// <summary>
        /// Stop then Start restarts the interval, so a burst of selection and focus changes leads
        /// to one fetch after the last of them.
        /// </summary>
        private void PrimeToGetArbData()
        {
            delayTimer.Stop();
            delayTimer.Start();
        }

        /// <summary>
        /// Elapsed of a System.Timers timer runs on a thread-pool thread, so the work is passed on
        /// to a method that marshals to the UI thread.
        /// </summary>
        void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            FireGetArbDataAfterDelay();
        }

        /// <summary>
        /// Re-posts itself to the UI thread, then asks arbInfo1 for full data only when some
        /// outcome of the selected arb comes from one specific bookmaker. Errors are logged as
        /// critical and not rethrown.
        /// </summary>
        void FireGetArbDataAfterDelay()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new VoidDelegate(FireGetArbDataAfterDelay));
            }
            else
            {
                try
                {
                    var selectedRow = SelectedArb.Row;
                    if (selectedRow.AllOutcomes.Any(o => o.Bookmaker == BookmakerEnum.Bet24.ToString()))
                        arbInfo1.GetFullArbData();
                }
                catch (Exception ex)
                {
                    LogEngine.Log(String.Format("Failed to get arb data after delay. {0}", ex), LogLevel.Critical);
                }
            }
        }

        /// <summary>
        /// Integer division by an assumed 21-pixel row height; a 430-pixel grid gives 20.
        /// </summary>
        private int NrRowsVisible
        {
            get
            {
                return gridControl1.Height / 21;
            }
        }

        private void gridControl1_ViewRegistered(object sender, ViewOperationEventArgs e)
        {
            // Only the clone of gridViewDetails is touched; each newly registered detail view
            // starts scrolled fully left.
            if (e.View.Name == gridViewDetails.Name)
            {
                (e.View as DevExpress.XtraGrid.Views.Grid.GridView).LeftCoord = 0;//fixed txtbox 1 after Num when clicked+selected for BetLog...
            }
        }

        /// <summary>
        /// Hides master rows whose ArbId is in hiddenRows; setting Handled stops the grid's own
        /// filter for them, and other rows are left to normal filtering. The view's source must be
        /// a BindingSource over a DataView.
        /// </summary>
        private void gridViewMain_CustomRowFilter(object sender, RowFilterEventArgs e)
        {
            GridView view = sender as GridView;

            DataView dataView = (view.DataSource as System.Windows.Forms.BindingSource).DataSource as DataView;

            DataRow row = dataView[e.ListSourceRow].Row;

            if (row == null) return;

            string arbId = row["ArbId"].ToString();

            if (this.hiddenRows.Contains(arbId))
            {
                e.Visible = false;
                e.Handled = true;
            }

        }
        /// <summary>
        /// Column moving and grouping on the master grid are allowed only in debug mode.
        /// </summary>
        internal void SetDebugMode(bool debugMode)
        {
            gridViewMain.OptionsCustomization.AllowColumnMoving = debugMode;
            gridViewMain.OptionsCustomization.AllowGroup = debugMode;
        }

        /// <summary>
        /// The banner is re-chosen right away so the new images use the full or compact form that
        /// fits the current width.
        /// </summary>
        internal void SetBannerImages(List<Image> newBanners)
        {
            this.bannerControl.SetImages(newBanners);
            this.SetCurrentBanner();
        }

        /// <summary>
        /// The confirm-placed-bet item is shown only for admin sessions, checked each time the menu
        /// opens.
        /// </summary>
        private void popupMenu2_BeforePopup(object sender, CancelEventArgs e)
        {
            barBtnConfirmPlacedBet.Visibility = (MainForm.Instance.SessionState.Admin) ? BarItemVisibility.Always : BarItemVisibility.Never;
        }

        /// Clean up any resources being used.
        /// true if managed resources should be disposed; otherwise, false.
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on the managed path, then the base class
            // releases the control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Records master focus and clears the detail handle, the reverse of the detail selection
        /// handler. With the panel shown, an empty selected arb clears the grid selection and a
        /// selected row without ArbId hides the panel; with the panel collapsed it is always hidden
        /// and the calculator cleared.
        /// </summary>
        private void gridViewMain_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            GridView view = sender as GridView;
            FocusedRowHandle = e.FocusedRowHandle;
            FocusedViewHandle = null;
            if (splitContainerControl1.PanelVisibility == DevExpress.XtraEditors.SplitPanelVisibility.Both)
            {
                // SelectedArb.Lock guards the read of the selected row against other code holding
                // the same lock.
                lock (SelectedArb.Lock)
                {
                    if (SelectedArb.Get() == null)
                    {
                        view.ClearSelection();
                    }
                    else
                    {
                        if (SelectedArb.Get()["ArbId"].ToString() == "")
                        {
                            arbInfo1.HideArbInfoPanel();
                            arbInfo1.Calculator.SetArb(null, _oddsOperator);
                        }
                    }
                }
            }
            else
            {
                arbInfo1.HideArbInfoPanel();
                arbInfo1.Calculator.SetArb(null, _oddsOperator);
            }
            gridViewMain.RefreshData();
            // int.MinValue is treated as no focused row, in which case the panel is not rebuilt
            // here.
            if (e.FocusedRowHandle != int.MinValue)
            {
                UpdateArbInfoPanel("gridViewMain_FocusedRowChanged");
            }

            PrimeToGetArbData();
        }

        /// <summary>
        /// A single static table, built once under the lock with the Matches columns plus arb
        /// tracking columns, hands out detached rows; they are never added to it, so callers get
        /// rows with the master schema that no grid shows.
        /// </summary>
        public static DataRow GetNewRow()
        {
            lock (newRowsTableLock)
            {
                if (m_NewRows == null)
                {
                    m_NewRows = new EventTable("Matches");
                    m_NewRows = EventTable.AddArbTrackingColumns(m_NewRows);
                }
                return m_NewRows.NewRow();
            }
        }

        /// <summary>
        /// Rebuilds SelectedArb and the panel from the focused master row and, when its detail is
        /// open, the detail pick. Any exception is wrapped and rethrown.
        /// </summary>
        private void UpdateArbInfoPanel(string source)
        {
            try
            {
                DataRow selectedRowWithSelectedSubRow = null;
                int viewId = gridViewMain.FocusedRowHandle;
                // No focused master row: the panel is hidden and the calculator cleared.
                if (viewId == int.MinValue)
                {
                    //no row is selected
                    arbInfo1.HideArbInfoPanel();
                    arbInfo1.Calculator.SetArb(null, _oddsOperator);
                    return;
                }

                int detailViewID = -1;
                // Views[1] is taken as the open detail view; -1 means none, which makes the master
                // row the source.
                if (gridControl1.Views.Count > 1 && gridControl1.Views[1] != null)
                {
                    GridView detailView = (GridView)gridControl1.Views[1];
                    detailViewID = detailView.SourceRowHandle;
                }
                selectedRowWithSelectedSubRow = GetSelectedArbRowWithSelectedSubOdds(viewId, detailViewID);

                EventTable otherOdds = new EventTable();

                // Other odds for the arb come from the second table of the DataSet; single quotes
                // are doubled for the Select expression, so an id a'b becomes 'a''b'.
                DataRow[] otherOddsRows = ((DataView)arbBindingSource.DataSource).Table.DataSet.Tables[1].Select("ArbId = '" + selectedRowWithSelectedSubRow["ArbId"].ToString().Replace("'", "''") + "'");

                SelectedArb.Set(selectedRowWithSelectedSubRow);
                // The entity comes from Arbs by ArbId with the detail pick applied; if the id is
                // not in Arbs this is null.
                SelectedArb.Row = GetSelectedArbWithSelectedSubOdds(Arbs.FirstOrDefault(a => a.ID == selectedRowWithSelectedSubRow["ArbId"].ToString()), viewId, detailViewID);
                SelectedArb.SetOtherOdds(otherOddsRows.ToList());

                // A row without an OddsType is not shown: the panel is hidden and the calculator
                // gets no arb.
                if (selectedRowWithSelectedSubRow["OddsType"].ToString() == "")
                {
                    arbInfo1.HideArbInfoPanel();
                    arbInfo1.Calculator.SetArb(null, _oddsOperator);
                }
                else
                {
                    arbInfo1.UpdateArb(_oddsOperator);
                    arbInfo1.Calculator.SetArb(SelectedArb.Row, _oddsOperator);
                }
            }


            catch (Exception e)
            {
                throw new Exception("Error when updating ArbInfoPanel", e);
            }
        }

        /// <summary>
        /// When the focused master row's detail is open (both handles equal and not -1), returns a
        /// copy of the master row with each picked outcome copied from its detail row and the Arb
        /// ROI recomputed; otherwise returns the bound master row itself. Either way CheckWarnings
        /// may change its Warning column, which on the master path edits the bound row.
        /// </summary>
        private DataRow GetSelectedArbRowWithSelectedSubOdds(int masterViewRowHandle, int detailViewRowHandle)
        {
            DataRow selectedDataRow = null;
            DataRowView row;
            bool atSameValue = false;
            if(masterViewRowHandle == detailViewRowHandle && masterViewRowHandle != -1 && detailViewRowHandle != -1)
                atSameValue = true;
            if (atSameValue) //detail from masterview row has focus
            {
                GridView detailView = (GridView) gridControl1.Views[1];
                row = (DataRowView)detailView.SourceRow;

                //Create new row to avoid changing original DataRow
                DataRow newRow = GetNewRow();
                // ItemArray assignment needs the copy's table to share the master row's column
                // layout, which GetNewRow supplies.
                newRow.ItemArray = row.Row.ItemArray;

                //get Odds cells
                GridCell[] cells = detailView.GetSelectedCells();

                //set values from detail view
                foreach (GridCell gridCell in cells)
                {
                    DataRow detailRow = ((DataRowView)detailView.GetRow(gridCell.RowHandle)).Row;
                    String bookieNr = gridCell.Column.FieldName.Replace("Odds", "").Replace("Grouped", "");
                    // The outcome number is parsed from the field name, "Odds2Grouped" gives 2,
                    // and tells the helper which outcome columns to overwrite.
                    Client.Common.DataHelper.CopyFromDetailRowToMasterRow(newRow, detailRow, int.Parse(bookieNr));
                }

                //count hash
                Constants.SportEnum sport = Constants.SportEnum.Soccer;
                // The sport feeds the per-bookmaker commission lookup below together with each
                // outcome's OddsTypeBookieN.
                Constants.SportUtil.TryParse(newRow["Sport"].ToString(), out sport);
                Constants.BookmakerEnum bookieEnum1 = Bookmakers.ParseToEnum(newRow["Bookie1"].ToString());
                Constants.BookmakerEnum bookieEnum2 = Bookmakers.ParseToEnum(newRow["Bookie2"].ToString());
                MarketRule marketRule = MarketRuleHelper.CreateMarketRule(newRow);

                ValnoLor.Common.Arb arb;
                // Three arrays by position, outcome N at index N-1: calculation odds, commission
                // and back flag. The casts need non-null decimal and bool values in those columns.
                if (!(newRow["ArbOdds3"] == DBNull.Value))
                {
                    Constants.BookmakerEnum bookieEnum3 = Bookmakers.ParseToEnum(newRow["Bookie3"].ToString());
                    arb = new ValnoLor.Common.Arb(new[]
                                      {
                                          (decimal) newRow["ArbOddsForCalculation1"],
                                          (decimal) newRow["ArbOddsForCalculation2"],
                                          (decimal) newRow["ArbOddsForCalculation3"],
                                      },
                                  new[]
                                      {
                                          Settings.Current.BookmakerSettings.GetCommission(bookieEnum1, sport,
                                                                                           newRow["OddsTypeBookie1"].ToString
                                                                                               ()),
                                          Settings.Current.BookmakerSettings.GetCommission(bookieEnum2, sport,
                                                                                           newRow["OddsTypeBookie2"].ToString
                                                                                               ()),
                                          Settings.Current.BookmakerSettings.GetCommission(bookieEnum3, sport,
                                                                                           newRow["OddsTypeBookie3"].ToString
                                                                                               ()),
                                      },
                                  new[]
                                      {
                                          (bool) newRow["BackBookie1"],
                                          (bool) newRow["BackBookie2"],
                                          (bool) newRow["BackBookie3"],
                                      },
                                  marketRule);

                    
                }
                else
                {
                    arb = new ValnoLor.Common.Arb(new[]
                                      {
                                          (decimal) newRow["ArbOddsForCalculation1"],
                                          (decimal) newRow["ArbOddsForCalculation2"],
                                      },
                                  new[]
                                      {
                                          Settings.Current.BookmakerSettings.GetCommission(bookieEnum1, sport,
                                                                                           newRow["OddsTypeBookie1"].ToString
                                                                                               ()),
                                          Settings.Current.BookmakerSettings.GetCommission(bookieEnum2, sport,
                                                                                           newRow["OddsTypeBookie2"].ToString
                                                                                               ()),
                                      },
                                  new[]
                                      {
                                          (bool) newRow["BackBookie1"],
                                          (bool) newRow["BackBookie2"],
                                      },
                                  marketRule);
                }
                // Only the copy's Arb column is updated; the bound master row keeps its original
                // figure.
                newRow["Arb"] = arb.ROI;

                //set selected row
                selectedDataRow = newRow;
            }
            else //master row has focus
            {
                GridView masterView = (GridView) gridControl1.Views[0];
                row = (DataRowView)masterView.GetRow(masterView.FocusedRowHandle);
                selectedDataRow = row.Row;
            }

            selectedDataRow = CheckWarnings(selectedDataRow);
            return selectedDataRow;
        }

        /// <summary>
        /// The arb the panel and the calculator show: the focused master row's arb, or, when the detail
        /// of that row is shown, a copy whose top odds are the odds picked there (detail row h of column
        /// OddsNGrouped holds Outcomes[N-1][h], as GetPossibleArbString reads them).
        /// </summary>
        private IBetEntityLight GetSelectedArbWithSelectedSubOdds(IBetEntityLight arb, int masterViewRowHandle, int detailViewRowHandle)
        {
            // Returns the arb unchanged when it is null, when the open detail belongs to another
            // master row, or when no row is focused.
            if (arb == null || masterViewRowHandle != detailViewRowHandle || masterViewRowHandle == -1)
                return arb;

            GridView detailView = (GridView)gridControl1.Views[1];
            IBetEntityLight selectedArb = arb.DeepCopy();
            foreach (GridCell cell in detailView.GetSelectedCells())
            {
                int outcomeIdx = int.Parse(cell.Column.FieldName.Replace("Odds", "").Replace("Grouped", "")) - 1;
                // A pick beyond that outcome's list is ignored and the outcome keeps its master
                // top odds.
                if (cell.RowHandle < selectedArb.Outcomes[outcomeIdx].Count)
                    selectedArb.TopOutcomes[outcomeIdx] = selectedArb.Outcomes[outcomeIdx][cell.RowHandle];
            }
            return selectedArb;
        }

        /// <summary>
        /// Sets or clears warning names in the row's Warning text. Tennis rows compare the two game
        /// interruption rules; ice hockey rows without three outcomes get Short_handed added, which
        /// this method never removes. The bookmaker checks run only for arbs that are not hidden,
        /// and stop early, keeping earlier flags, when any outcome's bookmaker is unknown to
        /// AutoSurfBookmakerFactory.
        /// </summary>
        DataRow CheckWarnings(DataRow row)
        {
            if (row["Sport"].ToString() == Constants.SportEnum.Tennis.ToString())
            {
                if (row["GameInterruptionRuleBookie1"].ToString() != row["GameInterruptionRuleBookie2"].ToString())
                {
                    row = ToggleWarning(row, Constants.Warning.WarningEnum.Different_gambeling_rule.ToString(), true);
                }
                else
                {
                    row = ToggleWarning(row, Constants.Warning.WarningEnum.Different_gambeling_rule.ToString(), false);
                }
            }
            else if (row["Sport"].ToString() == Constants.SportEnum.IceHockey.ToString() 
                && !Constants.OddsType.HasThreeOutcomes(row["OddsType"].ToString()) )
            {
                row = ToggleWarning(row, Constants.Warning.WarningEnum.Short_handed.ToString(), true);
            }

            bool isThreeWay = ArbHelper.IsThreeWay(row);
            bool hiddenArb = ValnoLor.Common.ArbHelper.IsHiddenArb(row);
            if (!hiddenArb)
            {

                ValnoLor.AutoSurf.AutoSurfBookmaker autoSurfBookmaker1 =
                    ValnoLor.AutoSurf.Bookmaker.AutoSurfBookmakerFactory.Get(row["Bookie1"].ToString());
                ValnoLor.AutoSurf.AutoSurfBookmaker autoSurfBookmaker2 =
                    ValnoLor.AutoSurf.Bookmaker.AutoSurfBookmakerFactory.Get(row["Bookie2"].ToString());
                AutoSurfBookmaker autoSurfBookmaker3 = null;
                if (isThreeWay)
                {
                    autoSurfBookmaker3 =
                        ValnoLor.AutoSurf.Bookmaker.AutoSurfBookmakerFactory.Get(row["Bookie3"].ToString());
                }
                if (autoSurfBookmaker1 == null || autoSurfBookmaker2 == null || isThreeWay && autoSurfBookmaker3 == null)
                    return row;

                //is same bookie
                Constants.BookmakerEnum b1 = autoSurfBookmaker1.Bookmaker.NameEnum;
                Constants.BookmakerEnum b2 = autoSurfBookmaker2.Bookmaker.NameEnum;
                // A two-outcome arb uses Unknown as the third bookmaker, so the b1 == b3 and b2 ==
                // b3 tests only hit when a bookmaker itself resolves to Unknown.
                Constants.BookmakerEnum b3 = autoSurfBookmaker3 != null ? autoSurfBookmaker3.Bookmaker.NameEnum : Constants.BookmakerEnum.Unknown;
                // Same_bookie is set when two outcomes share a bookmaker whose SameBookieOk is
                // false, checked against the first bookmaker's flag for pairs with b1 and the
                // second's for b2 with b3.
                if ((b1 == b2 && !autoSurfBookmaker1.SameBookieOk) ||
                    (b1 == b3 && !autoSurfBookmaker1.SameBookieOk) ||
                    (b2 == b3 && !autoSurfBookmaker2.SameBookieOk))
                {
                    row = ToggleWarning(row, Constants.Warning.WarningEnum.Same_bookie.ToString(), true);
                }
                else
                    row = ToggleWarning(row, Constants.Warning.WarningEnum.Same_bookie.ToString(), false);

                //is stakekidnapper
                if ((autoSurfBookmaker1 != null && autoSurfBookmaker1.Bookmaker.IsStakeKidnapper) ||
                    (autoSurfBookmaker2 != null && autoSurfBookmaker2.Bookmaker.IsStakeKidnapper) ||
                    (isThreeWay && autoSurfBookmaker3 != null && autoSurfBookmaker3.Bookmaker.IsStakeKidnapper))
                {
                    row = ToggleWarning(row, Constants.Warning.WarningEnum.Potential_stake_kidnapper.ToString(), true);
                }
                else
                    row = ToggleWarning(row, Constants.Warning.WarningEnum.Potential_stake_kidnapper.ToString(), false);

                // For ice hockey with one specific bookmaker in the arb, its warning follows
                // whether that bookmaker's SummerBonusActive holds at the current UTC time; other
                // sports leave that warning as it was.
                if (b1 == Constants.BookmakerEnum.MatchBook ||
                    b2 == Constants.BookmakerEnum.MatchBook ||
                    b3 == Constants.BookmakerEnum.MatchBook)
                {
                    if (row["Sport"].ToString() == Constants.SportEnum.IceHockey.ToString())
                    {
                        Bookmaker.MatchBook mb = BookmakerFactory.Get(Constants.BookmakerEnum.MatchBook) as Bookmaker.MatchBook;
                        if (mb.SummerBonusActive(DateTime.UtcNow))
                        {
                            row = ToggleWarning(row, Constants.Warning.WarningEnum.Match_book_on_ice_hockey.ToString(), true);
                        }
                        else
                        {
                            row = ToggleWarning(row, Constants.Warning.WarningEnum.Match_book_on_ice_hockey.ToString(), false);
                        }
                    }
                }
            }

            return row;
        }

        /// <summary>
        /// Warning is a space-separated text. Adding appends a space and the name when the name is
        /// not already a substring, so an empty value becomes " Same_bookie". Removing replaces the
        /// name with a space, folds double spaces once and trims.
        /// </summary>
        private DataRow ToggleWarning(DataRow row, string warning, bool add)
        {
            if (add)
            {
                if (!row["Warning"].ToString().Contains(warning))
                {
                    row["Warning"] = row["Warning"] + " " + warning;
                }
            }
            else
            {
                if (row["Warning"].ToString().Contains(warning))
                {
                    row["Warning"] = row["Warning"].ToString().Replace(warning, " ").Replace("  ", " ").Trim();
                }
            }

            return row;
        }

        /// <summary>
        /// Shows the panel, expands the first selected master row when it can be expanded, ignores
        /// any exception from that, then updates max mode.
        /// </summary>
        private void gridViewMain_DoubleClick(object sender, EventArgs e)
        {
                this.ShowArbInfoPanel(true);

                int[] x = gridViewMain.GetSelectedRows();
                if (x.Length > 0)
                {
                    try
                    {
                        if (gridViewMain.CanExpandMasterRow(x[0]))
                            gridViewMain.ExpandMasterRow(x[0]);
                    }
                    catch 
                    {
                    }
                }

                MainForm.Instance.UpdateMaxMode(true);
        }

        public void ShowBanner()
        {
            SetBannerVisible(true);
        }

        public void HideBanner()
        {
            SetBannerVisible(false);
        }

        /// <summary>
        /// Re-posts itself to the UI thread when called from another thread, so ShowBanner and
        /// HideBanner work from any thread.
        /// </summary>
        private void SetBannerVisible(bool visible)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new BoolDelegate(this.SetBannerVisible), new object[] {visible});
            }
            else bannerControl.Visible = visible;
        }

        /// <summary>
        /// Chooses the full banner when the control's width, less the full image width and the
        /// panel width if shown, is not negative. Example: width 1200, image 900, panel 350 leaves
        /// -50, so the compact image is used.
        /// </summary>
        public void SetCurrentBanner()
        {
            int width = this.Width - bannerControl.FullImageWidth;
            if (arbInfo1.Visible)
                width -= arbInfo1.Width;

            Boolean showImageFull = width >= 0;
            if (showImageFull)
                bannerControl.SetFullImage();
            else
                bannerControl.SetCompactImage();
        }

        /// <summary>
        /// The panel counts as shown only when both split panels are visible.
        /// </summary>
        public bool IsArbInfoPanelVisible
        {
            get { return splitContainerControl1.PanelVisibility == DevExpress.XtraEditors.SplitPanelVisibility.Both; }
        }

        /// <summary>
        /// Hiding leaves just Panel2; max mode is recalculated in both cases.
        /// </summary>
        public void ShowArbInfoPanel(bool visible)
        {
            if (visible)
                splitContainerControl1.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Both;
            else
                splitContainerControl1.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel2;

            MainForm.Instance.UpdateMaxMode(true);
        }

        private void arbInfo1_Bet(object sender, EventArgs e)
        {
            MainForm.Instance.ShowBettingForm();
        }

        private void SaveVisibleColumns()
        {
            SaveVisibleColumns(false);
        }

        /// <summary>
        /// Snapshots the master columns that are visible now; without force an existing snapshot is
        /// kept, and ShowAllColumns(true) restores it.
        /// </summary>
        private void SaveVisibleColumns(bool force)
        {
            if(visibleColumns != null && !force)
                return; //don't care if already saved

            visibleColumns = new GridColumnCollection(gridViewMain);
            foreach (GridColumn col in gridViewMain.Columns)
            {
                if (col.Visible)
                {
                    visibleColumns.Add(col);
                }
            }
        }

        /// <summary>
        /// Hides the fixed list of master columns, then shows them again in list order with
        /// consecutive VisibleIndex values; last bet date, arb age and event name appear only when
        /// their settings are on. MB builds use the retention rate column instead of colArb.
        /// Example: with last bet date off, Arb gets 0, ArbAge 1 and Event 2.
        /// </summary>
        public void UpdateVisibleColumns(bool maxMode)
        {
            List<GridColumn> columns = new List<GridColumn>()
            {
                (Program.ApplicationCode == "MB") ? colRetentionRate : colArb,
                colLastBetDateFormated,
                colArbAgeFormated,
                colEvent,
                colParticipant1,
                colParticipant2,
                colOddsType,
                colBet1Grouped,
                colBet2Grouped,
            };
            // The third bet column joins the list only when ThirdColumnVisible allows it.
            if (ThirdColumnVisible())
                columns.Add(colBet3Grouped);

            foreach (var col in columns)
            {
                col.Visible = false;
            }

            int columnIndex = 0;
            foreach (var col in columns)
            {
                if (col == colLastBetDateFormated)
                {
                    if (Settings.Current.ShowLastBetDate)
                    {
                        ShowColumnAt(col, ref columnIndex);
                    }
                }
                else if (col == colArbAgeFormated)
                {
                    if (Settings.Current.ShowArbAge)
                    {
                        ShowColumnAt(col, ref columnIndex);
                    }
                }
                else if (col == colEvent)
                {
                    if (Settings.Current.ShowGridEventName)
                    {
                        ShowColumnAt(col, ref columnIndex);
                    }
                }
                else
                {
                    col.VisibleIndex = columnIndex;
                    col.Visible = true;
                    columnIndex++;
                }
            }


            // When all three optional columns are hidden and one of them still held the sort,
            // sorting moves to colArb descending so the grid does not sort by a hidden column.
            if (!colLastBetDateFormated.Visible && !colArbAgeFormated.Visible && !colEvent.Visible && (
                colLastBetDateFormated.SortOrder != DevExpress.Data.ColumnSortOrder.None ||
                colArbAgeFormated.SortOrder != DevExpress.Data.ColumnSortOrder.None ||
                colEvent.SortOrder != DevExpress.Data.ColumnSortOrder.None))
            {
                //set sorting on arb
                colArb.SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
                colLastBetDateFormated.SortOrder = DevExpress.Data.ColumnSortOrder.None;
                colArbAgeFormated.SortOrder = DevExpress.Data.ColumnSortOrder.None;
                colEvent.SortOrder = DevExpress.Data.ColumnSortOrder.None;
            }

            // In max mode the snapshot is retaken so ShowAllColumns(true) brings back this layout.
            if (maxMode)
                SaveVisibleColumns(true);
        }

        /// <summary>
        /// Places a column at the next free visible index and advances the counter by one.
        /// </summary>
        private void ShowColumnAt(GridColumn column, ref int columnIndex)
        {
            column.VisibleIndex = columnIndex;
            column.Visible = true;
            columnIndex++;
        }

        /// <summary>
        /// Max mode is read from colBet1Grouped, which ShowAllColumns(false) hides.
        /// </summary>
        public bool IsMaxMode { get { return colBet1Grouped.Visible; } }
        /// <summary>
        /// Lays out the detail template columns for max or compact mode, keeping the saved column
        /// order. Returns early while the main form is null or disposed.
        /// </summary>
        public void SetMaxMode(bool maxMode)
        {
            if(FormHelper.FormIsNullOrDisposed(MainForm.Instance))
                return;

            SaveVisibleDetailColumns();

            if (maxMode)
            {
                gridViewDetails.Columns["Empty"].OptionsColumn.FixedWidth = false;
                // In max mode the Empty spacer can stretch but never below 231 + 28 + 5 + 14 = 278
                // pixels.
                gridViewDetails.Columns["Empty"].MinWidth = 231 + 28 + 5 + 14;
                gridViewDetails.Columns["Empty"].Visible = true;

                gridViewDetails.Columns["col3Change"].Visible = ThirdColumnVisible();
                gridViewDetails.Columns["Odds3Grouped"].Visible = ThirdColumnVisible();
                gridViewDetails.Columns["emptyRight"].Visible = false;
            }
            else
            {
                // In compact mode the spacer is fixed at 70 pixels and hidden.
                gridViewDetails.Columns["Empty"].OptionsColumn.FixedWidth = true;
                gridViewDetails.Columns["Empty"].MinWidth = 70;
                gridViewDetails.Columns["Empty"].Width = 70;
                gridViewDetails.Columns["Empty"].Visible = false;

                bool threeWay = false;
                // Only the first expanded master row decides whether the third outcome columns
                // show; later expanded rows are not checked.
                for (int a = 0; a < gridViewMain.RowCount; a++) // Loop through all RowCounts
                {
                    if (gridViewMain.GetMasterRowExpanded(a))
                    {
                        if (ArbHelper.IsThreeWay((DataRowView)gridViewMain.GetRow(a)))
                            threeWay = true;
                        break; // Stop at the first expanded row
                    }
                }

                if (!threeWay)
                {
                    gridViewDetails.Columns["Odds3Grouped"].Visible = false;
                    gridViewDetails.Columns["col3Change"].Visible = false;
                }
                else
                {
                    gridViewDetails.Columns["Odds3Grouped"].Visible = ThirdColumnVisible();
                    gridViewDetails.Columns["col3Change"].Visible = ThirdColumnVisible();
                }
                gridViewDetails.Columns["emptyRight"].Visible = true;
            }

            RestoreVisibleDetailColumns();
        }

        /// <summary>
        /// The visible index of each detail column is stored once, only while the list is empty, so
        /// later calls keep the first snapshot.
        /// </summary>
        private void SaveVisibleDetailColumns()
        {
            if (orderListDetails.Count > 0) return;


            for (int i = 0; i < gridViewDetails.Columns.Count; i++)
            {
                orderListDetails.Add(gridViewDetails.Columns[i].VisibleIndex);
            }
        }

        /// <summary>
        /// Columns currently hidden (VisibleIndex -1) are left alone; visible ones return to their
        /// saved index by position in the column collection.
        /// </summary>
        private void RestoreVisibleDetailColumns()
        {

            for (int i = 0; i < gridViewDetails.Columns.Count; i++)
            {
                if (!(gridViewDetails.Columns[i].VisibleIndex == -1))
                    gridViewDetails.Columns[i].VisibleIndex = orderListDetails[i];
            }
        }

        public void ShowAllColumns(bool visible)
        {

            // A snapshot is taken here if none exists yet, so the first call records the current
            // layout.
            if (visibleColumns == null)
                SaveVisibleColumns();

            // Showing reapplies the snapshot's order as indexes 0 to n-1; a second pass assigns
            // the same indexes again once every column is visible.
            if (visible)
            {
                int c = 0;
                foreach (GridColumn col in visibleColumns)
                {
                    col.VisibleIndex = c++;
                    col.Visible = visible;
                }
                c = 0;
                foreach (GridColumn col in visibleColumns)
                {
                    col.VisibleIndex = c++;
                }
            }
            else
            {

                // Hiding turns off the listed columns only, which also makes IsMaxMode false
                // because colBet1Grouped is among them.
                colOddsType.Visible =
                    colArbAgeFormated.Visible =
                    colLastBetDateFormated.Visible =
                    colEvent.Visible =
                    colBet1Grouped.Visible =
                    colBet2Grouped.Visible = colBet3Grouped.Visible = visible;
            }
        }

        /// <summary>
        /// On each resize the master columns are best-fitted to their content.
        /// </summary>
        private void ArbForm_Resize(object sender, EventArgs e)
        {
            this.gridViewMain.BestFitColumns();
        }
    }
}
