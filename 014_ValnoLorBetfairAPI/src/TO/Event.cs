/*
 * An event as listMarketCatalogue returns it; OpenDate stays null when it is absent.
 */
using System;

namespace ValnoLor.BetfairAPI.TO
{
    public class Event
    {
        public string Name { get; set; }
        public DateTime? OpenDate { get; set; }
    }
}
