using System.Collections.Generic;

namespace ValnoLor.BetfairAPI.TO
{
    /// <summary>
    /// Answers a placeOrders call with an overall status, a nullable market-level error code and
    /// per-instruction reports.
    /// </summary>
    public class PlaceExecutionReport
    {
        public ExecutionReportStatus Status { get; set; }
        public ExecutionReportErrorCode? ErrorCode { get; set; }
        public string MarketId { get; set; }
        public List<PlaceInstructionReport> InstructionReports { get; set; }
    }
}
