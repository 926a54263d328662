namespace ValnoLor.Common
{
    /// <summary>
    /// Commission in percent by bookmaker, sport and odds type.
    /// </summary>
    public interface ICommissionTable
    {
        decimal this[string bookmaker, string sport, string oddsType] { get; }
    }
}
