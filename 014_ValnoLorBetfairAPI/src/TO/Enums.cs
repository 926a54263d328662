namespace ValnoLor.BetfairAPI.TO
{
    /// <summary>What listMarketCatalogue adds to each market.</summary>
    public enum MarketProjection
    {
        COMPETITION,
        EVENT,
        EVENT_TYPE,
        MARKET_START_TIME,
        MARKET_DESCRIPTION,
        RUNNER_DESCRIPTION,
        RUNNER_METADATA
    }

    public enum MarketSort
    {
        FIRST_TO_START
    }

    /// <summary>The prices listMarketBook returns; each has its RequestWeight.</summary>
    public enum PriceData
    {
        SP_AVAILABLE,
        SP_TRADED,
        EX_BEST_OFFERS,
        EX_ALL_OFFERS,
        EX_TRADED
    }

    public enum OrderType
    {
        LIMIT
    }

    public enum Side
    {
        BACK,
        LAY
    }

    /// <summary>LAPSE: the unmatched part lapses when the market turns in-play.</summary>
    public enum PersistenceType
    {
        LAPSE
    }

    public enum ExecutionReportStatus
    {
        SUCCESS,
        FAILURE,
        PROCESSED_WITH_ERRORS,
        TIMEOUT
    }

    public enum BetStatus
    {
        SETTLED,
        VOIDED,
        LAPSED,
        CANCELLED
    }

    public enum Status
    {
        SUCCESS
    }
}
