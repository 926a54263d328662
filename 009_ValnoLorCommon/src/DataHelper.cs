/*
 * Copies one bookie side's column group from detail rows into a master row. Each copied column
 * name carries the side number as a suffix, so side 2 reads and writes "Bookie2", "ArbOdds2" and
 * "Odds1Bookie2Info". The overloads pick which source row feeds which side, and the last overload
 * does the copying.
 */
using System.Data;
namespace ValnoLor.Common
{
    public class DataHelper
    {
        /// <summary>
        /// Row i of the collection fills side i + 1, so row 0 supplies the "...Bookie1" columns and
        /// row 1 the "...Bookie2" columns; the destination needs every suffixed column up to
        /// sources.Count.
        /// </summary>
        public static void CopyFromDetailRowToMasterRow(DataRow destination, DataRowCollection sources)
        {
            for (int i = 0; i < sources.Count; i++)
            {
                CopyFromDetailRowToMasterRow(destination, sources[i], i + 1);
            }
        }
        /// <summary>
        /// Only sources[row1Idx] is used, and it fills the given side, so the row index and the
        /// side number are independent.
        /// </summary>
        public static void CopyFromDetailRowToMasterRow(DataRow destination, DataRow[] sources, int row1Idx, int side)
        {
            var row1 = sources[row1Idx];
            CopyFromDetailRowToMasterRow(destination, row1, side);
        }

        /// <summary>
        /// Source and destination must both have every listed column for this side, because
        /// indexing a missing column name throws.
        /// </summary>
        public static void CopyFromDetailRowToMasterRow(DataRow destination, DataRow source, int side)
        {
            destination["EventNameBookie" + side] = source["EventNameBookie" + side];
            destination["Participant1OriginalBookie" + side] = source["Participant1OriginalBookie" + side];
            destination["Participant2OriginalBookie" + side] = source["Participant2OriginalBookie" + side];
            destination["Bookie" + side] = source["Bookie" + side];
            destination["ArbOdds" + side] = source["ArbOdds" + side];
            destination["ArbOddsInfo" + side] = source["ArbOddsInfo" + side];
            destination["Odds1Bookie" + side] = source["Odds1Bookie" + side];
            destination["Odds2Bookie" + side] = source["Odds2Bookie" + side];
            destination["Odds3Bookie" + side] = source["Odds3Bookie" + side];
            destination["OddsId" + side] = source["OddsId" + side];
            destination["LayOdds1Bookie" + side] = source["LayOdds1Bookie" + side];
            destination["LayOdds2Bookie" + side] = source["LayOdds2Bookie" + side];
            destination["LayOdds3Bookie" + side] = source["LayOdds3Bookie" + side];
            destination["GameInterruptionRuleBookie" + side] = source["GameInterruptionRuleBookie" + side];
            destination["Odds1Bookie" + side + "Info"] = source["Odds1Bookie" + side + "Info"];
            destination["Odds2Bookie" + side + "Info"] = source["Odds2Bookie" + side + "Info"];
            destination["Odds3Bookie" + side + "Info"] = source["Odds3Bookie" + side + "Info"];
            destination["LayOdds1Bookie" + side + "Info"] = source["LayOdds1Bookie" + side + "Info"];
            destination["LayOdds2Bookie" + side + "Info"] = source["LayOdds2Bookie" + side + "Info"];
            destination["LayOdds3Bookie" + side + "Info"] = source["LayOdds3Bookie" + side + "Info"];
            destination["URLBookie" + side] = source["URLBookie" + side];

            // This reads the destination, not the source, and OddsTypeBookie is not among the
            // copied columns; a DBNull value also gives an empty string here.
            var oddsType = destination["OddsTypeBookie" + side].ToString();
            if (oddsType == string.Empty && System.Diagnostics.Debugger.IsAttached)
                System.Diagnostics.Debugger.Break();
            // This column has no side suffix, so in the collection overload the last source row's
            // value is the one kept.
            destination["ContainsAutoSurfData"] = source["ContainsAutoSurfData"];
        }
    }
}
