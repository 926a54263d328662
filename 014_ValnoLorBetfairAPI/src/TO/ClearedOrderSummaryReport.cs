/*
 * One page of listClearedOrders, chosen by fromRecord and recordCount.
 */
using System.Collections.Generic;

namespace ValnoLor.BetfairAPI.TO
{
    public class ClearedOrderSummaryReport
    {
        public List<ClearedOrderSummary> ClearedOrders { get; set; }
    }
}
