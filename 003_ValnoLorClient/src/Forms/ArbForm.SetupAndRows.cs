/*
 * Hosts the arb grid of ArbForm: a master view of arbs with a detail view per arb, a side info
 * panel, and the logic that rebinds fresh data without losing the user's place. New data arrives
 * through the ArbView setter. Under arbLock it saves group expansion, layout and scroll position,
 * rebinds through BindData, reselects the previous arb by ArbId and scrolls so that arb keeps its
 * offset from the top. Selecting a row, by ArbId or by row handle, stores the arb's DataRow in
 * SelectedArb, along with its matching odds rows from the DataSet's second table; the info panel
 * reads SelectedArb. Grouping by the bet-type column is switched on only when some row's bet types
 * differ, and the "MB" application code recolors both grids green and hides the third-outcome
 * columns.
 */
namespace ValnoLor.Client.Forms {
    using System;
    using System.Linq;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    using Controls;
    using Core;

    using log4net;
    using System.Collections.Generic;
    using ValnoLor.Common;
    using ValnoLor.Logging;

    using System.Timers;
    using DevExpress.Data;
    using DevExpress.XtraBars;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraTab;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraEditors.Repository;
    using ValnoLor.Client.Common;
    using ArbHelper = ValnoLor.Client.Common.ArbHelper;
    using ValnoLor.Schema;
    using DevExpress.LookAndFeel;
    using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;

    public partial class ArbForm : DevExpress.XtraEditors.XtraUserControl {
        /// <summary>
        /// One-shot 1000 ms timer: AutoReset is false, so each Start raises Elapsed once, to
        /// timer_Elapsed. As a System.Timers.Timer with no SynchronizingObject assigned here, it
        /// raises Elapsed on a thread-pool thread rather than the UI thread.
        /// </summary>
        private System.Timers.Timer delayTimer;

        #region Constructors
        private static Schema.EventTable m_NewRows;

        /// <summary>
        /// Serializes the ArbView setter so two data updates cannot interleave their save, rebind
        /// and restore steps.
        /// </summary>
        private readonly object arbLock = new object();
        public ArbForm() {
            InitializeComponent();

            ApplyVisualAppearance();

            barButtonAdminHideMatch.Tag = string.Empty;
            barButtonAdminHideArb.Tag = string.Empty;
            barButtonAdminHideOdds.Tag = string.Empty;
            barButtonAdminHideCMRuleGroup.Tag = string.Empty;
            barButtonAdminHideCMRuleInstance.Tag = string.Empty;
            barButtonUserHideMatch.Tag = string.Empty;
            barButtonUserHideArb.Tag = string.Empty;
            barButtonUserHideOdds.Tag = string.Empty;

            OnSelectionComplete += new OnSelectionCompleteEventHandler(ArbForm_OnSelectionComplete);

            delayTimer = new System.Timers.Timer(1000);
            delayTimer.AutoReset = false;
            delayTimer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
        }

