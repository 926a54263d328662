/*
 * Drives a master-detail grid of arb rows, where each master row expands into a detail view of
 * bookmaker odds. It works out a percentage for a prospective selection of detail cells and colors
 * odds cells by whether their bookmaker is supported and enabled. SaveLayoutState records, per
 * ArbId, the selected cells of each expanded master row in gridSelectionState, and
 * RestoreLayoutState replays them after the grid reloads, so the save must come before the data
 * changes. Each programmatic selection change is wrapped in selectingCells. Completing a
 * multi-cell selection restarts a delay timer whose Elapsed handler fetches full arb data on the
 * UI thread.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using ValnoLor.AutoSurf.Bookmaker;
using ValnoLor.Bookmaker;
using ValnoLor.Client.Common;
using ValnoLor.Client.Controls;
using ValnoLor.Client.Core;
using ValnoLor.Client.Properties;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Common.Market;
using System.Linq;
using System.Windows.Forms;

namespace ValnoLor.Client.Forms
{
    public partial class ArbForm : XtraUserControl
    {
        /// <summary>
        /// Returns "" when there is no cached selection or the candidate row has no ArbOdds value
        /// for changedColumnIdx. Otherwise it rebuilds the odds with one entry per cell in
        /// viewSelectionCache. For example, with cached cells in Odds1Grouped and Odds2Grouped and
        /// changedColumnIdx 2, slot 1 comes from the cached cell's detail row and slot 2 from the
        /// candidate row.
        /// </summary>
        private string GetPossibleArbString(GridView view, DataRowView row, int changedColumnIdx, bool threeway, int currentRowIdx)
        {
            if (viewSelectionCache == null)
                return "";

            string arbOddsColName = "ArbOdds" + changedColumnIdx;
            if (row[arbOddsColName] == DBNull.Value)
                return "";

            // SourceRow is the master row that owns this detail view, so the market rule and back
            // flags describe the whole arb, not the candidate detail row.
            DataRow r = ((DataRowView)view.SourceRow).Row;
            var arbType = MarketRuleHelper.CreateMarketRule(r);

            List<bool> backBookies = new List<bool>(3) { (bool)((DataRowView)view.SourceRow).Row["BackBookie1"], (bool)((DataRowView)view.SourceRow).Row["BackBookie2"] };
            // BackBookie3 is read only for three-way markets.
            if (threeway)
                backBookies.Add((bool)((DataRowView)view.SourceRow).Row["BackBookie3"]);
            List<decimal> odds = new List<decimal>(3);
            SportEnum sportEnum;
            SportUtil.TryParse(((DataRowView)view.SourceRow)["Sport"].ToString(), out sportEnum);

            GridCell[] cells = viewSelectionCache;
            bool allOdds = true;
            List<string> bookies = new List<string>();

            for (int i = 0; i < cells.Length; i++)
            {
                GridCell cell = cells[i];
                // Cell position i is paired with the column suffix i + 1, so the first cached cell
                // reads ArbOddsForCalculation1 and Bookie1.
                string caclNr = (i + 1).ToString();

                // allOdds drops to false when the candidate cell itself is already part of the
                // cached selection.
                if (cell.RowHandle == currentRowIdx && cell.Column.FieldName == "Odds" + changedColumnIdx + "Grouped")
                    allOdds = false;

                // A cell in the column being changed takes its odds and bookie from the candidate
                // row, while every other cell keeps the values of the row it was selected in.
                if (cell.Column.FieldName == "Odds" + changedColumnIdx + "Grouped")
                {
                    odds.Add((decimal)row[string.Format("ArbOddsForCalculation{0}", caclNr)]);
                    bookies.Add(row["Bookie" + caclNr].ToString());
                }
                else
                {
                    DataRowView detailRow = (DataRowView)view.GetRow(cell.RowHandle);
                    odds.Add((decimal)detailRow["ArbOddsForCalculation" + caclNr]);
                    bookies.Add(detailRow["Bookie" + caclNr].ToString());
                }
            }

            Arb arb = new Arb(odds.ToArray(), backBookies.ToArray(), arbType);

            // Under the "MB" application code, a retention rate for the side with an active bonus
            // is shown, and the result is empty while the candidate is outside the cached
            // selection. Retention 0.953 formats as "95.3%".
            if (Program.ApplicationCode == "MB")
            {
                if (allOdds)
                    return string.Empty;

                BonusSideEnum bonusSide = Settings.Current.BookmakerSettings.GetSideWithBonusActive(bookies);
                decimal retention = arb.RetentionRate(bonusSide);
                return retention.ToString("0.0%");
            }
            else
            {
                // ROI is divided by 100 because the "%" format multiplies by 100: an ROI of 2.5
                // becomes 0.025 and displays as "2.5%".
                decimal roi = arb.ROI / 100;
                return roi.ToString("0.0%");
            }
        }

        /// <summary>
        /// Reapplies the state saved by SaveLayoutState. Each master row whose ArbId was saved is
        /// expanded, its detail selection is cleared, and each saved cell is selected again. Any
        /// exception is logged, not rethrown.
        /// </summary>
        void RestoreLayoutState()
        {
            try
            {
                if (this.ControlIsNullOrDisposed()) return;

                GridView gridDetails = (GridView)this.gridControl1.Views[0];

                int rowCount = gridDetails.RowCount;

                for (int i = 0; i < rowCount; i++)
                {
                    DataRowView row = (DataRowView)gridDetails.GetRow(i);
                    if (row == null)
                        continue;

                    string arbId = row["ArbId"].ToString();

                    if (gridSelectionState.ContainsKey(arbId))
                    {
                        gridDetails.ExpandMasterRow(i);
                        GridView detailView = (GridView)gridDetails.GetDetailView(i, 0);
                        // A null detail view returns from the whole method, so later master rows
                        // are not restored either.
                        if (detailView == null)
                            return;

                        selectingCells = true;
                        detailView.ClearSelection();
                        selectingCells = false;


                        var state = gridSelectionState[arbId];

                        // Saved cells are replayed in column order. For each one, the first detail
                        // row whose displayed value contains the saved text is selected.
                        foreach (var cellInfo in state)
                        {
                            var gridCol = detailView.Columns[cellInfo.Column];
                            bool selected = false;

                            for (int j = 0; j < detailView.RowCount; j++)
                            {
                                // A null cell value throws here, and the catch below logs it.
                                string val = detailView.GetRowCellValue(j, gridCol).ToString();
                                if (val.Contains(cellInfo.Text))
                                {
                                    selectingCells = true;
                                    detailView.SelectCell(j, gridCol);
                                    selectingCells = false;
                                    selected = true;
                                    break;
                                }
                            }

                            // When no row matches the saved text, the first detail row in that
                            // column is selected instead, so the column keeps a selection.
                            if (!selected)
                            {
                                selectingCells = true;
                                detailView.SelectCell(0, gridCol);
                                selectingCells = false;
                            }
                        }
                        // The refreshed view's selection is then cached again through
                        // SaveSelectionForView.
                        detailView.RefreshData();
                        SaveSelectionForView(detailView);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Print("Error when restoring layout state: " + ex.ToString(), Logging.LogLevel.Error);
            }
        }

        /// <summary>
        /// Rebuilds gridSelectionState from scratch, keyed by ArbId and holding only expanded
        /// master rows, and records in detailFocused whether a detail view has focus.
        /// </summary>
        void SaveLayoutState()
        {
            gridSelectionState.Clear();

            if (gridControl1.FocusedView.Name.Equals("gridViewMain"))
            {
                // With the main view focused, detailFocused is set only when the second registered
                // view hangs off the focused master row.
                if (gridControl1.Views.Count > 1 && gridControl1.Views[1] != null && gridControl1.Views[1].SourceRowHandle == ((GridView)gridControl1.FocusedView).FocusedRowHandle)
                    detailFocused = true;
                else
                    detailFocused = false;
            }
            else
            {
                detailFocused = true;
            }

            GridView gridDetails = (GridView)this.gridControl1.Views[0];

            int rowCount = gridDetails.RowCount;
            int[] sel = gridDetails.GetSelectedRows();
            int selectedIdx = -1;
            if (sel.Length > 0)
                selectedIdx = sel[0];
            
            for(int i = 0; i < rowCount; i++)
            {
                DataRowView row = (DataRowView)gridDetails.GetRow(i);
                
                if (row == null)
                    continue;
                
                // Rows with a DBNull ArbId are skipped, because they could not be matched again on
                // restore.
                if (row["ArbId"] == DBNull.Value)
                    continue;

                string arbId = row["ArbId"].ToString();

                if (gridDetails.GetMasterRowExpanded(i))
                {
                    var detailView = (GridView)gridDetails.GetDetailView(i, 0);
                    // Sorting by column handle stores the cells left to right, which is the order
                    // RestoreLayoutState replays them in.
                    var selectedCells = BubbleSortCells(detailView.GetSelectedCells());
                    
                    List<GridCellInfo> selectedCellsInfo = new List<GridCellInfo>();

                    foreach (var cell in selectedCells)
                    {
                        // The cell's displayed text is stored, not its row handle, because handles
                        // can change after a reload. Restore finds the row again by text.
                        selectedCellsInfo.Add(new GridCellInfo()
                            { Column = cell.Column.FieldName, Text = detailView.GetRowCellValue(cell.RowHandle, cell.Column).ToString() });
                    }

                    // Dictionary.Add throws ArgumentException if two expanded rows share an ArbId.
                    gridSelectionState.Add(arbId, selectedCellsInfo);
                }
            }
        }


        private void ArbForm_OnSelectionComplete(GridView detailView)
        {
            GridCell[] detailSelection = detailView.GetSelectedCells();

            // A single selected cell is not a complete arb, so nothing is refreshed or fetched.
            if (detailSelection.Length == 1)
            {
                return;                
            }
            else
            {
                detailView.RefreshData();
                UpdateArbInfoPanel("ArbForm_OnSelectionComplete");
                // Restarting the delay here means rapid selection changes lead to a single data
                // fetch once the selection settles.
                PrimeToGetArbData();
            }
        }

        /// <summary>
        /// Sorts the array in place by ascending ColumnHandle and returns the same array. It swaps
        /// only on strictly greater handles, so cells in one column keep their order. Handles [2,
        /// 0, 1] become [0, 1, 2].
        /// </summary>
        private GridCell[] BubbleSortCells(GridCell[] cells)
        {
            for (int i = 0; i < cells.Length; i++)
            {
                for (int j = 1; j < (cells.Length - i); j++)
                {
                    if (cells[j - 1].Column.ColumnHandle > cells[j].Column.ColumnHandle)
                    {
                        GridCell tempCell = cells[j];
                        cells[j] = cells[j - 1];
                        cells[j - 1] = tempCell;
                    }
                }
            }
            return cells;
        }

        private void gridViewDetails_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            var gridView = sender as GridView;

            // Odds cells are colored only when they show text. A bookie that is unknown, has no
            // factory entry or has AutoSurf unsupported gets the not-supported color. Otherwise, a
            // bookie disabled in settings gets the not-enabled color.
            if (e.Column.FieldName == "Odds1Grouped" || e.Column.FieldName == "Odds2Grouped" || e.Column.FieldName == "Odds3Grouped")
            {
                if (e.DisplayText.Length > 0)
                {
                    var bookie = GetBookie(gridView, e.RowHandle, e.Column.FieldName);

                    if (bookie == BookmakerEnum.Unknown || AutoSurfBookmakerFactory.Get(bookie) == null || !(AutoSurfBookmakerFactory.Get(bookie).AutoSurfSupported))
                        e.Appearance.ForeColor = ColorNotSupportedBookie;
                    else if (!Settings.Current.BookmakerSettings.GetEnabled(bookie))
                        e.Appearance.ForeColor = ColorNotEnabledBookie;
                }
            }

            // Change columns get the same bookie colors even when empty. A value starting with "-"
            // is marked as a negative arb only for supported, enabled bookies.
            if (e.Column.FieldName == "col1Change" || e.Column.FieldName == "col2Change" || e.Column.FieldName == "col3Change")
            {
                var bookie = GetBookie(gridView, e.RowHandle, e.Column.FieldName);

                if (bookie == BookmakerEnum.Unknown || AutoSurfBookmakerFactory.Get(bookie) == null || !(AutoSurfBookmakerFactory.Get(bookie).AutoSurfSupported))
                    e.Appearance.ForeColor = ColorNotSupportedBookie;
                else if (!Settings.Current.BookmakerSettings.GetEnabled(bookie))
                    e.Appearance.ForeColor = ColorNotEnabledBookie;
                else if (e.DisplayText.StartsWith("-"))
                    e.Appearance.ForeColor = ColorNegativeArb;
            }
        }

        /// <summary>
        /// Maps a column name to its bookie column by the digit it contains. "col3Change" reads
        /// Bookie3, and any name without a 2 or 3, such as "Odds1Grouped", falls back to Bookie1.
        /// An empty bookie string maps to Unknown.
        /// </summary>
        private BookmakerEnum GetBookie(GridView view, int rowHandle, string column)
        {
            var row = view.GetDataRow(rowHandle);
            string bookieCol = "Bookie1";
            if (column.Contains("2"))
                bookieCol = "Bookie2";
            else if (column.Contains("3"))
                bookieCol = "Bookie3";

            string bookieStr = row[bookieCol].ToString();
            if (bookieStr == "")
                return BookmakerEnum.Unknown;

            var bookmaker = Bookmakers.ParseToEnum(bookieStr);
            return bookmaker;
        }

        internal void SetSelectedRowExpanded(bool expand)
        {
            GridView masterView = (GridView)gridControl1.MainView;
            // Calls the grid view's non-public VisualSetMasterRowExpandedEx method by reflection
            // on the focused master row with relation index 0. If the method is not found,
            // GetMethod returns null and the Invoke throws.
            MethodInfo method = masterView.GetType().GetMethod("VisualSetMasterRowExpandedEx", BindingFlags.NonPublic | BindingFlags.Instance);
            int relationIndex = 0;
            method.Invoke(masterView, new object[] { masterView.FocusedRowHandle, relationIndex, expand });
        }

        #region Calculator Panel
        /// <summary>
        /// Passes straight through to the arb info control, which owns the calculator.
        /// </summary>
        public bool CalculatorVisible
        {
            get
            {
                return arbInfo1.CalculatorVisible;
            }
            set
            {
                arbInfo1.CalculatorVisible = value;
            }
        }

        //This counts the amount of time before new odds fetched. It's very hard to keep track of whether fetched rows actually 
        //relates to what is shown on the screen. That's why we restart a delay timer every time we select a new row. When the delay is up,
        //we fetch the odds and show them.
        private void PrimeToGetArbData()
        {
            // Stop followed by Start restarts the countdown from zero, so each new selection
            // pushes the fetch back by a full interval.
            delayTimer.Stop();
            delayTimer.Start();
        }

        /// <summary>
        /// A System.Timers.Timer raises Elapsed on a thread-pool thread, so the work has to be
        /// marshalled back to the control's thread.
        /// </summary>
        private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            FireGetArbDataAfterDelay();
        }

        delegate void VoidDelegate();

        private void FireGetArbDataAfterDelay()
        {
            if (base.InvokeRequired)
            {
                // BeginInvoke queues this same method on the UI thread without blocking the timer
                // thread. There InvokeRequired is false, and the fetch runs.
                BeginInvoke(new VoidDelegate(FireGetArbDataAfterDelay));
            }
            else
                arbInfo1.GetFullArbData();
        }

        #endregion

     
        private int NrRowsVisible
        {
            // Estimates visible rows from a row height of 21 pixels, with integer division
            // truncating: a 430-pixel grid gives 20.
            get { return this.gridControl1.Height / 21; }
        }

        private void gridControl1_ViewRegistered(object sender, ViewOperationEventArgs e)
        {
            // Each newly registered detail view is scrolled to its left edge.
            if (e.View.Name == gridViewDetails.Name)
            {
                ((GridView)e.View).LeftCoord = 0;
            }
        }

        //The rows that are currently in the process of getting their odds are flagged hiddenRows
        //and are then "hidden"
        private void gridViewMain_CustomRowFilter(object sender, RowFilterEventArgs e)
        {
            var view = sender as GridView;
            
            var bs = view.DataSource as BindingSource;
            var dt = bs.DataSource as DataView;
            // ListSourceRow indexes the DataView behind the view's BindingSource, which is why the
            // row is looked up there rather than through the grid.
            DataRow row = dt[e.ListSourceRow].Row;

            if (row == null)
                return;

            // A DBNull ArbId reads as an empty string; only rows whose id is in hiddenRows are
            // filtered out, and the rest keep the default filter.
            string arbId = row["ArbId"].ToString();


            if (hiddenRows.Contains(arbId))
            {
                // Setting Handled makes this hide override the view's own filter for the row.
                e.Visible = false;
                e.Handled = true;
            }
        }

        internal void SetDebugMode(bool debugMode)
        {
            // Column moving and grouping by the user are allowed only in debug mode.
            gridViewMain.OptionsCustomization.AllowColumnMoving = debugMode;
            gridViewMain.OptionsCustomization.AllowGroup = debugMode;
        }

        internal void SetBannerImages(List<Image> newBanners)
        {
            bannerControl.SetImages(newBanners);
            // The current banner is reselected right away, so the new image set is shown without
            // waiting for another trigger.
            SetCurrentBanner();
        }

        protected override void Dispose(bool disposing)
        {
            // Only managed components are disposed, and only when called from Dispose rather than
            // a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
