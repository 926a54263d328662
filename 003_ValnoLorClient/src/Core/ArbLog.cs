/*
 * Keeps the arbitrage bet log as one in-memory ArbLogCollection shared by static members, and
 * persists it as XML in the user's data folder. Data and both Add overloads load the file lazily
 * on first use, and each Add appends a row and immediately writes the whole collection back. Save
 * copies the current file to a backup before overwriting it, and Load falls back to that backup
 * when the main file is missing. One lock object guards loading and writing. ShowForm reloads from
 * disk and shows a single reused log window.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using ValnoLor.Client.Common;
using ValnoLor.Client.Forms;
using ValnoLor.Client.Properties;
using System.Data;
using ValnoLor.Common;
using ValnoLor.Bookmaker;
using DevExpress.XtraEditors;

namespace ValnoLor.Client.Core
{
    class ArbLog
    {
        /// <summary>
        /// Null until the first load. Both LoadIfEmpty and a successful Load assign it.
        /// </summary>
        private static ArbLogCollection data = null;
        private static readonly object logLock = new object();
        // Set when the log file could not be read before any data was loaded; saving is then
        // refused so the file and its backup are not replaced by an empty log.
        private static bool loadFailed = false;
        private static ArbLogForm form = null;
        #region Variables
        // The user's data folder of the program: a fixed C:\TEMP exists on no other system.
        private static string path = Path.Combine(FileHelper.LocalApplicationDataPath, "ArbLog.xml");
        /// <summary>
        /// ArbLog.bak.xml beside it.
        /// </summary>
        private static string pathBackup = path.Replace(".xml", ".bak.xml");
        #endregion

        public static ArbLogCollection Data
        {
            get
            {
                LoadIfEmpty();
                return data;
            }
        }

        /// <summary>
        /// Under the lock, only the first caller reads the file and later callers get the loaded
        /// collection. If that first read fails, the empty collection Load returns becomes data,
        /// and loadFailed is set.
        /// </summary>
        private static void LoadIfEmpty()
        {
            lock (logLock) if (data == null) data = Load();
        }

        /// <summary>
        /// Turns an arb and its grid row into a pending log row. Third-outcome columns are filled
        /// only when ArbHelper reports a three-way arb; otherwise Stake3, Odds3, Bookie3,
        /// ProfitBookie3 and OddsTypeBookie3 keep their defaults. The result is Save's, so false
        /// means the row is in memory but not on disk.
        /// </summary>
        internal static bool Add(Arb arb, DataRow arbRow)
        {            
            ArbLogRow row = new ArbLogRow();
            bool threeWay = Common.ArbHelper.IsThreeWay(arbRow);

            row.BetDate = DateTime.Now;
            // The row's LastBetDate column is stored as the match start. A DBNull value there
            // makes this cast throw.
            row.MatchStart = (DateTime)arbRow["LastBetDate"];
            row.ArbROI = arb.ROI;
            row.Participant1 = arbRow["Participant1"].ToString();
            row.Participant2 = arbRow["Participant2"].ToString();
            row.Event = arbRow["EventName"].ToString();
            row.Sport = ValnoLor.Common.Constants.SportUtil.Parse(arbRow["Sport"].ToString());
            row.Status = ValnoLor.Common.Constants.ArbLogStatus.Pending;

            row.Stake1 = arb.DisplayStake[0];
            row.Stake2 = arb.DisplayStake[1];
            if (threeWay) row.Stake3 = arb.DisplayStake[2];

            // Odds are kept to two decimals, so 2.056 becomes 2.06. Stakes and profits are taken
            // as given.
            row.Odds1 = Math.Round(arb.Odds[0], 2);
            row.Odds2 = Math.Round(arb.Odds[1], 2);
            if (threeWay) row.Odds3 = Math.Round(arb.Odds[2], 2);
            
            row.Bookie1 = Bookmakers.GetDisplayName(arbRow["Bookie1"].ToString());
            row.Bookie2 = Bookmakers.GetDisplayName(arbRow["Bookie2"].ToString());
            if (threeWay) row.Bookie3 = Bookmakers.GetDisplayName(arbRow["Bookie3"].ToString());


            row.ProfitBookie1 = arb.DisplayProfit[0];
            row.ProfitBookie2 = arb.DisplayProfit[1];
            if (threeWay) row.ProfitBookie3 = arb.DisplayProfit[2];

            // The label is built from the bet side, a space, the formatted odds type and then the
            // outcome text. Enum.Parse throws if the BetSide column holds text that names no
            // OutcomeEnum member, and the row is then not added.
            row.OddsTypeBookie1 =
                arbRow["BetSideBookie1"] + " " +
                StringHelper.FormatOddsType(arbRow["OddsTypeBookie1"].ToString(), true) +
                FormatHelper.FormatOutcome(arbRow, arbRow["OddsTypeBookie1"].ToString(), (ValnoLor.Common.Constants.OutcomeEnum)Enum.Parse(typeof(ValnoLor.Common.Constants.OutcomeEnum), arbRow["BetSideBookie1"].ToString()), 1);
            row.OddsTypeBookie2 =
                arbRow["BetSideBookie2"] + " " +
                StringHelper.FormatOddsType(arbRow["OddsTypeBookie2"].ToString(), true) +
                FormatHelper.FormatOutcome(arbRow, arbRow["OddsTypeBookie2"].ToString(), (ValnoLor.Common.Constants.OutcomeEnum)Enum.Parse(typeof(ValnoLor.Common.Constants.OutcomeEnum), arbRow["BetSideBookie2"].ToString()), 2);
            if (threeWay)
            {
                row.OddsTypeBookie3 =
                    arbRow["BetSideBookie3"] + " " +
                    StringHelper.FormatOddsType(arbRow["OddsTypeBookie3"].ToString(), true) +
                    FormatHelper.FormatOutcome(arbRow, arbRow["OddsTypeBookie3"].ToString(), (ValnoLor.Common.Constants.OutcomeEnum)Enum.Parse(typeof(ValnoLor.Common.Constants.OutcomeEnum), arbRow["BetSideBookie3"].ToString()), 3);                
            }

            LoadIfEmpty();
            data.Add(row);

            return Save();
        }

        public static bool Add(ArbLogRow row)
        {
            LoadIfEmpty();
            data.Add(row);

            return Save();
        }

        internal static void ShowForm()
        {
            ShowForm(false);
        }

        /// <summary>
        /// Load is called even when the form already exists, so reopening shows the file's current
        /// contents. Its return value is unused because Load assigns data itself on success. The
        /// grid is refreshed after Show, and MarkLastArb is called last.
        /// </summary>
        internal static void ShowForm(bool markLastArb)
        {
            bool newCreated = CreateForm();

            Load();

            form.Show();
            form.BringToFront();
            form.RefreshGrid();

            if (markLastArb) form.MarkLastArb();
        }

        /// <summary>
        /// Reuses the open window. A new one is created only when none exists or the old one has
        /// been disposed. Returns whether a new one was created.
        /// </summary>
        private static bool CreateForm()
        {
            if (form == null || form.IsDisposed)
            {
                form = new ArbLogForm();
                return true;
            }
            else
                return false;
        }

        public static bool Save()
        {
            return Save(Data);
        }

        /// <summary>
        /// Refused while loadFailed is set. The backup copy is made before the new write, so if
        /// serialization breaks midway, the previous contents survive in the backup file. Errors
        /// are logged as fatal, shown to the user and reported as false.
        /// </summary>
        public static bool Save(ArbLogCollection saveData)
        {
            if (loadFailed) return false;
            try
            {
                if (File.Exists(path)) File.Copy(path, pathBackup, true);
                XmlSerializer x = new XmlSerializer(typeof(ArbLogCollection));

                lock (logLock)
                {
                    // FileMode.Create truncates an existing file, so the log on disk is replaced
                    // in full by the serialized collection each time.
                    StreamWriter w = new StreamWriter(File.Open(path, FileMode.Create, FileAccess.Write));
                    x.Serialize(w, saveData);
                    w.Close();
                }

                return true;
            }
            catch (Exception e)
            {
                Log.Print("Error when saving arb log to " + path + ": " + e.ToString(), ValnoLor.Logging.LogLevel.Fatal);
                XtraMessageBox.Show(strings.ArbLog_There_was_an_error_saving_your_arb_log_data, strings.ExceptionHandler_ErrorMessageTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                return false;
            }
        }

        /// <summary>
        /// If the main file is missing and a backup is present, the backup is read. If neither
        /// exists, an empty collection is returned without touching data or loadFailed.
        /// </summary>
        public static ArbLogCollection Load() {
            //Attempt to load the original path, if it is missing attempt the backup path
            string usePath = path;
            if (!File.Exists(path)) {
                if (File.Exists(pathBackup)) usePath = pathBackup;
                else return new ArbLogCollection();
            }

            try {
                XmlSerializer x = new XmlSerializer(typeof(ArbLogCollection));

                lock (logLock)
                {
                    StreamReader r = new StreamReader(File.Open(usePath, FileMode.Open));
                    using (r)
                    {
                        data = (ArbLogCollection)x.Deserialize(r);
                        // A good read clears loadFailed, so saving works again after an earlier
                        // failure.
                        loadFailed = false;
                        return data;
                    }
                }
            }
            catch (Exception e) {
                Log.Print("Error when loading arb log from " + path + ": " + e.ToString(), ValnoLor.Logging.LogLevel.Fatal);
                XtraMessageBox.Show(strings.ArbLog_There_was_an_error_loading_your_arb_log_data__please_contact_support, strings.ExceptionHandler_ErrorMessageTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                // A failure after data was already loaded keeps the in-memory log and leaves
                // saving allowed. Only a failure while nothing is loaded blocks Save.
                if (data == null) loadFailed = true;
                return new ArbLogCollection();
            }
        }
    }
}
