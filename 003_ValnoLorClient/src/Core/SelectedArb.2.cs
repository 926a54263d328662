/*
 * Keeps the currently selected arb row behind a shared lock and fetches that arb's details from
 * the feed service, either with a blocking call or with an asynchronous begin call. Synchronous
 * callers read ArbId, MatchId and the selected odds ids from the row. They skip the service when
 * the row already holds autosurf data for the same arb and odds, and otherwise pass the service
 * response to EndGetArbDetails. EndGetArbDetails branches on the response status. Ok returns the
 * current row, and NoChange may refresh Betfair exchange prices on a throttle and copy them back
 * into the selected row and the arb form's row. NoData clears the selection, and other statuses
 * report a failure to the main form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using ValnoLor.Client.Common;
using ValnoLor.Client.Forms;
using ValnoLor.Client.Properties;
using ValnoLor.Client.Service;

using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.Relations;
using ValnoLor.LightWeightModel.Transport;
using ValnoLor.LightWeightModel.Utils;
using ValnoLor.Schema;
using ValnoLor.Schema.TypedTables;
using ValnoLor.Client.Common.Datasets;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Client.Core
{
    internal static class SelectedArb
    {
        /// <summary>
        /// Public so callers can hold it across several reads; this file also takes it around the
        /// Betfair copy-back into Row and OtherOdds.
        /// </summary>
        public static readonly object Lock = new object();
        private static DataRow m_Row;

        /// <summary>
        /// Takes the lock only for this single read, so a later read of Row can see a different
        /// value if another thread sets it in between.
        /// </summary>
        public static bool Exists
        {
            get
            {
                return Row != null;
            }
        }

        /// <summary>
        /// Each get and set locks on its own, so one read is atomic but a check followed by a use
        /// is not unless the caller holds Lock; Monitor locks are reentrant, so reading Row while
        /// already inside lock (Lock) does not deadlock.
        /// </summary>
        private static DataRow Row
        {
            get
            {
                lock (Lock)
                {
                    return m_Row;
                }
            }
            set
            {
                lock (Lock)
                {
                    m_Row = value;
                }
            }
        }


        public static List<string> GetSelectedOdds()
        {
            // Gives an empty list, not null, when nothing is selected.
            if (!Exists) return new List<string>();
            lock (Lock)
            {
                // The lock is held during GetOddsIds so the row cannot be replaced while its odds
                // ids are read.
                var res = ArbHelper.GetOddsIds(Row);
                return res;
            }
        }
        public static List<DataRow> GetOtherOdds()
        {
            lock (Lock)
            {
                return OtherOdds;
            }
        }
        public static DataRow GetArbDetailsSynchronyouslyIfRequired()
        {
            List<DataRow> x = null;
            return GetArbDetailsSynchronyouslyIfRequired(out x);
        }
        /// <summary>
        /// Precondition: an arb must be selected, because Row is indexed here before any Exists
        /// check runs.
        /// </summary>
        public static DataRow GetArbDetailsSynchronyouslyIfRequired(out List<DataRow> otherOdds)
        {
            var oddsIds = GetSelectedOdds();
            var arbId = Row["ArbId"].ToString();
            var matchId = Row["MatchId"].ToString();

            var value = GetArbDetailsSynchronyously(oddsIds, arbId, matchId, out otherOdds);

            return value;
        }

        /// <summary>
        /// Created lazily on the first Betfair refresh and reused after that, so it keeps the
        /// bookmaker settings it was built with.
        /// </summary>
        static BetfairRefresher betfairRefresher = null;
        /// <summary>
        /// Starts at MinValue so the first NoChange response always passes the refresh-interval
        /// check.
        /// </summary>
        static DateTime lastBetfairSelectedArbRefresh = DateTime.MinValue;
        /// <summary>
        /// Returns true only when the helper finds autosurf data, an arb is still selected, and
        /// OtherOdds is non-null. In debug mode it first prints the arb's ROI with one decimal.
        /// </summary>
        private static bool ContainsAutoSurfData(DataRow row)
        {
            var result = ArbHelper.ContainsAutoSurfData(row);
            
            if (result)
            {
                if (MainForm.Instance.DebugMode)
                {
                    var roi = Alert.GetRoiOrRetentionRate(row).ToString(ValnoLor.Common.Constants.Format.ARBFORMAT_1DECIMAL) + "%";
                    MainForm.Instance.PrintStatusDebug($"Already have details for arb {roi}");
                }
                if (!Exists) return false;
                if (OtherOdds == null) return false;
                return true;
            }
            else return false;
        }

        public static DataRow GetArbDetailsSynchronyously(out List<DataRow> otherOdds)
        {
            var oddsIds = GetSelectedOdds();
            var arbId = Row["ArbId"].ToString();
            var matchId = Row["MatchId"].ToString();

            return GetArbDetailsSynchronyously(oddsIds, arbId, matchId, out otherOdds);
        }

        /// <summary>
        /// The cached path returns Row and OtherOdds with no network call. Otherwise it makes a
        /// blocking service call and lets EndGetArbDetails interpret the response, which can clear
        /// the selection.
        /// </summary>
        public static DataRow GetArbDetailsSynchronyously(List<string> selectedOddsIds, string arbId, string matchId, out List<DataRow> otherOdds)
        {

            // Throws when no arb is selected, before any cache check or request.
            if (!Exists) throw new ArgumentNullException("SelectedArb is null!");
            if (ArbHelper.SameArbAndOdds(Row, arbId, selectedOddsIds) && ContainsAutoSurfData(Row))
            {
                MainForm.Instance.PrintStatusDebug("Same odds with autosurf data already gotten");
                otherOdds = GetOtherOdds();
                return Row;
            }

            var parameters = new GetArbParameters
            {
                LastServerUpdate = MainForm.LastServerUpdate,
                DataSetHash = MainForm.Instance.CurrentFeedArbData.Hash,
                ArbId = arbId,
                MatchId = matchId
            };

            MainForm.Instance.PrintStatusDebug("Getting Arb details from feed SYNC!");
            var response = RebelService.GetArbDetails(MainForm.Instance.SessionInfo, parameters);

            var otherOdds2 = new List<DataRow>();
            DataRow value = EndGetArbDetails(response, out otherOdds2);
            otherOdds = otherOdds2;
            return value;
        }

        public delegate DataRow EndGetArbDetailsDelegate(ArbTransportData arbTransportData, out EventTable otherOdds);

        public static bool GetArbDetailsIfRequired()
        {
            if (!Exists) return false;
            var selectedOddsIds = GetSelectedOdds();
            var arbId = Row["ArbId"].ToString();
            var matchId = Row["MatchId"].ToString();
            return GetArbDetailsIfRequired(selectedOddsIds, arbId, matchId);
        }

        /// <summary>
        /// True only means a request was started because Row still matches this arb and these odds;
        /// the details have not arrived when it returns.
        /// </summary>
        public static bool GetArbDetailsIfRequired(List<string> selectedOddsIds, string arbId, string matchId)
        {
            if (ArbHelper.SameArbAndOdds(Row, arbId, selectedOddsIds))
            {
                GetArbDetails(selectedOddsIds, arbId, matchId);
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Starts the request and returns at once; this method does not process the response.
        /// </summary>
        public static void GetArbDetails(List<string> selectedOddsIds, string arbId, string matchId)
        {
            if (!Exists)
            {
                throw new ArgumentNullException("SelectedArb is null!");
            }

            var parameters = new GetArbParameters
            {
                LastServerUpdate = MainForm.LastServerUpdate,
                DataSetHash = MainForm.Instance.CurrentFeedArbData.Hash,
                ArbId = arbId,
                MatchId = matchId
            };
            RebelService.BeginGetArbDetails(MainForm.Instance.SessionInfo, parameters);
        }


        /// <summary>
        /// Turns a service response into the row to show plus its other odds. It can also change
        /// shared state: it clears the selection on NoData, rewrites ArbMap and the selected rows
        /// on a Betfair change, and reports failures to MainForm.
        /// </summary>
        public static DataRow EndGetArbDetails(ArbTransportData arbTransportData, out List<DataRow> otherOdds)
        {
            // An Ok response with no modified entries is downgraded to NoData, so the selection is
            // cleared below; it breaks into an attached debugger first.
            if (arbTransportData != null && arbTransportData.Status == DataStatus.Ok && arbTransportData.Modified.Count == 0)
            {
                if (Debugger.IsAttached) Debugger.Break();
                arbTransportData.Status = DataStatus.NoData;
            }

            // Ok returns the current Row and OtherOdds; this branch does not merge the transport
            // data into them.
            if (arbTransportData?.Status == DataStatus.Ok)
            {
                otherOdds = OtherOdds;
                return Row;
            }
            else if (arbTransportData?.Status == DataStatus.NoChange)
            {
                // Check if bookie selected is exchange and updated
                var bookieCols = new[] { "Bookie1", "Bookie2", "Bookie3" };

                // Copies the list so adding Row does not change OtherOdds itself.
                var arbs = OtherOdds?.ToList() ?? new List<DataRow>();
                arbs.Add(Row);

                // DBNull bookie cells become null, so a row matches only when one of Bookie1 to
                // Bookie3 equals the BetFairExchange enum name.
                var anyExchangeSelected = arbs.Any(r => bookieCols.Select(c => r[c] is DBNull ? null : (string)r[c]).Any(b => BookmakerEnum.BetFairExchange.ToString().Equals(b)));
                var arbId = (string)Row["ArbId"];
                // Throttle: with an interval of 5000 ms and a last refresh 3 s ago, the check
                // fails and only Row is returned. The arb must also still be present in ArbMap.
                if (DateTime.Now - lastBetfairSelectedArbRefresh >= TimeSpan.FromMilliseconds(Settings.Current.BetfairSelectedArbRefreshInterval) && 
                    anyExchangeSelected &&
                    MainForm.Instance.ArbMap.ContainsKey(arbId))
                {
                    var anyChanged = false;
                    var arb = MainForm.Instance.ArbMap[arbId];
                    // Refresh
                    // Convert to IArbData
                    IArbData ld = new ArbData(
                        new []{ arb }.NormalizeArbs()
                    );

                    // The refresher is then called with the current Betfair session token and
                    // console logging, and it sets anyChanged through its ref argument.
                    if(betfairRefresher == null)
                    {
                        betfairRefresher = new BetfairRefresher(
                            Settings.Current.BookmakerSettings
                        );
                    }

                    // BetfairRefresher
                    ld = betfairRefresher.Refresh(ld, MainForm.Instance.Betfair.SessionToken, Console.WriteLine, ref anyChanged);

                    // Chú ý ta edit luôn vào ArbMap refreh thay vì edit tách biệt (như code cũ) là do
                    // hàm Filter ArbForm sẽ convert từ map và hiển thị hoa hồng và compare
                    // Nếu ta chỉ edit trition-display local mà ko edit map (validated, original), khi hàm filter chạy
                    // thì sẽ bị overwrite bằng vailidated (như fee = 0)
                    if (anyChanged) // Có thay đổi chứ
                    {
                        // Denormalize
                        MainForm.Instance.ArbMap[arbId] = Denormalizer.Default.DenormalizeArbs(ld.EntityList).First();

                        // Check arb/odds can already expired
                        var currSelectedArb = Get();
                        // If nothing is selected now, currArbId is null and the check below treats
                        // it as a changed selection.
                        var currArbId = currSelectedArb?["ArbId"].ToString();

                        // The selection moved during the refresh: ArbMap is already updated, but
                        // the old rows are left alone. This return also skips the timestamp
                        // update, so the next NoChange response can refresh again at once.
                        if (arbId != currArbId)
                        {
                            MainForm.Instance.PrintStatusDebug("Selected arb/odds have changed, throwing away gotten arbdetails");
                            otherOdds = OtherOdds;
                            return Row;
                        }

                        // Convert again with adjusting

                        var fad = new FilteringArbData(ld);

                        // The refreshed data is shifted to local time, gets odds operations
                        // applied, then runs through the form's filter; tables 0 and 1 of the
                        // resulting dataset are read below.
                        fad.PerformTimezoneAdjustment(MainForm.Instance.GetLocalTimeZone(), true);
                        fad.ApplyOddsOperations(new OddsOperator(Settings.Current.BookmakerSettings)); // Để hiển thị lên dưới SelectedArb
                                                                                                        // chứ ko cần validate lọc bookie gì phá nát những arb của các nhóm khác

                        var dv = MainForm.Instance.FilterArbs(fad);

                        // 1 Instance mỗi dataset
                        var eventTable = dv.Table.DataSet.Tables[0]; // Trùng với eventTableSearch
                        // Rows of this table are matched to OtherOdds by position, which is why
                        // their counts must be equal before copying.
                        var eventTableSearch = dv.Table.DataSet.Tables[1];

                        // An empty event table means the filter removed the arb, so the selected
                        // row is hidden instead of updated.
                        if (eventTable.Rows.Count > 0)
                        {
                            lock (Lock)
                            {
                                // Nếu không còn arbid này thì nó sẽ bị lọc và bỏ đi chứ ko copy vào ArbForm

                                // Cập nhật kq dòng từ ArbForm
                                // Navigate tới 
                                var firstRowFromArbForm = MainForm.Instance.ArbForm.GetRowByArbId(arbId);

                                // Inverse
                                if (OtherOdds != null && eventTableSearch.Rows.Count == OtherOdds.Count && firstRowFromArbForm != null)
                                {

                                    // Legs run 1 to 3; leg 3 is handled only for three-way arbs.
                                    for (var i = 1; i <= 3; i++)
                                    {
                                        if (i == 3 && !ArbHelper.IsThreeWay(Row))
                                            break;

                                        var currOddsId = Row[$"OddsId{i}"];

                                        // Finds the first search row whose OddsId for this leg
                                        // equals the selected row's. Equals(object, object)
                                        // compares the boxed cell values, including DBNull.
                                        for (int j = 0; j < eventTableSearch.Rows.Count; j++)
                                        {
                                            var odds2 = eventTableSearch.Rows[j][$"OddsId{i}"];

                                            if (Equals(currOddsId, odds2))
                                            {
                                                // A master row from the "Arbs" table takes its
                                                // values from the first event row; any other table
                                                // takes them from the matched search row.
                                                if (Row.Table.TableName.Equals("Arbs"))
                                                {
                                                    Row.CopyFromDetailRowToMasterRow(eventTable.Rows[0], i);
                                                }
                                                else
                                                {
                                                    Row.CopyFromDetailRowToMasterRow(eventTableSearch.Rows[j], i);
                                                }

                                                // The arb form's row is updated the same way so the
                                                // grid and the selected arb show the same refreshed
                                                // odds.
                                                if (firstRowFromArbForm.Table.TableName.Equals("Arbs"))
                                                {
                                                    firstRowFromArbForm.CopyFromDetailRowToMasterRow(eventTable.Rows[0], i);
                                                }
                                                else
                                                {
                                                    firstRowFromArbForm.CopyFromDetailRowToMasterRow(eventTableSearch.Rows[j], i);
                                                }
                                                break;
                                            }
                                        }
                                    }
                                    // Cập nhật OtherOdds
                                    for (var i = 0; i < OtherOdds.Count; i++)
                                    {
                                        // Overwrites each other-odds row with a cloned copy of the
                                        // search row at the same index.
                                        OtherOdds[i].ItemArray = (object[])eventTableSearch.Rows[i].ItemArray.Clone();
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Lọc ra hết odds
                            MainForm.Instance.PrintStatus("Selected arb has changed and will be filtered!");
                            MainForm.Instance.ArbForm.HideSelectedRow();
                        }

                        // Refresh ui, that already exists
                        MainForm.Instance.ArbForm.RefreshSelectedRow();
                    }

                    // Reached whenever the throttle passed and there was no early return, even
                    // when nothing changed.
                    lastBetfairSelectedArbRefresh = DateTime.Now;
                }

                otherOdds = OtherOdds;
                return Row;
            }
            else if (arbTransportData?.Status == DataStatus.NoData)
            {
                // The arb is gone: both the selection and the other odds are cleared before the
                // user is told it expired.
                Set(null);
                SetOtherOdds(null);
                MainForm.Instance.PrintStatus(strings.MainForm_The_selected_arb_has_expired_because_of_changing_odds);
                otherOdds = null;
                return null;
            }
            else if (arbTransportData == null)
            {
                // A null response returns null without touching the current selection.
                otherOdds = null;
                return null;
            }
            else if(arbTransportData.Status == DataStatus.LoginRequired)
            {
                // Login expiry shows a message box first, then goes through the same failure
                // handler as the other statuses.
                MainForm.Instance.ShowMessageBox(strings.Login_You_need_to_log_in_again__please_wait, strings.Login_Logging_in_again, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                var form = MainForm.Instance;
                form.GetArbsFailed(form, arbTransportData.Status);
                otherOdds = null;
                return null;
            }
            else
            {
                var form = MainForm.Instance;
                form.GetArbsFailed(form, arbTransportData.Status);
                otherOdds = null;
                return null;
            }
        }
    }
}
