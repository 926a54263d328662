/*
 * getAccountFunds result, of which only the balance available to bet is read.
 */
namespace ValnoLor.BetfairAPI.TO
{
    public class AccountFundsResponse
    {
        public double AvailableToBetBalance { get; set; }
    }
}
