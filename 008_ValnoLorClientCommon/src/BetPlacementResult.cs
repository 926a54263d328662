/*
 * Wraps the outcome of one bet placement on the exchange: either an execution report with a
 * commission percentage and currency, or the exception that the attempt raised. Every
 * report-derived property reads only the first instruction report, so those properties need the
 * report constructor. From that report the class derives matched and unmatched stakes, effective
 * odds and net profit, and formats them as display strings. Market, event and selection names stay
 * null until LoadNames fetches them. MatchedOutput, UnmatchedOutput and ErrorString throw
 * InvalidOperationException when their case does not apply, so callers should check Matched,
 * Unmatched or HasException first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.BetfairAPI.TO;
using ValnoLor.BetfairAPI;
using ValnoLor.Common.Constants;

namespace ValnoLor.Client.Common
{
    public class BetPlacementResult
    {
        private static string PlacedDateFormat = "HH:mm dd-MMM-yy";

        private PlaceExecutionReport m_ExecReport;

        /// <summary>
        /// Commission as a percentage, for example 5 for five percent, not as a fraction.
        /// </summary>
        private decimal m_Commission;

        private string m_MarketName;
        private string m_EventName;
        private string m_SelectionName;

        private string m_Currency;

        /// <summary>
        /// Set only by the exception constructor; when it is set, m_ExecReport stays null.
        /// </summary>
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
        /// Asks the market catalogue for this report's market, with event and runner descriptions
        /// and a result limit of "1", then copies the names out of the first entry. First throws if
        /// selectionId is not among that market's runners.
        /// </summary>
        public void LoadNames(string sessionKey, long selectionId)
        {
            var client = ClientFactory.CreateClient(sessionKey, BookmakerEnum.Betfair);
            var marketCat = client.listMarketCatalogue(
                new MarketFilter() { MarketIds = new HashSet<string>() { m_ExecReport.MarketId } },
                new HashSet<MarketProjection>() { MarketProjection.EVENT, MarketProjection.RUNNER_DESCRIPTION },
                MarketSort.FIRST_TO_START, "1");

            m_EventName = marketCat[0].Event.Name;
            m_MarketName = marketCat[0].MarketName;
            m_SelectionName = marketCat[0].Runners.First(r => r.SelectionId == selectionId).RunnerName;
        }

        /// <summary>
        /// US dollars get a "$" prefix and any other currency gets its code as a suffix. The "0.##"
        /// format drops trailing zeros, so 12.50 in USD shows as "$12.5".
        /// </summary>
        private string GetDisplayAmount(decimal amount, string currency)
        {
            if (currency == "USD")
            {
                return string.Format("${0}", amount.ToString("0.##"));
            }
            else
            {
                return string.Format("{0} {1}", amount.ToString("0.##"), currency);
            }
        }
        /// <summary>
        /// A back bet wins (odds − 1) × stake and a lay bet wins the backer's stake, and commission
        /// is taken from either. With commission 5, comm is 0.95: a back bet at 3.0 for 10 gives 2
        /// × 10 × 0.95 = 19, and a lay bet for 10 gives 9.5.
        /// </summary>
        private decimal ComputeProfit(decimal stake)
        {
            decimal comm = 1.0M - m_Commission * 0.01M;
            return IsBack ? (Odds - 1.0M) * stake * comm : stake * comm;
        }

        public PlaceExecutionReport Report { get { return m_ExecReport; } }
        public string Currency { get { return m_Currency; } }

        /// <summary>
        /// Both Matched and Unmatched are true when a bet is only partly matched.
        /// </summary>
        public bool Matched { get { return AmountMatched > 0.0M; } }
        public bool Unmatched { get { return AmountUnmatched > 0.0M; } }
        public decimal AmountMatched { get { return (decimal)m_ExecReport.InstructionReports[0].SizeMatched.Value; } }
        /// <summary>
        /// The unmatched amount is the requested limit-order size minus what matched, so a size of
        /// 20 with 5 matched leaves 15.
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
        public string DisplayUnmatchedProfit { get { return GetDisplayAmount(ComputeProfit(AmountUnmatched), Currency); } }

        public DateTime PlacedDate { get { return m_ExecReport.InstructionReports[0].PlacedDate.Value; } }
        public string DisplayPlacedDate { get { return PlacedDate.ToString(PlacedDateFormat); } }

        public bool IsBack { get { return m_ExecReport.InstructionReports[0].Instruction.Side == Side.BACK; } }

        public string DisplayMarket { get { return m_MarketName;} }
        public string DisplayEvent { get { return m_EventName;} }
        public string DisplaySelection { get { return m_SelectionName;} }

        public string MatchedOutput
        {
            get
            {
                if (Matched)
                {
                    return string.Format("Bet matched: Odds {0}, Stake {1}, Profit {2}", DisplayOdds, DisplayAmountMatched, DisplayMatchedProfit);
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
                    return string.Format("Bet unmatched: Odds {0}, Stake {1}, Profit {2}", DisplayOdds, DisplayAmountUnmatched, DisplayUnmatchedProfit);
                }
                else
                {
                    throw new InvalidOperationException();
                }
            }
        }

        public bool HasException { get { return m_Exception != null; } }

        public BetfairException Exception {get {return m_Exception;} }

        /// <summary>
        /// A stored exception takes priority. Otherwise a non-success report status is described
        /// from its error code, and a successful placement throws.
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
                    return string.Format("Bet placement error: {0}", ValnoLor.BetfairAPI.TO.ExecutionReportErrorCodeDescription.GetDescription(Report.ErrorCode));
                }
                else
                {
                    throw new InvalidOperationException("ErrorString property accessed on successful bet placement result.");
                }
            }
        }



    }
}
