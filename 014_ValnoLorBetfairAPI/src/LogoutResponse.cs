/*
 * Answer to logout, which Account.Logout maps from the whole JSON object.
 */
namespace ValnoLor.BetfairAPI
{
    public class LogoutResponse
    {
        public LogoutStatus Status { get; set; }
        public LogoutOrKeepAliveError Error { get; set; }
    }
}
