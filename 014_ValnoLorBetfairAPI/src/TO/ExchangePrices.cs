/*
 * One runner's offers; each list stays null when the answer leaves it out.
 */
using System.Collections.Generic;

namespace ValnoLor.BetfairAPI.TO
{
    public class ExchangePrices
    {
        public List<PriceSize> AvailableToBack { get; set; }
        public List<PriceSize> AvailableToLay { get; set; }
    }
}
