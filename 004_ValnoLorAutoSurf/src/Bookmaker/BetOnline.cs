/*
 * Drives a Gecko-based browser through a bookmaker site as a chain of nested AutoSurfStep classes,
 * where each step's GetNextStep returns the next one. With DoLogin set the chain runs PreLogin,
 * Login, GoToHome, GoToSportsAfterLogin, Event, Odds; without it, PreLogin goes to GoToSports and
 * then to Event. Each step declares when it may run through StartType, RequiredUrl and
 * RequiredConditionMet, and acts in Run. The shared AutoSurfInfo carries credentials, sport, event
 * and odds targets between steps. Odds checks the shown price with VerifyOdds, selects it when
 * accepted, and ends the chain with AutoSurfFinished.
 */
using Gecko;
using Gecko.JQuery;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;
using System;
using System.Linq;
using Gecko.ValnoLor;
using Newtonsoft.Json.Linq;

namespace ValnoLor.AutoSurf.Bookmaker
{
    internal class BetOnline : AutoSurfBookmaker
    {
        public BetOnline()
            : base(new ValnoLor.Bookmaker.BetOnline())
        {
            AutoSurfSupported = true;
        }

        /// <summary>
        /// Maps a requested starting point to a fresh step: Event and Odds resume mid-chain, and
        /// any other AutoSurfType restarts at PreLogin. Each call builds a new instance, so a
        /// resumed Event starts with its counter at zero.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.Event)
                return new Event();
            else if (autoSurfType == AutoSurfType.Odds)
                return new Odds();
            else
                return new PreLogin();
        }

        /// <summary>
        /// Passes tr as the parent tag and td as the next tag, with an empty title selector and no
        /// trailing action. Odds in this file colors its row directly and does not call this
        /// method.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            var titleElement = string.Empty;
            var parentTag = "tr";
            var nextTag = "td";
            var lastAction = string.Empty;
            
