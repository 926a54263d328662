namespace ValnoLor.BetfairAPI.TO
{
    /// <summary>
    /// One order for a runner; Exchange treats a null Handicap as zero and a null LimitOrder as an
    /// error.
    /// </summary>
    public class PlaceInstruction
    {
        public OrderType OrderType { get; set; }
        public long SelectionId { get; set; }
        public double? Handicap { get; set; }
        public Side Side { get; set; }
        public LimitOrder LimitOrder { get; set; }
    }
}