        /// <summary>
        /// Acts only for application code "MB", and runs after InitializeComponent so it overrides
        /// that appearance. Main rows turn light green with bright green focus and selection;
        /// detail rows turn middle green with gray-green focus and lines. Any other code leaves the
        /// grids unchanged.
        /// </summary>
        private void ApplyVisualAppearance() {
            if (Program.ApplicationCode == "MB") {
                Color lightGreen = Color.FromArgb(221, 244, 209);
                Color middleGreen = Color.FromArgb(179, 212, 160);
                Color brightGreen = Color.DarkSeaGreen;
                Color grayGreen = Color.ForestGreen;
                Color darkGreen = Color.DarkGreen;

                gridViewMain.Appearance.ColumnFilterButton.BackColor = lightGreen;
                gridViewMain.Appearance.ColumnFilterButton.BorderColor = lightGreen;
                gridViewMain.Appearance.EvenRow.BackColor = lightGreen;
                gridViewMain.Appearance.Row.BackColor = lightGreen;
                gridViewMain.Appearance.FocusedRow.BackColor = brightGreen;
                gridViewMain.Appearance.FocusedCell.BackColor = brightGreen;
                gridViewMain.Appearance.ColumnFilterButton.BackColor2 = brightGreen;
                gridViewMain.Appearance.SelectedRow.BackColor = brightGreen;
                gridViewMain.Appearance.GroupFooter.BackColor = brightGreen;
                gridViewMain.Appearance.GroupFooter.BorderColor = brightGreen;
                gridViewMain.Appearance.GroupRow.BackColor = brightGreen;
                gridViewMain.Appearance.HideSelectionRow.BackColor = brightGreen;
                gridViewMain.Appearance.VertLine.BackColor = darkGreen;
                gridViewMain.Appearance.HorzLine.BackColor = darkGreen;
                gridViewMain.Appearance.FixedLine.BackColor = darkGreen;

                gridViewDetails.Appearance.ColumnFilterButton.BackColor = lightGreen;
                gridViewDetails.Appearance.ColumnFilterButton.BorderColor = lightGreen;
                gridViewDetails.Appearance.EvenRow.BackColor = lightGreen;
                gridViewDetails.Appearance.Row.BackColor = middleGreen;
                gridViewDetails.Appearance.FocusedRow.BackColor = grayGreen;
                gridViewDetails.Appearance.FocusedCell.BackColor = grayGreen;
                gridViewDetails.Appearance.ColumnFilterButton.BackColor2 = grayGreen;
                gridViewDetails.Appearance.SelectedRow.BackColor = grayGreen;
                gridViewDetails.Appearance.GroupFooter.BackColor = grayGreen;
                gridViewDetails.Appearance.GroupFooter.BorderColor = grayGreen;
                gridViewDetails.Appearance.GroupRow.BackColor = grayGreen;
                gridViewDetails.Appearance.HideSelectionRow.BackColor = grayGreen;
                gridViewDetails.Appearance.VertLine.BackColor = grayGreen;
                gridViewDetails.Appearance.HorzLine.BackColor = grayGreen;
                gridViewDetails.Appearance.FixedLine.BackColor = grayGreen;

                // The third-outcome bet column and the Arb column are hidden, and RetentionRate is
                // shown as the first column in their place.
                gridViewMain.Columns["Bet3Grouped"].Visible = false;

                // remove the third odds column from detail view
                gridViewDetails.Columns["Odds3Grouped"].Visible = false;
                gridViewDetails.Columns["col3Change"].Visible = false;

                gridViewMain.Columns["Arb"].Visible = false;
                gridViewMain.Columns["RetentionRate"].Visible = true;
                gridViewMain.Columns["RetentionRate"].VisibleIndex = 0;
            }
        }

        /// <summary>
        /// Both branches return "BetType", so for every application code grouping uses that column,
        /// and GroupsNeeded compares it with BetType1 to BetType3.
        /// </summary>
        private string GetGroupColumnForApplication() {
            if (Program.ApplicationCode == "MB")
                return "BetType";

            return "BetType";
        }

        /// <summary>
        /// False for application code "MB", matching the third-outcome columns that
        /// ApplyVisualAppearance hides there; true for every other code.
        /// </summary>
        private bool ThirdColumnVisible() {
            if (Program.ApplicationCode == "MB")
                return false;

            return true;
        }

        #endregion


        /// <summary>
        /// Binds the grid to ArbView's current value, which may still be null at load, and
        /// subscribes to the info panel's Close event so closing the panel collapses the side area.
        /// </summary>
        private void ArbForm_Load(object sender, EventArgs e) {
            arbBindingSource.DataSource = ArbView;

            arbInfo1.Close += new EventHandler(arbInfo1_Close);
        }

        private void arbInfo1_Close(object sender, EventArgs e) {
            // Close the side panel
            splitContainerControl1.PanelVisibility = SplitPanelVisibility.Panel2;

            // The side panel is hidden first, leaving only the grid panel, and MainForm is then
            // told UpdateMaxMode(true).
            MainForm.Instance.UpdateMaxMode(true);
        }

        /// <summary>
        /// Backing view for ArbView; null until the first non-null assignment.
        /// </summary>
        private DataView m_Arbs = null;

        /// <summary>
        /// Assigns the view straight to m_Arbs, bypassing the ArbView setter, so no lock is taken
        /// and no group, scroll or selection state is saved or restored. With rows, it rebinds and
        /// refreshes the info panel. With an empty table, it only logs, but m_Arbs still keeps the
        /// empty view. A null argument throws at m_Arbs.Table.
        /// </summary>
        public void SetTestDataArbs(DataView data) {
            m_Arbs = data;
            if (m_Arbs.Table.Rows.Count > 0) {
                BindData(m_Arbs);

                UpdateArbInfoPanel("SetTestDataArbs");
            } else
                Log.Print("No test data available");
        }

