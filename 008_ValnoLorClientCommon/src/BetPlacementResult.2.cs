/*
 * Wraps the outcome of one bet placement, either a Betfair execution report with commission and
 * currency, or a BetfairException. The derived properties read only the first instruction report
 * to get matched and unmatched amounts, odds, profit net of commission and display strings.
 * Market, event and selection names stay null until LoadNames fetches them. Members that read the
 * report work only on results built with the report constructor. MatchedOutput, UnmatchedOutput
 * and ErrorString throw when their case does not apply, so callers check Matched, Unmatched or
 * HasException first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.BetfairAPI;
using ValnoLor.BetfairAPI.TO;

namespace ValnoLor.Client.Common
{
    public class BetPlacementResult
    {
        /// <summary>
        /// Shows 24-hour time, then the day, abbreviated month name and two-digit year.
        /// </summary>
        private static string PlacedDateFormat = "HH:mm dd-MMM-yy";

        private PlaceExecutionReport m_ExecReport;
        private decimal m_Commission;
        private string m_MarketName;
        private string m_EventName;
        private string m_SelectionName;
        private string m_Currency;
        private BetfairException m_Exception;

        public BetPlacementResult(PlaceExecutionReport report, decimal commission, string currency)
        {
            m_ExecReport = report;
            m_Commission = commission;
            m_Currency = currency;
        }

        public BetPlacementResult(BetfairException ex)
        {
            m_Exception = ex;
        }

        /// <summary>
        /// Asks for at most one catalogue for the report's market, with event and runner
        /// projections. It throws if that list is empty or no runner has the given selection id.
        /// </summary>
        public void LoadNames(string sessionKey, long selectionId)
        {
            var client = ClientFactory.CreateClient(sessionKey);
            var catalogues = client.listMarketCatalogue(new MarketFilter() { MarketIds = new HashSet<string>() { m_ExecReport.MarketId } }, new HashSet<MarketProjection>() { MarketProjection.EVENT, MarketProjection.RUNNER_DESCRIPTION }, MarketSort.FIRST_TO_START, "1", null);
            m_EventName = catalogues[0].Event.Name;
            m_MarketName = catalogues[0].MarketName;
            m_SelectionName = catalogues[0].Runners.First(r => r.SelectionId == selectionId).RunnerName;
        }

        /// <summary>
        /// Commission is a percentage. For example, commission 5 gives a multiplier of 0.95. A back
        /// bet at odds 3.0 with stake 10 yields (3 − 1) × 10 × 0.95 = 19. A lay bet yields only the
        /// stake net of commission, 9.5.
        /// </summary>
        private decimal ComputeProfit(decimal stake)
        {
            decimal profitMultiplier = 1.0m - (m_Commission / 100);
            return IsBack ? ((Odds - 1.0m) * stake * profitMultiplier) : (stake * profitMultiplier);
        }

        /// <summary>
        /// The "0.##" format drops trailing zeros, so 12.50 prints as "12.5" and 10 as "10". USD
        /// gets a dollar prefix, and other currencies get their code as a suffix.
        /// </summary>
        private string GetDisplayAmount(decimal amount, string currency)
        {
            if (currency == "USD")
            {
                return String.Format("${0}", amount.ToString("0.##"));
            }
            else
            {
                return String.Format("{0} {1}", amount.ToString("0.##"), currency);
            }
        }

        public PlaceExecutionReport Report { get { return m_ExecReport; } }
        public string Currency { get { return m_Currency; } }
        public bool Matched { get { return AmountMatched > 0; } }
        public bool Unmatched { get { return AmountUnmatched > 0; } }
        /// <summary>
        /// Nullable.Value throws if the report carries no matched size.
        /// </summary>
        public decimal AmountMatched { get { return (decimal)m_ExecReport.InstructionReports[0].SizeMatched.Value; } }
        /// <summary>
        /// The requested limit-order size minus the matched part. A size of 20 with 12.5 matched
        /// leaves 7.5.
        /// </summary>
        public decimal AmountUnmatched { get { return (decimal)m_ExecReport.InstructionReports[0].Instruction.LimitOrder.Size - AmountMatched; } }
        /// <summary>
        /// Uses the average matched price when it is present and positive, and otherwise falls back
        /// to the requested limit price.
        /// </summary>
        public decimal Odds { get { var ir = m_ExecReport.InstructionReports[0]; return ir.AveragePriceMatched.HasValue && ir.AveragePriceMatched.Value > 0 ? (decimal)ir.AveragePriceMatched.Value : (decimal)ir.Instruction.LimitOrder.Price; } }
        public string DisplayOdds { get { return Odds.ToString("0.##"); } }
        public string DisplayAmountMatched { get { return GetDisplayAmount(AmountMatched, Currency); } }
        public string DisplayAmountUnmatched { get { return GetDisplayAmount(AmountUnmatched, Currency); } }
        public string DisplayMatchedProfit { get { return GetDisplayAmount(ComputeProfit(AmountMatched), Currency); } }
        /// <summary>
        /// Uses the same Odds, so a partly matched bet values its unmatched part at the average
        /// matched price, not the limit price.
        /// </summary>
        public string DisplayUnmatchedProfit { get { return GetDisplayAmount(ComputeProfit(AmountUnmatched), Currency); } }
        public DateTime PlacedDate { get { return m_ExecReport.InstructionReports[0].PlacedDate.Value; } }
        public string DisplayPlacedDate { get { return PlacedDate.ToString(PlacedDateFormat); } }
        public bool IsBack { get { return m_ExecReport.InstructionReports[0].Instruction.Side == Side.BACK; } }
        public string DisplayMarket { get { return m_MarketName; } }
        public string DisplayEvent { get { return m_EventName; } }
        public string DisplaySelection { get { return m_SelectionName; } }

        public string MatchedOutput
        {
            get
            {
                if (Matched)
                {
                    return String.Format("Bet matched: Odds {0}, Stake {1}, Profit {2}", DisplayOdds, DisplayAmountMatched, DisplayMatchedProfit);
                }
                else
                {
                    throw new InvalidOperationException();
                }
            }
        }

        public string UnmatchedOutput
        {
            get
            {
                if (Unmatched)
                {
                    return String.Format("Bet unmatched: Odds {0}, Stake {1}, Profit {2}", DisplayOdds, DisplayAmountUnmatched, DisplayUnmatchedProfit);
                }
                else
                {
                    throw new InvalidOperationException();
                }
            }
        }

        public bool HasException { get { return m_Exception != null; } }
        public BetfairException Exception { get { return m_Exception; } }

        /// <summary>
        /// Checks in priority order: a stored exception's message first, then the described error
        /// code of a non-SUCCESS report. A successful result has no error, so it throws.
        /// </summary>
        public string ErrorString
        {
            get
            {
                if (HasException)
                {
                    return m_Exception.Message;
                }
                else if (Report.Status != ExecutionReportStatus.SUCCESS)
                {
                    return String.Format("Bet placement error: {0}", ExecutionReportErrorCodeDescription.GetDescription(Report.ErrorCode));
                }
                else
                {
                    throw new InvalidOperationException("ErrorString property accessed on successful bet placement result.");
                }
            }
        }
    }
}
