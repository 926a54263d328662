/*
 * Checks the message built from a placement report whose only instruction matched nothing.
 */
using System.Collections.Generic;
using NUnit.Framework;
using ValnoLor.BetfairAPI.TO;

namespace ValnoLor.Client.Common.Tests
{
    // Place a bet from the Betfair panel: the message the panel shows for the placed bet.
    [TestFixture]
    public class BetPlacementResultTests
    {
        [Test]
        public void UnmatchedBetShowsTheRequestedOdds()
        {
            var report = new PlaceExecutionReport
            {
                Status = ExecutionReportStatus.SUCCESS,
                MarketId = "1.100",
                InstructionReports = new List<PlaceInstructionReport>
                {
                    new PlaceInstructionReport
                    {
                        Instruction = new PlaceInstruction { SelectionId = 11, Side = Side.BACK, LimitOrder = new LimitOrder { Size = 10, Price = 3.0 } },
                        SizeMatched = 0, AveragePriceMatched = 0
                    }
                }
            };

            // The 5 is taken off the winnings as a percentage: 10 * (3 - 1) = 20, and 20 less 5%
            // is 19.
            var result = new BetPlacementResult(report, 5m, "EUR");

            Assert.That(result.Matched, Is.False);
            // With nothing matched, the odds and stake shown are the requested price and size, not
            // the zero average price matched.
            Assert.That(result.UnmatchedOutput, Is.EqualTo("Bet unmatched: Odds 3, Stake 10 EUR, Profit 19 EUR"));
        }
    }
}