        /// <summary>
        /// ArbIds recorded by HideSelectedRow; ResetHiddenRows replaces the list with a new one
        /// instead of clearing it.
        /// </summary>
        private List<string> hiddenRows = new List<string>();

        private GridColumnCollection visibleColumns = null;
        private List<int> orderListDetails = new List<int>();

        private int focusedRowHandle = -1;
        private GridView focusedViewHandle = null;
        /// <summary>
        /// Starts true, so SelectRow(string) scrolls the chosen arb to the top until the grid
        /// reports a top-row change through gridViewMain_TopRowChanged.
        /// </summary>
        private bool _alwaysScrollArbIntoView = true;


        private DataView ArbView {
            get {
                return m_Arbs;
            }
            // A null value is ignored and the old data stays bound. The steps run in a fixed order
            // under arbLock. Group expansion and layout are captured before BindData because
            // rebinding rebuilds the rows. The selected and top rows are remembered by ArbId
            // because row handles change with the new data.
            set {
                if (value == null)
                    return;

                lock (arbLock) {

                    // Save group selection state
                    Dictionary<string, bool> groupLayout = GetGroupLayout();

                    // Save row and view selection state
                    SaveLayoutState();


                    m_Arbs = value;

                    // The top row is kept both by index and by ArbId, so the scroll can follow
                    // that arb if it survives the update or fall back to the same index if it does
                    // not.
                    int topVisibleRowIdx = gridViewMain.TopRowIndex;
                    string topVisibleRowArbId = null;
                    if (gridViewMain.GetRow(gridViewMain.TopRowIndex) != null)
                        topVisibleRowArbId = ((DataRowView)gridViewMain.GetRow(gridViewMain.TopRowIndex)).Row["ArbId"].ToString();

                    // The comparisons are strict. With top index 10 and NrRowsVisible 20, focused
                    // handles 11 to 29 count as visible; the top row itself and handle 30 do not.
                    bool selectedRowVisible =
                        gridViewMain.FocusedRowHandle > topVisibleRowIdx &&
                        gridViewMain.FocusedRowHandle < topVisibleRowIdx + NrRowsVisible;

                    // Stays -1 when the focused row is not visible; otherwise it is the distance
                    // from the top, e.g. focused handle 13 with top 10 gives 3.
                    int selectedRowVisibleOffset = -1;
                    if (selectedRowVisible) {
                        selectedRowVisibleOffset = gridViewMain.FocusedRowHandle - topVisibleRowIdx;
                    }

                    // Stays empty when nothing is selected or the selected ArbId is DBNull;
                    // SelectRow treats empty as no match and returns false.
                    string selectedRowArbID = string.Empty;

                    // Store the "dataset" in the row-object 
                    if (SelectedArb.Get() != null && SelectedArb.Get()["ArbId"] != DBNull.Value) {
                        selectedRowArbID = SelectedArb.Get()["ArbId"].ToString();
                    }

                    // BindData detaches the FocusedRowChanged handler while it rebinds, so the
                    // focus changes caused by the rebind do not run it.
                    BindData(m_Arbs);

                    // Restore group selection state
                    SetGroupLayout(groupLayout);

                    SaveVisibleColumns();

                    if (m_Arbs.Count > 0) {


                        // Reselects the previous arb by ArbId without moving TopRowIndex, so that
                        // ScrollGridAfterUpdated sets the scroll position once. If the arb has
                        // vanished, SelectRow returns false and SelectedArb still holds the row
                        // from before the update.
                        SelectRowDontScrollIntoView(selectedRowArbID);


                        ScrollGridAfterUpdated(selectedRowVisible, selectedRowVisibleOffset, selectedRowArbID, topVisibleRowIdx, topVisibleRowArbId);

                        // Restore row and view selection state
                        RestoreLayoutState();

                        // Runs only when the detail view had focus. Views[1] is taken as the open
                        // detail view, and gridViewDetails_SelectionChanged is raised by hand with
                        // an Add at index 0, so its cursor handling runs against the rebuilt
                        // detail rows. This is skipped while viewSelectionCache is null.
                        if (detailFocused) {
                            // This places the cursor in the correct location.
                            if (gridControl1.Views.Count > 1 && gridControl1.Views[1] != null) {
                                GridView currentGridView = (GridView)gridControl1.Views[1];

                                string currentArbId = ((DataRowView)currentGridView.SourceRow)["ArbId"].ToString();
                                if (viewSelectionCache != null) {
                                    var viewSelectionCacheRow1 = viewSelectionCache[0];


                                    gridViewDetails_SelectionChanged(currentGridView, new DevExpress.Data.SelectionChangedEventArgs(System.ComponentModel.CollectionChangeAction.Add, 0));
                                }
                            }

                        }
                        // The info panel is refreshed after every rebind: SelectRow only focuses
                        // the row again, so the panel still shows the previous poll's arb (or one
                        // that has gone) until it reads the new row.
                        UpdateArbInfoPanel("Arbs");
                    } else {
                        // With no rows, the selection is cleared with Set(null) and then Clear,
                        // the info panel is hidden, and the calculator is given a null arb.
                        SelectedArb.Set(null);
                        SelectedArb.Clear();

                        arbInfo1.HideArbInfoPanel();
                        arbInfo1.Calculator.SetArb(null, _oddsOperator);
                    }
                }
            }
        }
        /// <summary>
        /// Refreshes only the detail view belonging to the focused master row; nothing happens when
        /// GetCurrentDetailView returns null.
        /// </summary>
        public void RefreshSelectedRow() {
            int row = gridViewMain.FocusedRowHandle;
            GridView gv = GetCurrentDetailView(row);
            if (gv != null) {
                gv.RefreshData();
            }
        }
        /// <summary>
        /// Picks the new top row after a rebind. If the selected arb was visible and still exists,
        /// its new handle minus the old offset becomes the top: an arb now at handle 20 with offset
        /// 3 gives 17. Otherwise the old top arb is looked up by ArbId and used if found, and
        /// failing that the old top index is reused. The result is clamped to the range 0 to
        /// RowCount - 1 and set as TopRowIndex.
        /// </summary>
        private void ScrollGridAfterUpdated(
                bool selectedRowVisible,
                int selectedRowVisibleOffset,
                string selectedRowArbID,
                int topVisibleRowIDx,
                string topVisibleRowArbID) {

            int scrollToHere = 0;
            if (selectedRowVisible &&
                gridViewMain.DataController.FindRowByValue("ArbId", selectedRowArbID) != GridControl.InvalidRowHandle) {
                // The row we have selected is inside the visible region 

                int rowHandle = gridViewMain.DataController.FindRowByValue("ArbId", selectedRowArbID);

                // We let the selected row be the same distance from the top of the scrollable region
                scrollToHere = rowHandle - selectedRowVisibleOffset;
            }



            else {
                // The row we have selected is NOT inside the visible region
                // We keep the same row as the top visible row

                int topVisibleRow = gridViewMain.DataController.FindRowByValue("ArbId", topVisibleRowArbID);
                // FindRowByValue gives a negative handle when the old top arb is gone, so any
                // negative result falls back to the previous index.
                if (topVisibleRow >= 0)
                    scrollToHere = topVisibleRow;// Row found
                else
                    scrollToHere = topVisibleRowIDx; // Row did not exist (it became a sure bet), don't scroll           
            }

            // Tried to scroll out too far. Scroll to end.
            if (scrollToHere < 0)
                scrollToHere = 0;

            // With 5 rows, a target of 7 becomes 4, the last row.
            if (scrollToHere >= gridViewMain.RowCount)
                scrollToHere = gridViewMain.RowCount - 1; // Subtract

            ScrollRowIntoView(scrollToHere);

        }

