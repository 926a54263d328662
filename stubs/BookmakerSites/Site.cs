// Stand-in for the bookmakers' web sites: what every site has, an account to log in with and the
// sessions of those logged in (a cookie per session).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace BookmakerSites
{
    public abstract class Site
    {
        private readonly string user, password;
        private readonly Dictionary<string, string> sessions = new Dictionary<string, string>();

        /// <summary>account: "user:password", or null for a site nobody can log in to.</summary>
        protected Site(string account)
        {
            if (account == null || !account.Contains(":")) return;
            user = account.Substring(0, account.IndexOf(':'));
            password = account.Substring(account.IndexOf(':') + 1);
        }

        public abstract string Host { get; }
        protected abstract string SessionCookie { get; }
        public abstract Response Handle(Request request, List<OddsLine> odds);

        /// <summary>The user of the request's session, or null.</summary>
        protected string User(Request r)
        {
            string id, name;
            lock (sessions) return r.Cookies.TryGetValue(SessionCookie, out id) && sessions.TryGetValue(id, out name) ? name : null;
        }

        /// <summary>A new session for the right user name and password; null for wrong ones.</summary>
        protected string LogIn(string name, string pass)
        {
            if (user == null || name != user || pass != password) return null;
            var id = Guid.NewGuid().ToString("N");
            lock (sessions) sessions[id] = name;
            return id;
        }

        /// <summary>The odds of the page at the request's address, or none.</summary>
        protected static List<OddsLine> OddsAt(Request r, List<OddsLine> odds)
        {
            return odds.Where(o => o.Url.AbsolutePath == r.Path).ToList();
        }

        protected static string Html(string text) { return HttpUtility.HtmlEncode(text); }
    }
}
