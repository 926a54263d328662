namespace ValnoLor.Common.Constants
{
    public static class CurrencyCode
    {
        /// <summary>
        /// The currency all rates are quoted against (the ECB's base currency).
        /// </summary>
        public const string ReferenceCurrency = "EUR";
    }
}