        /// <summary>
        /// Rebinds from m_Arbs, which callers assign first. Setting DataSource to null before the
        /// view drops the old list, so the grid is rebuilt from the new view. Removing a new
        /// delegate for the same method unhooks the existing handler, because delegates compare by
        /// target and method.
        /// </summary>
        private void BindData(DataView arbs) {
            // Disable the SelectionChanged for this action
            gridViewMain.FocusedRowChanged -= new FocusedRowChangedEventHandler(gridViewMain_FocusedRowChanged);

            arbBindingSource.DataSource = null;
            arbBindingSource.DataSource = m_Arbs;

            // Enable the OnSelectionChanged again
            gridViewMain.FocusedRowChanged += new FocusedRowChangedEventHandler((gridViewMain_FocusedRowChanged));
        }

        #region Old group layout / settings functions

        #region getGroupLayout / setGroupLayout

        /// <summary>
        /// Walks group-row handles -1, -2, … until GetRow returns null. It sets each group's
        /// expansion from the saved map, keyed by the group value as a string. Groups missing from
        /// the map keep whatever state the grid gave them on rebinding.
        /// </summary>
        internal void SetGroupLayout(Dictionary<string, bool> groupLayout) {
            int groupRow = -1;
            while (gridViewMain.GetRow(groupRow) != null) {
                if (groupLayout.ContainsKey(gridViewMain.GetGroupRowValue(groupRow).ToString())) {
                    gridViewMain.SetRowExpanded(groupRow, groupLayout[gridViewMain.GetGroupRowValue(groupRow).ToString()]);
                }
                groupRow--;
            }

        }

