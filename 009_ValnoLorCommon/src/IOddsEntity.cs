namespace ValnoLor.Common
{
    /// <summary>
    /// Odds of one outcome at one bookmaker, as the odds operations and bookmaker clones see them.
    /// </summary>
    public interface IOddsEntity
    {
        decimal Odds { get; set; }
        decimal OddsForCalculation { get; set; }
        decimal Commission { get; set; }
        bool Back { get; set; }
        string Sport { get; set; }
        string OddsType { get; set; }
        string OddsInfo { get; set; }
        string Url { get; set; }
        string CloneInfo { get; set; }

        /// <summary>
        /// A copy for another bookmaker (a clone that shares the odds) at the given url.
        /// </summary>
        IOddsEntity Clone(string bookmaker, string url = null);
    }
}
