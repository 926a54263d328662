/*
 * Supplies the computed cell text for the arbitrage grid and handles two pieces of context-menu
 * state. The grid asks gridViewMain_CustomUnboundColumnData for each unbound cell. That handler
 * reads the matching DataRowView from m_Arbs and builds the text from its columns. Odds cells go
 * through the GetFormattedOdds overloads, which pair the odds, shown in the user's chosen format,
 * with a bookmaker display name. SetArbMarkingMenu shows or hides the admin submenu, and
 * GetSelectedDataId reads the id stored in the Tag of the admin or user hide button.
 */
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

        static readonly object newRowsTableLock=new object();


        /// <summary>
        /// Only get-requests are handled; set-requests from the grid are ignored, so these columns
        /// are read-only.
        /// </summary>
        private void gridViewMain_CustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
        {
            if (e.IsGetData)
            {
                // With no arbs loaded the cell value is left unset rather than indexing an empty
                // list.
                if (m_Arbs == null || m_Arbs.Count == 0) return;
                // The grid's list-source index is used directly as a position in m_Arbs, so both
                // must list rows in the same order.
                DataRowView rowView = m_Arbs[e.ListSourceRowIndex];
                Debug.Assert(rowView != null);
                if (e.Column.FieldName == "OddsTypeFormatted")
                {
                    e.Value = FormatHelper.FormatMarket(rowView, true);
                }
                else if (e.Column.FieldName == "ParticipantGrouped")
                {
                    // For example, participants "A" and "B" give "A - B".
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
                    // A two-way arb has no third odds, so the third cell stays unset when ArbOdds3
                    // is DBNull.
                    if (!(rowView["ArbOdds3"] == DBNull.Value))
                        e.Value = GetFormattedOdds(e.ListSourceRowIndex, "3", rowView["Bookie3"].ToString());
                }
                else if (e.Column.FieldName == "ArbAgeFormated")
                {
                    // Age is measured against MainForm.LastArbUpdate rather than the current time,
                    // so every row's age is relative to the same refresh moment.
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
                            // If Created cannot be parsed or the age cannot be computed, the cell
                            // falls back to the resource string.
                            e.Value = strings.ArbForm__1_sec;
                        }
                    }
                }
                else if (e.Column.FieldName == "LastBetDateFormated")
                {
                    // The value is cast straight to DateTime, so this column expects LastBetDate
                    // to hold a DateTime.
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

        /// <summary>
        /// Looks up the row by grid index and returns an empty string when that odds column is
        /// DBNull. Otherwise it passes the column name on to the formatting overload.
        /// </summary>
        private string GetFormattedOdds(int listSourceRowIndex, string oddsNr, string bookie)
        {
            DataRowView row = m_Arbs[listSourceRowIndex];
            if (row["ArbOdds" + oddsNr] == DBNull.Value)
            {
                return string.Empty;
            }
            return GetFormattedOdds(row, "ArbOdds" + oddsNr, Bookmakers.GetDisplayName(bookie));
        }


        private string GetFormattedOdds(DataRowView row, string col, string bookie)
        {
            // OddsFormat 1 keeps decimal odds with two places, 2 converts to UK and 3 to US; any
            // other value leaves the odds part empty. For example, 2.5 with format 1 and a bookie
            // whose display name is "X" gives "2.50 @ X".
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
            // The submenu is looked up by name in barManager1, so it must exist there under
            // "barAdminSubMenu".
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
        /// Returns the Tag of the admin or user hide button for the given exclusion type. Market
        /// instance and market group have only admin buttons, so non-admins get an empty string for
        /// them.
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

            // Reached only for an ExclusionType value not covered by the switch.
            throw new ArgumentOutOfRangeException("type");
        }
    }
}