        // Create a list of group rows indicating whether
        // the group row is expanded or not.
        // (Group row index / group is expanded (true/false)
        internal Dictionary<string, bool> GetGroupLayout() {
            // Uses the same walk over negative group handles as SetGroupLayout. Dictionary.Add
            // throws if two group rows share the same value string, so the keys rely on group
            // values being distinct.
            int groupRow = -1;
            Dictionary<string, bool> groupLayout = new Dictionary<string, bool>();
            while (gridViewMain.GetRow(groupRow) != null) {
                if (gridViewMain.GetRowExpanded(groupRow))
                    groupLayout.Add(gridViewMain.GetGroupRowValue(groupRow).ToString(), true);
                else
                    groupLayout.Add(gridViewMain.GetGroupRowValue(groupRow).ToString(), false);
                groupRow--;
            }
            return groupLayout;
        }

        #endregion

        #region getPreviousSelectedRow

        /// <summary>
        /// Finds the row in the current data that ArbHelper.SameArb matches to prevSelectedRow,
        /// returning null when none matches. When grouped, it walks data-row handles 0, 1, 2, …
        /// through GetRow until it gets null, so only rows the view yields are searched. When
        /// ungrouped, it scans every row of m_Arbs.
        /// </summary>
        private DataRow GetPreviousSelectedRow(DataRow prevSelectedRow) {
            DataRow newSelectedRow = null;

            if (ArbsGrouped) {
                DataRowView dr = null;
                int i = 0;
                while ((dr = (DataRowView)gridViewMain.GetRow(i)) != null) {
                    DataRow drRow = dr.Row;
                    if (ArbHelper.SameArb(drRow, prevSelectedRow)) {
                        newSelectedRow = drRow;
                        break;
                    }
                    i++;
                }
            } else {
                // Use the same logic as for the grouped rows, 
                // but iterate all rows instead of the ones in 
                // view. 
                foreach (DataRowView dr in m_Arbs) {
                    DataRow drRow = dr.Row;
                    if (ArbHelper.SameArb(drRow, prevSelectedRow)) {
                        newSelectedRow = drRow;
                        break;
                    }
                }
            }
            return newSelectedRow;
        }

        #endregion
        #endregion

        /// <summary>
        /// Used after a rebind so restoring the selection never changes the scroll position.
        /// </summary>
        private bool SelectRowDontScrollIntoView(string arbId) {
            return SelectRow(arbId, false);
        }

        /// <summary>
        /// Scrolls only while AlwaysScrollArbIntoView is still true.
        /// </summary>
        public bool SelectRow(string arbId) {
            return SelectRow(arbId, AlwaysScrollArbIntoView);
        }

        /// <summary>
        /// Property which is used to track if the arb is always
        /// scrolled into view or not.
        /// </summary>
        public bool AlwaysScrollArbIntoView {
            get {
                return _alwaysScrollArbIntoView;
            }
            private set {
                _alwaysScrollArbIntoView = value;
            }

        }

        /// <summary>
        /// Any top-row change the grid reports turns automatic scrolling off for later
        /// SelectRow(string) calls.
        /// </summary>
        private void gridViewMain_TopRowChanged(object sender, EventArgs e) {
            AlwaysScrollArbIntoView = false;
        }




        /// <summary>
        /// An ArbId of "0" is treated like an empty one and never matched. An unknown ArbId returns
        /// false without touching the selection. Exceptions from the lookup or the selection are
        /// logged and reported as false.
        /// </summary>
        public bool SelectRow(string arbId, bool makeRowVisible) {
            try {
                if (!string.IsNullOrEmpty(arbId) && arbId != "0") {
                    int rowHandle = gridViewMain.DataController.FindRowByValue("ArbId", arbId);

                    // If the arb does not exist, return false
                    if (rowHandle == GridControl.InvalidRowHandle)
                        return false;

                    return SelectRow(rowHandle, makeRowVisible);
                } else
                    return false;
            } catch (Exception e) {
                Log.Print("Error when selcing row with arbid " + arbId + "\n" + e.ToString(), LogLevel.Error);
                return false;
            }
        }


