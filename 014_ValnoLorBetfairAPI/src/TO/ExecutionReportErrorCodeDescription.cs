/*
 * Maps each ExecutionReportErrorCode to a fixed English sentence for the user through a single
 * switch that keeps no state. Changing a text changes only what the user reads.
 */
namespace ValnoLor.BetfairAPI.TO
{
    /// <summary>
    /// Tells a user why an order was refused.
    /// </summary>
    public static class ExecutionReportErrorCodeDescription
    {
        /// <summary>
        /// Takes a nullable code so that an absent error code can be passed in directly. Null, like
        /// any number outside the enum, reaches default and gives "Unknown error.".
        /// </summary>
        public static string GetDescription(ExecutionReportErrorCode? code)
        {
            // Every case returns, so case order has no effect. A code added to the enum without
            // its own case falls to default.
            switch (code)
            {
                case ExecutionReportErrorCode.ERROR_IN_MATCHER: return "The exchange's matcher is not working.";
                case ExecutionReportErrorCode.PROCESSED_WITH_ERRORS: return "The order was accepted, but at least one instruction failed.";
                case ExecutionReportErrorCode.BET_ACTION_ERROR: return "An instruction was wrong, so the whole order was refused.";
                case ExecutionReportErrorCode.INVALID_ACCOUNT_STATE: return "The account is suspended or not active.";
                case ExecutionReportErrorCode.INVALID_WALLET_STATUS: return "The account's wallet does not allow betting.";
                case ExecutionReportErrorCode.INSUFFICIENT_FUNDS: return "Not enough funds, or the exposure limit is reached.";
                case ExecutionReportErrorCode.LOSS_LIMIT_EXCEEDED: return "The account's own loss limit is reached.";
                case ExecutionReportErrorCode.MARKET_SUSPENDED: return "The market is suspended.";
                case ExecutionReportErrorCode.MARKET_NOT_OPEN_FOR_BETTING: return "The market is not open for betting.";
                // The customer reference is the customerRef that placeOrders passes; a null
                // customerRef is left out of the request.
                case ExecutionReportErrorCode.DUPLICATE_TRANSACTION: return "The same customer reference was sent before.";
                case ExecutionReportErrorCode.INVALID_ORDER: return "The matcher cannot take this combination of instructions.";
                case ExecutionReportErrorCode.INVALID_MARKET_ID: return "The market does not exist.";
                case ExecutionReportErrorCode.PERMISSION_DENIED: return "The exchange's rules do not allow this order.";
                case ExecutionReportErrorCode.DUPLICATE_BETIDS: return "The same bet id was given twice.";
                case ExecutionReportErrorCode.NO_ACTION_REQUIRED: return "Nothing would change, so the order was not sent to the matcher.";
                case ExecutionReportErrorCode.SERVICE_UNAVAILABLE: return "The service is not available.";
                case ExecutionReportErrorCode.REJECTED_BY_REGULATOR: return "The regulator refused the order.";
                case ExecutionReportErrorCode.NO_CHASING: return "The account may not chase losses.";
                case ExecutionReportErrorCode.REGULATOR_IS_NOT_AVAILABLE: return "The regulator could not be reached.";
                case ExecutionReportErrorCode.TOO_MANY_INSTRUCTIONS: return "The order has too many instructions.";
                case ExecutionReportErrorCode.INVALID_MARKET_VERSION: return "The market changed since the given version.";
                case ExecutionReportErrorCode.INVALID_PROFIT_RATIO: return "The profit ratio is not valid.";
                default: return "Unknown error.";
            }
        }
    }
}