            JQuery.HighlightOddsRow(browser, autoSurfInfo, parentTag, nextTag, lastAction, titleElement, success);
        }

        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {
        }

        /// <summary>
        /// Escapes a value for a single-quoted JavaScript string. Backslashes are doubled first and
        /// quotes escaped second, so the backslashes added for quotes are not doubled again; for
        /// example a'b\c becomes a\'b\\c. Null is returned unchanged.
        /// </summary>
        private static string EscapeJsString(string value)
        {
            if (value == null)
                return value;

            return value.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        private class PreLogin : AutoSurfStep
        {
            public override string ToString()
            {
                return "PreLogin";
            }

            public override StartType StartType
            {
                get { return StartType.RunImmediately; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            /// <summary>
            /// With login, opens the site's domain, which Login's RequiredUrl then expects in the
            /// URL; otherwise opens the affiliate URL. GetNextStep branches on the same DoLogin
            /// flag.
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                    browser.Navigate(autoSurfInfo.DomainInfo.Domain);
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                    return new Login();
                else
                    return new GoToSports();
            }
        }

        private class GoToSports : AutoSurfStep
        {
            public override string ToString()
            {
                return "GoToSports";
            }

            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            /// <summary>
            /// This no-login path opens LoginURL before Event, and Event's condition does not ask
            /// for the logout button when DoLogin is false.
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.LoginURL);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Event();
            }
        }

        private class Login : AutoSurfStep
        {
            public override string ToString()
            {
                return "Login";
            }

            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // Login waits until the current URL contains the configured domain that PreLogin
                // opened.
                return url.Contains(autoSurfInfo.DomainInfo.Domain);
            }

            /// <summary>
            /// The snippets in Run call the page's global jQuery after the $rb replacement, so no
            /// injected copy is requested.
            /// </summary>
            public override bool RequiresJQuery
            {
                get
                {
                    return false;
                }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                if (!autoSurfInfo.DoLogin)
                {
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);
                    return AutoSurfResult.Success;
                }

                // A logout button on the page is taken as an existing session: the form is
                // skipped, AlreadyLoggedIn is reported and SuccessRunNext is returned instead of
                // Success.
                var alreadyLoginIn = browser.Document.GetElementById("logoutBtn") != null;

                if (alreadyLoginIn)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }
                else 
                {
                    // Each GetCode snippet has $rb rewritten to jQuery and is handed to Navigate
                    // in turn: fill the customer id, focus the password field, fill the password,
                    // then click submit, so both fields are set before the form is sent.
                    var jqueryCode = JQuery.GetCode("#CustomerID", string.Format("val('{0}')", EscapeJsString(autoSurfInfo.Username))).Replace("$rb", "jQuery");
                    browser.Navigate(jqueryCode);

                    jqueryCode = JQuery.GetCode("#Password", "focus()").Replace("$rb", "jQuery");
                    browser.Navigate(jqueryCode);

                    jqueryCode = JQuery.GetCode("#Password", string.Format("val('{0}')", EscapeJsString(autoSurfInfo.Password))).Replace("$rb", "jQuery");
                    browser.Navigate(jqueryCode);


                    jqueryCode = JQuery.GetCode("#button-submit-login", "click()").Replace("$rb", "jQuery");
                    browser.Navigate(jqueryCode);

                    return AutoSurfResult.Success;
                }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new GoToHome();
            }
        }

        private class GoToHome : AutoSurfStep
        {
            public override string ToString()
            {
                return "GoToHome";
            }

            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // After login, moves to a fixed home page that does not depend on DomainInfo.
                browser.Navigate("http://www.betonline.ag/");

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new GoToSportsAfterLogin();
            }
        }

        private class GoToSportsAfterLogin : AutoSurfStep
        {
            public override string ToString()
            {
                return "GoToSports";
            }

            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Runs the page script's Redirect function with the sportsbook path through a
                // javascript: URL, so it depends on the page loaded by GoToHome defining Redirect.
                browser.Navigate("javascript:void( Redirect('/sportsbook') )");

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Event();
            }
        }

        private class Event : AutoSurfStep
        {
            /// <summary>
            /// Counts how often RequiredConditionMet got past its page checks; it is per instance
            /// and starts again at zero for each new Event.
            /// </summary>
            int counter = 0;

            public override string ToString()
            {
                return "Event";
            }

            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiresJQuery
            {
                get { return false; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Ready when a session is shown or no login is wanted, and more than one topNav
                // element exists. Because of short-circuiting, counter only grows once those
                // checks pass: it reads 0, then 1, then 2, so the third passing check returns
                // true.
                return (browser.Document.GetElementById("logoutBtn") != null 
                    || !autoSurfInfo.DoLogin) 
                    && browser.Document.GetElementsByClassName("topNav").Length > 1 
                    && counter++ > 1;
            }
            
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // The sport id is the single key whose mapped value equals the requested sport;
                // Single throws if no key or several keys match. The event name is the text before
                // the first hyphen of Event, passed through TrimStringAfterAndIncluding with that
                // id and then trimmed.
                var map = ValnoLor.Bookmaker.BetOnline.GetSportMapping();

                var sportId = map.Where(kv => kv.Value == autoSurfInfo.Sport).Single().Key;
                var eventName = autoSurfInfo.Event.Split('-').First().TrimStringAfterAndIncluding(sportId).Trim();

                // Clicks go through JQueryExecutor on the browser window. The first click targets
                // the link whose cfg attribute names the sport as level1, and the second the link
                // naming both the sport and the event as level2, in that order.
                var jqueryExecutor = new JQueryExecutor(browser.Window);

                var jqueryCode = "$(\"a[cfg*='level1:'" + sportId + "'}']\").click()";
                jqueryExecutor.ExecuteJQuery(jqueryCode);

                jqueryCode = "$(\"a[cfg*='level1:'" + sportId + "',level2:'" + eventName + "'}']\").click()";
                jqueryExecutor.ExecuteJQuery(jqueryCode);


                return AutoSurfResult.Success;
            }

            /// <summary>
            /// A user retry restarts at Event, which GetStep maps back to this class.
            /// </summary>
            public override AutoSurfType UserRetryStep
            {
                get
                {
                    return AutoSurfType.Event;
                }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Odds();
            }
        }

        private class Odds : AutoSurfStep
        {
            public override string ToString()
            {
                return "Odds";
            }

            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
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
            /// The odds table counts as loaded when some td has a class containing both col_rotno
            /// and bdevtt. Any exception thrown while the document is still changing counts as not
            /// ready.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                try
                {
                    return browser.Document.GetElementsByTagName("td")
                        .GetElementsByContainsAttribute("class", "col_rotno")
                        .ToRbCollection().GetElementsByContainsAttribute("class", "bdevtt").Count > 0;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var betType = "";

                // Maps the odds type to the marker searched for in each input's value: Threeway
                // and Win map to ML, AsianHandicap to S, OverUnder to TT. Any other type fails
                // before the page is touched.
                switch (autoSurfInfo.OddsType)
                {
                    case "Threeway":
                    case "Win":
                        betType = "ML";
                        break;
                    case "AsianHandicap":
                        betType = "S";
                        break;
                    case "OverUnder":
                        betType = "TT";
                        break;
                    default:
                        return AutoSurfResult.Failed;
                }

                // //tr[td[@class='col_rotno bdevtt'][text()='E101']]/td/input[contains(@value,'|ML')]
                var xpath = string.Format("//tr[td[@class='col_rotno bdevtt'][text()='{0}']]/td/input[contains(@value,'|{1}')]", autoSurfInfo.OddsInfo, betType);

                // Collects td cells whose class is exactly col_rotno bdevtt and picks the one
                // whose text equals OddsInfo. It then takes the first input in that cell's parent
                // whose value contains the marker; First throws when none matches.
                var elements = browser.Document.GetElementsByTagName("tr")
                    .GetElementsByTagName("td")
                    .ToRbCollection().GetElementsByAttribute("class", "col_rotno bdevtt")
                    .ToRbCollection();

                var el = elements.GetElementByExactText(autoSurfInfo.OddsInfo);

                var input = el.Parent.GetElementsByTagName("input").ToRbCollection().GetElementsByContainsAttribute("value", betType).First() as GeckoHtmlElement;

                var tr = input.Parent.Parent;

                // The row is painted red as soon as it is found and repainted lime below only when
                // the odds are accepted, so a red row marks a found but unselected price.
                tr.SetAttribute("style", "background: red");

                // The input's cfg attribute holds JSON, and selObj.tmId gives the participant.
                // That participant must equal the expected one unless the bet is OverUnder or the
                // outcome is Over.
                var cfg = JObject.Parse(input.Attributes["cfg"].TextContent);

                var participant = (string)cfg["selObj"]["tmId"];

                if (autoSurfInfo.OddsType != "OverUnder" && autoSurfInfo.Outcome != OutcomeEnum.Over && participant != autoSurfInfo.Participant)
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, string.Format("Wrong participant name, excpected {0}, but found {1}", autoSurfInfo.Participant, participant));
                    return AutoSurfResult.Failed;
                }

                var odds = new decimal(99);

                try
                {
                    // dorg from the same JSON is read as the decimal price; a missing or
                    // unconvertible value is logged and fails the step.
                    var eurOdds = (Decimal)cfg["dorg"];
                    odds = eurOdds;
                }
                catch (Exception)
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, string.Format("Failed to parse {0} to decimal odds", cfg["dorg"]));

                    return AutoSurfResult.Failed;
                }
                

                var isOddsAccepted = AutoSurfBookmaker.VerifyOdds(odds, autoSurfInfo);

                // Acceptance relies on enum order: any VerifyOdds result at or above SortOfEqual
                // counts. The input and the straightALink element are clicked only when logging
                // in; without login the row is only recolored.
                var shouldClick = isOddsAccepted >= OddsComparisonEnum.SortOfEqual;
                if (shouldClick && autoSurfInfo.DoLogin)
                {
                    input.Click();

                    ((GeckoDomDocument)browser.Document).GetHtmlElementById("straightALink").Click();
                }

                if (shouldClick)
                    tr.SetAttribute("style", "background: lime");

                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get
                {
                    return AutoSurfType.Odds;
                }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }
    }    
}
