using ValnoLor.BetfairAPI.TO;

namespace ValnoLor.BetfairAPI
{
    /// <summary>
    /// The exchange's account calls (AccountAPING) for the logged-in user.
    /// </summary>
    public interface IAccountClient
    {
        AccountDetailsResponse getAccountDetails();

        AccountFundsResponse getAccountFunds();
    }
}