        public DataRow GetRowByArbId(string arbId) {
            int rowHandle = gridViewMain.DataController.FindRowByValue("ArbId", arbId);
            DataRow nextRow = gridViewMain.GetDataRow(rowHandle);

            return nextRow;
        }

        /// <summary>
        /// Only the first selected row is recorded, and the same ArbId can be added more than once.
        /// The (string) cast requires the ArbId column to hold strings and throws
        /// InvalidCastException otherwise.
        /// </summary>
        public void HideSelectedRow() {
            int[] sel = gridViewMain.GetSelectedRows();
            if (sel.Length > 0) {
                DataRowView dr = gridViewMain.GetRow(sel[0]) as DataRowView;
                if (dr != null)
                    hiddenRows.Add((string)dr.Row["ArbId"]);
            }
        }
        public void ResetHiddenRows() {
            hiddenRows = new List<string>();
        }

        /// <summary>
        /// A negative handle, such as InvalidRowHandle or a group row, falls back to row 0 when the
        /// grid has rows and returns false when it is empty. The odds rows come from the DataSet's
        /// second table through a filter on ArbId. Doubling single quotes keeps an id like a'b
        /// inside the filter's string literal. CurrentControllerRow is set last, so focus moves
        /// only after SelectedArb is filled.
        /// </summary>
        public bool SelectRow(int rowHandle, bool makeRowVisible) {
            try {
                if (rowHandle < 0) {
                    if (gridViewMain.RowCount == 0)
                        return false;
                    else
                        rowHandle = 0;
                }

                // Only runned when we don't select a new row
                if (makeRowVisible) {
                    // GetVisibleIndex turns the row handle into its position in the view, and
                    // ScrollRowIntoView makes that position TopRowIndex, so the row lands at the
                    // top of the grid rather than anywhere in view.
                    ScrollRowIntoView(gridViewMain.GetVisibleIndex(rowHandle));
                }

                // Store the "dataset" in the row-object 
                DataRow row = ((DataRowView)gridViewMain.DataController.GetRow(rowHandle)).Row;
                DataRow[] oddsBookies = row.Table.DataSet.Tables[1].Select("ArbId = '" + row["ArbId"].ToString().Replace("'", "''") + "'");
                SelectedArb.Set(row);
                SelectedArb.SetOtherOdds(oddsBookies.ToList());

                gridViewMain.DataController.CurrentControllerRow = rowHandle;

                return true;
            } catch (Exception e) {
                Log.Print("Error when selcing row nr " + rowHandle + "\n" + e.ToString(), LogLevel.Error);
                return false;
            }

        }

        #region getPreviousSelectedRow

        /// <summary>
        /// Matches the row by SameArb and moves focus to the match when FindRowByValue finds its
        /// ArbId. It then stores whatever row is focused, with its odds rows from the second table,
        /// in SelectedArb. Returns false for a null row or when no row matches.
        /// </summary>
        private bool SelectRow(DataRow row) {
            if (row != null) {
                DataRow prevRow = GetPreviousSelectedRow(row);
                if (prevRow != null) {
                    int rowHandle = gridViewMain.DataController.FindRowByValue("ArbId", prevRow["ArbId"].ToString());
                    if (rowHandle > -1) {
                        gridViewMain.DataController.CurrentControllerRow = rowHandle;
                    }

                    // Store the "dataset" in the row-object 
                    DataRow nextRow = ((DataRowView)gridViewMain.DataController.GetRow(gridViewMain.FocusedRowHandle)).Row;
                    DataRow[] oddsBookies = nextRow.Table.DataSet.Tables[1].Select("ArbId = '" + nextRow["ArbId"].ToString().Replace("'", "''") + "'");
                    SelectedArb.Set(nextRow);
                    SelectedArb.SetOtherOdds(oddsBookies.ToList());
                    return true;
                } else
                    return false;
            } else
                return false;
        }
        #endregion

        // Update the position of the grid based on the selected row
        internal void ScrollRowIntoView() {
            // The focused row's visible index becomes TopRowIndex, so that row is shown first.
            ScrollRowIntoView(gridViewMain.GetVisibleIndex(gridViewMain.FocusedRowHandle));
        }

