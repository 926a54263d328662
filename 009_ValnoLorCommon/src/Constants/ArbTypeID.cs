namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Arb types (market combinations). From TwoWay on, each reversed type (b, or the odd number
    /// of a pair) sits directly above its normal one, as MarketRule.Reverse needs. The risk-free
    /// sure bets are the back-back types A1 and A2.
    /// </summary>
    public enum ArbTypeID
    {
        Unknown, Normal, One, Two, Three, ThreeR, Four, FourR, Five, FiveR, Six, SixR, Seven, SevenR,
        Eight, EightR, Nine, NineR, Ten, TenR, Eleven, ElevenR, Twelve, TwelveR, Thirteen,
        ThirteenR, Fourteen, FourteenR, Fifteen, FifteenR, Sixteen, SixteenR, Seventeen,
        SeventeenR, Eighteeen, EighteeenR, Nineteen, NineteenR, Twenty, TwentyR,
        EuroFootball, EuroFootballThreeWay, DNB_1X2, ForesDraw, DirectArb,
        A1, A2, RiskFree2Way = A1, RiskFree3Way = A2, TwoWay, A3a, A3b, A4a, A4b, A6a, A6b, A8a, A8b, A10a, A10b, A12a, A12b, A14a, A14b,
        A16a, A16b, A18, A19, A20, A21, A22a, A22b, A24a, A24b, A26a, A26b, A28a, A28b, A30a, A30b,
        A32, A33, A34, A35, A36, A37,
    }
}
