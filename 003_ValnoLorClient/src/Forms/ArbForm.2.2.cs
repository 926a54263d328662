using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using log4net;
using ValnoLor.AutoSurf;
using ValnoLor.Bookmaker;
using ValnoLor.Client.Common;
using ValnoLor.Client.Properties;
using ValnoLor.Common;
using ValnoLor.Common.Market;
using ValnoLor.Schema;
using ValnoLor.Client.Core;

namespace ValnoLor.Client.Forms
{
    public partial class ArbForm : XtraUserControl
    {
        private void gridViewMain_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // The ArbId emptiness test below assumes the row stored in SelectedArb holds an ArbId
            // column.
            GridView view = sender as GridView;
            FocusedRowHandle = e.FocusedRowHandle;
            FocusedViewHandle = null;
            if (splitContainerControl1.PanelVisibility == DevExpress.XtraEditors.SplitPanelVisibility.Both)
            {
                // SelectedArb is read under its own lock because other code can replace the
                // selection while this runs.
                lock (SelectedArb.Lock)
                {
                    if (SelectedArb.Get() == null)
                    {
                        view.ClearSelection();
                    }
                    else
                    {
                        // An empty ArbId means there is no real arb to show, so the panel and
                        // calculator are cleared.
                        if (SelectedArb.Get()["ArbId"].ToString() == "")
                        {
                            arbInfo1.HideArbInfoPanel();
                            arbInfo1.Calculator.SetArb(null);
                        }
                    }
                }
            }
            else
            {
                arbInfo1.HideArbInfoPanel();
                arbInfo1.Calculator.SetArb(null);
            }
            // RefreshData runs before the panel update, so any unbound columns are recomputed
            // before the new focus is read.
            gridViewMain.RefreshData();
            // int.MinValue is the grid's handle for "no focused row", and UpdateArbInfoPanel would
            // hide the panel in that case anyway.
            if (e.FocusedRowHandle != int.MinValue)
            {
                UpdateArbInfoPanel("gridViewMain_FocusedRowChanged");
            }

            PrimeToGetArbData();
        }

        static readonly object newRowsTableLock=new object();

        /// <summary>
        /// All NewRow calls share one table with the arb tracking columns. The lock keeps the lazy
        /// creation and NewRow from running on two threads at once.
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

        private void UpdateArbInfoPanel(string source)
        {
            try
            {
                DataRow selectedRowWithSelectedSubRow = null;
                int viewId = gridViewMain.FocusedRowHandle;
                if (viewId == int.MinValue)
                {
                    //no row is selected
                    arbInfo1.HideArbInfoPanel();
                    arbInfo1.Calculator.SetArb(null);
                    return;
                }

                int detailViewID = -1;
                // Views[1] is the detail view, if one has been created. With no detail view, -1
                // makes the master row be used.
                if (gridControl1.Views.Count > 1 && gridControl1.Views[1] != null)
                {
                    GridView detailView = (GridView)gridControl1.Views[1];
                    detailViewID = detailView.SourceRowHandle;
                }
                selectedRowWithSelectedSubRow = GetSelectedArbRowWithSelectedSubOdds(viewId, detailViewID);

                EventTable otherOdds = new EventTable();

                // Single quotes are doubled so an ArbId that contains a quote stays valid in the
                // DataTable filter expression.
                DataRow[] otherOddsRows = ((DataView)arbBindingSource.DataSource).Table.DataSet.Tables[1].Select("ArbId = '" + selectedRowWithSelectedSubRow["ArbId"].ToString().Replace("'", "''") + "'");

                // The selected row and its other odds are set one after another, so a reader in
                // between can see the new row with the old odds.
                SelectedArb.Set(selectedRowWithSelectedSubRow);
                SelectedArb.SetOtherOdds(otherOddsRows.ToList());

                // An empty OddsType means there is no market to calculate, so the calculator is
                // cleared instead of fed.
                if (selectedRowWithSelectedSubRow["OddsType"].ToString() == "")
                {
                    arbInfo1.HideArbInfoPanel();
                    arbInfo1.Calculator.SetArb(null);
                }
                else
                {
                    arbInfo1.UpdateArb();
                    arbInfo1.Calculator.SetArb(SelectedArb.Get());
                }
            }


            catch (Exception e)
            {
                // The original exception is wrapped as InnerException, so the stack trace of the
                // first failure is kept.
                throw new Exception("Error when updating ArbInfoPanel", e);
            }
        }

