/*
 * Holds an order's stake size, price and persistence choice as settable properties.
 */
namespace ValnoLor.BetfairAPI.TO
{
    public class LimitOrder
    {
        public double Size { get; set; }
        public double Price { get; set; }
        public PersistenceType PersistenceType { get; set; }
    }
}
