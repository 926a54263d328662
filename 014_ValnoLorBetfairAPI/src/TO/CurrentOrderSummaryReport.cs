/*
 * One page of listCurrentOrders, chosen by fromRecord and recordCount.
 */
using System.Collections.Generic;

namespace ValnoLor.BetfairAPI.TO
{
    public class CurrentOrderSummaryReport
    {
        public List<CurrentOrderSummary> CurrentOrders { get; set; }
    }
}
