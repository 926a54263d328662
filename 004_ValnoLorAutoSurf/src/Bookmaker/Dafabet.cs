/*
 * Drives a browser through the bookmaker's site as a chain of AutoSurfStep objects: each step
 * navigates or runs jQuery in the page, then names its successor through GetNextStep. GetStep
 * picks the entry point. Event starts at Sport, Odds starts at Odds, and anything else starts at
 * PreLogin. From PreLogin a login goes to Login. Mobile URLs (those containing "m.") then run
 * Accept, Sport, League, Game, Submit and Odds, and each of these finds its target link in the
 * document the previous step loaded. A desktop login, or a run without login, ends with a log
 * message asking for a manual search. Steps share state only through the AutoSurfInfo passed to
 * every call, which carries the event, participants, outcome and the "@@@"-separated OddsInfo
 * string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gecko;
using Gecko.Collections;
using Gecko.DOM;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;

namespace ValnoLor.AutoSurf.Bookmaker
{
    class Dafabet : AutoSurfBookmaker
    {
        public Dafabet() : base(new ValnoLor.Bookmaker.Dafabet())
        {
            AutoSurfSupported = true;
        }

        /// <summary>
        /// Maps the requested entry point to its first step; every AutoSurfType other than Event
        /// and Odds falls through to PreLogin, so a full run begins by navigating to the site.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.Event)
                return new Sport();
            if (autoSurfType == AutoSurfType.Odds)
                return new Odds();

            return new PreLogin();
        }

        /// <summary>
        /// Returns true only when a frame named mainFrame exists and its document holds an element
        /// with id tmplTable; without that frame the result is false rather than an exception.
        /// </summary>
        private static bool OddsFrameLoaded(RebelBrowser browser)
        {
            // The odds page uses an iframe, find this and check its content
            var mainFrame = browser.Window.Frames.FindByName<GeckoFrameElement>("mainFrame");
            if (mainFrame != null)
            {
                if (mainFrame.ContentWindow.Document.GetElementById("tmplTable") != null)
                    return true;
            }
            return false;
        }

        // Ex. matchid, bettype (AH, O/U, 1X2), marketType (early, today, inPlay)
        private static bool ParseOddsInfo(string input, out string oddsInfo, out string oddsTypeInfo, out string marketType)
        {
            // Needs at least three "@@@"-separated parts; with fewer, all three outputs are set to
            // empty and false is returned, so the Odds step navigates nowhere. Example:
            // "m1@@@AH@@@early" gives oddsInfo "m1", oddsTypeInfo "AH" and marketType "early".
            // Because the split is limited to 3 parts, "a@@@b@@@c@@@d" gives marketType "c@@@d".
            if (input.Split(new[] {"@@@"}, StringSplitOptions.None).Length < 3)
            {
                marketType = oddsTypeInfo = oddsInfo = string.Empty;
                return false;
            }

            oddsInfo = input.Split(new[] { "@@@" }, 3, StringSplitOptions.None)[0];
            oddsTypeInfo = input.Split(new[] { "@@@" }, 3, StringSplitOptions.None)[1];
            marketType = input.Split(new[] { "@@@" }, 3, StringSplitOptions.None)[2];
            return true;
        }

        /// <summary>
        /// Backslashes are escaped before quotes, so the backslashes added for quotes are not
        /// doubled again. Example: a'b\ becomes a\'b\\, which fits inside the single-quoted
        /// val('...') argument built in Login. A null value passes through unchanged.
        /// </summary>
        private static string EscapeJsString(string value)
        {
            if (value == null)
                return value;
            return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"");
        }

        private class PreLogin : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunImmediately; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            /// <summary>
            /// With DoLogin this opens the configured URL trimmed at "/en", the same value
            /// Login.RequiredUrl later looks for in the current URL; otherwise it opens the
            /// affiliate URL.
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                    browser.Navigate(StringHelper.TrimStringAfterAndIncluding(autoSurfInfo.Url.OriginalString, "/en"));
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);

                return AutoSurfResult.Success;
            }

            /// <summary>
            /// Without a login this flow has no route to the odds, so the run ends after logging a
            /// request to search manually.
            /// </summary>
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                    return new Login();

                AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, string.Format("Can't access odds. Search manually"));
                return new AutoSurfFinished();
            }
        }


        private class Login : AutoSurfStep
        {
            private List<string> knownUsernameTags = new List<string>() { "log-username", "username" };
            private List<string> knownPasswordTags = new List<string>() { "log-password", "password" };

            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            /// <summary>
            /// Mobile URLs (containing "m.") are switched to http and stripped of "/en" before the
            /// check, so the loaded mobile page can still contain the configured URL trimmed at
            /// "/en".
            /// </summary>
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                if (url.Contains("m."))
                    url = url.Replace("https", "http").Replace("/en", "");
                var foo = url.Contains(StringHelper.TrimStringAfterAndIncluding(autoSurfInfo.Url.OriginalString, "/en"));
                return url.Contains(StringHelper.TrimStringAfterAndIncluding(autoSurfInfo.Url.OriginalString, "/en"));
            }

            public override bool RequiresJQuery
            {
                get { return true; }
            }

            /// <summary>
            /// The branch depends on the configured URL rather than the page now loaded, because
            /// the desktop and mobile login forms are filled in different ways.
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                if (!autoSurfInfo.Url.AbsoluteUri.Contains("m."))
                {
                    // Not mobile
  
                    if (!autoSurfInfo.DoLogin)
                    {
                        // Not logged in
                        browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);
                        return AutoSurfResult.Success;
                    }

                    // If any div's text contains the username, the session is treated as logged
                    // in: AlreadyLoggedIn is reported and SuccessRunNext is returned before any
                    // field is filled.
                    if (browser.Document != null)
                    {
                        if (browser.Document.GetElementsByTagName("div").GetElementsByContainsText(autoSurfInfo.Username).Count > 0)
                        {
                            autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn(); // if username is there, we are already logged in. just update affiliate link and continue
                            return AutoSurfResult.SuccessRunNext;
                         }
                    }

                   // Each input matched on name "username" that has a non-empty id is filled
                   // through a "#id" jQuery selector; inputs without an id are skipped because
                   // that selector cannot address them.
                   var usernameTags = browser.Document.GetElementsByTagName("input").GetElementsByContainsAttribute("name", "username");
                    foreach (GeckoElement usernameTag in usernameTags)
                    {
                        var usernameid = usernameTag.GetAttribute("id");
                        if (!string.IsNullOrEmpty(usernameid))
                            browser.Navigate(JQuery.GetCode(string.Format("#{0}", usernameid), string.Format("val('{0}')", EscapeJsString(autoSurfInfo.Username)))); // Fill out username
                    }

                    // Password inputs are matched on type "password" and filled the same way as
                    // the username fields above.
                    var passwordTags = browser.Document.GetElementsByTagName("input").GetElementsByContainsAttribute("type", "password");
                    foreach (GeckoElement passwordTag in passwordTags)
                    {
                        var passwordid = passwordTag.GetAttribute("id");
                        if (!string.IsNullOrEmpty(passwordid))
                            browser.Navigate(JQuery.GetCode(string.Format("#{0}", passwordid), string.Format("val('{0}')", EscapeJsString(autoSurfInfo.Password))));   // Fill out password
                    }

                    // The login input is clicked only after both fields have been filled, so the
                    // form submits with the values already set.
                    var loginTags = browser.Document.GetElementsByTagName("input").GetElementsByContainsAttribute("id", "login");//Logs in.
                    var loginid = loginTags[0].GetAttribute("id");
                    if (!string.IsNullOrEmpty(loginid))
                        browser.Navigate(JQuery.GetCode(string.Format("#{0}", loginid), "click()"));
                }
                else
                {
                    // Mobile wappotron
                    var usernameCode = JQuery.GetCode("#matterhorn-username", string.Format("val('{0}')", EscapeJsString(autoSurfInfo.Username)));
                    // The mobile form has fixed element ids, so the username, the password and
                    // then the submit click are sent in that order without looking the elements up
                    // first.
                    browser.Navigate(usernameCode); // Fill out username

                    var passwordCode = JQuery.GetCode("#matterhorn-password", string.Format("val('{0}')", EscapeJsString(autoSurfInfo.Password)));
                    browser.Navigate(passwordCode); // Fill out password

                    var loginCode = JQuery.GetCode("#account-login-submit", "click()");
                    browser.Navigate(loginCode);                     // Log in
                }

  
                
                return AutoSurfResult.Success;
            }

            /// <summary>
            /// Only mobile logins continue, to the Accept step; the desktop flow stops here with
            /// the manual-search message.
            /// </summary>
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.Url.AbsoluteUri.Contains("m."))  
                    return new Accept();
                
                // Not mobile

                AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, string.Format("Can't access odds. Search manually"));
                return new AutoSurfFinished();
            }
        }


        private class Accept : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }

            /// <summary>
            /// The step waits until an anchor whose text contains "Agree" appears, and Run then
            /// follows that same anchor.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                if (browser.Document.GetElementsByTagName("a").GetElementByContainsText("Agree") != null) // It has finished logging in 
                {
                    return true;                
                }
                return false;
            }

            public override bool RequiresJQuery
            {
                get { return false; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // The anchor's href is appended to the fixed mobile host, so it is used as a path
                // relative to that host.
                var acceptUrl = browser.Document.GetElementsByTagName("a").GetElementByContainsText("Agree").GetAttribute("href");

                browser.Navigate("http://iwap.dafabet.com/" + acceptUrl);

                return AutoSurfResult.Success;
            }

            /// <summary>
            /// A retry requested by the user restarts at the Event entry point, which GetStep maps
            /// to Sport.
            /// </summary>
            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.Event; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Sport();
            }
        }



        //http://iwap.dafabet.com/menu/League.aspx?eventState=today&sport=2
        private class Sport : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiresJQuery
            {
                get { return false; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            /// <summary>
            /// Maps the sport to the site's numeric sport parameter. AussieRules and RugbyLeague
            /// share one id. Any other sport gives an empty string, which leaves the sport
            /// parameter blank in the built URL.
            /// </summary>
            private string GetSportID(SportEnum sport)
            {
                switch (sport)
                {
                    case SportEnum.Football:
                        return "1";
                    case SportEnum.Basketball:
                        return "4";
                    case SportEnum.IceHockey:
                        return "2";
                    case SportEnum.Baseball:
                        return "5";
                    case SportEnum.Hockey:
                        return "8";
                    case SportEnum.AussieRules:
                    case SportEnum.RugbyLeague:
                        return "26"; // 26 = Aussie rules rugby 
                    case SportEnum.Volleyball:
                        return "3";
                }
                return string.Empty;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // The league-list URL is rebuilt on the current URL trimmed at "/menu". Example:
                // with eventState "today" and Football, the query becomes
                // eventState=today&sport=1.
                var url = StringHelper.TrimStringAfterAndIncluding(currentUrl, "/menu");
                var urlTemplate = url + "/menu/League.aspx?eventState={0}&sport={1}";

                var eventState = "";
                var sportId = GetSportID(autoSurfInfo.Sport);
                // "today" is tested after "early", so an OddsInfo containing both gives "today";
                // an OddsInfo containing neither leaves eventState empty.
                if (autoSurfInfo.OddsInfo.Contains("early"))
                    eventState = "earlyMarket";
                if (autoSurfInfo.OddsInfo.Contains("today"))
                    eventState = "today";

                var navUrl = string.Format(urlTemplate, eventState, sportId);
                browser.Navigate(navUrl);
                
                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.Event; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new League();
            }
        }

        private class League : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiresJQuery
            {
                get { return false; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }


            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // The first anchor whose text contains the event name supplies the league link,
                // which is appended to the current URL trimmed at "League".
                var leagueHref = browser.Document.GetElementsByTagName("a").GetElementByContainsText(autoSurfInfo.Event).GetAttribute("href");

                var url = StringHelper.TrimStringAfterAndIncluding(currentUrl, "League");

                browser.Navigate(url + leagueHref);
                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.Event; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Game();
            }
        }

        private class Game : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiresJQuery
            {
                get { return true; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Game links are found by the participant's name, then narrowed to those whose
                // text also contains the opponent; the href is appended to the current URL trimmed
                // at "match".
                var url = StringHelper.TrimStringAfterAndIncluding(currentUrl, "match");

                // Participant names may carry a suffix such as " (1st Half)" that the bookmaker doesn't show, so it is cut off


                var gameElements = browser.Document.GetElementsByTagName("a").GetElementsByContainsText(StringHelper.TrimStringAfterAndIncluding(autoSurfInfo.Participant," ("));
                var validGameElements = gameElements.Where(g => g.TextContent.Contains(StringHelper.TrimStringAfterAndIncluding(autoSurfInfo.Opponent, " ("))).ToList();
  
                // When several anchors name both teams, the first in document order is followed.
                var gameElementHref = validGameElements[0].GetAttribute("href");

                browser.Navigate(url + gameElementHref);
                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.Event; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Submit();
            }
        }

        private class Submit : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiresJQuery
            {
                get { return true; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            /// <summary>
            /// When a cmdSubmit element exists, the button is clicked and Success is returned.
            /// Without it, SuccessRunNext moves on to Odds using the page already loaded.
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var element = browser.Document.GetElementByName("cmdSubmit");
                if (browser.Document.GetElementByName("cmdSubmit") != null)
                {
                    //Due to laziness using jQuery to find the button.
                    var submitClick = JQuery.GetCode("input[name=cmdSubmit]", "click()");
                    browser.Navigate(submitClick);
                    return AutoSurfResult.Success;
                }
                
                // The odds button does not exist, we are probably on the page where we set dollar probably
                return AutoSurfResult.SuccessRunNext;
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.Event; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Odds();
            }
        }

        //http://iwap.dafabet.com/menu/betodd.aspx?gameId=20152001003&sportId=0&gameType=RB&marketType=early&underover=0
        //http://iwap.dafabet.com/menu/dollarplacebet.aspx?betteam=H&sportid=8&gametype=RB&matchid=20152001003&bettype=H&marketType=early&line=-1&odds=9.65&steps=SetLine
        private class Odds : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiresJQuery
            {
                get { return false; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // match Id is the 'key' to the 'underover' page
                var urlStart = StringHelper.TrimStringAfterAndIncluding(currentUrl, "underover");


                string oddsInfo, oddsTypeInfo, marketType;
                // When OddsInfo has fewer than three "@@@" parts, parsing fails and the step
                // returns Success without navigating anywhere.
                if (ParseOddsInfo(autoSurfInfo.OddsInfo, out oddsInfo, out oddsTypeInfo, out marketType))
                {
 


                    // Anchors are first narrowed by the bet type from OddsInfo found in their
                    // href, then by the betteam parameter chosen for the outcome.
                    IEnumerable<GeckoElement> foundOddsElements = browser.Document.GetElementsByTagName("a").GetElementsByContainsAttribute("href", oddsTypeInfo);
                   
                    //betteam= A,H,X   ||  &marketType=  early,today,inPlay  ||  &bettype= AH,1X2,X/U
                    string searchString = "";
                    if (autoSurfInfo.Outcome == OutcomeEnum.Home)
                    {
                        searchString = "betteam=h";
                    }
                    if (autoSurfInfo.Outcome == OutcomeEnum.Away)
                    {
                        searchString = "betteam=a";
                    }
                    if (autoSurfInfo.Outcome == OutcomeEnum.Draw)
                    {
                        // The href match ignores case, so these strings work with either case
                        // the site uses in its hrefs.
                        searchString = "betteam=X";
                    }
                    // Over uses the same betteam value as Home, and Under the same as Away, so for
                    // totals the bet-type filter above decides that the anchor belongs to the
                    // over/under market.
                    if (autoSurfInfo.Outcome == OutcomeEnum.Over)
                    {
                        searchString = "betteam=h";
                    }
                    if (autoSurfInfo.Outcome == OutcomeEnum.Under)
                    {
                        searchString = "betteam=a";
                    }

                    // IndexOf with OrdinalIgnoreCase lets "betteam=h" match "betteam=H" in an
                    // href.
                    var oddsElements = foundOddsElements.Where(g => g.GetAttribute("href").IndexOf(searchString, StringComparison.OrdinalIgnoreCase) >= 0);

                  
                    // The first anchor left after both filters is followed, its href appended to
                    // the current URL trimmed at "underover".
                    var oddsElementHref = oddsElements.ToList()[0].GetAttribute("href");

                    browser.Navigate(urlStart + oddsElementHref);

                }
                return AutoSurfResult.Success;
            }

            /// <summary>
            /// A user retry of this step re-enters directly at Odds instead of walking the league
            /// and game pages again.
            /// </summary>
            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.Odds; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }

        /// <summary>
        /// Calls the shared jQuery highlighter with empty path and document strings, row tag "tr"
        /// and "td" as the class argument; DiamondSportsbook passes its frame document instead.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            var path = string.Empty;
            var tagName = "tr";
            var className = "td";
            var docString = string.Empty;

            JQuery.HighlightOddsRow(browser, autoSurfInfo, tagName, className, docString, path, success);
        }

        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {
        }
    }
}
