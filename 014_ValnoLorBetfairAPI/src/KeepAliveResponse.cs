/*
 * Answer to keepAlive, which Account.KeepAlive maps from the whole JSON object.
 */
namespace ValnoLor.BetfairAPI
{
    public class KeepAliveResponse
    {
        public KeepAliveStatus Status { get; set; }
        public LogoutOrKeepAliveError Error { get; set; }
    }
}
