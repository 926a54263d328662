/*
 * Fills one arb leg from a DataRow whose per-bookmaker columns end in a 1-based index. It reads
 * the odds, side, bet type, handicap or over/under limit, rules, URL and participant names.
 * LastBetDate and ReverseParticipants are shared columns without an index.
 */
#region Using

using System;
using System.Data;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

#endregion

namespace ValnoLor.Client.Common
{
    [Serializable()]
    public class ClientOddsEntityInTheArb : OddsEntityInTheArb
    {
        public ClientOddsEntityInTheArb(DataRow row, int arrayIndex)
        {   
            // Index 0 reads columns ending in 1, such as Bookie1 and ArbOdds1, and index 1 reads
            // Bookie2 and ArbOdds2.
            var ia = (arrayIndex + 1).ToString();
            Bookmaker = row["Bookie1".Replace("1", ia)].ToString();

            decimal dec;
            // Odds that cannot be parsed stop construction with an exception naming the 1-based
            // index.
            if (!decimal.TryParse(row["ArbOdds1".Replace("1", ia)].ToString(), out dec))
                throw new Exception(string.Format("Arb Odds {0} missing!", ia));
            Odds = dec;
            EventName = row["EventNameBookie1".Replace("1", ia)].ToString();
            Back = (bool)row["BackBookie1".Replace("1", ia)];
            OddsType = row["OddsTypeBookie1".Replace("1", ia)].ToString();
            Outcome = Outcomes.Parse(row["BetSideBookie1".Replace("1", ia)].ToString());

            // Odds types other than the three below leave Limit1 and Limit1Original unassigned by
            // this constructor.
            switch(OddsType)
            {
                case "AsianHandicap":
                    var participantprefx = "1";
                    // Home reads participant 1's handicap and Away reads participant 2's; any
                    // other outcome keeps participant 1.
                    switch (Outcomes.ToOldStyle(Outcome))
                    {
                        case OutcomeEnum.Home:
                            participantprefx = "1";
                            break;
                        case OutcomeEnum.Away:
                            participantprefx = "2";
                            break;
                    }
                    Limit1 = (decimal)row["Participant" + participantprefx + "HcpDecBookie" + ia];
                    Limit1Original = row["Participant" + participantprefx + "HandicapBookie" + ia].ToString();
                    break;
                case "OverUnder":
                    string val = "";
                    switch (Outcomes.ToOldStyle(Outcome))
                    {
                        case OutcomeEnum.Over:
                            val = "OverLimitBookie";
                            break;
                        case OutcomeEnum.Under:
                            val = "UnderLimitBookie";
                            break;
                    }
                    // The decimal limit comes from one shared column, while the original text is
                    // taken from the side-specific Over or Under column.
                    Limit1 = (decimal)row["OverUnderLimit" + ia];
                    Limit1Original = row[val + ia].ToString();
                    break;
                case "EuropeanHandicap":
                    // The limit is always participant 1's handicap, negated for an Away bet, so
                    // 0.5 becomes -0.5.
                    Limit1 = (decimal)row["Participant1HcpDecBookie" + ia];
                    Limit1Original = row["Participant1HandicapBookie" + ia].ToString();
                    if (Outcomes.ToOldStyle(Outcome) == OutcomeEnum.Away)
                        Limit1 *= -1;
                    break;
            }
            
            OddsInfo = row["ArbOddsInfo1".Replace("1", ia)].ToString();
            GameInterruptionRule = row["GameInterruptionRuleBookie1".Replace("1", ia)].ToString();
            GameLengthRule = row["GameLengthRuleBookie1".Replace("1", ia)].ToString();
            LastBetDate = DateTime.Parse(row["LastBetDate"].ToString());
            Url = row["URLBookie1".Replace("1", ia)].ToString();
            Participant1Original = row["Participant1OriginalBookie" + ia].ToString();
            Participant2Original = row["Participant2OriginalBookie" + ia].ToString();

            // Compares lowercased text with "true", so True, TRUE and true all set Reversed;
            // anything else, including an empty value, clears it.
            Reversed = row["ReverseParticipants"].ToString().ToLower() == true.ToString().ToLower();
        }
    }
}
