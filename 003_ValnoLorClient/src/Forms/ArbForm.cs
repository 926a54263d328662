/*
 * Shows a list of bets in a DevExpress master grid with detail views, and reacts to clicks and
 * menu commands on it. SetArbs stores the bets and the odds operator, and builds the view the grid
 * shows. The unbound-column and bet-confirmation handlers later read that stored state, so SetArbs
 * has to run before them. A cell click writes the match, arb and odds ids into the Tags and
 * captions of the context-menu buttons. The hide, save and copy handlers and GetSelectedDataId
 * read those Tags back, so they act on whatever cell was clicked last. Hide requests are passed to
 * MainForm.Instance together with an exclusion type and a reason.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using ValnoLor.AutoSurf;
using ValnoLor.AutoSurf.Bookmaker;
using ValnoLor.Bookmaker;
using ValnoLor.Calculate.Common;
using ValnoLor.Calculate.Common.Bets;
using ValnoLor.Calculate.Common.Currency;
using ValnoLor.Client.Common;
using ValnoLor.Client.Common.BetFilter;
using ArbHelper = ValnoLor.Client.Common.ArbHelper;
using ValnoLor.Client.Core;
using ValnoLor.Client.Properties;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.Logging;
using Strings = ValnoLor.Client.Properties.strings;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.Client.Forms
{
    public partial class ArbForm : DevExpress.XtraEditors.XtraUserControl
    {

        private event OnSelectionCompleteEventHandler OnSelectionComplete;
        /// <summary>
        /// Set by SetArbs and handed to BetBuilder when a placed bet is confirmed; it stays null
        /// until SetArbs has run once.
        /// </summary>
        private OddsOperator _oddsOperator;

        /// <summary>
        /// The bets last passed to SetArbs. The unbound-column handler looks each grid row up here
        /// by its ArbId, scanning the list once per cell.
        /// </summary>
        public List<IBetEntityLight> Arbs { get; private set; }

        /// <summary>
        /// Keeps the filtered bets and shows them in the grid as the event view the filter builds
        /// from them, with the new and updated arbs marked.
        /// </summary>
        public void SetArbs(List<IBetEntityLight> arbs, Dictionary<string, ArbMarker> newArbs, Dictionary<string, ArbMarker> updatedArbs, OddsOperator oddsOperator)
        {
            _oddsOperator = oddsOperator;
            Arbs = arbs;
            // The filter is picked by Program.ApplicationCode, so the same bets and marker
            // dictionaries can give differently shaped views under different application codes.
            ArbView = BetFilterFactory.Get(Program.ApplicationCode).GenerateView(arbs, newArbs, updatedArbs);
        }

        private void SetMaxModeForDetailView(bool maxMode)
        {
            SetMaxMode(maxMode);
        }

        #region events

        /// <summary>
        /// DevExpress calls this for every unbound cell of the main view; only read requests are
        /// answered. The row's ArbId selects the bet from Arbs, then the column's field name picks
        /// the formatter. A field not listed here leaves the cell value unset.
        /// </summary>
        private void gridViewMain_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            if (e.IsGetData)
            {
                // With no bets kept, every unbound cell stays empty instead of failing the lookup
                // below.
                if (Arbs == null || Arbs.Count == 0) return;

                var row = ((System.Data.DataRowView)e.Row).Row;

                string arbId = row["ArbId"].ToString();
                var bet = Arbs.FirstOrDefault(arb => arb.ID == arbId);

                // The assertion is only evaluated in debug builds; release builds go on with
                // whatever FirstOrDefault returned.
                Debug.Assert(bet != null);

                if (e.Column.FieldName == "OddsTypeFormatted")
                {
                    e.Value = FormatHelper.FormatMarket(bet, true);
                }
                else if (e.Column.FieldName == "Outcome")
                {
                    // Only the first top outcome is described here, and 0 is passed as the last
                    // argument.
                    e.Value = FormatHelper.FormatCompleteMarket(bet, bet.TopOutcomes[0].OddsType, Outcomes.Parse(bet.TopOutcomes[0].Outcome), 0);
                }
                else if (e.Column.FieldName == "ParticipantGrouped")
                {
                    e.Value = string.Format("{0} - {1}", bet.Match.Participant1.Name, bet.Match.Participant2.Name);
                }
                else if (e.Column.FieldName == "Bet1Grouped")
                {
                    e.Value = GetFormattedOdds(bet.TopOutcomes[0].Odds, bet.TopOutcomes[0].Bookmaker);
                }
                else if (e.Column.FieldName == "Bet2Grouped")
                {
                    // Assumes the bet carries at least two top outcomes.
                    e.Value = GetFormattedOdds(bet.TopOutcomes[1].Odds, bet.TopOutcomes[1].Bookmaker);
                }
                else if (e.Column.FieldName == "Bet3Grouped")
                {
                    // For bets that are not three-way this cell keeps no value, so the third odds
                    // column shows blank.
                    if (ArbHelper.IsThreeWay(bet))
                        e.Value = GetFormattedOdds(bet.TopOutcomes[2].Odds, bet.TopOutcomes[2].Bookmaker);

                }
                else if (e.Column.FieldName == "ArbAgeFormated")
                {
                    try
                    {
                        // Age is measured against MainForm.LastArbUpdate rather than the current
                        // clock, so every row is aged from the same reference. If the formatting
                        // throws, the cell shows the one-second text instead.
                        e.Value = StringHelper.SmartDateTimeAgoExact(bet.Created, MainForm.LastArbUpdate, false);
                    }
                    catch
                    {
                        e.Value = Strings.ArbForm__1_sec;
                    }
                }
                else if (e.Column.FieldName == "LastBetDateFormated")
                {
                    e.Value = StringHelper.Eta(bet.LastBetDate);
                }
                else if (e.Column.FieldName == "Participants")
                {
                    // These values come straight from the data row, not from the bet. A null
                    // column value adds nothing to the text, and a DBNull value becomes an empty
                    // string.
                    string participant1 = row["Participant1"]?.ToString();
                    string participant2 = row["Participant2"]?.ToString();
                    e.Value = participant1 + " vs " + participant2;
                }
                else if (e.Column.FieldName == "StakeInCurrency")
                {
                    // This column and Juice need the bet to be a ValueBetEntityLight; the cast
                    // throws for any other bet type.
                    var val = (ValueBetEntityLight)bet;
                    var calculator = new SimpleKellyCriterionStakeCalculator(Settings.Current.BankrollSettings);
                    // A negative value gives a stake of zero. Otherwise a Kelly-style stake is
                    // worked out from the bankroll settings, the first outcome's calculation odds
                    // and the success probability.
                    decimal stakeInOriginalCurrency = val.Value < 0 ? 0 : calculator.CalculateStakeForBankroll(val.TopOutcomes[0].OddsForCalculation, val.ProbabilitySuccess);
                    // The stake is converted from the user's currency into the currency set for
                    // the first outcome's bookmaker, then rounded with that bookmaker's rounding
                    // setting.
                    decimal stakeInBookmakerCurrency = CurrencyConverter.Convert(stakeInOriginalCurrency, Settings.Current.Currency, Settings.Current.BookmakerSettings.GetCurrency(val.TopOutcomes[0].Bookie));
                    decimal bettableStakeForBookmaker = StakeCalculator.Round(stakeInBookmakerCurrency, Settings.Current.BookmakerSettings.GetRounding(val.TopOutcomes[0].Bookie));
                    // The trailing spaces are part of the shown text; the StakeInCurrency sort
                    // strips spaces before it parses the value.
                    e.Value = bettableStakeForBookmaker.ToString(Constants.Format.CURRENCY_DISPLAY) + "   ";
                }
                else if (e.Column.FieldName == "Juice")
                {
                    ValueBetEntityLight val = (ValueBetEntityLight)bet;
                    e.Value = val.GetConfidencePercentage();
                }
            }
        }

        /// <summary>
        /// Reads the column "ArbOdds" plus the number, so oddsNr "2" reads ArbOdds2. A DBNull value
        /// gives an empty string instead of a formatted price.
        /// </summary>
        private string GetFormattedOdds(DataRowView row, string oddsNr, string bookie)
        {
            string oddsColumn = "ArbOdds" + oddsNr;
            if (row[oddsColumn] == DBNull.Value)
            {
                return string.Empty;
            }
            return GetFormattedOdds(Convert.ToDecimal(row[oddsColumn]), bookie);
        }

        /// <summary>
        /// OddsFormat 1 gives two decimal places, 2 gives UK notation and 3 gives US notation. Any
        /// other value leaves the price empty, so the result is " @ " plus the bookmaker name. For
        /// example, 2.5 with format 1 gives "2.50 @ " plus the bookmaker's display name.
        /// </summary>
        private string GetFormattedOdds(decimal odds, string bookie)
        {
            string fmtOdds = "";
            if (Settings.Current.OddsFormat == 1)
            {
                fmtOdds = odds.ToString("0.00");
            }
            else if (Settings.Current.OddsFormat == 2)
            {
                fmtOdds = OddsUtil.ParseEUToUK(odds);
            }
            else if (Settings.Current.OddsFormat == 3)
            {
                fmtOdds = OddsUtil.ParseEUToUS(odds);
            }

            return string.Format("{0} @ {1}", fmtOdds, Bookmakers.GetDisplayName(bookie));
        }

        /// <summary>
        /// The admin submenu is hidden unless isAdmin is true.
        /// </summary>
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
        /// Match and Arb ids come from the selected bet row. Head comes from the Tag of the user
        /// hide-odds button, which only holds an id after a click on an odds cell, because
        /// SetDataHidingParameters clears it for other cells.
        /// </summary>
        public string GetSelectedDataId(ExclusionType type, bool admin)
        {
            string tag = string.Empty;
            switch (type)
            {
                case ExclusionType.Match:
                    tag = SelectedArb.Row.MatchID;        
                    break;
                case ExclusionType.Arb:
                    tag = SelectedArb.Row.ID;
                    break;
                case ExclusionType.Head:
                    tag = barButtonUserHideOdds.Tag.ToString();
                    break;
                default:
                    // Every other exclusion type is rejected with ArgumentOutOfRangeException.
                    throw new ArgumentOutOfRangeException("type");
            }
            return tag;
        }

        /// <summary>
        /// masterRow supplies the match and arb ids, and row supplies the odds id read from column
        /// "OddsId" plus idx. cellValue is the clicked text shown in the odds captions. The Tags
        /// written here are what the later menu handlers act on.
        /// </summary>
        private void SetDataHidingParameters(DataRow masterRow, DataRow row, string idx, bool hideOddsVisible, string cellValue)
        {
            //Match hiding
            string matchId = masterRow["MatchId"].ToString();
            barButtonAdminHideMatch.Tag = matchId;
            // The admin captions carry the raw match id; the user caption below leaves it out.
            barButtonAdminHideMatch.Caption = Strings.ArbForm_All_arbitrages_for_selected_match + string.Format(" [{0} vs {1}] [{2}]", masterRow["Participant1"], masterRow["Participant2"], matchId);
            barButtonAdminSaveMatch.Tag = matchId;
            barButtonAdminSaveMatch.Caption = Strings.ArbForm_All_arbitrages_for_selected_match + string.Format(" [{0} vs {1}] [{2}]", masterRow["Participant1"], masterRow["Participant2"], matchId);
            barButtonAdminCopyMatchId.Tag = matchId;
            barButtonAdminCopyMatchId.Caption = string.Format("MatchId: {0}", matchId);

            barButtonUserHideMatch.Tag = matchId;
            barButtonUserHideMatch.Caption = Strings.ArbForm_All_arbitrages_for_selected_match + string.Format(" [{0} vs {1}]", masterRow["Participant1"], masterRow["Participant2"]);

            //Arb hiding
            string arbId = masterRow["ArbId"].ToString();
            barButtonAdminHideArb.Tag = arbId;
            barButtonAdminHideArb.Caption = Strings.ArbForm_Selected_arbitrage + string.Format(" [{0}]", arbId);

            barButtonAdminSaveArb.Tag = arbId;
            barButtonAdminSaveArb.Caption = Strings.ArbForm_Selected_arbitrage + string.Format(" [{0}]", arbId);

            barButtonAdminCopyArbId.Tag = arbId;
            barButtonAdminCopyArbId.Caption = string.Format("ArbId: {0}", arbId);

            // The user hide-arb button only gets its Tag; its caption is not changed here.
            barButtonUserHideArb.Tag = arbId;

            //Odds hiding
            if (hideOddsVisible)
            {
                // For example, idx "3" reads OddsId3 from the given row, which is the detail row
                // when the click came from a detail view.
                string oddsId = row["OddsId" + idx].ToString();
                barButtonAdminHideOdds.Caption = Strings.ArbForm_Selected_odds + string.Format(" [{0}] [{1}]", cellValue, oddsId);
                barButtonAdminCopyOddsId.Tag = oddsId;
                barButtonAdminCopyOddsId.Caption = string.Format("OddsId: {0}", oddsId);

                barButtonUserHideOdds.Tag = oddsId;
                barButtonUserHideOdds.Caption = Strings.ArbForm_Selected_odds + string.Format(" [{0}]", cellValue);

                barButtonAdminHideOdds.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                barButtonAdminCopyOddsId.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                barButtonUserHideOdds.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;

            }
            else
            {
                // Clearing the Tags stops the odds copy and hide actions from using an odds id
                // from an earlier click after a non-odds cell is clicked.
                barButtonAdminHideOdds.Tag = null;
                barButtonAdminCopyOddsId.Tag = null;
                barButtonUserHideOdds.Tag = null;

                barButtonAdminHideOdds.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                barButtonAdminCopyOddsId.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                barButtonUserHideOdds.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            }
        }

        /// <summary>
        /// Maps the three grouped bet columns to odds index "1" to "3"; any other column hides the
        /// odds menu items. The main row is passed both as the master row and as the odds row.
        /// </summary>
        private void gridViewMain_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            bool hideOddsVisible = false;
            string oddsIndexFormatted = "";
            if (e.Column.Name == "colBet1Grouped" || e.Column.Name == "colBet2Grouped" || e.Column.Name == "colBet3Grouped")
            {
                hideOddsVisible = true;
                if (e.Column.Name == "colBet1Grouped")
                    oddsIndexFormatted = "1";
                else if (e.Column.Name == "colBet2Grouped")
                    oddsIndexFormatted = "2";
                else if (e.Column.Name == "colBet3Grouped")
                    oddsIndexFormatted = "3";
            }
            DataRow row = gridViewMain.GetDataRow(e.RowHandle);
            string cellValue = e.CellValue != null ? e.CellValue.ToString() : "";
            SetDataHidingParameters(row, row, oddsIndexFormatted, hideOddsVisible, cellValue);

            AlwaysScrollArbIntoView = true;

        }

        /// <summary>
        /// Works like the main-view click, but with the detail column names. The master row is
        /// found through the detail view's SourceRowHandle in the main view, and the odds id is
        /// read from the detail row.
        /// </summary>
        private void gridViewDetails_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            bool hideOddsVisible = false;
            string oddsIndexFormatted = "";
            if (e.Column.Name == "col1Grouped" || e.Column.Name == "col2Grouped" || e.Column.Name == "col3Grouped")
            {
                hideOddsVisible = true;
                if (e.Column.Name == "col1Grouped")
                    oddsIndexFormatted = "1";
                else if (e.Column.Name == "col2Grouped")
                    oddsIndexFormatted = "2";
                else if (e.Column.Name == "col3Grouped")
                    oddsIndexFormatted = "3";
            }

            GridView detailView = (GridView)sender;
            DataRow detailRow = detailView.GetDataRow(e.RowHandle);

            DataRowView masterDataSourceRow =
                (DataRowView)gridViewMain.GetRow(detailView.SourceRowHandle);
            string cellValue = string.Empty;
            if (e.CellValue != null) cellValue = e.CellValue.ToString();
            // An empty cell, such as the third odds column of a two-outcome bet, hides the odds
            // items even though an odds column was clicked.
            if (cellValue == string.Empty) hideOddsVisible = false;
            SetDataHidingParameters(masterDataSourceRow.Row, detailRow, oddsIndexFormatted, hideOddsVisible, cellValue);
        }

        /// <summary>
        /// On a right click the hide-arb item is shown only when the main view has focus. The popup
        /// position adds the main form's location and fixed offsets of 5 and 60 pixels to the mouse
        /// point, plus the left panel width when both split panels are visible.
        /// </summary>
        private void gridViewMain_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                if (gridControl1.FocusedView.Name.Equals("gridViewMain"))
                    barBtnHideArb.Visibility = BarItemVisibility.Always;
                else
                    barBtnHideArb.Visibility = BarItemVisibility.Never;

                int x = e.X + MainForm.Instance.Location.X + 5;
                if (splitContainerControl1.PanelVisibility == SplitPanelVisibility.Both)
                    x += splitContainerControl1.Panel1.Width;
                int y = e.Y + MainForm.Instance.Location.Y + 60;
                popupMenu2.ShowPopup(new System.Drawing.Point(x, y));

            }
        }

        /// <summary>
        /// The user hide items pass only an exclusion type and a user reason. Match and Arb ids can
        /// be read through GetSelectedDataId, and Head through the Tag set by the last odds click.
        /// </summary>
        private void barBtnHideArb_ItemClick(object sender, ItemClickEventArgs e)
        {
            MainForm.Instance.HideDataUser(ExclusionType.Arb, ExclusionReason.UserInitiated);
        }

        private void barBtnHideMatch_ItemClick(object sender, ItemClickEventArgs e)
        {
            MainForm.Instance.HideDataUser(ExclusionType.Match, ExclusionReason.UserInitiated);
        }

        private void barBtnHideOdds_ItemClick(object sender, ItemClickEventArgs e)
        {
            MainForm.Instance.HideDataUser(ExclusionType.Head, ExclusionReason.UserInitiated);
        }

        /// <summary>
        /// The admin variants pass the same types plus the two rule exclusion types, with an admin
        /// reason, to HideDataAdmin.
        /// </summary>
        private void barBtnAdminHideArb_ItemClick(object sender, ItemClickEventArgs e)
        {
            MainForm.Instance.HideDataAdmin(ExclusionType.Arb, ExclusionReason.AdminInitiated);
        }

        private void barBtnAdminHideMatch_ItemClick(object sender, ItemClickEventArgs e)
        {
            MainForm.Instance.HideDataAdmin(ExclusionType.Match, ExclusionReason.AdminInitiated);
        }

        private void barBtnAdminHideOdds_ItemClick(object sender, ItemClickEventArgs e)
        {
            MainForm.Instance.HideDataAdmin(ExclusionType.Head, ExclusionReason.AdminInitiated);
        }

        private void barBtnAdminHideCMRuleInstance_ItemClick(object sender, ItemClickEventArgs e)
        {
            MainForm.Instance.HideDataAdmin(ExclusionType.CFRuleInstance, ExclusionReason.AdminInitiated);
        }

        private void barBtnAdminHideCMRuleGroup_ItemClick(object sender, ItemClickEventArgs e)
        {
            MainForm.Instance.HideDataAdmin(ExclusionType.CFRuleGroup, ExclusionReason.AdminInitiated);
        }

        /// <summary>
        /// The save and copy handlers use the Tag written by the last cell click, so a cell has to
        /// be clicked before they are used.
        /// </summary>
        private void barBtnAdminSaveArb_ItemClick(object sender, ItemClickEventArgs e)
        {
            MainForm.Instance.SaveDataForArb((string)barButtonAdminSaveArb.Tag);
        }

        private void barBtnAdminSaveMatch_ItemClick(object sender, ItemClickEventArgs e)
        {
            MainForm.Instance.SaveDataForMatch((string)barButtonAdminSaveMatch.Tag);
        }

        private void barBtnCopyArbId_ItemClick(object sender, ItemClickEventArgs e)
        {
            Clipboard.SetText((string)barButtonAdminCopyArbId.Tag);
        }

        private void barBtnCopyMatchId_ItemClick(object sender, ItemClickEventArgs e)
        {
            Clipboard.SetText((string)barButtonAdminCopyMatchId.Tag);
        }

        private void barBtnCopyOddsId_ItemClick(object sender, ItemClickEventArgs e)
        {
            Clipboard.SetText((string)barButtonAdminCopyOddsId.Tag);
        }

        /// <summary>
        /// Only the odds-type, Arb, RetentionRate and grouped bet columns are custom-drawn. A
        /// negative data source index means the handle has no data row, such as a group row, and
        /// the cell is left alone.
        /// </summary>
        private void gridViewMain_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.Column.FieldName == "OddsTypeFormatted" || e.Column.FieldName == "Arb" || e.Column.FieldName == "RetentionRate" || e.Column.FieldName.StartsWith("Bet1Grouped") || e.Column.FieldName.StartsWith("Bet2Grouped") || e.Column.FieldName.StartsWith("Bet3Grouped"))
            {
                GridView view = (GridView)sender;
                int rh = view.ViewRowHandleToDataSourceIndex(e.RowHandle);
                if (rh < 0) return;

                DataRow dataRow = view.GetDataRow(e.RowHandle);

                var app = Program.ApplicationCode;

                // The marker goes in the Arb column, except under application code "MB", where it
                // goes in RetentionRate instead.
                if (Settings.Current.ShowArbMarkers && ((e.Column.FieldName == "Arb" && app != "MB" || app == "MB" && e.Column.FieldName == "RetentionRate")))
                {
                    // Converts the marker lifetime into polling ticks with decimal division and
                    // banker's rounding, then subtracts one. For example, 30 over 10 gives 3, so
                    // the limit is 2 and ticks 0 to 2 show the marker. 25 over 10 rounds 2.5 down
                    // to 2, so the limit is 1.
                    int hideArbAfterTicks = (int)Math.Round((decimal)Settings.Current.HideArbMarkersAfter/(decimal)Settings.Current.PollingInterval, 0);
                    hideArbAfterTicks--;

                    if (dataRow["ArbMarker"] != DBNull.Value && (ArbMarkerEnum)dataRow["ArbMarker"] != ArbMarkerEnum.None && (int)dataRow["ArbMarkerTick"] <= hideArbAfterTicks)
                    {
                        System.Drawing.Image img = null;
                        ArbMarkerEnum arbMarker = (ArbMarkerEnum)dataRow["ArbMarker"];

                        int arbMarkerTick = (int) dataRow["ArbMarkerTick"];
                        if (arbMarker == ArbMarkerEnum.Noteworthy)
                        {
                            // Tick 0 draws the first image, and every later tick draws the second
                            // variant.
                            img = arbMarkerTick == 0 ? Resources.star : Resources.star2;
                            e.Appearance.ForeColor = Color.DarkGreen;
                        }
                        else if (arbMarker == ArbMarkerEnum.Published)
                        {
                            img = arbMarkerTick == 0 ? Resources.up : Resources.up2;
                            e.Appearance.ForeColor = Color.DarkGreen;
                        }
                        else if (arbMarker == ArbMarkerEnum.Unpublished)
                        {
                            img = arbMarkerTick == 0 ? Resources.down : Resources.down2;
                            e.Appearance.ForeColor = Color.DarkRed;
                        }
                        else
                        {
                            // A marker type not handled above draws nothing.
                            return;
                        }

                        Rectangle starRect = new Rectangle(new Point(e.Bounds.X, e.Bounds.Y + 1), img.Size);
                        e.Graphics.DrawImage(img, starRect);

                        // Whatever the marker colour, the text ends up gray for a paid
                        // subscription with no first bookie, and black otherwise.
                        if (MainForm.Instance.SessionState.SubscribedService == ServiceEnum.Paid && String.IsNullOrEmpty(dataRow["Bookie1"].ToString()))
                            e.Appearance.ForeColor = Color.Gray;
                        else
                            e.Appearance.ForeColor = Color.Black;

                        // Leaving Handled false lets the grid still paint its default cell content
                        // after the icon.
                        e.Handled = false;
                    }
                }
                else if (MainForm.Instance.DebugMode && (e.Column.FieldName == "Bet1Grouped" || e.Column.FieldName == "Bet2Grouped" || e.Column.FieldName == "Bet3Grouped"))
                {
                    // In debug mode, for admins, a lay bookmaker's cell gets that bookmaker's lay
                    // colour as its background. A BackBookie value of false marks a lay bookie.
                    if (MainForm.Instance.SessionState.Admin)
                    {
                        int bookmakerIdx = 1;

                        if (e.Column.FieldName == "Bet2Grouped")
                            bookmakerIdx = 2;
                        else if (e.Column.FieldName == "Bet3Grouped")
                        {
                            // The third column is skipped for bets that are not three-way.
                            if (!ArbHelper.IsThreeWay(dataRow)) return;

                            bookmakerIdx = 3;
                        }

                        bool backOrLay = (bool) dataRow["BackBookie" + bookmakerIdx];

                        if (!backOrLay)
                        {
                            if (dataRow["Bookie" + bookmakerIdx].ToString() != string.Empty)
                            {
                                AutoSurfBookmaker bm = AutoSurfBookmakerFactory.Get(dataRow["Bookie" + bookmakerIdx].ToString());
                                e.Appearance.BackColor = bm.LayColor;
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// The age column compares Created in reverse (B against A), so an ascending sort puts the
        /// newest bets, the smallest ages, first. If either date does not parse, the handler
        /// returns without setting Handled, so the grid falls back to its own comparison.
        /// </summary>
        private void gridViewMain_CustomColumnSort_1(object sender, CustomColumnSortEventArgs e)
        {
            if (e.Column.Name == "colArbAgeFormated")
            {
                DateTime arbA;
                if (!DateTime.TryParse((((DataRowView) e.RowObject1)).Row["Created"].ToString(), out arbA)) return;
                DateTime arbB;
                if (!DateTime.TryParse((((DataRowView) e.RowObject2)).Row["Created"].ToString(), out arbB)) return;
                int result = arbB.CompareTo(arbA);
                e.Result = result;
                e.Handled = true;
            }
            else if (e.Column.FieldName == "LastBetDateFormated")
            {
                DateTime arbA;
                if (!DateTime.TryParse((((DataRowView)e.RowObject1)).Row["LastBetDate"].ToString(), out arbA)) return;
                DateTime arbB;
                if (!DateTime.TryParse((((DataRowView)e.RowObject2)).Row["LastBetDate"].ToString(), out arbB)) return;
                // Last bet dates are compared in plain ascending order.
                int result = arbA.CompareTo(arbB);
                e.Result = result;
                e.Handled = true;
            }
            else if (e.Column.FieldName == "StakeInCurrency")
            {
                // The displayed stake text, with spaces removed, must parse as an integer; a value
                // that does not parse makes int.Parse throw.
                e.Result = int.Parse((e.Value1).ToString().Replace(" ", "")).CompareTo(int.Parse((e.Value2).ToString().Replace(" ", "")));
                e.Handled = true;
            }
        }

        private void barBtnBet_ItemClick(object sender, ItemClickEventArgs e)
        {
            MainForm.Instance.BetClicked();
        }

        /// <summary>
        /// Builds a calculated bet from a copy of the selected row, using the application code and
        /// _oddsOperator, and hands both bets to BetLogger for confirmation. When the bet is
        /// confirmed, hide option 0 hides the match and 1 hides the arb; any other value hides
        /// nothing. Any exception is logged rather than rethrown, because an async void handler has
        /// no caller to observe it.
        /// </summary>
        private async void barBtnConfirmPlacedBet_ItemClick(object sender, ItemClickEventArgs e)
        {
            try 
            {
                if (SelectedArb.Exists)
                {
                    var id = GetSelectedDataId(ExclusionType.Arb, false);
                    // An empty arb id skips logging entirely.
                    if (id != string.Empty)
                    {
                        var sourceBet = (IBetEntityLight)SelectedArb.Row.DeepCopyFast();

                        var calculatedBet = (BetBase)new BetBuilder(Program.ApplicationCode, _oddsOperator).Create(sourceBet).DeepCopyFast();
                        var betTracker = new BetLogger(Settings.Current.BetTrackerApiHost, Settings.Current.BetTrackerAuthHost, Program.ApplicationCode, Settings.Current.LoginUsername);
                        var success = await betTracker.ConfirmAndLogBet(calculatedBet, sourceBet, this, false);

                        if (success)
                        {
                            if (Settings.Current.ConfirmedBetHideOption == 0)
                                MainForm.Instance.HideDataUser(ExclusionType.Match, ExclusionReason.UserInitiated);
                            else if (Settings.Current.ConfirmedBetHideOption == 1)
                                MainForm.Instance.HideDataUser(ExclusionType.Arb, ExclusionReason.UserInitiated);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogEngine.LogErrorException("Could not log bet: " + ex?.ToString(), ex);
            }

        }

        #endregion events

        #region properties
        /// <summary>
        /// int.MinValue is DevExpress's invalid row handle; storing it as 0 makes an invalid focus
        /// mean the first row.
        /// </summary>
        public int FocusedRowHandle
        {
            get
            {
                return focusedRowHandle;
            }
            set
            {
                if (value == int.MinValue)
                    focusedRowHandle = 0;
                else
                    focusedRowHandle = value;
            }
        }

        public GridView FocusedViewHandle
        {
            get
            {
                return focusedViewHandle;
            }
            set {
                focusedViewHandle = value;
            }


        }
        #endregion

        private void gridViewMain_GotFocus(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Fills the detail view's unbound cells from the detail row, while the outcome count comes
        /// from the master row through SourceRow. The second and third odds and change columns stay
        /// empty when the master row has fewer outcomes. The change columns pass zero-based outcome
        /// indexes 0 to 2.
        /// </summary>
        private void gridViewDetails_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            if (e.IsGetData)
            {
                GridView unboundColumnView = sender as GridView;
                DataRowView dataRow =
                    (DataRowView)unboundColumnView.GetRow(e.RowHandle);

                // A row handle with no data row leaves the cell empty.
                if (dataRow == null)
                    return;

                DataRowView unboundMasterDataRow =
                    (DataRowView)unboundColumnView.SourceRow;
                
                int numberOfOutcomes = ArbHelper.NumberOfOutcomes(unboundMasterDataRow.Row);

                if (e.Column.FieldName == "Odds1Grouped")
                {
                    e.Value = GetFormattedOdds(dataRow, "1", dataRow["Bookie1"].ToString());
                }
                else if (e.Column.FieldName == "Odds2Grouped")
                {
                    if (numberOfOutcomes >= 2)
                        e.Value = GetFormattedOdds(dataRow, "2", dataRow["Bookie2"].ToString());
                }
                else if (e.Column.FieldName == "Odds3Grouped")
                {
                    if (numberOfOutcomes >= 3)
                        e.Value = GetFormattedOdds(dataRow, "3", dataRow["Bookie3"].ToString());
                }
                else if (e.Column.FieldName == "col1Change")
                {
                    e.Value = GetPossibleArbString(unboundColumnView, 0, e.RowHandle);
                }
                else if (e.Column.FieldName == "col2Change")
                {
                    if (numberOfOutcomes >= 2)
                        e.Value = GetPossibleArbString(unboundColumnView, 1, e.RowHandle);
                }
                else if (e.Column.FieldName == "col3Change")
                {
                    if (numberOfOutcomes >= 3)
                        e.Value = GetPossibleArbString(unboundColumnView, 2, e.RowHandle);
                }
            }
        }

        /// <summary>
        /// When a detail view gets focus, the first view of the grid control moves its focused row
        /// to that detail's parent row. This keeps the master selection matched to the detail being
        /// used.
        /// </summary>
        private void gridViewDetails_GotFocus(object sender, EventArgs e)
        {
            GridView detailView = sender as GridView;
            if (!(((GridView)(gridControl1.Views[0])).FocusedRowHandle == detailView.SourceRowHandle))
            {
                ((GridView)(gridControl1.Views[0])).FocusedRowHandle = detailView.SourceRowHandle;
            }
        }

    }
}
