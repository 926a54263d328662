/*
 * Drives a browser through one bookmaker's pages as a chain of steps: open a start page,
 * optionally log in, open the event page, select an element named by the odds data, then check and
 * click the requested odds. Each step's GetNextStep creates the next one, so a full run goes
 * PreLogin, Login (only when DoLogin is set), Event, Market, Odds and then AutoSurfFinished. The
 * steps keep no fields of their own. Everything they need comes from AutoSurfInfo, whose OddsInfo
 * JSON is deserialized into CoralAutosurfData separately by Market and by Odds. Page actions are
 * script text built by JQuery.GetCode and handed to browser.Navigate.
 */
using System;
using System.Diagnostics;
using static ValnoLor.Bookmaker.Coral;
using static ValnoLor.Bookmaker.Marathonbet;
using ValnoLor.Common;
using ValnoLor.Logging;
using Newtonsoft.Json;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf.Bookmaker
{
    /// <summary>
    /// Wraps the bookmaker object of the same name from ValnoLor.Bookmaker and enables auto surf
    /// for it.
    /// </summary>
    internal class Coral : AutoSurfBookmaker
    {
        public Coral()
            : base(new ValnoLor.Bookmaker.Coral())
        {
            AutoSurfSupported = true;
        }

        /// <summary>
        /// Chooses where a run starts: EventOdds starts at Event, Odds jumps straight to the Odds
        /// step, and any other AutoSurfType runs the whole chain from PreLogin.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.EventOdds)
            {
                return new Event();
            }
            else if (autoSurfType == AutoSurfType.Odds)
            {
                return new Odds();
            }

            return new PreLogin();
        }

        /// <summary>
        /// Passes "tr" as the row selector, "td" as the previous-odds selector, and empty
        /// current-odds and selection-key values to the shared JQuery.HighlightOddsRow. The Odds
        /// step calls this twice: first with false, then with the verification result.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            var oddsSelectionKeyValue = string.Empty;
            var oddsRow = "tr";
            var previousOdds = "td";
            var currentOdds = string.Empty;

            JQuery.HighlightOddsRow(browser, autoSurfInfo, oddsRow, previousOdds, currentOdds, oddsSelectionKeyValue, success);
        }

        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {
        }


        /// <summary>
        /// First step of a full run. It starts at once without waiting for a page, and it accepts
        /// any URL.
        /// </summary>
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

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // With DoLogin the event URL itself is opened, because Login requires the browser
                // to be on exactly that URL. Without DoLogin the affiliate URL is opened, and
                // Event navigates onward from there.
                if(autoSurfInfo.DoLogin)
                    browser.Navigate(autoSurfInfo.Url.OriginalString);
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                    return new Login();
                else
                    return new Event();
            }
        }

        /// <summary>
        /// Runs after the document completes, and only when the current URL equals
        /// Url.OriginalString character for character.
        /// </summary>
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
                return url.Equals(autoSurfInfo.Url.OriginalString);
            }

            public override bool RequiresJQuery
            {
                get { return false ; }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // A page with no element of class login-button counts as logged in.
                // AlreadyLoggedIn is reported and SuccessRunNext moves on without filling the
                // form.
                var alreadyLoggedOn = browser.Document.GetElementsByClassName("login-button").Length == 0;
                if (alreadyLoggedOn)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }

                // JsonConvert.ToString with a single-quote delimiter turns the user name into a
                // quoted, escaped script literal, so ab'c becomes 'ab\'c' and cannot end the
                // string early. Replacing $rb with $ makes the generated script call $ instead.
                var navigateValue = JQuery.GetCode("#top-login", string.Format("val({0})", JsonConvert.ToString(autoSurfInfo.Username, '\''))).Replace("$rb", "$");
                browser.Navigate(navigateValue);

                navigateValue = JQuery.GetCode("#top-password", string.Format("val({0})", JsonConvert.ToString(autoSurfInfo.Password, '\''))).Replace("$rb", "$");
                browser.Navigate(navigateValue);

                // Sent after both fields are filled; clicks buttons whose class contains
                // login-button.
                navigateValue = JQuery.GetCode("button[class*=login-button]", "click()").Replace("$rb", "$");
                browser.Navigate(navigateValue);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Event();
            }
        }

        private class Event : AutoSurfStep
        {
            public override string ToString()
            {
                return "Event";
            }

            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiresJQuery
            {
                get { return false; }
            }

            /// <summary>
            /// The literal text "EventOdds" is accepted outright. Otherwise a login run must still
            /// be on the exact event URL, while a run without login accepts any page, such as
            /// wherever the affiliate URL led.
            /// </summary>
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                if(url.Equals(AutoSurfType.EventOdds.ToString()))
                    return true;
                else if(autoSurfInfo.DoLogin)
                    return url.Equals(autoSurfInfo.Url.OriginalString);
                else
                    return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // currentUrl must be an absolute URI, or the Uri constructor throws. A login run
                // is already on the event page, so in both cases navigation is skipped with
                // SuccessRunNext.
                var currentUri = new Uri(currentUrl);
                if (currentUri.Equals(autoSurfInfo.Url) ||
                    autoSurfInfo.DoLogin)
                    return AutoSurfResult.SuccessRunNext;

                // Otherwise the event page is opened. Market, which starts after a document
                // completes, then works on that page.
                browser.Navigate(autoSurfInfo.Url.OriginalString);

                return AutoSurfResult.Success;
            }

            /// <summary>
            /// Maps a user retry to GetStep's EventOdds branch, which restarts at Event.
            /// </summary>
            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.EventOdds; }
            }
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Market();
            }
        }

        private class Market : AutoSurfStep
        {
            public override string ToString()
            {
                return "Market";
            }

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
                // Prints each candidate URL to debug output. Apart from the "EventOdds" text, only
                // the exact event URL qualifies.
                Debug.WriteLine(url);
                if (url.Equals(AutoSurfType.EventOdds.ToString()))
                    return true;
                
                return url.Equals(autoSurfInfo.Url.OriginalString);
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // OddsInfo must deserialize to CoralAutosurfData. Its OddsTypeCode, as text, is
                // the id of the element to click.
                var coralData = JsonConvert.DeserializeObject<CoralAutosurfData>(autoSurfInfo.OddsInfo);

                var oddsButton = browser.Document.GetElementById(coralData.OddsTypeCode.ToString());
                // If no element has that id, nothing is clicked and the step still reports
                // Success.
                if (oddsButton == null)
                    return AutoSurfResult.Success;

                // This is a substring test on the class text: any class containing "selected"
                // means the element is left alone rather than clicked again.
                if (oddsButton.Attributes["class"].NodeValue.Contains("selected"))
                    return AutoSurfResult.Success;

                // The jQuery id selector is "#" followed by OddsTypeCode, the same id looked up
                // above.
                var navigateValue = JQuery.GetCode("#" + coralData.OddsTypeCode, "click()").Replace("$rb", "$");
                browser.Navigate(navigateValue);

                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.EventOdds; }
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

            /// <summary>
            /// Polled until some div's id contains the odds type. That type is OddsCode cut before
            /// its last underscore, so "a_b_7" gives "a_b". An OddsCode without an underscore makes
            /// LastIndexOf return -1 and Substring throw.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var coralData = JsonConvert.DeserializeObject<CoralAutosurfData>(autoSurfInfo.OddsInfo);
                var oddsType = coralData.OddsCode.Substring(0, coralData.OddsCode.LastIndexOf("_"));
                return browser.Document.GetElementsByTagName("div").GetElementsByContainsAttribute("id", oddsType).Count > 0;
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Marks the row as unsuccessful first, so either Failed return below leaves it
                // marked that way.
                autoSurfInfo.AutoSurfBookmaker.HighlightOddsRow(browser, autoSurfInfo, false);
                
                var coralData = JsonConvert.DeserializeObject<CoralAutosurfData>(autoSurfInfo.OddsInfo);
                var oddsType = coralData.OddsCode.Substring(0, coralData.OddsCode.LastIndexOf("_"));
                 
                // Repeats the condition's lookup; if nothing matches now, the step fails.
                var oddsElements = browser.Document.GetElementsByTagName("div").GetElementsByContainsAttribute("id", oddsType);
                if (oddsElements.Count == 0)
                {
                    return AutoSurfResult.Failed;
                }

                // Only the first matching div is used, and the first odds-decimal element inside
                // it supplies the price text.
                var oddsElement = oddsElements[0];
                var odds = oddsElement.GetElementsByClassName("odds-decimal");
                var decimalOdds = odds[0].TextContent;
                decimal decimalOddsValue;
                // TryParseToEU turns the text into a decimal price. Unparsable text is logged with
                // the BookieNr and fails the step.
                if (!OddsUtil.TryParseToEU(decimalOdds, out decimalOddsValue))
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, string.Format("Failed to parse {0} to decimal odds", decimalOdds));
                    return AutoSurfResult.Failed;
                }

                var result = AutoSurfBookmaker.VerifyOdds(decimalOddsValue, autoSurfInfo);
                // Relies on the order of OddsComparisonEnum values: BetBetterOddsWarnAboutChange
                // and every value after it count as success, which is then passed to the second
                // highlight.
                var success = result >= Constants.OddsComparisonEnum.BetBetterOddsWarnAboutChange;
                autoSurfInfo.AutoSurfBookmaker.HighlightOddsRow(browser, autoSurfInfo, success);
                
                // Clicks the first div, in document order, whose id contains oddsType. The click
                // is sent whether or not verification succeeded.
                var navigateValue = JQuery.GetCode(string.Format("div[id*={0}]", oddsType), "first().click()");
                browser.Navigate(navigateValue.Replace("$rb", "$"));

                return AutoSurfResult.Success;
            }

            /// <summary>
            /// A user retry re-enters directly at the Odds step through GetStep.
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
    }   
}
