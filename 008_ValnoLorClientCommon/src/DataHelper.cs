using System.Data;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.Client.Common
{
    public class DataHelper
    {

        /// <summary>
        /// side is appended to each column name, so side 2 writes "Bookie2", "ArbOdds2" and so on;
        /// the row's table must have all these columns or the indexer throws.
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
    }
}
