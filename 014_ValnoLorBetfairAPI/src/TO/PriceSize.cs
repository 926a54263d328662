namespace ValnoLor.BetfairAPI.TO
{
    /// <summary>
    /// A price paired with the amount available or ordered at it.
    /// </summary>
    public class PriceSize
    {
        public double Price { get; set; }
        public double Size { get; set; }
    }
}
