namespace ValnoLor.Common.Constants
{
    public static class BetMarketRulesEnum
    {
        /// <summary>
        /// Arb types above this one have locked stakes, so they cannot be maximised.
        /// </summary>
        public const ArbTypeID LockedField = ArbTypeID.TwoWay;
    }
}
