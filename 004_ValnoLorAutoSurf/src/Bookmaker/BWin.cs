/*
 * Drives a browser through a betting site as a chain of steps: GetStep picks the entry step for a
 * run type, and each step's GetNextStep hands back the one that follows, ending in
 * AutoSurfFinished. A full run goes PreLogin, then Login or Event, then ChangeMarket and Odds,
 * while test runs enter at Event or Odds directly. Each step's StartType says whether it runs at
 * once, after the document completes, or once RequiredConditionMet returns true. Page work is done
 * by reading the Gecko DOM directly or by navigating to script code from JQuery.GetCode, with
 * "$rb" swapped for "$" before each navigation. Odds decides whether to click an odds cell by
 * checking the parsed odds and, for handicap or over/under markets, the shown limit against
 * autoSurfInfo.
 */
using System;
using ValnoLor.AutoSurf;
using Gecko;
using ValnoLor.Common;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using ValnoLor.Logging;
using Gecko.Collections;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf.Bookmaker
{
    internal class BWin : AutoSurfBookmaker
    {
        /// <summary>
        /// The base class receives the matching ValnoLor.Bookmaker object, and the flag marks this
        /// site as able to run the step chain.
        /// </summary>
        public BWin() : base(new ValnoLor.Bookmaker.BWin())
        {
            this.AutoSurfSupported = true;
        }

        /// <summary>
        /// TestEvent enters at Event and TestOdds at Odds, skipping login; every other type starts
        /// the full chain at PreLogin.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.TestEvent)
            {
                return new Event();
            }
            else if (autoSurfType == AutoSurfType.TestOdds)
            {
                return new Odds();
            }
            else
            {
                return new PreLogin();
            }
        }

        public override string HighlightBackColor { get { return "darkgreen"; } }

        public override string HighlightForeColor { get { return "white"; } }

        /// <summary>
        /// Looks for odds rows as tr elements with td cells, searched inside the iframe's document
        /// rather than the top page; success is passed through to the shared helper unchanged.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            string documentScript = string.Empty;
            string parentTagName = "tr";
            string childTagName = "td";

            // JavaScript expression, not a name: it evaluates to the document of the iframe that
            // holds the bet view.
            string parentFrameName = "window.frames['BetViewIframe1'].document";


            JQuery.HighlightOddsRow(browser, autoSurfInfo, parentTagName, childTagName, parentFrameName, documentScript, success);
        }

        /// <summary>
        /// Called from AutoSurf when run succeeded and step equals AutoSurfType.TestOdds.
        /// </summary>
        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {
            // Don't log-out. This is a test.
        }

        /// <summary>
        /// First step of a full run; it accepts any URL and only chooses which page to load.
        /// </summary>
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
                // With login, the domain's LoginUrl wins, and a null or empty one falls back to
                // the event URL; without login the affiliate URL is loaded instead.
                if (autoSurfInfo.DoLogin)
                {
                    if (string.IsNullOrEmpty(autoSurfInfo.DomainInfo.LoginUrl))
                        // Navigate to autoSurfInfo.Url
                        browser.Navigate(autoSurfInfo.Url.OriginalString);
                    else
                        browser.Navigate(autoSurfInfo.DomainInfo.LoginUrl);
                }
                else
                {
                    // Navigate to affiliate url
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);
                }

                return AutoSurfResult.Success;
            }

            /// <summary>
            /// Login only runs when logging in; otherwise Event reloads the event URL before
            /// markets are handled.
            /// </summary>
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                    return new Login();
                else
                    return new Event();
            }
        }

        /// <summary>
        /// Fills and submits the login form using the selectors stored in DomainInfo, unless the
        /// page already shows a session.
        /// </summary>
        private class Login : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override bool RequiresJQuery
            {
                get { return false; }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // An anchor whose href matches a fixed bets-page address is taken as proof of an
                // existing session; any count above zero counts.
                bool alreadyLoggedIn = browser.Document.GetElementsByTagName("a").GetElementsByAttribute("href", "https://sports.bwin.com/en/sports/bets").Count > 0;

                if (alreadyLoggedIn)
                {
                    // Returns SuccessRunNext because nothing was navigated here, so there is no
                    // page load to wait for before the next step.
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }
                else
                {
                    string code;

                    // JavaScriptStringEncode escapes quotes and backslashes so the username can
                    // sit inside the single-quoted val('...') literal without breaking the script.
                    code = JQuery.GetCode(autoSurfInfo.DomainInfo.UsernameIdentifier, string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Username)));
                    code = code.Replace("$rb", "$");
                    browser.Navigate(code);

                    // Password goes in the same way; both fields must be set before the click
                    // below submits the form.
                    code = JQuery.GetCode(autoSurfInfo.DomainInfo.PasswordIdentifier, string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Password)));
                    code = code.Replace("$rb", "$");
                    browser.Navigate(code);

                    // The click comes last so the form is submitted with both values already in
                    // place.
                    code = JQuery.GetCode(autoSurfInfo.DomainInfo.LoginButtonIdentifier, "click()");
                    code = code.Replace("$rb", "$");
                    browser.Navigate(code);

                    return AutoSurfResult.Success;
                }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // Relies on the order of AutoSurfType values: any SupportedToStep ranked above
                // Login continues to ChangeMarket, while Login or lower ends the run here.
                if (autoSurfInfo.DomainInfo.SupportedToStep > AutoSurfType.Login)
                    return new ChangeMarket();
                else
                    return new AutoSurfFinished();
            }
        }

        /// <summary>
        /// Reloads the event URL; also the entry point for a TestEvent run and the step a user
        /// retry of type TestEvent maps to.
        /// </summary>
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

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Start over
                browser.Navigate(autoSurfInfo.Url.OriginalString);

                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep { get { return AutoSurfType.TestEvent; } }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new ChangeMarket();
            }
        }

        /// <summary>
        /// Betting site may open up with main market open which don't have odds for autoSurfInfo.OddsInfo. 
        /// Using step ChangeMarket to click main market left (if exists) so all markets are visible.
        /// </summary>
        private class ChangeMarket : AutoSurfStep
        {
            /// <summary>
            /// Counts polls in which the market navbar held anchors; it lives on the instance, so
            /// each new ChangeMarket starts again at zero.
            /// </summary>
            private int count = 0;
            /// <summary>
            /// Set by RequiredConditionMet and read by Run to choose between clicking a market tab
            /// and going straight on.
            /// </summary>
            private bool navbarExists;

            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }

            /// <summary>
            /// With login, waits only for any anchor whose href contains "deposit", leaving
            /// navbarExists false so Run skips the click. Without login, proceeds once the navbar
            /// has shown anchors on enough polls, or at once when there is no navbar but the event
            /// group is present.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                {
                    var anchors = browser.Document.GetElementsByTagName("a").GetElementsByContainsAttribute("href", "deposit");
                    if (browser.Document.GetElementsByTagName("a").GetElementsByContainsAttribute("href", "deposit").Count != 0)
                        return true;
                }
                else
                {
                    GeckoElement navbar = browser.Document.GetElementById("event-horizontal-nav");
                    if (navbar != null)
                    {
                        IDomHtmlCollection<GeckoElement> anchors = navbar.GetElementsByTagName("a");
                        if (anchors.Length != 0)
                        {
                            // Pre-increment means the first five polls that see anchors return
                            // false and the sixth returns true; polls where the navbar is missing
                            // or empty add nothing to the count.
                            if (++count > 5)
                            {
                                navbarExists = true;
                                return true;
                            }
                        }
                    }

                    GeckoElement eventGroup = browser.Document.GetElementById("event-group");
                    // A navbar that exists but has no anchors yet falls through to false here, so
                    // the step keeps waiting.
                    if (navbar == null && eventGroup != null)
                    {
                        navbarExists = false;
                        return true;
                    }
                }                

                return false;
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Market navbar seen: clicks anchors whose href contains "/-1/", the backslashes
                // escaping the slashes inside the jQuery selector.
                if (navbarExists)
                {
                    // Click on visible markets.
                    string code = JQuery.GetCode(@"a[href*=\\/-1\\/]", "click()");
                    code = code.Replace("$rb", "$");
                    browser.Navigate(code);

                    // Success is returned after the click navigation; the no-navbar path below
                    // returns SuccessRunNext because it navigates nothing.
                    return AutoSurfResult.Success;
                }
                else // No market navbar exists - check if odds for autoSurfInfo.OddsType exists without clicking on markets.
                {
                    List<GeckoElement> elementCollection = browser.Document.GetElementsByTagName("td").GetElementsByAttribute("data-option", autoSurfInfo.OddsInfo);
                    if (elementCollection.Count != 0)
                    { }
                }

                return AutoSurfResult.SuccessRunNext;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Odds();
            }
        }

        /// <summary>
        /// Finds the odds cell whose data-option equals OddsInfo, checks it, and clicks it into the
        /// betslip only if the checks pass.
        /// </summary>
        private class Odds : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // The step waits until at least one td carries a data-option equal to
                // autoSurfInfo.OddsInfo.
                List<GeckoElement> elementCollection = browser.Document.GetElementsByTagName("td").GetElementsByAttribute("data-option", autoSurfInfo.OddsInfo);

                if (elementCollection.Count != 0)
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
   
            /// <summary>
            /// The row is first highlighted with success false and recolored further down once the
            /// odds have been judged.
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Highlight event
                autoSurfInfo.AutoSurfBookmaker.HighlightOddsRow(browser, autoSurfInfo, false);


                // The cell is looked up again at run time and an empty result is still handled,
                // failing the step with a log entry.
                List<GeckoElement> elementCollection = browser.Document.GetElementsByTagName("td").GetElementsByAttribute("data-option", autoSurfInfo.OddsInfo);

                // No odds for autoSurfInfo.OddsInfo is showing
                if (elementCollection.Count == 0)
                {
                    Log(autoSurfInfo.BookieNr, string.Format("Failed to find {0}", autoSurfInfo.Participant));
                    return AutoSurfResult.Failed;
                }

                // Only the first matching cell is used, even if several carry the same
                // data-option.
                GeckoElement movedOutOddsParent = elementCollection[0];

                var movedOutOddsNodes = movedOutOddsParent.GetElementsByClassName("mb-option-button__option-odds ");

                if (movedOutOddsNodes.Length == 0)
                {
                    Log(autoSurfInfo.BookieNr, string.Format("Failed to find odds for {0}", autoSurfInfo.Participant));
                    return AutoSurfResult.Failed;
                }

                var movedOutOddsNode = movedOutOddsNodes[0];
    
                decimal swedishOdds;

                string htmlOdds = movedOutOddsNode.TextContent;

                // Text containing "--" marks odds as closed and fails the step before any parse is
                // tried.
                if (htmlOdds.Contains("--"))
                {
                    Log(autoSurfInfo.BookieNr, string.Format("Odds closed at the moment"));
                    return AutoSurfResult.Failed;
                }

                // TryParseToEU turns the shown text into decimal odds; text it cannot read is
                // logged and fails the step.
                if (!OddsUtil.TryParseToEU(htmlOdds, out swedishOdds))
                {
                    Log(autoSurfInfo.BookieNr, string.Format("Failed to parse {0} to decimal odds", htmlOdds));
                    return AutoSurfResult.Failed;
                }



                var resultOdds = VerifyOdds(swedishOdds, autoSurfInfo);

                // Relies on the order of OddsComparisonEnum: any result at or after
                // EqualOrGreaterThanMinOdds counts as good, whatever the odds type.
                bool handicapOddsIsSelected = resultOdds >= Constants.OddsComparisonEnum.EqualOrGreaterThanMinOdds;

                // Recolors the row with the odds verdict only; the limit check below does not
                // change the highlight.
                autoSurfInfo.AutoSurfBookmaker.HighlightOddsRow(browser, autoSurfInfo, handicapOddsIsSelected);

                // Verify handicap if handicap odds is good enough for selection
                bool handicapIsSelected = true;

                if (autoSurfInfo.OddsType == "AsianHandicap")
                {
                    var handicapNames = elementCollection[0].GetElementCollectionByTagName("div").GetElementsByContainsAttribute("class", "mb-option-button__option-name");

                    if (handicapNames.Count == 0)
                        Log(autoSurfInfo.BookieNr, "Failed to verify handicap. Verify manually", LogLevel.Warning);
                    else
                    {
                        // Removing the participant leaves only the handicap, e.g. label "Team A
                        // -1.5" with Participant "Team A" leaves " -1.5" for GetNumber.
                        var handicapText = handicapNames[0].TextContent.Replace(autoSurfInfo.Participant, "");

                        var handicapFound = NumericHelper.GetNumber(handicapText);

                        handicapIsSelected = VerifyLimit(handicapFound, autoSurfInfo);
                    }
                }
                else if (autoSurfInfo.OddsType == "OverUnder")
                {
                    var overUnderNames = elementCollection[0].GetElementCollectionByTagName("div").GetElementsByContainsAttribute("class", "mb-option-button__option-name");

                    if (overUnderNames.Count == 0)
                        Log(autoSurfInfo.BookieNr, "Failed to verify over/under limit. Verify manually", LogLevel.Warning);
                    else
                    {
                        // Over/under labels are passed whole, with no participant removed, before
                        // the number is read.
                        var limitText = overUnderNames[0].TextContent;
                        var overUnderFound = NumericHelper.GetNumber(limitText);

                        handicapIsSelected = VerifyLimit(overUnderFound, autoSurfInfo);

                        Log(autoSurfInfo.BookieNr, $"OverUnder-metoden anropad. limitText: {limitText}", LogLevel.Warning);
                    }
                }

                // Clicks only when both checks pass; OddsInfo is placed in double quotes inside
                // the attribute selector.
                if (handicapOddsIsSelected && handicapIsSelected)
                {
                    // Add option to betslip
                    string script = JQuery.GetCode($"td[data-option=\"{autoSurfInfo.OddsInfo}\"]", "click()");
                    script = script.Replace("$rb", "$");
                    browser.Navigate(script);
                }

                // Success is returned whether or not the click happened, so a rejected price shows
                // only through the highlight and log.
                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep { get { return AutoSurfType.TestOdds; } }

            /// <summary>
            /// Odds is the last real step in every path of this class.
            /// </summary>
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }
    }
}
