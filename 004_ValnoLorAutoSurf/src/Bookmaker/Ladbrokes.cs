/*
 * Drives an automated browser through the Ladbrokes site as a chain of steps: a pre-login
 * navigation, an optional login, the event page and, for horse racing only, finding and clicking
 * the chosen runner's odds. Each step says when it may start, which page it waits for and which
 * step follows, so the next step is chosen by the step just run. Control passes step to step
 * through GetNextStep until AutoSurfFinished is returned. The horse odds step finds the runner row
 * in its condition check and keeps it in a field for its Run call to use.
 */
using System;
using System.Linq;
using System.Web;
using Gecko;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf.Bookmaker
{
    class Ladbrokes : AutoSurfBookmaker
    {
        public Ladbrokes()
            : base(new ValnoLor.Bookmaker.Ladbrokes())
        {
            AutoSurfSupported = true;
        }

        /// <summary>
        /// Maps a requested starting point to its first step: both Event and Odds start at Event,
        /// which moves on to the horse odds step when needed, and every other type starts at
        /// PreLogin.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.Event)
                return new Event();

            if (autoSurfType == AutoSurfType.Odds)
                return new Event();

            return new PreLogin();
        }

        /// <summary>
        /// Highlights by table row and cell (tr and td), with no outer container and no extra
        /// filter.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            string topContainer = string.Empty;
            string oddsContainer = "tr";
            string odds = "td";
            string additionalFilter = string.Empty;

            JQuery.HighlightOddsRow(browser, autoSurfInfo, oddsContainer, odds, additionalFilter, topContainer, success);
        }

        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {

        }

        #region Steps

        /// <summary>
        /// First step, run at once on any URL, opening either the sports home page for a login or
        /// the bookmaker's affiliate URL.
        /// </summary>
        class PreLogin : AutoSurfStep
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
                if (autoSurfInfo.DoLogin)
                    browser.Navigate("https://sports.ladbrokes.com/en-gb/");
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);

                return AutoSurfResult.Success;
            }

            /// <summary>
            /// Goes on to Login only when a login was asked for; otherwise it goes straight to the
            /// event page.
            /// </summary>
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                    return new Login();

                return new Event();
            }
        }

        /// <summary>
        /// Fills in and submits the login form, or records that the account is already logged in
        /// when no username box is on the page.
        /// </summary>
        class Login : AutoSurfStep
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
            /// Is true only when a login is wanted and neither the username nor the password
            /// element is on the page; a page that still shows either box returns false.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                if (browser.Document.GetElementById("username") == null &&
                   browser.Document.GetElementById("password") == null)
                {
                    if (autoSurfInfo.DoLogin)
                        return true;

                    return false;
                }

                return false;
            }

            public override bool RequiresJQuery
            {
                get { return false; }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // No username box is taken to mean the session is already logged in, so the form
                // is skipped and SuccessRunNext is returned.
                bool logout = browser.Document.GetElementById("username") == null;
                if (logout)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }

                // Each value is escaped with JavaScriptStringEncode so quotes or backslashes in it
                // cannot break the generated val('...') call, and any $rb in the generated code
                // becomes $ because this step has RequiresJQuery set to false.
                string jqueryUsername = JQuery.GetCode("#username", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Username))).Replace("$rb", "$");
                browser.Navigate(jqueryUsername);

                string jqueryPassword = JQuery.GetCode("#password", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Password))).Replace("$rb", "$");
                browser.Navigate(jqueryPassword);

                // Clicks the first button whose data-bind attribute contains "login", after both
                // boxes are filled.
                string jqueryLogin = JQuery.GetCode("button[data-bind*=login]", "click()").Replace("$rb", "$");
                browser.Navigate(jqueryLogin);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Event();
            }
        }

        /// <summary>
        /// Opens the event URL once the page shows it is ready, then goes on to odds only for horse
        /// racing.
        /// </summary>
        class Event : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }

            /// <summary>
            /// When logging in, waits for an element with class icon-deposit, which this code takes
            /// as a sign of a logged-in page; without a login, any element with class button is
            /// enough.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                {
                    if (browser.Document.GetElementsByClassName("icon-deposit").Length > 0)
                        return true;

                    return false;
                }

                if (browser.Document.GetElementsByClassName("button").Length > 0)
                    return true;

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
                browser.Navigate(autoSurfInfo.Url.AbsoluteUri);


                // For every sport except horse racing the odds are not located automatically, so
                // the user is asked to add them by hand.
                if (autoSurfInfo.Sport != Constants.SportEnum.HorseRacing)
                {
                    Log(autoSurfInfo.BookieNr, "Cannot navigate to odds, please verify and add manually.");
                }

                return AutoSurfResult.Success;

            }

            public override AutoSurfType UserRetryStep
            {
                get
                {
                    return AutoSurfType.Event;
                }
            }

            /// <summary>
            /// Horse racing goes on to HorseOdds; every other sport ends here.
            /// </summary>
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.Sport == Constants.SportEnum.HorseRacing)
                {
                    return new HorseOdds();
                }

                return new AutoSurfFinished();
            }
        }

        /// <summary>
        /// Finds the chosen runner's odds on a horse race card, checks them against the expected
        /// odds and clicks them if they are accepted.
        /// </summary>
        class HorseOdds : AutoSurfStep
        {
            /// <summary>
            /// Makes the step show as "Odds".
            /// </summary>
            public override string ToString()
            {
                return "Odds";
            }

            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override bool RequiresJQuery
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// Every Single call throws unless exactly one element matches, so a missing or
            /// repeated race container, runners list or runner name makes this check throw rather
            /// than return false.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var content = browser.Document.GetElementById("content");

                var raceContainer = content.GetElementsByClassName("race-container").Single();
                var runners = raceContainer.GetElementsByClassName("runners").Single();

                var runnerRow = runners.GetElementsByClassName("runner")
                    .Single(el => el.TextContent.StartsWith(autoSurfInfo.Participant));

                // Keeps the runner's parent element, which Run searches for the selection button.
                _runnerRow = runnerRow.Parent;
                return true;
            }

            /// <summary>
            /// Set by RequiredConditionMet and read by Run on the same instance; it stays null
            /// until a runner has been found.
            /// </summary>
            private GeckoElement _runnerRow = null;
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                if (_runnerRow == null)
                {
                    Log(autoSurfInfo.BookieNr, "Cannot find odds, please verify and add manually.");
                }
                else
                {
                    // Reads the price shown in the row's one selection-button and converts it to
                    // decimal odds before checking it.
                    var oddsContainer = _runnerRow.GetElementsByTagName("selection-button").Single();

                    var odds = oddsContainer.GetElementsByClassName("odds-convert").Single();

                    string oddsText = odds.TextContent;
                    decimal oddsEU = OddsUtil.Parse(oddsText);

                    var comparisonResult = VerifyOdds(oddsEU, autoSurfInfo);
                    // Odds rated below AcceptedOdds are not clicked, and the step returns Failed.
                    if (comparisonResult >= Constants.OddsComparisonEnum.AcceptedOdds)
                    {
                        // Button only contains no text, so need get the parent aswell
                        string oddsTag = "div[class=item]:contains({0}) span[class=\"odds-convert\"]";
                        // For a participant named Red Rum the selector becomes
                        // div[class=item]:contains(Red Rum) span[class="odds-convert"], which
                        // clicks that runner's price.
                        string formattedOddsTag = string.Format(oddsTag, autoSurfInfo.Participant);
                        string code = JQuery.GetCodeForClick(formattedOddsTag, string.Empty, false);
                        browser.Navigate(code);

                        return AutoSurfResult.Success;


                    }
                }

                return AutoSurfResult.Failed;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }


        #endregion
    }
}
