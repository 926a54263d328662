// Stand-in for the Betfair SSO login page (/view/login): a plain form posting to /api/login; a known user gets
// the cookies ssoid (the session token) and loggedIn=true on .betfair.<domain>, readable by page script; serving
// the form expires them, so a session ended since is not read from them again.
using System.Net;

namespace BetfairStandIn
{
    static class LoginPage
    {
        static string Encode(string s) { return WebUtility.HtmlEncode(s ?? ""); }

        public static string Form(string product, string url, string error)
        {
            return "<!DOCTYPE html><html><head><title>Log in</title></head><body><h1>Log in to the exchange</h1>"
                + (error == null ? "" : "<p class=\"error\">" + Encode(error) + "</p>")
                + "<form id=\"login\" method=\"post\" action=\"/api/login\"><input type=\"hidden\" name=\"product\" value=\"" + Encode(product) + "\">"
                + "<input type=\"hidden\" name=\"url\" value=\"" + Encode(url) + "\">"
                + "<p><label>User name <input type=\"text\" id=\"username\" name=\"username\"></label></p>"
                + "<p><label>Password <input type=\"password\" id=\"password\" name=\"password\"></label></p>"
                + "<p><input type=\"submit\" id=\"login-button\" name=\"login\" value=\"Log in\"></p></form></body></html>";
        }

        /// <summary>The next page; a browser goes on to the address the login was asked from.</summary>
        public static string LoggedIn(string url)
        {
            url = string.IsNullOrEmpty(url) ? "/" : url;
            return "<!DOCTYPE html><html><head><title>Logged in</title><meta http-equiv=\"refresh\" content=\"0;url=" + Encode(url) + "\"></head>"
                + "<body><h1>You are logged in</h1><p><a id=\"continue\" href=\"" + Encode(url) + "\">Continue</a></p></body></html>";
        }

        /// <summary>On a host under betfair.&lt;domain&gt; the cookies go to the whole domain, else to the host;
        /// without an ssoid they are expired.</summary>
        public static void SetCookies(HttpListenerResponse response, string host, string ssoid)
        {
            int at = host.IndexOf("betfair.");
            string domain = (at < 0 ? "" : "; Domain=." + host.Substring(at)) + (ssoid == null ? "; Max-Age=0" : "");
            response.Headers.Add("Set-Cookie", "ssoid=" + ssoid + domain + "; Path=/; Secure");
            response.Headers.Add("Set-Cookie", "loggedIn=" + (ssoid == null ? "" : "true") + domain + "; Path=/; Secure");
        }
    }
}
