// Stand-in for the 18bet web site (www.18bet.com) as 004's _18bet steps use it: event pages with the
// login form (#login_form, #username, #password, a submit input) or the logged-in user's name, the
// login post that returns to the page, and the odds rows div.event-container.eFav-<id> with one
// home/draw/away-container each, whose link adds the odds to the bet slip.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;

namespace BookmakerSites
{
    public class Bet18 : Site
    {
        public Bet18(string account) : base(account) { }

        public override string Host { get { return "www.18bet.com"; } }
        protected override string SessionCookie { get { return "sid18"; } }

        public override Response Handle(Request r, List<OddsLine> odds)
        {
            if (r.Method == "POST" && r.Path == "/login")
            {
                var session = LogIn(r.Form["username"], r.Form["password"]);
                var back = r.Form["return"] != null && r.Form["return"].StartsWith("/") ? r.Form["return"] : "/";
                return session == null ? Page(null, back, "Login", "<p class=\"error\">Invalid username or password.</p>")
                    : Response.Redirect(back).Cookie(SessionCookie, session);
            }
            var user = User(r);
            if (r.Path == "/betslip")
                return Page(user, r.Path, "Bet slip", "<div class=\"betslip\">" + Html(r.Query["add"]) + "</div>");
            var lines = OddsAt(r, odds);
            if (lines.Count == 0) return Response.Page(404, "Not found", "<p>No such page.</p>");
            var rows = new StringBuilder();
            foreach (var row in lines.GroupBy(o => o.OddsInfo.Split(new[] { "@@@" }, System.StringSplitOptions.None)[0]))
            {
                rows.Append("<div class=\"event-container eFav-" + Html(row.Key) + "\"><div class=\"event-name\">" + Html(row.First().Home + " - " + row.First().Away) + "</div>");
                foreach (var o in row)
                    rows.Append("<div class=\"" + Container(o.Outcome) + "\"><a class=\"odds\" href=\"/betslip?add=" + HttpUtility.UrlEncode(o.OddsInfo + " " + o.Outcome) + "\">" + o.OddsText + "</a></div>");
                rows.Append("</div>");
            }
            return Page(user, r.Path, lines[0].Home + " - " + lines[0].Away, rows.ToString());
        }

        private static string Container(string outcome)
        {
            return outcome == "Home" || outcome == "Over" ? "home-container" : outcome == "Draw" ? "draw-container" : "away-container";
        }

        private Response Page(string user, string path, string title, string body)
        {
            var state = user != null ? "<div class=\"account\">" + Html(user) + "</div>"
                : "<form id=\"login_form\" method=\"post\" action=\"/login\"><input id=\"username\" name=\"username\"/><input id=\"password\" type=\"password\" name=\"password\"/>"
                  + "<input type=\"hidden\" name=\"return\" value=\"" + Html(path) + "\"/><input type=\"submit\" value=\"Login\"/></form>";
            return Response.Page(200, title + " - 18bet", "<header>" + state + "</header>" + body);
        }
    }
}
