/*
 * Drives a BetVictor browser session through a chain of steps. GetStep picks the entry step from
 * an AutoSurfType, and each step's GetNextStep names the one after it: PreLogin, then Login or
 * Event depending on DoLogin, then Odds, then AutoSurfFinished. The steps share no fields. They
 * work only through the RebelBrowser and the AutoSurfInfo passed to each call, which supplies the
 * event URL, the credentials and the element id of the odds. Login posts the page's
 * authenticity_token together with the credentials. Odds reads the price from a data-price
 * attribute, checks it with VerifyOdds and, if it is accepted, runs the link's onclick script in
 * the page.
 */
using System.Collections.Generic;
using Gecko;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf.Bookmaker
{
    internal class BetVictor : AutoSurfBookmaker
    {
        /// <summary>
        /// Wraps the core BetVictor bookmaker in the base class and marks auto-surf as available
        /// for it.
        /// </summary>
        public BetVictor()
            : base(new ValnoLor.Bookmaker.BetVictor())
        {
            AutoSurfSupported = true;
        }

        /// <summary>
        /// Event and Odds map to their own steps; every other type, including the default start,
        /// begins at PreLogin.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            switch (autoSurfType)
            {
                case AutoSurfType.Event:
                    return new Event();
                case AutoSurfType.Odds:
                    return new Odds();
                default:
                    return new PreLogin();
            }
        }

        /// <summary>
        /// Rows are matched as tr and header cells as td. The empty table selector and empty header
        /// condition are passed through unchanged to JQuery.HighlightOddsRow.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            const string tableSelector = "";
            const string rowSelector = "tr";
            const string headerSelector = "td";
            const string headerCondition = "";

            JQuery.HighlightOddsRow(browser, autoSurfInfo, rowSelector, headerSelector, headerCondition, tableSelector, success);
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

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // With login, the event URL is opened and Login then waits for the form token on
                // whatever page loads. Without login, the affiliate URL is opened instead.
                if (autoSurfInfo.DoLogin)
                {
                    browser.Navigate(autoSurfInfo.Url.OriginalString);
                }
                else
                {
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);
                }

                return AutoSurfResult.Success;
            }

            /// <summary>
            /// Without login, Event comes next and navigates to the event URL.
            /// </summary>
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                    return new Login();

                return new Event();
            }
        }

        private class Login : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            /// <summary>
            /// Returns true once at least one input named authenticity_token exists. A null input
            /// list gives false.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var inputList = ((GeckoDomDocument) browser.Document).GetElementsByTagName("input");
                if (inputList != null &&
                    inputList.GetElementsByAttribute("name", "authenticity_token").Count > 0)
                    return true;

                return false;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // An element with id logout is taken as a live session. AlreadyLoggedIn is
                // reported and the step succeeds; the next step is still Odds.
                var logoutDiv = ((GeckoDomDocument) browser.Document).GetElementById("logout");
                if (logoutDiv != null)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.Success;
                }

                // Takes index 0, relying on RequiredConditionMet having found at least one such
                // input.
                var token = ((GeckoDomDocument) browser.Document).GetElementsByTagName("input").GetElementsByAttribute("name", "authenticity_token")[0];
                var tokenValue = token.Attributes["value"].TextContent;

                // Token, username and password are URL-encoded here. The utf8 check mark is sent
                // unencoded.
                var keyValues = new Dictionary<string, string>
                    {
                        {"utf8", "✓"},
                        {"authenticity_token", System.Web.HttpUtility.UrlEncode(tokenValue)},
                        {"username", System.Web.HttpUtility.UrlEncode(autoSurfInfo.Username)},
                        {"password", System.Web.HttpUtility.UrlEncode(autoSurfInfo.Password)},
                    };

                // Posts to the fixed BetVictor login address and passes the event URL as the
                // second argument.
                browser.NavigateAndPost("https://www.betvictor.com/sports/en/login", autoSurfInfo.Url.OriginalString, keyValues);

                return AutoSurfResult.Success;
            }

            /// <summary>
            /// Login goes straight to Odds and skips Event. Odds waits for the odds element and the
            /// logout element on whatever page follows the post.
            /// </summary>
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Odds();
            }
        }

        private class Event : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            /// <summary>
            /// Opens the event URL; Odds then waits for the odds element on that page.
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                browser.Navigate(autoSurfInfo.Url.OriginalString);
                return AutoSurfResult.Success;
            }


            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Odds();
            }
        }


        private class Odds : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            /// <summary>
            /// Ready only when the element whose id is OddsInfo exists. When logging in, the logout
            /// element must also be present, so odds are not read before the session shows as
            /// logged in.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var spanWithOdds = ((GeckoDomDocument)browser.Document).GetElementById(autoSurfInfo.OddsInfo);
                if (spanWithOdds != null)
                {
                    if (autoSurfInfo.DoLogin)
                    {
                        var logoutDiv = ((GeckoDomDocument) browser.Document).GetElementById("logout");
                        return (logoutDiv != null);
                    }
                    else
                    {
                        return true;
                    }
                }

                return false;
            }


            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // The element is looked up again at run time; if it is missing, the failure is
                // logged with the participant name.
                var spanWithOdds = ((GeckoDomDocument)browser.Document).GetElementById(autoSurfInfo.OddsInfo);
                if (spanWithOdds == null)
                {
                    Log(autoSurfInfo.BookieNr, string.Format("Failed to find odds for {0}", autoSurfInfo.Participant));
                    return AutoSurfResult.Failed;
                }

                decimal odds;
                // The raw price in data-price is turned into decimal odds by
                // OddsUtil.TryParseToEU. An unparseable value is logged and the step fails.
                string oddsValue = spanWithOdds.Attributes["data-price"].NodeValue;
                if (!OddsUtil.TryParseToEU(oddsValue, out odds))
                {
                    Log(autoSurfInfo.BookieNr, string.Format("Failed to parse {0} to decimal odds", oddsValue));
                    return AutoSurfResult.Failed;
                }

                var verifyOdds = VerifyOdds(odds, autoSurfInfo);

                // Only Ok and BetterThanSoftLimitOk go on to the bet link. Any other comparison
                // result returns Failed with no log entry here.
                if (verifyOdds == Constants.OddsComparisonEnum.Ok ||
                    verifyOdds == Constants.OddsComparisonEnum.BetterThanSoftLimitOk)
                {
                    var link = spanWithOdds.GetElementsByTagName("a")[0];
                    // Uses the onclick of the first anchor inside the odds element and strips
                    // "return " so the call can sit inside void(...). For example, "return f(1)"
                    // becomes "javascript:void( f(1) )".
                    var onclick = link.Attributes["onclick"].NodeValue.Replace("return ", "");

                    string url = string.Format("javascript:void( {0} )", onclick);
                    browser.Navigate(url);

                    return AutoSurfResult.Success;
                }

                return AutoSurfResult.Failed;
            }


            /// <summary>
            /// Odds is the last step and always leads to AutoSurfFinished.
            /// </summary>
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }
    }
}