        // Update the position of the grid based on a visible selected row (1,2,3...not rowhandle)
        internal void ScrollRowIntoView(int visibleIndex) {
            gridViewMain.TopRowIndex = visibleIndex;
        }

        #region grouping
        /// <summary>
        /// True when the group column's GroupIndex is anything but -1; an exception during the
        /// lookup is logged and reported as ungrouped.
        /// </summary>
        public bool ArbsGrouped {
            get {
                try {
                    return (gridViewMain.Columns[GetGroupColumnForApplication()].GroupIndex != -1);
                } catch (Exception e) {
                    Log.Print("ArbsGrouped error: " + e.Message, LogLevel.Error);
                }

                return false;
            }
        }

        /// <summary>
        /// Marshals to the UI thread with BeginInvoke when called from another thread, so that call
        /// returns before the change is applied. Grouping is applied only if GroupsNeeded is true;
        /// otherwise the column is ungrouped and hidden, exactly as for grouped == false.
        /// ExpandAllGroups runs only when switching from ungrouped, so regrouping an already
        /// grouped grid keeps the user's collapsed groups.
        /// </summary>
        public void SetArbsGrouped(bool grouped) {
            if (InvokeRequired) {
                BeginInvoke(new BoolDelegate(SetArbsGrouped), grouped);
            } else {
                string groupColumn = GetGroupColumnForApplication();
                bool currentlyGrouped = ArbsGrouped;

                if (grouped) {
                    if (GroupsNeeded()) {
                        gridViewMain.Columns[groupColumn].Group();

                        if (!currentlyGrouped)
                            gridViewMain.ExpandAllGroups();
                    } else {
                        gridViewMain.Columns[groupColumn].UnGroup();
                        gridViewMain.Columns[groupColumn].Visible = false;
                    }
                } else if (!grouped) {
                    gridViewMain.Columns[groupColumn].UnGroup();
                    gridViewMain.Columns[groupColumn].Visible = false;
                }
            }

        }

        /// <summary>
        /// True when any row's BetType differs, as a string, from at least one of BetType1,
        /// BetType2 or BetType3. A row with "A", "A", "B", "A" is enough. It reads ArbView.Table,
        /// so it throws while ArbView is null.
        /// </summary>
        private bool GroupsNeeded() {
            String groupColumn = GetGroupColumnForApplication();
            return (from DataRow r in ArbView.Table.Rows
                    where r[groupColumn].ToString() != r[groupColumn + "1"].ToString() ||
                        r[groupColumn].ToString() != r[groupColumn + "2"].ToString() ||
                        r[groupColumn].ToString() != r[groupColumn + "3"].ToString()
                    select r).Count() > 0;
        }
        #endregion

        #region GetGridSelection
        private bool selectingCells = false;

        /// <summary>
        /// Detail-view cells kept between updates; the ArbView setter re-raises the detail
        /// selection handler only while this is non-null.
        /// </summary>
        GridCell[] viewSelectionCache = null;

        private Dictionary<string, List<GridCellInfo>> gridSelectionState = new Dictionary<string, List<GridCellInfo>>();

        /// <summary>
        /// Read by the ArbView setter: when true, the detail selection handler is run again after
        /// each rebind.
        /// </summary>
        private bool detailFocused = false;

        #endregion

        private Color ColorNotEnabledBookie = Color.Gray;
        private Color ColorNotSupportedBookie = Color.WhiteSmoke;
        private Color ColorNegativeArb = Color.DarkRed;
        private string[] splitString = new string[] { " @ " };

