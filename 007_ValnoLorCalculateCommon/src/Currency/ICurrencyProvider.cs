using System.Collections.Generic;
using System.Collections.Specialized;

namespace ValnoLor.Calculate.Common.Currency
{
    /// <summary>
    /// Visible only inside this assembly. OrderedDictionary keeps the updated rates in insertion
    /// order.
    /// </summary>
    internal interface ICurrencyProvider
    {
        /// <summary>
        /// Updates the exchange rates.
        /// </summary>
        /// <returns>A list of all updated exchange rates.</returns>
        OrderedDictionary UpdateRates();

        /// <summary>
        /// Returns all known currencies of the provider. Key: Name, Value: Symbol
        /// </summary>
        Dictionary<string, string> KnownCurrencies { get; }
    }
}
