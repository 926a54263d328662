namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// What a web request to a bookmaker fetches.
    /// </summary>
    public enum RequestTypeEnum
    {
        Odds, API, APIEvent, Events, Fixtures, Results,
    }
}
