using ValnoLor.Common.Constants;

namespace ValnoLor.BetfairAPI
{
    /// <summary>
    /// Clients for a session token from the SSO login. The bookmaker names the caller in errors.
    /// </summary>
    public static class ClientFactory
    {
        public static IClient CreateClient(string sessionToken, BookmakerEnum bookmaker)
        {
            return new JsonRpcClient(sessionToken, bookmaker.ToString());
        }

        public static IAccountClient CreateAccountClient(string sessionToken)
        {
            return new JsonRpcClient(sessionToken, "Betfair account");
        }

        public static IActivationClient CreateActivationClient(string sessionToken)
        {
            return new JsonRpcClient(sessionToken, "Betfair activation");
        }
    }
}