        /// <summary>
        /// Builds the data row for the arb panel. A focused master row is returned as it is; when
        /// the detail of the same master row has focus, a copy is returned with the selected detail
        /// odds merged in.
        /// </summary>
        private DataRow GetSelectedArbRowWithSelectedSubOdds(int masterViewRowHandle, int detailViewRowHandle)
        {
            DataRow selectedDataRow = null;
            DataRowView row;
            bool atSameValue = false;
            // The detail view's SourceRowHandle equals the master handle only when that master
            // row's detail is the one shown, and -1 on either side means there is no such pair, so
            // both are checked.
            if(masterViewRowHandle == detailViewRowHandle && masterViewRowHandle != -1 && detailViewRowHandle != -1)
                atSameValue = true;
            if (atSameValue) //detail from masterview row has focus
            {
                GridView detailView = (GridView) gridControl1.Views[1];
                row = (DataRowView)detailView.SourceRow;

                //Create new row to avoid changing original DataRow
                DataRow newRow = GetNewRow();
                // The copy gets a full ItemArray first, so every column the detail cells leave
                // alone keeps the master value.
                newRow.ItemArray = row.Row.ItemArray;

                //get Odds cells
                GridCell[] cells = detailView.GetSelectedCells();

                //set values from detail view
                foreach (GridCell gridCell in cells)
                {
                    DataRow detailRow = ((DataRowView)detailView.GetRow(gridCell.RowHandle)).Row;
                    // The bookie number comes from column names such as "Odds2" or "Odds2Grouped",
                    // which reduce to "2". A column with any other name makes int.Parse throw.
                    String bookieNr = gridCell.Column.FieldName.Replace("Odds", "").Replace("Grouped", "");
                    DataHelper.CopyFromDetailRowToMasterRow(newRow, detailRow, int.Parse(bookieNr));
                }

                //count hash
                Constants.SportEnum sport = Constants.SportEnum.Soccer;
                // If parsing fails, the TryParse out parameter is set to its default value, so
                // sport does not keep the Soccer value set above. Commissions are then looked up
                // for that default sport.
                Constants.SportUtil.TryParse(newRow["Sport"].ToString(), out sport);
                Constants.BookmakerEnum bookieEnum1 = Bookmakers.ParseToEnum(newRow["Bookie1"].ToString());
                Constants.BookmakerEnum bookieEnum2 = Bookmakers.ParseToEnum(newRow["Bookie2"].ToString());
                MarketRule marketRule = MarketRuleHelper.CreateMarketRule(newRow);

                ValnoLor.Common.Arb arb;
                // An ArbOdds3 value marks a three-outcome arb. The ROI then needs three odds,
                // commissions and back flags, all in the same bookie order.
                if (!(newRow["ArbOdds3"] == DBNull.Value))
                {
                    Constants.BookmakerEnum bookieEnum3 = Bookmakers.ParseToEnum(newRow["Bookie3"].ToString());
                    arb = new Arb(new[]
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
                                          Settings.Current.BookmakerSettings.GetCommission(newRow["Bookie3"].ToString(), sport,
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
                    arb = new Arb(new[]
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
                // ROI is worked out again because the merged detail odds can differ from the odds
                // the master row's Arb value came from.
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

            // Warnings are checked again on every selection, so they follow the bookies in the row
            // that is returned, including the merged copy.
            selectedDataRow = CheckWarnings(selectedDataRow);
            return selectedDataRow;
        }

        /// <summary>
        /// Adds warning tokens to the row's Warning text or removes them, according to the sport,
        /// the market and the AutoSurf data for each bookie.
        /// </summary>
        DataRow CheckWarnings(DataRow row)
        {
            // Tennis bookies with different game-interruption rules may settle the same match
            // differently.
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
                // This warning is only ever added here and never removed, so a row that stops
                // matching keeps it.
                row = ToggleWarning(row, Constants.Warning.WarningEnum.Short_handed.ToString(), true);
            }

            bool isThreeWay = ArbHelper.IsThreeWay(row);
            bool hiddenArb = ArbHelper.IsHiddenArb(row);
            // Hidden arbs skip all bookie checks, so any bookie warnings already on the row stay
            // as they were.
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
                // If any bookie has no AutoSurf entry, the row is returned early and the bookie
                // warnings below are left unchanged.
                if (autoSurfBookmaker1 == null || autoSurfBookmaker2 == null || isThreeWay && autoSurfBookmaker3 == null)
                    return row;

                //is same bookie
                Constants.BookmakerEnum b1 = autoSurfBookmaker1.Bookmaker.NameEnum;
                Constants.BookmakerEnum b2 = autoSurfBookmaker2.Bookmaker.NameEnum;
                // With two bookies, b3 is Unknown. b1 == b3 can then only match when b1 is Unknown
                // as well.
                Constants.BookmakerEnum b3 = autoSurfBookmaker3 != null ? autoSurfBookmaker3.Bookmaker.NameEnum : Constants.BookmakerEnum.Unknown;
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

                if (b1 == Constants.BookmakerEnum.MatchBook ||
                    b2 == Constants.BookmakerEnum.MatchBook ||
                    b3 == Constants.BookmakerEnum.MatchBook)
                {
                    // The MatchBook warning is only set or cleared for ice hockey. For other
                    // sports any earlier value is left in place.
                    if (row["Sport"].ToString() == Constants.SportEnum.IceHockey.ToString())
                    {
                        MatchBook mb = BookmakerFactory.Get(Constants.BookmakerEnum.MatchBook) as MatchBook;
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
        /// Keeps Warning as a space-separated list of tokens. Adding is skipped when the text is
        /// already present, and removing swaps the token for a space, collapses a double space and
        /// trims.
        /// </summary>
        private DataRow ToggleWarning(DataRow row, string warning, bool add)
        {
            if (add)
            {
                // Contains does a substring match, so a token that sits inside a longer token
                // counts as present.
                if (!row["Warning"].ToString().Contains(warning))
                {
                    // On an empty Warning this leaves a leading space, e.g. " Same_bookie". The
                    // remove path trims, but the add path does not.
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

        private void gridViewMain_DoubleClick(object sender, EventArgs e)
        {
                // The panel is shown before the row expands, so UpdateMaxMode runs with the panel
                // visible.
                this.ShowArbInfoPanel(true);

                int[] x = gridViewMain.GetSelectedRows();
                if (x.Length > 0)
                {
                    // Expand errors are swallowed on purpose. The row may not be expandable, and a
                    // double click must not crash the form.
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

        private void SetBannerVisible(bool visible)
        {
            if (InvokeRequired)
            {
                // BeginInvoke hands the change to the UI thread without waiting, so callers on any
                // thread can call this. Visibility changes after the call returns.
                BeginInvoke(new BoolDelegate(this.SetBannerVisible), new object[] {visible});
            }
            else bannerControl.Visible = visible;
        }

        public void SetCurrentBanner()
        {
            // A negative width means the full banner image would not fit beside the grid and a
            // visible info panel, so the compact image is used.
            int width = this.Width - bannerControl.FullImageWidth;
            if (arbInfo1.Visible)
                width -= arbInfo1.Width;

            Boolean showImageFull = width >= 0;
            if (showImageFull)
                bannerControl.SetFullImage();
            else
                bannerControl.SetCompactImage();
        }

        public bool IsArbInfoPanelVisible
        {
            get { return splitContainerControl1.PanelVisibility == DevExpress.XtraEditors.SplitPanelVisibility.Both; }
        }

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

        private void SaveVisibleColumns(bool force)
        {
            // Without force, only the first snapshot is kept, so that later hide/show cycles bring
            // back the user's columns and not a reduced set.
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

        public void UpdateVisibleColumns(bool maxMode)
        {
            // Under the "MB" application code, retention rate takes the place of the arb
            // percentage as the first column.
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
            if (ThirdColumnVisible())
                columns.Add(colBet3Grouped);

            // Everything is hidden first, so VisibleIndex can be handed out in list order with no
            // gaps from columns that stay off.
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


            // If every optional column is now hidden but one of them was sorting the grid, sorting
            // falls back to arb descending. This keeps the grid from being sorted by a column the
            // user cannot see.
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

            // Only max mode refreshes the saved snapshot, because that is the full column set
            // ShowAllColumns brings back.
            if (maxMode)
                SaveVisibleColumns(true);
        }

        private void ShowColumnAt(GridColumn column, ref int columnIndex)
        {
            column.VisibleIndex = columnIndex;
            column.Visible = true;
            columnIndex++;
        }

        /// <summary>
        /// Max mode is read from Bet1 visibility, because ShowAllColumns(false) hides that column
        /// and max mode shows it.
        /// </summary>
        public bool IsMaxMode { get { return colBet1Grouped.Visible; } }
        public void SetMaxMode(bool maxMode)
        {
            if(FormHelper.FormIsNullOrDisposed(MainForm.Instance))
                return;

            SaveVisibleDetailColumns();

            if (maxMode)
            {
                gridViewDetails.Columns["Empty"].OptionsColumn.FixedWidth = false;
                // In max mode the filler column's minimum width is 231 + 28 + 5 + 14 = 278 pixels.
                gridViewDetails.Columns["Empty"].MinWidth = 231 + 28 + 5 + 14;
                gridViewDetails.Columns["Empty"].Visible = true;

                gridViewDetails.Columns["col3Change"].Visible = ThirdColumnVisible();
                gridViewDetails.Columns["Odds3Grouped"].Visible = ThirdColumnVisible();
                gridViewDetails.Columns["emptyRight"].Visible = false;
            }
            else
            {
                gridViewDetails.Columns["Empty"].OptionsColumn.FixedWidth = true;
                gridViewDetails.Columns["Empty"].MinWidth = 70;
                gridViewDetails.Columns["Empty"].Width = 70;
                gridViewDetails.Columns["Empty"].Visible = false;

                bool threeWay = false;
                // Only the first expanded master row decides whether detail column three is shown.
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

        private void SaveVisibleDetailColumns()
        {
            // Detail column order is saved only once, when the list is empty, so toggling modes
            // always goes back to the first layout.
            if (orderListDetails.Count > 0) return;


            for (int i = 0; i < gridViewDetails.Columns.Count; i++)
            {
                orderListDetails.Add(gridViewDetails.Columns[i].VisibleIndex);
            }
        }

        private void RestoreVisibleDetailColumns()
        {

            for (int i = 0; i < gridViewDetails.Columns.Count; i++)
            {
                // Hidden columns are skipped, because setting VisibleIndex to a saved value that
                // is not -1 would show them again.
                if (!(gridViewDetails.Columns[i].VisibleIndex == -1))
                    gridViewDetails.Columns[i].VisibleIndex = orderListDetails[i];
            }
        }

        public void ShowAllColumns(bool visible)
        {

            if (visibleColumns == null)
                SaveVisibleColumns();

            if (visible)
            {
                int c = 0;
                foreach (GridColumn col in visibleColumns)
                {
                    col.VisibleIndex = c++;
                    col.Visible = visible;
                }
                c = 0;
                // This second pass sets the indexes again after every column is visible, because
                // making a column visible can move the others.
                foreach (GridColumn col in visibleColumns)
                {
                    col.VisibleIndex = c++;
                }
            }
            else
            {

                colOddsType.Visible =
                    colArbAgeFormated.Visible =
                    colLastBetDateFormated.Visible =
                    colEvent.Visible =
                    colBet1Grouped.Visible =
                    colBet2Grouped.Visible = colBet3Grouped.Visible = visible;
            }
        }

        private void ArbForm_Resize(object sender, EventArgs e)
        {
            this.gridViewMain.BestFitColumns();
        }

        private void gridViewMain_CustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
        {
            if (e.IsGetData)
            {
                if (m_Arbs == null || m_Arbs.Count == 0) return;
                DataRowView rowView = m_Arbs[e.ListSourceRowIndex];
                Debug.Assert(rowView != null);
                if (e.Column.FieldName == "OddsTypeFormatted")
                {
                    e.Value = FormatHelper.FormatMarket(rowView, true);
                }
                else if (e.Column.FieldName == "ParticipantGrouped")
                {
                    e.Value = string.Format("{0} - {1}", rowView["Participant1"], rowView["Participant2"]);
                }
                else if (e.Column.FieldName == "Bet1Grouped")
                {
                    e.Value = GetFormattedOdds(e.ListSourceRowIndex, "1", rowView["Bookie1"].ToString());
                }
                else if (e.Column.FieldName == "Bet2Grouped")
                {
                    e.Value = GetFormattedOdds(e.ListSourceRowIndex, "2", rowView["Bookie2"].ToString());

                }
                else if (e.Column.FieldName == "Bet3Grouped")
                {
                    // Two-outcome rows have no ArbOdds3, so the third cell's value is left unset.
                    if (!(rowView["ArbOdds3"] == DBNull.Value))
                        e.Value = GetFormattedOdds(e.ListSourceRowIndex, "3", rowView["Bookie3"].ToString());
                }
                else if (e.Column.FieldName == "ArbAgeFormated")
                {
                    if (rowView["Created"] == null || rowView["Created"].ToString() == "")
                        e.Value = "";
                    else
                    {
                        try
                        {
                            e.Value = StringHelper.SmartDateTimeAgoExact(
                                DateTime.Parse(rowView["Created"].ToString()),
                                MainForm.LastArbUpdate,
                                false
                                );
                        }
                        catch
                        {
                            e.Value = strings.ArbForm__1_sec;
                        }
                    }
                }
                else if (e.Column.FieldName == "LastBetDateFormated")
                {
                    // The cast throws if LastBetDate is DBNull.
                    var utcDate = (DateTime) rowView["LastBetDate"];
                    var interval = StringHelper.Eta(utcDate);
                    e.Value = interval;
                }
                
            }
        }

        private string GetFormattedOdds(DataRowView row, string oddsNr, string bookieNr, string bookie)
        {
            string col = "ArbOdds" + oddsNr;
            if (row[col] == DBNull.Value)
            {
                return string.Empty;
            }
            return GetFormattedOdds(row, col, bookie);
        }

        private string GetFormattedOdds(int listSourceRowIndex, string oddsNr, string bookie)
        {
            DataRowView row = m_Arbs[listSourceRowIndex];
            if (row["ArbOdds" + oddsNr] == DBNull.Value)
            {
                return string.Empty;
            }
            // The bookie is turned into a display name here and again inside the overload below,
            // so GetDisplayName has to accept its own output.
            return GetFormattedOdds(row, "ArbOdds" + oddsNr, Bookmakers.GetDisplayName(bookie));
        }


        private string GetFormattedOdds(DataRowView row, string col, string bookie)
        {
            // Format 1 is decimal (EU), 2 is UK and 3 is US. Any other setting gives an empty odds
            // string before the "@".
            decimal odds = System.Convert.ToDecimal(row[col]);
            string oddsString = "";
            if (Settings.Current.OddsFormat == 1)
                oddsString = odds.ToString("0.00");
            else if (Settings.Current.OddsFormat == 2)
                oddsString = OddsUtil.ParseEUToUK(odds);
            else if (Settings.Current.OddsFormat == 3)
                oddsString = OddsUtil.ParseEUToUS(odds);

            return string.Format("{0} @ {1}", oddsString, Bookmakers.GetDisplayName(bookie));
        }

        public void SetArbMarkingMenu(bool isAdmin)
        {
            if (isAdmin)
            {
                barManager1.Items["barAdminSubMenu"].Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            }
            else
            {
                barManager1.Items["barAdminSubMenu"].Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            }
        }

        /// <summary>
        /// Returns the data id stored in the Tag of the clicked hide button. Market instance and
        /// market group ids exist only for admins; other users get an empty string.
        /// </summary>
        public string GetSelectedDataId(ExclusionType type, bool admin)
        {
            switch(type) {
                case ExclusionType.Event:
                    if (admin)
                        return barButtonAdminHideMatch.Tag.ToString();
                    return barButtonUserHideMatch.Tag.ToString();
                case ExclusionType.Arb:
                    if (admin)
                        return barButtonAdminHideArb.Tag.ToString();
                    return barButtonUserHideArb.Tag.ToString();
                case ExclusionType.Odds:
                    if (admin)
                        return barButtonAdminHideOdds.Tag.ToString();
                    return barButtonUserHideOdds.Tag.ToString();
                case ExclusionType.MarketInstance:
                    if (admin)
                        return barButtonAdminHideCMRuleInstance.Tag.ToString();
                    return string.Empty;
                case ExclusionType.MarketGroup:
                    if (admin)
                        return barButtonAdminHideCMRuleGroup.Tag.ToString();
                    return string.Empty;
            }

            // An enum value not handled above ends up here instead of returning null.
            throw new ArgumentOutOfRangeException("type");
        }
    }
}
