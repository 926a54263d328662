namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// How a bookmaker taxes bets; NoTax turns the tax operation off.
    /// </summary>
    public enum TaxTypeEnum
    {
        NoTax, None,
    }
}
