/*
 * Holds one logged arb as plain properties without checks: the event, its status, ROI and profit,
 * then three numbered sets of bookmaker, odds type, odds, stake and bookmaker profit. The same
 * number ties together the values of one bet, so Bookie2, Odds2, Stake2 and ProfitBookie2 describe
 * the second bet.
 */
using System;
using ValnoLor.Common.Constants;

namespace ValnoLor.Client.Core
{
    /// <summary>
    /// One placed arb in the arb log (up to three bets).
    /// </summary>
    public class ArbLogRow
    {
        public DateTime BetDate { get; set; }
        public DateTime MatchStart { get; set; }
        public SportEnum Sport { get; set; }
        public string Event { get; set; }
        public string Participant1 { get; set; }
        public string Participant2 { get; set; }
        public ArbLogStatus Status { get; set; }
        public decimal ArbROI { get; set; }
        public decimal Profit { get; set; }
        public string Note { get; set; }
        public string Bookie1 { get; set; }
        public string Bookie2 { get; set; }
        public string Bookie3 { get; set; }
        public string OddsTypeBookie1 { get; set; }
        public string OddsTypeBookie2 { get; set; }
        public string OddsTypeBookie3 { get; set; }
        public decimal Odds1 { get; set; }
        public decimal Odds2 { get; set; }
        public decimal Odds3 { get; set; }
        public decimal Stake1 { get; set; }
        public decimal Stake2 { get; set; }
        public decimal Stake3 { get; set; }
        public decimal ProfitBookie1 { get; set; }
        public decimal ProfitBookie2 { get; set; }
        public decimal ProfitBookie3 { get; set; }
    }
}
