using System;

namespace ValnoLor.BetfairAPI.TO
{
    /// <summary>
    /// Date bounds for order queries; Exchange treats a default From or To as open.
    /// </summary>
    public class TimeRange
    {
        public DateTime From { get; set; }
        public DateTime To { get; set; }
    }
}
