/*
 * The getAccountDetails fields the program reads; Json.NET skips any others.
 */
namespace ValnoLor.BetfairAPI.TO
{
    public class AccountDetailsResponse
    {
        public string CurrencyCode { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}
