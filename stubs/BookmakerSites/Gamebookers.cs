// Stand-in for the Gamebookers web site (sports.gamebookers.com) as 004's Gamebookers steps use it:
// a sports page with the sign-on form (verification token, return address) or the logged-in user's
// loyalty and balance marks, the sign-on post, and event pages whose odds sit in td[data-option].
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BookmakerSites
{
    public class Gamebookers : Site
    {
        private readonly HashSet<string> tokens = new HashSet<string>();

        public Gamebookers(string account) : base(account) { }

        public override string Host { get { return "sports.gamebookers.com"; } }
        protected override string SessionCookie { get { return "gb_session"; } }

        public override Response Handle(Request r, List<OddsLine> odds)
        {
            if (r.Method == "POST" && r.Path == "/en/authentication/signon/index")
            {
                string session;
                lock (tokens) session = tokens.Remove(r.Form["__RequestVerificationToken"] ?? "") ? LogIn(r.Form["username"], r.Form["password"]) : null;
                if (session == null) return Page(r, null, "Sign on", "<p class=\"error\">The username or password is wrong.</p>");
                var back = r.Form["returnUrl"];
                return Response.Redirect(back != null && back.StartsWith("/") ? back : "/en/sports").Cookie(SessionCookie, session);
            }
            var user = User(r);
            if (r.Path == "/en/sports" || r.Path == "/en/sports/")
                return Page(r, user, "Sports", "<ul>" + string.Concat(odds.GroupBy(o => o.Url.AbsoluteUri).Select(g =>
                    "<li><a href=\"" + g.Key + "\">" + Html(g.First().Home + " - " + g.First().Away) + "</a></li>")) + "</ul>");
            var lines = OddsAt(r, odds);
            if (lines.Count == 0) return Response.Page(404, "Not found", "<p>No such page.</p>");
            var rows = new StringBuilder();
            foreach (var o in lines)
                rows.Append("<tr><td data-option=\"" + Html(o.OddsInfo) + "\"><span class=\"option-name\">" + Html(o.OutcomeName)
                    + "</span> <span class=\"mb-option-button__option-odds \">" + o.OddsText + "</span></td></tr>");
            return Page(r, user, lines[0].Home + " - " + lines[0].Away, "<h1>" + Html(lines[0].Home + " - " + lines[0].Away) + "</h1><table>" + rows + "</table>");
        }

        /// <summary>Every page starts with the user's state: the sign-on form, or the marks of a session.</summary>
        private Response Page(Request r, string user, string title, string body)
        {
            string state;
            // The balance shown is always 1000.00 EUR here, whatever the account; the real site
            // shows the account's own balance.
            if (user != null)
                state = "<div id=\"user-state-loyalty\">Loyalty points</div><span id=\"user-state-account-balance\">" + Html(user) + ": 1000.00 EUR</span>";
            else
            {
                var token = Guid.NewGuid().ToString("N");
                lock (tokens) tokens.Add(token);
                state = "<form method=\"post\" action=\"/en/authentication/signon/index\"><input type=\"hidden\" name=\"__RequestVerificationToken\" value=\"" + token
                    + "\"/><input type=\"hidden\" name=\"returnUrl\" value=\"" + Html(r.Path) + "\"/><input name=\"username\"/><input type=\"password\" name=\"password\"/>"
                    + "<input type=\"submit\" name=\"submit\" value=\"Log in\"/></form>";
            }
            return Response.Page(200, title + " - Gamebookers", "<header>" + state + "</header>" + body);
        }
    }
}
