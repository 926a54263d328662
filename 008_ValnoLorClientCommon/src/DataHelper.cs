/*
 * Copies one side's per-bookie columns from a source into a master DataRow. Column names are a
 * fixed stem followed by the side number, so side 2 writes "Bookie2", "ArbOdds2" and "OddsId2".
 * Every named column must exist in the rows involved, because the DataRow indexer throws for an
 * unknown column name.
 */
using System.Diagnostics;
using System.Data;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.Client.Common
{
    public class DataHelper
    {

        /// <summary>
        /// The entity overload writes only the event, date, participant, bookie, odds, odds-info,
        /// odds-ID, interruption-rule and URL columns. It does not touch the Odds1–3, LayOdds1–3
        /// and Info columns or ContainsAutoSurfData.
        /// </summary>
        public static void CopyFromDetailRowToMasterRow(DataRow destination, OddsEntityLight source, int side)
        {
            destination["EventNameBookie" + side] = source.EventNameOriginal;
            destination["LastBetDateBookie" + side] = source.LastBetDate;

            destination["Participant1OriginalBookie" + side] = source.Participant1Original;
            destination["Participant2OriginalBookie" + side] = source.Participant2Original;
            destination["Bookie" + side] = source.Bookmaker;

            destination["ArbOdds" + side] = source.Odds;
            destination["ArbOddsForCalculation" + side] = source.OddsForCalculation;
            destination["ArbOddsInfo" + side] = source.OddsInfo;

            destination["OddsId" + side] = source.OddsID;
            destination["GameInterruptionRuleBookie" + side] = source.GameInterruptionRule;

            destination["URLBookie" + side] = source.Url;
        }

        /// <summary>
        /// The row overload reads each column under the same name it writes, so source and
        /// destination must share the side's column set. The only exception is
        /// ContainsAutoSurfData, which has no side number.
        /// </summary>
        public static void CopyFromDetailRowToMasterRow(DataRow destination, DataRow source, int side)
        {
            destination["EventNameBookie" + side] = source["EventNameBookie" + side];
            destination["LastBetDateBookie" + side] = source["LastBetDateBookie" + side];
            destination["Participant1OriginalBookie" + side] = source["Participant1OriginalBookie" + side];
            destination["Participant2OriginalBookie" + side] = source["Participant2OriginalBookie" + side];
            destination["Bookie" + side] = source["Bookie" + side];
            destination["ArbOdds" + side] = source["ArbOdds" + side];
            destination["ArbOddsForCalculation" + side] = source["ArbOddsForCalculation" + side];
            destination["ArbOddsInfo" + side] = source["ArbOddsInfo" + side];
            destination["Odds1Bookie" + side] = source["Odds1Bookie" + side];
            destination["Odds2Bookie" + side] = source["Odds2Bookie" + side];
            destination["Odds3Bookie" + side] = source["Odds3Bookie" + side];
            destination["OddsId" + side] = source["OddsId" + side];
            destination["LayOdds1Bookie" + side] = source["LayOdds1Bookie" + side];
            destination["LayOdds2Bookie" + side] = source["LayOdds2Bookie" + side];
            destination["LayOdds3Bookie" + side] = source["LayOdds3Bookie" + side];
            destination["GameInterruptionRuleBookie" + side] = source["GameInterruptionRuleBookie" + side];

            // In these Info columns the side number sits between the stem and the suffix, for
            // example "Odds1Bookie2Info" for side 2.
            destination["Odds1Bookie" + side + "Info"] = source["Odds1Bookie" + side + "Info"];
            destination["Odds2Bookie" + side + "Info"] = source["Odds2Bookie" + side + "Info"];
            destination["Odds3Bookie" + side + "Info"] = source["Odds3Bookie" + side + "Info"];
            destination["LayOdds1Bookie" + side + "Info"] = source["LayOdds1Bookie" + side + "Info"];
            destination["LayOdds2Bookie" + side + "Info"] = source["LayOdds2Bookie" + side + "Info"];
            destination["LayOdds3Bookie" + side + "Info"] = source["LayOdds3Bookie" + side + "Info"];

            destination["URLBookie" + side] = source["URLBookie" + side];

            // This reads the destination, not the source. OddsTypeBookie is not copied here, so it
            // must already be filled. An empty value only breaks into an attached debugger and
            // otherwise changes nothing.
            var market = destination["OddsTypeBookie" + side].ToString();
            if (market == string.Empty)
            {
                if (Debugger.IsAttached) Debugger.Break();    
            }
            
            // This column has no side number, so every call overwrites it with the source's value,
            // whichever side is being copied.
            destination["ContainsAutoSurfData"] = source["ContainsAutoSurfData"];

        }
    }
}
