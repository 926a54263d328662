using System;

namespace ValnoLor.BetfairAPI.TO
{
    /// <summary>
    /// Outcome of one instruction: an error code when refused, otherwise its placed time, matched
    /// size and average matched price.
    /// </summary>
    public class PlaceInstructionReport
    {
        public InstructionReportErrorCode? ErrorCode { get; set; }
        public PlaceInstruction Instruction { get; set; }
        public DateTime? PlacedDate { get; set; }
        public double? AveragePriceMatched { get; set; }
        public double? SizeMatched { get; set; }
    }
}