        private System.ComponentModel.IContainer components = null;
        private BindingSource arbBindingSource;
        private PopupMenu popupMenu2;
        private BarButtonItem barBtnHideArb;
        private BarManager barManager1;
        private BarAndDockingController barAndDockingController1;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarSubItem barAdminSubMenu;
        private BarButtonItem barBtnMarkArbAsBad;
        private SplitContainerControl splitContainerControl1;
        public ArbInfo arbInfo1;
        private GridControl gridControl1;
        private GridView gridViewMain;
        private GridView gridViewDetails;
        private GridColumn colArb;
        private GridColumn colArbAgeFormated;
        private GridColumn colArbAge;
        private GridColumn colParticipant1;
        private GridColumn colParticipant2;
        private GridColumn colOddsType;
        private GridColumn colBet1Grouped;
        private GridColumn colBet3Grouped;
        private GridColumn colBet2Grouped;
        private RepositoryItemButtonEdit btnBetGrid;
        private GridColumn colBetType;
        private GridColumn colArbID;
        private GridColumn colAliasP1Info;
        private GridColumn colAliasP2Info;
        private GridColumn colLayOdds1Bookie1;
        private GridColumn colLayOdds2Bookie1;
        private GridColumn colLayOdds3Bookie1;
        private GridColumn colLayOdds1Bookie2;
        private GridColumn colLayOdds2Bookie2;
        private GridColumn colLayOdds3Bookie2;
        private GridColumn colLayOdds1Bookie3;
        private GridColumn colLayOdds2Bookie3;
        private GridColumn colLayOdds3Bookie3;
        private GridColumn colLay;
        private GridColumn colOdds1Bookie1Info;
        private GridColumn colOdds2Bookie1Info;
        private GridColumn colOdds3Bookie1Info;
        private GridColumn colOdds1Bookie2Info;
        private GridColumn colOdds2Bookie2Info;
        private GridColumn colOdds3Bookie2Info;
        private GridColumn colOdds1Bookie3Info;
        private GridColumn colOdds2Bookie3Info;
        private GridColumn colOdds3Bookie3Info;
        private GridColumn colLayOdds1Bookie1Info;
        private GridColumn colLayOdds2Bookie1Info;
        private GridColumn colLayOdds3Bookie1Info;
        private GridColumn colLayOdds1Bookie2Info;
        private GridColumn colLayOdds2Bookie2Info;
        private GridColumn colLayOdds3Bookie2Info;
        private GridColumn colLayOdds1Bookie3Info;
        private GridColumn colLayOdds2Bookie3Info;
        private GridColumn colLayOdds3Bookie3Info;
        private GridColumn colParticipant1Hcp;
        private GridColumn colParticipant2Hcp;
        private GridColumn colParticipant1HcpDec;
        private GridColumn colParticipant2HcpDec;
        private GridColumn colParticipant1HandicapBookie1;
        private GridColumn colParticipant2HandicapBookie1;
        private GridColumn colParticipant1HandicapBookie2;
        private GridColumn colParticipant2HandicapBookie2;
        private GridColumn colGameLengthRuleBookie1;
        private GridColumn colGameLengthRuleBookie2;
        private GridColumn colGameLengthRuleBookie3;
        private GridColumn colOverUnderLimit1;
        private GridColumn colOverUnderLimit2;
        private GridColumn colOverLimitBookie1;
        private GridColumn colUnderLimitBookie1;
        private GridColumn colOverLimitBookie2;
        private GridColumn colUnderLimitBookie2;
        private GridColumn colArbReliabilityDescription;
        private GridColumn colWarningDescription;
        private GridColumn colSlaveId;
        private GridColumn colServerId;
        private BarButtonItem barBtnBet;
        private GridColumn colEmpty;
        private GridColumn col1Grouped;
        private GridColumn col1Change;
        private GridColumn col3Grouped;
        private GridColumn col2Grouped;
        private GridColumn col2Change;
        private GridColumn col3Change;
        private GridColumn colArbReliability;
        private BarSubItem barSubItem1;
        private BarButtonItem barButtonUserHideArb;
        private BarButtonItem barButtonUserHideMatch;
        private BarSubItem barAdminHideMenu;
        private BarButtonItem barButtonAdminHideArb;
        private BarButtonItem barButtonAdminHideMatch;
        private BarButtonItem barButtonAdminHideOdds;
        private BarButtonItem barButtonUserHideOdds;
        private BarButtonItem barButtonAdminHideCMRuleInstance;
        private BarButtonItem barButtonAdminHideCMRuleGroup;
        private GridColumn colEmptyRight;
        private GridColumn colLastBetDateFormated;
        private GridColumn colRetentionRate;
        private GridColumn colMatchId;
        private GridColumn colSport;
        private GridColumn colEvent;
        private BarSubItem barAdminSaveMenu;
        private BarButtonItem barButtonAdminSaveArb;
        private BarButtonItem barButtonAdminSaveMatch;
        private BarSubItem barAdminCopyMenu;
        private BarButtonItem barButtonAdminCopyArbId;
        private BarButtonItem barButtonAdminCopyMatchId;
        private BarButtonItem barButtonAdminCopyOddsId;
        private BannerControl bannerControl;
    }
}
