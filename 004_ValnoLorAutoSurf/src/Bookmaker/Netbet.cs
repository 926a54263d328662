/*
 * Runs the same step chain for a site whose event pages are reached through a goto.aspx link built
 * from a line id. AutoSurfData parsed from OddsInfo supplies that line id, both for the link
 * GetUrl builds and for finding the price element. PreLogin opens either the line link (when
 * logging in) or the affiliate URL. Login then fills the header login form, or Event opens the
 * line link, and both continue to Odds. Odds finds the element whose onclick call carries the line
 * id, reads the price from that call's arguments and passes or fails the run by VerifyOdds,
 * without clicking anything.
 */
using System;
using System.Globalization;
using System.Linq;
using Gecko;
using Gecko.Collections;
using Gecko.DOM;
using ValnoLor.Bookmaker;
using ValnoLor.Bookmaker.OddsProvider.SBTech;
using ValnoLor.Common;
using ValnoLor.Logging;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf.Bookmaker
{
    class Netbet : AutoSurfBookmaker
    {
        /// <summary>
        /// Static and shared by all step instances. PreLogin.Run rebuilds it from OddsInfo; GetUrl
        /// and Odds read the bet data from their own run's AutoSurfInfo instead.
        /// </summary>
        static AutoSurfData _autoSurfData;

        public Netbet() : base(new ValnoLor.Bookmaker.Netbet()) { AutoSurfSupported = true; }

        /// <summary>
        /// RedrinkStep re-enters at Event, OddsStep at Odds, and anything else starts over at
        /// PreLogin. Odds names OddsStep as its retry, so a retry there only searches for and
        /// re-reads the price.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.RedrinkStep)
                return new Event();
            if (autoSurfType == AutoSurfType.OddsStep)
                return new Odds();

            return new PreLogin();
        }

        static string GetUrl(AutoSurfInfo autoSurfInfo)
        {
            return String.Format("http://" + autoSurfInfo.DomainInfo.Domain.Replace("www", "sport") + "/goto.aspx?LineID={0}", new AutoSurfData(autoSurfInfo.OddsInfo).LineId);
        }

        /// <summary>
        /// Passes row tag tr, cell tag td, an empty document expression and no extra script to the
        /// shared helper.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            string document = string.Empty;
            string extraCode = string.Empty;
            const string containerType = "tr";
            const string rowType = "td";

            JQuery.HighlightOddsRow(browser, autoSurfInfo, containerType, rowType, extraCode, document, success);

        }

        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {
            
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
            /// _autoSurfData is built from OddsInfo before navigating.
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                _autoSurfData = new AutoSurfData(autoSurfInfo.OddsInfo);

                // With login, the line link opens the event page on the sport host first, so Login
                // finds the header form there. Without login, the affiliate URL is opened and
                // Event navigates to the line link afterwards.
                if (autoSurfInfo.DoLogin)
                {
                    browser.Navigate(GetUrl(autoSurfInfo));
                }
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                AutoSurfStep result;
                if (!autoSurfInfo.DoLogin)
                    result = new Event();
                else
                    result = new Login();

                return result;
            }
        }

        private class Login : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            /// <summary>
            /// Counts the account as logged in when the element with id BalanceDropdownElement has
            /// any child nodes.
            /// </summary>
            bool AlreadyLoggedIn(RebelBrowser browser)
            {
                return ((GeckoDomDocument)browser.Document).GetElementById("BalanceDropdownElement")
                    .ChildNodes.Any();
            }

            /// <summary>
            /// Accepts only URLs on the sport host that GetUrl produces, so Login does not run on
            /// any other page.
            /// </summary>
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return url.Contains("sport.netbet");
            }

            public override bool RequiresJQuery
            {
                get { return true; }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // When a session already exists, the bookmaker is told through AlreadyLoggedIn,
                // and SuccessRunNext moves on to Odds without touching the form.
                if (AlreadyLoggedIn(browser))
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }
                // Each field is focused before its value is set, and the fields are filled in page
                // order before the button is clicked. The values are put inside single quotes, with
                // backslashes and quotes escaped.
                string navigateString = JQuery.GetCode("#NewHeaderUsername", "focus()");
                browser.Navigate(navigateString);

                navigateString = JQuery.GetCode("#NewHeaderUsername", String.Format("val('{0}')", autoSurfInfo.Username.Replace("\\", "\\\\").Replace("'", "\\'")));
                browser.Navigate(navigateString);

                navigateString = JQuery.GetCode("#NewHeaderPassword", "focus()");
                browser.Navigate(navigateString);

                navigateString = JQuery.GetCode("#NewHeaderPassword", String.Format("val('{0}')", autoSurfInfo.Password.Replace("\\", "\\\\").Replace("'", "\\'")));
                browser.Navigate(navigateString);

                // The click follows both focus-and-set pairs, so the button submits the values
                // just written. RequiresJQuery is true for this step.
                navigateString = JQuery.GetCode("#NewHeaderLoginButton", "click()");
                browser.Navigate(navigateString);

                return AutoSurfResult.Success;
            }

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

            public override bool RequiresJQuery
            {
                get { return false; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // Event runs only while the browser is on a URL containing the sport host name.
                if (url.Contains("sport.netbet"))
                    return true;

                return false;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Opens the line link; this is also where RedrinkStep retries re-enter.
                browser.Navigate(GetUrl(autoSurfInfo));
                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.RedrinkStep; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Odds();
            }
        }

        private class Odds : AutoSurfStep
        {
            /// <summary>
            /// Set by RequiredConditionMet when it finds the price element, and read by Run on the
            /// same instance. The condition check must therefore succeed before Run uses it.
            /// </summary>
            GeckoElement _oddsElem;

            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                try
                {
                    // Derives the id used on the page from LineId: leading 'R' and 'Q' characters
                    // are stripped and everything from the first underscore is dropped. For
                    // example, "R12345_1" becomes "12345".
                    string lineId = new AutoSurfData(autoSurfInfo.OddsInfo).LineId.TrimStart('R', 'Q');
                    if (lineId.Contains("_"))
                        lineId = lineId.Substring(0, lineId.IndexOf('_'));

                    // Searches dl elements first and li elements second, keeping the first element
                    // in each whose onclick text contains the id.
                    var oddsContainer = ((GeckoDomDocument)browser.Document).GetElementsByTagName("dl").GetElementsByContainsAttribute("onclick", lineId);

                    if(oddsContainer.Count > 0)
                    {
                        _oddsElem = oddsContainer[0];
                        return true;
                    }

                    oddsContainer = ((GeckoDomDocument)browser.Document).GetElementsByTagName("li").GetElementsByContainsAttribute("onclick", lineId);

                    if (oddsContainer.Count > 0)
                    {
                        _oddsElem = oddsContainer[0];
                        return true;
                    }

                    return false;
                }
                catch
                {
                    // Any exception while parsing OddsInfo or reading the document is reported as
                    // false, so the step keeps waiting instead of failing.
                    return false;
                }
                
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
                try
                {
                    string onClick = _oddsElem.GetAttribute("onclick");
                    // The price is a positional argument of the onclick call: the fifth
                    // comma-separated field for addOdd and the fourth for addQAOdd. For
                    // addOdd(1,2,3,4,2.5,6), the split gives "addOdd(1", "2", "3", "4", "2.5",
                    // "6)", and arr[4] is "2.5".
                    string[] arr = onClick.Split(',');

                    string odds = "[NOT FOUND]";
                    if (onClick.StartsWith("addOdd"))
                    {
                        odds = arr[4];
                    }
                    else if (onClick.StartsWith("addQAOdd"))
                    {
                        odds = arr[3];
                    }

                    // Invariant culture reads '.' as the decimal point whatever the machine
                    // locale. An unknown call name leaves "[NOT FOUND]", which fails to parse and
                    // lands in the catch below.
                    decimal currentOdds = decimal.Parse(odds, CultureInfo.InvariantCulture);


                    var result = VerifyOdds(currentOdds, autoSurfInfo);
                    // Returns Success only for comparison results ranked at or above
                    // LARGERTHANEXPECTEDODDS; any other result fails the run.
                    if (result >= Constants.OddsComparisonEnum.LARGERTHANEXPECTEDODDS)
                        return AutoSurfResult.Success;

                    return AutoSurfResult.Failed;
                }
                catch
                {
                    // Any error while reading or parsing the price is logged at error level with a
                    // request for manual verification, and the step fails.
                    Log(autoSurfInfo.BookieNr, "Verify odds manually", LogLevel.ERROR);
                    return AutoSurfResult.Failed;
                }
            }

            /// <summary>
            /// A user retry re-enters at Odds through GetStep and searches for the price element
            /// again.
            /// </summary>
            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.OddsStep; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }

    }
}
