/*
 * Wires the arbitrage grid's mouse, menu, drawing, sorting and selection events for ArbForm. A
 * click on a master or detail row stores the match, arb, market-rule and odds identifiers in the
 * Tag and Caption of the context-menu items, and the save and copy handlers later read those Tags
 * back. When a master row expands, one detail cell per outcome is selected and cached in
 * viewSelectionCache. Each later selection change swaps the cached cell for the clicked column and
 * then reselects the whole cache, so each outcome column keeps one selected cell. The
 * selectingCells flag stops the programmatic select and unselect calls from re-entering that
 * handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using ValnoLor.Client.Common;
using ValnoLor.Common;
using ValnoLor.AutoSurf;
using ValnoLor.AutoSurf.Bookmaker;
using ValnoLor.Common.Constants;

namespace ValnoLor.Client.Forms
{
    public partial class ArbForm : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Match, arb and market-rule values come from masterRow, while the odds id comes from row,
        /// so a detail click can combine its own OddsId with its parent arb. The save and copy
        /// handlers further down read back the Tags written here.
        /// </summary>
        private void SetDataHidingParameters(DataRow masterRow, DataRow row, String idx, Boolean hideOddsVisible, String cellValue)
        {
            String matchId = masterRow["MatchId"].ToString();
            barButtonAdminHideMatch.Tag = matchId;
            barButtonAdminHideMatch.Caption = string.Format("All arbitrages for selected match [{0} vs {1}] [{2}]", masterRow["Participant1"], masterRow["Participant2"], matchId);
            barButtonAdminSaveMatch.Tag = matchId;
            barButtonAdminSaveMatch.Caption = string.Format("All arbitrages for selected match [{0} vs {1}] [{2}]", masterRow["Participant1"], masterRow["Participant2"], matchId);
            barButtonAdminCopyMatchId.Tag = matchId;
            barButtonAdminCopyMatchId.Caption = string.Format("MatchId: {0}", matchId);
            barButtonUserHideMatch.Tag = matchId;
            barButtonUserHideMatch.Caption = string.Format("All arbitrages for selected match [{0} vs {1}]", masterRow["Participant1"], masterRow["Participant2"]);

            String arbId = masterRow["ArbId"].ToString();
            barButtonAdminHideArb.Tag = arbId;
            barButtonAdminHideArb.Caption = string.Format("Selected arbitrage [{0}]", arbId);
            barButtonAdminSaveArb.Tag = arbId;
            barButtonAdminSaveArb.Caption = string.Format("Selected arbitrage [{0}]", arbId);
            barButtonAdminCopyArbId.Tag = arbId;
            barButtonAdminCopyArbId.Caption = string.Format("ArbId: {0}", arbId);
            barButtonUserHideArb.Tag = arbId;

            // Instance is set to true before ToString, so the Tag and caption carry the rule
            // string produced with that flag set.
            ValnoLor.Common.Market.MarketRule mr = MarketRuleHelper.CreateMarketRule(masterRow);
            mr.Instance = true;
            string mrInstance = mr.ToString();
            barButtonAdminHideCMRuleInstance.Tag = mrInstance;
            barButtonAdminHideCMRuleInstance.Caption = string.Format("RuleInstance [{0}]", mrInstance);

            string mrGroup = masterRow["OddsTypeDescription"].ToString();
            barButtonAdminHideCMRuleGroup.Tag = mrGroup;
            barButtonAdminHideCMRuleGroup.Caption = string.Format("RuleGroup [{0}]", mrGroup);

            if (hideOddsVisible)
            {
                // The odds column is picked by suffix: for example, idx "2" reads OddsId2 from
                // row.
                String oddsId = row["OddsId" + idx].ToString();
                barButtonAdminHideOdds.Tag = oddsId;
                barButtonAdminHideOdds.Caption = string.Format("Selected odds [{0}] [{1}]", cellValue, oddsId);
                barButtonAdminCopyOddsId.Tag = oddsId;
                barButtonAdminCopyOddsId.Caption = string.Format("OddsId: {0}", oddsId);
                barButtonUserHideOdds.Tag = oddsId;
                barButtonUserHideOdds.Caption = string.Format("Selected odds [{0}]", cellValue);

                barButtonAdminHideOdds.Visibility = BarItemVisibility.Always;
                barButtonAdminCopyOddsId.Visibility = BarItemVisibility.Always;
                barButtonUserHideOdds.Visibility = BarItemVisibility.Always;
            }
            else
            {
                // Clearing these Tags keeps odds ids from an earlier click off the hidden items.
                barButtonAdminHideOdds.Tag = null;
                barButtonAdminCopyOddsId.Tag = null;
                barButtonUserHideOdds.Tag = null;

                barButtonAdminHideOdds.Visibility = BarItemVisibility.Never;
                barButtonAdminCopyOddsId.Visibility = BarItemVisibility.Never;
                barButtonUserHideOdds.Visibility = BarItemVisibility.Never;
            }
        }

        /// <summary>
        /// Only the three grouped bet columns count as odds cells. For example, colBet2Grouped
        /// gives idx "2", and any other column hides the odds items. The main grid row holds both
        /// arb and odds data, so it is passed as both masterRow and row.
        /// </summary>
        private void gridViewMain_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {
            bool hideOddsVisible = false;
            String idx = "";
            if (e.Column.Name == "colBet1Grouped" || e.Column.Name == "colBet2Grouped" || e.Column.Name == "colBet3Grouped")
            {
                hideOddsVisible = true;
                if (e.Column.Name == "colBet1Grouped")
                    idx = "1";
                else if (e.Column.Name == "colBet2Grouped")
                    idx = "2";
                else if (e.Column.Name == "colBet3Grouped")
                    idx = "3";
            }

            DataRow row = gridViewMain.GetDataRow(e.RowHandle);
            // A null cell value becomes an empty string, so the caption formatting never gets a
            // null.
            String value = e.CellValue != null ? e.CellValue.ToString() : "";
            this.SetDataHidingParameters(row, row, idx, hideOddsVisible, value);
            this.AlwaysScrollArbIntoView = true;
        }

        /// <summary>
        /// Detail clicks map col1Grouped to col3Grouped onto idx the same way as the main grid. The
        /// arb-level data comes from the parent row, which is found through the detail view's
        /// SourceRowHandle in gridViewMain.
        /// </summary>
        private void gridViewDetails_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {
            bool hideOddsVisible = false;
            String idx = "";
            if (e.Column.Name == "col1Grouped" || e.Column.Name == "col2Grouped" || e.Column.Name == "col3Grouped")
            {
                hideOddsVisible = true;
                if (e.Column.Name == "col1Grouped")
                    idx = "1";
                else if (e.Column.Name == "col2Grouped")
                    idx = "2";
                else if (e.Column.Name == "col3Grouped")
                    idx = "3";
            }

            GridView gridView = (DevExpress.XtraGrid.Views.Grid.GridView)sender;
            DataRow row = gridView.GetDataRow(e.RowHandle);
            DataRowView masterRow = (DataRowView)gridViewMain.GetRow(gridView.SourceRowHandle);
            String value = String.Empty;
            if (e.CellValue != null)
                value = e.CellValue.ToString();
            // An empty cell in an odds column, such as the third outcome of a two-way arb, still
            // hides the odds menu items.
            if (value == String.Empty)
                hideOddsVisible = false;
            this.SetDataHidingParameters(masterRow.Row, row, idx, hideOddsVisible, value);
        }

        /// <summary>
        /// The popup position is the mouse position plus the main form's location, plus fixed
        /// offsets of 5 and 60. When both split panels show, Panel1's width is also added. For
        /// example, e.X 100, form X 200 and Panel1 width 300 give x = 605.
        /// </summary>
        private void gridViewMain_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The arb-hide item is offered only while the main grid, not a detail view, has
                // focus.
                if (gridControl1.FocusedView.Name.Equals("gridViewMain"))
                    barBtnHideArb.Visibility = BarItemVisibility.Always;
                else
                    barBtnHideArb.Visibility = BarItemVisibility.Never;

                int x = e.X + MainForm.Instance.Location.X + 5;
                if (this.splitContainerControl1.PanelVisibility == SplitPanelVisibility.Both)
                    x += this.splitContainerControl1.Panel1.Width;
                int y = e.Y + MainForm.Instance.Location.Y + 60;
                this.popupMenu2.ShowPopup(new Point(x, y));
            }
        }

        /// <summary>
        /// User-side hides always pass ExclusionReason.NotSpecified. The admin handlers below pass
        /// LowQuality for the same exclusion types.
        /// </summary>
        private void barBtnHideArb_ItemClick(object sender, ItemClickEventArgs e)
        {
            MainForm.Instance.HideDataUser(ExclusionType.Arb, ExclusionReason.NotSpecified);
        }

        private void barBtnHideMatch_ItemClick(object sender, ItemClickEventArgs e)
        {
            MainForm.Instance.HideDataUser(ExclusionType.Match, ExclusionReason.NotSpecified);
        }

        private void barBtnHideOdds_ItemClick(object sender, ItemClickEventArgs e)
        {
            MainForm.Instance.HideDataUser(ExclusionType.Odds, ExclusionReason.NotSpecified);
        }

        private void barBtnAdminHideArb_ItemClick(object sender, ItemClickEventArgs e)
        {
            MainForm.Instance.HideDataAdmin(ExclusionType.Arb, ExclusionReason.LowQuality);
        }

        private void barBtnAdminHideMatch_ItemClick(object sender, ItemClickEventArgs e)
        {
            MainForm.Instance.HideDataAdmin(ExclusionType.Match, ExclusionReason.LowQuality);
        }

        private void barBtnAdminHideOdds_ItemClick(object sender, ItemClickEventArgs e)
        {
            MainForm.Instance.HideDataAdmin(ExclusionType.Odds, ExclusionReason.LowQuality);
        }
        /// <summary>
        /// Rule exclusions exist only on the admin side, as MarketRuleInstance and MarketRuleGroup.
        /// </summary>
        private void barBtnAdminHideCMRuleInstance_ItemClick(object sender, ItemClickEventArgs e)
        {
            MainForm.Instance.HideDataAdmin(ExclusionType.MarketRuleInstance, ExclusionReason.LowQuality);
        }
        private void barBtnAdminHideCMRuleGroup_ItemClick(object sender, ItemClickEventArgs e)
        {
            MainForm.Instance.HideDataAdmin(ExclusionType.MarketRuleGroup, ExclusionReason.LowQuality);
        }
        /// <summary>
        /// The id passed on is the one SetDataHidingParameters stored in the item's Tag on the last
        /// row click.
        /// </summary>
        private void barBtnAdminSaveArb_ItemClick(object sender, ItemClickEventArgs e)
        {
            MainForm.Instance.SaveDataForArb(barButtonAdminSaveArb.Tag as string);
        }

        private void barBtnAdminSaveMatch_ItemClick(object sender, ItemClickEventArgs e)
        {
            MainForm.Instance.SaveDataForMatch(barButtonAdminSaveMatch.Tag as string);
        }

        /// <summary>
        /// The copy handlers put the Tag text stored by the last row click on the clipboard.
        /// </summary>
        private void barBtnCopyArbId_ItemClick(object sender, ItemClickEventArgs e)
        {
            Clipboard.SetText(barButtonAdminCopyArbId.Tag as string);
        }

        private void barBtnCopyMatchId_ItemClick(object sender, ItemClickEventArgs e)
        {
            Clipboard.SetText(barButtonAdminCopyMatchId.Tag as string);
        }

        private void barBtnCopyOddsId_ItemClick(object sender, ItemClickEventArgs e)
        {
            Clipboard.SetText(barButtonAdminCopyOddsId.Tag as string);
        }


        /// <summary>
        /// Custom drawing runs only for the formatted odds type, Arb, RetentionRate and grouped bet
        /// columns. For every other column the grid draws the cell as usual.
        /// </summary>
        private void gridViewMain_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            if (e.Column.FieldName == "OddsTypeFormatted" ||
                e.Column.FieldName == "Arb" ||
                e.Column.FieldName == "RetentionRate" ||
                e.Column.FieldName.StartsWith("Bet1Grouped") ||
                e.Column.FieldName.StartsWith("Bet2Grouped") ||
                e.Column.FieldName.StartsWith("Bet3Grouped"))
            {
                // m_Arbs is indexed by data source index rather than view handle, so sorting or
                // filtering the grid does not shift which arb is read. A negative index means
                // there is no data row, and the cell is left alone.
                int dataSourceRowIndex = ((GridView)sender).ViewRowHandleToDataSourceIndex(e.RowHandle);
                if (dataSourceRowIndex < 0)
                    return;
                if (m_Arbs == null || m_Arbs.Count == 0)
                    return;
                DataRowView rowView = m_Arbs[dataSourceRowIndex];
                String appCode = Program.ApplicationCode;
                // The marker goes in the Arb column, except when the application code is "MB",
                // where it goes in RetentionRate instead.
                if (Properties.Settings.Current.ShowArbMarkers &&
                    ((e.Column.FieldName == "Arb" && appCode != "MB") ||
                     (e.Column.FieldName == "RetentionRate" && appCode == "MB")))
                {
                    // Markers last round(HideArbMarkersAfter / PollingInterval) - 1 ticks. For
                    // example, 30 / 10 gives 3 and then 2, so ticks 0 to 2 show a marker. Decimal
                    // Math.Round rounds halves to even, so 25 / 10 = 2.5 gives 2 and then 1.
                    int hideAfterTick = (int)Math.Round((decimal)Properties.Settings.Current.HideArbMarkersAfter / (decimal)Properties.Settings.Current.PollingInterval, 0);
                    hideAfterTick--;
                    // A null or Unspecified marker, or a tick past the limit, skips custom drawing
                    // entirely.
                    if (rowView["ArbMarker"] == System.DBNull.Value || (ArbMarkerEnum)rowView["ArbMarker"] == ArbMarkerEnum.Unspecified || (int)rowView["ArbMarkerTick"] > hideAfterTick)
                        return;
                    Image markerImage = null;
                    ArbMarkerEnum arbMarker = (ArbMarkerEnum)rowView["ArbMarker"];
                    int markerTick = (int)rowView["ArbMarkerTick"];
                    // Tick 0, the first poll after the change, uses the primary icon, and later
                    // ticks use the "2" variant.
                    if (arbMarker == ArbMarkerEnum.Positive)
                    {
                        markerImage = markerTick == 0 ? Properties.Resources.star : Properties.Resources.star2;
                        e.Appearance.ForeColor = Color.DarkGreen;
                    }
                    else if (arbMarker == ArbMarkerEnum.Positive2)
                    {
                        markerImage = markerTick == 0 ? Properties.Resources.up : Properties.Resources.up2;
                        e.Appearance.ForeColor = Color.DarkGreen;
                    }
                    else if (arbMarker == ArbMarkerEnum.Negative)
                    {
                        markerImage = markerTick == 0 ? Properties.Resources.down : Properties.Resources.down2;
                        e.Appearance.ForeColor = Color.DarkRed;
                    }
                    else
                        return;
                    // The icon is drawn at the cell's left edge, one pixel down. Handled stays
                    // false, so the grid still paints the cell text afterwards.
                    Rectangle iconRect = new Rectangle(new Point(e.Bounds.X, e.Bounds.Y + 1), markerImage.Size);
                    e.Graphics.DrawImage(markerImage, iconRect);
                    // On the exchange-surfing service, an arb with no Bookie1 gets gray text.
                    if (MainForm.Instance.SessionState.SubscribedService == ServiceEnum.ExchangeSurfing && string.IsNullOrEmpty(rowView["Bookie1"].ToString()))
                        e.Appearance.ForeColor = Color.Gray;
                    else
                        e.Appearance.ForeColor = Color.Black;
                    e.Handled = false;
                }
                else if (MainForm.Instance.DebugMode &&
                         (e.Column.FieldName == "Bet1Grouped" || e.Column.FieldName == "Bet2Grouped" || e.Column.FieldName == "Bet3Grouped"))
                {
                    if (MainForm.Instance.SessionState.Admin)
                    {
                        int outcomeIndex = 1;
                        if (e.Column.FieldName == "Bet2Grouped")
                            outcomeIndex = 2;
                        else if (e.Column.FieldName == "Bet3Grouped")
                        {
                            // On a two-way arb the third bet cell has no outcome, so it is left
                            // alone.
                            if (!ArbHelper.IsThreeWay(rowView))
                                return;
                            outcomeIndex = 3;
                        }

                        bool backBookie = (bool)rowView[string.Format("BackBookie{0}", outcomeIndex)];
                        if (!backBookie)
                        {
                            if (rowView[string.Format("Bookie{0}", outcomeIndex)].ToString() != string.Empty)
                            {
                                AutoSurfBookmaker bookmaker = AutoSurfBookmakerFactory.GetCached(rowView[string.Format("Bookie{0}", outcomeIndex)].ToString());
                                e.Appearance.BackColor = bookmaker.LayColor;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The age column compares the Created timestamps in reverse, time2 against time1, so an
        /// ascending sort puts the newest arb first. LastBetDate compares forward, so an ascending
        /// sort runs oldest to newest. If either timestamp fails to parse, Handled stays false and
        /// the grid's default comparison decides that pair.
        /// </summary>
        private void gridViewMain_CustomColumnSort_1(object sender, CustomColumnSortEventArgs e)
        {
            if (e.Column.Name == "colArbAgeFormated")
            {
                DateTime time1, time2;
                if (DateTime.TryParse(((DataRowView)e.RowObject1).Row["Created"].ToString(), out time1))
                {
                    if (DateTime.TryParse(((DataRowView)e.RowObject2).Row["Created"].ToString(), out time2))
                    {
                        int result = time2.CompareTo(time1);
                        e.Result = result;
                        e.Handled = true;
                    }
                }
            }
            else if (e.Column.FieldName == "LastBetDateFormated")
            {
                DateTime time1, time2;
                if (DateTime.TryParse(((DataRowView)e.RowObject1).Row["LastBetDate"].ToString(), out time1))
                {
                    if (DateTime.TryParse(((DataRowView)e.RowObject2).Row["LastBetDate"].ToString(), out time2))
                    {
                        int result = time1.CompareTo(time2);
                        e.Result = result;
                        e.Handled = true;
                    }
                }
            }
        }

        private void barBtnBet_ItemClick(object sender, ItemClickEventArgs e)
        {
            MainForm.Instance.BetClicked();
        }

        /// <summary>
        /// int.MinValue is stored as 0. Every other value, including the -1 written by the detail
        /// selection handler, is stored as given.
        /// </summary>
        public int FocusedRowHandle
        {
            get { return focusedRowHandle; }
            set
            {
                if (value == int.MinValue)
                {
                    focusedRowHandle = 0;
                }
                else
                    focusedRowHandle = value;
            }
        }

        public GridView FocusedViewHandle
        {
            get { return focusedViewHandle; }
            set { focusedViewHandle = value; }
        }

        /// <summary>
        /// Raised with the detail view once gridViewDetails_SelectionChanged has finished fixing
        /// the selection.
        /// </summary>
        private event OnSelectionCompleteEventHandler OnSelectionComplete;

        private void gridViewMain_GotFocus(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Supplies the values of the unbound detail columns. OddsNGrouped shows the formatted odds
        /// with that outcome's bookie, and colNChange shows the possible-arb text. Outcome 3 gets a
        /// value only when the master arb is three-way, otherwise e.Value is left unset.
        /// </summary>
        private void gridViewDetails_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            if (e.IsGetData)
            {
                GridView view = sender as GridView;
                DataRowView detailsRowView = (DataRowView)view.GetRow(e.RowHandle);
                if (detailsRowView == null)
                    return;
                DataRowView masterRowView = (DataRowView)view.SourceRow;
                bool threeWay = ArbHelper.IsThreeWay(masterRowView);
                if (e.Column.FieldName == "Odds1Grouped")
                {
                    e.Value = GetFormattedOdds(detailsRowView, "1", "1", detailsRowView["Bookie1"].ToString());
                }
                else if (e.Column.FieldName == "Odds2Grouped")
                {
                    e.Value = GetFormattedOdds(detailsRowView, "2", "2", detailsRowView["Bookie2"].ToString());
                }
                else if (e.Column.FieldName == "Odds3Grouped")
                {
                    if (threeWay)
                        e.Value = GetFormattedOdds(detailsRowView, "3", "3", detailsRowView["Bookie3"].ToString());
                }
                else if (e.Column.FieldName == "col1Change")
                {
                    e.Value = GetPossibleArbString(view, detailsRowView, 1, threeWay, e.RowHandle);
                }
                else if (e.Column.FieldName == "col2Change")
                {
                    e.Value = GetPossibleArbString(view, detailsRowView, 2, threeWay, e.RowHandle);
                }
                else if (e.Column.FieldName == "col3Change")
                {
                    if (threeWay)
                        e.Value = GetPossibleArbString(view, detailsRowView, 3, threeWay, e.RowHandle);
                }

            }
        }

        /// <summary>
        /// Focusing a detail view moves the main grid's focused row to that view's parent row,
        /// which keeps master and detail focus in step.
        /// </summary>
        private void gridViewDetails_GotFocus(object sender, EventArgs e)
        {
            GridView gridView = sender as GridView;

            if ((gridControl1.Views[0] as GridView).FocusedRowHandle != gridView.SourceRowHandle)
            {
                (gridControl1.Views[0] as GridView).FocusedRowHandle = gridView.SourceRowHandle;
            }
        }

        /// <summary>
        /// Refresh notifications are ignored, and so are the events raised while this handler
        /// itself selects or unselects cells under selectingCells.
        /// </summary>
        private void gridViewDetails_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            if (e.Action == System.ComponentModel.CollectionChangeAction.Refresh)
                return;

            if (selectingCells)
                return;

            GridView gridView = sender as GridView;
            String debugArbId = ((DataRowView)gridView.SourceRow)["ArbId"].ToString();

            GridCell[] items = gridView.GetSelectedCells();

            // -1 marks that focus now lies in a cell selection of a detail view, and
            // FocusedViewHandle records which one.
            FocusedRowHandle = -1;
            FocusedViewHandle = gridView;

            // When a click extends the selection, only the newly added cell is kept, and every
            // other selected cell is unselected. If more than one cell is new, the code breaks
            // into an attached debugger and otherwise carries on unchanged.
            if (items.Length > 1 && viewSelectionCache != null)
            {
                var newCells = GetNewCells(viewSelectionCache, items);
                if (newCells.Count > 1)
                {
                    if (System.Diagnostics.Debugger.IsAttached)
                        System.Diagnostics.Debugger.Break();
                }
                else if (newCells.Count == 1)
                {
                    for (int cnt = 0; cnt < items.Length; cnt++)
                    {
                        if (!CellEquals(items[cnt], newCells[0]))
                        {
                            selectingCells = true;
                            gridView.UnselectCell(items[cnt]);
                            selectingCells = false;
                        }
                    }
                    items = new GridCell[] { newCells[0] };
                }
            }

            bool threeWay = MasterOddsTypeThreeway(gridView);
            if (viewSelectionCache != null)
            {
                GridCell[] cachedCells = viewSelectionCache;
                GridCell currentCell = items[0];
                for (int cnt = 0; cnt < cachedCells.Length; cnt++)
                {
                    // The clicked cell replaces the cached cell of the same column only if it
                    // holds text, so clicking an empty cell changes nothing. For example, a cache
                    // of rows 0, 0, 2 for outcomes 1 to 3 becomes 0, 3, 2 after clicking a filled
                    // row 3 of Odds2Grouped.
                    if (cachedCells[cnt].Column.Name.Equals(currentCell.Column.Name))
                    {
                        if (gridView.GetRowCellValue(currentCell.RowHandle, currentCell.Column).ToString().Length > 0)
                        {
                            cachedCells[cnt] = currentCell;
                            break;
                        }
                    }
                }
                // On a two-way arb, the cached Odds3Grouped cell is found so it can be skipped
                // when reselecting.
                int outcome3NotExists = -1;
                if (!threeWay)
                {
                    for (int cnt = 0; cnt < cachedCells.Length; cnt++)
                    {
                        if (cachedCells[cnt].Column.FieldName.Equals("Odds3Grouped"))
                        {
                            outcome3NotExists = cnt;
                        }
                    }
                }
                selectingCells = true;
                // The selection is cleared and rebuilt from the cache, giving exactly one selected
                // cell per outcome column. selectingCells stays true for the whole rebuild, so the
                // events these calls raise return early.
                gridView.ClearSelection();
                for (int cnt = 0; cnt < cachedCells.Length; cnt++)
                {
                    if (outcome3NotExists == cnt)
                        continue;
                    gridView.SelectCell(cachedCells[cnt]);
                }
                selectingCells = false;
            }


            if (OnSelectionComplete != null)
                OnSelectionComplete(gridView);
        }

        /// <summary>
        /// After expansion, the new detail view gets its cells preselected from the master row's
        /// bet values and the cache is rebuilt, then the view is refreshed.
        /// </summary>
        private void gridViewMain_MasterRowExpanded(object sender, DevExpress.XtraGrid.Views.Grid.CustomMasterRowEventArgs e)
        {
            SetMaxMode(IsMaxMode);
            GridView view = GetCurrentDetailView(e.RowHandle);
            SelectTopColumns(view, e.RowHandle);
            view.RefreshData();
        }

        private void gridViewMain_MasterRowExpanding(object sender, DevExpress.XtraGrid.Views.Grid.MasterRowCanExpandEventArgs e)
        {
            // Clearing the cache before expansion lets the selection events raised by
            // SelectTopColumns pass through without the cache logic. SaveSelectionForView then
            // fills the cache again.
            viewSelectionCache = null;
        }

        private void gridViewMain_MasterRowCollapsed(object sender, DevExpress.XtraGrid.Views.Grid.CustomMasterRowEventArgs e)
        {
            this.UpdateArbInfoPanel("gridViewMain_MasterRowCollapsed");
        }

        private void PrintFocusInfo()
        {

        }

        /// <summary>
        /// The rowHandle argument is overwritten with the view's SourceRowHandle. For each outcome,
        /// the detail cell whose OddsNGrouped text equals the master row's BetNGrouped text is
        /// selected. Outcome 3 is selected only when ArbOdds3 is set and the master cell is not
        /// null.
        /// </summary>
        private void SelectTopColumns(GridView view, int rowHandle)
        {
            view.ClearSelection();
            rowHandle = view.SourceRowHandle;

            DataRowView masterRowView = (DataRowView)((GridView)view.ParentView).GetRow(rowHandle);


            string cellValue = gridViewMain.GetRowCellValue(rowHandle, "Bet1Grouped").ToString();
            SelectSpecificCell(view, "1", cellValue);
            cellValue = gridViewMain.GetRowCellValue(rowHandle, "Bet2Grouped").ToString();
            SelectSpecificCell(view, "2", cellValue);
            if (masterRowView["ArbOdds3"] != System.DBNull.Value)
            {
                if (gridViewMain.GetRowCellValue(rowHandle, "Bet3Grouped") != null)
                {
                    cellValue = gridViewMain.GetRowCellValue(rowHandle, "Bet3Grouped").ToString();
                    SelectSpecificCell(view, "3", cellValue);
                }
            }
            SaveSelectionForView(view);

        }

        /// <summary>
        /// Builds the detail column name from the outcome number, so "1" becomes Odds1Grouped. The
        /// first row whose text equals value is selected, and if none matches, row 0 of that column
        /// is selected instead.
        /// </summary>
        private void SelectSpecificCell(GridView view, String column, String value)
        {
            column = "Odds" + column + "Grouped";

            bool found = false;

            for (int i = 0; i < view.RowCount; i++)
            {
                object cellValue = view.GetRowCellValue(i, column);

                if (view.GetRowCellValue(i, column).ToString() == value)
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
        /// The current selection goes through BubbleSortCells and becomes the single cache that
        /// gridViewDetails_SelectionChanged reads. One cache serves all detail views, and it is
        /// reset on each expansion.
        /// </summary>
        private void SaveSelectionForView(GridView view)
        {
            GridCell[] cells = view.GetSelectedCells();
            cells = BubbleSortCells(cells);
            viewSelectionCache = cells;
        }

        /// <summary>
        /// Returns the detail view at relation index 0 of the given row in the first view of
        /// gridControl1.
        /// </summary>
        private GridView GetCurrentDetailView(int idx)
        {
            return (GridView)(gridControl1.Views[0] as GridView).GetDetailView(idx, 0);
        }

        /// <summary>
        /// A master row counts as three-way when its ArbOdds3 is not DBNull.
        /// </summary>
        private bool MasterOddsTypeThreeway(GridView view)
        {
            DataRowView masterRowView = (DataRowView)gridViewMain.GetRow(view.SourceRowHandle);
            return masterRowView["ArbOdds3"] != System.DBNull.Value;
        }

        private bool CellExists(GridCell[] cells, GridCell cell)
        {
            for (int cnt = 0; cnt < cells.Length; cnt++)
            {
                if (CellEquals(cells[cnt], cell))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Cells are equal when they share a column handle and a row handle, whatever the object
        /// references.
        /// </summary>
        private bool CellEquals(GridCell cell1, GridCell cell2)
        {
            if (cell1.Column.ColumnHandle == cell2.Column.ColumnHandle && cell1.RowHandle == cell2.RowHandle)
                return true;
            return false;
        }

        /// <summary>
        /// Returns the cells of cellsAfter that are not in cellsBefore, checked one by one with
        /// CellExists.
        /// </summary>
        private List<GridCell> GetNewCells(GridCell[] cellsBefore, GridCell[] cellsAfter)
        {
            List<GridCell> newCells = new List<GridCell>(1);
            foreach (GridCell cell in cellsAfter)
            {
                if (!CellExists(cellsBefore, cell))
                    newCells.Add(cell);
            }
            return newCells;
        }
    }
}
