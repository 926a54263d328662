/*
 * Carries one bet's details between client components: bookmakers, market, selection, runner,
 * handicap, odds type, sport, back or lay side, the calculated bet, a number, and event and
 * participant names.
 */
using System.Collections.Generic;
using ValnoLor.Common.Constants;
using ValnoLor.Calculate.Common.Bets;

namespace ValnoLor.Client.Common
{
    public class BetInfo
    {
        public List<BookmakerEnum> Bookies { get; set; }
        public string MarketId;
        public int SelectionId;
        public string RunnerId;
        public decimal Handicap;
        public string OddsType;
        public SportEnum Sport;
        public bool IsBack;
        public BetBase Bet;
        public int Nr;

        public string EventName;
        public string Participant;

    }
}
