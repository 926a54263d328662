/*
 * Holds the identifying details of one bet as public fields, with the bookmaker list as the only
 * property; it has no logic or validation.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Client.Common
{
    public class BetInfo
    {
        public string MarketId;
        public int SelectionId;
        public string RunnerId;
        public decimal Handicap;
        public string OddsType;
        public SportEnum Sport;
        public bool IsBack;
        public Arb Arb;
        public int Nr;
        public string EventName;
        public string Participant;
        public List<BookmakerEnum> Bookies { get; set; }
    }
}
