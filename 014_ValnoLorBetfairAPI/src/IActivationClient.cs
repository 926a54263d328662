using ValnoLor.BetfairAPI.TO;

namespace ValnoLor.BetfairAPI
{
    /// <summary>
    /// The account calls that tie the user to the vendor's application subscription.
    /// </summary>
    public interface IActivationClient
    {
        /// <summary>The user's id at the vendor, which the feed service checks.</summary>
        string getVendorClientId();

        Status activateApplicationSubscription(string subscriptionToken);
    }
}
