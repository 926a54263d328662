/*
 * Drives a browser through a chain of steps that opens a betting line on one bookmaker's site, can
 * log the user in, and then finds that line's odds control and checks its current odds. Each
 * nested step is an AutoSurfStep. It declares when it may run (immediately, after a page load, or
 * once a page condition holds), which URLs it accepts, what it does and which step follows. With
 * login the chain is PreLogin, Login, Odds; without login it is PreLogin, Event, Odds; Odds then
 * finishes. The line id comes from the JSON in AutoSurfInfo.OddsInfo, which each step that needs
 * it deserializes as AutoSurfData.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using Gecko;
using Gecko.ValnoLor;
using Newtonsoft.Json;
using ValnoLor.AutoSurf;
using ValnoLor.Bookmaker;
using ValnoLor.Bookmaker.OddsProvider.SBTech;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;

namespace ValnoLor.AutoSurf.Bookmaker
{
    class Betrally : AutoSurfBookmaker
    {
        /// <summary>
        /// This field is static and is set only in PreLogin.Run. Event and Odds read the bet data
        /// from their own run's AutoSurfInfo instead.
        /// </summary>
        private static AutoSurfData _autoSurfData;

        /// <summary>
        /// Hands the matching bookmaker definition to the base class; PreLogin later reads its
        /// AffiliateURL when no login is wanted. AutoSurfSupported is switched on here.
        /// </summary>
        public Betrally()
            : base(new ValnoLor.Bookmaker.Betrally())
        {
            AutoSurfSupported = true;
        }

        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            // Highlighting uses table rows ("tr") and their cells ("td"), with no odds class and
            // no match id to narrow it.
            JQuery.HighlightOddsRow(browser, autoSurfInfo, "tr", "td", string.Empty, string.Empty, success);
        }

        /// <summary>
        /// A Login retry is mapped to Event rather than Login, so it opens the line link again
        /// without filling the login form. An Odds retry goes straight to the odds check, and any
        /// other type starts over at PreLogin.
        /// </summary>
        public override AutoSurfStep GetStep(ValnoLor.Common.AutoSurfType autoSurfType)
        {
            if (autoSurfType == ValnoLor.Common.AutoSurfType.Login)
                return new Betrally.Event();
            else if (autoSurfType == ValnoLor.Common.AutoSurfType.Odds)
                return new Betrally.Odds();

            return new PreLogin();
        }

        private class PreLogin : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunImmediately; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // Could be more precise
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // OddsInfo holds the JSON with the LineId.
                _autoSurfData = JsonConvert.DeserializeObject<AutoSurfData>(autoSurfInfo.OddsInfo);
                // With login, the line link is opened at once and Login then runs on that page.
                // Without login, the affiliate page is opened first, and Event moves to the line
                // link after that page has loaded.
                if (autoSurfInfo.DoLogin)
                {
                    browser.Navigate(string.Format("http://www.betrally.com/goto.aspx?LineID={0}", _autoSurfData.LineId));
                }
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                AutoSurfStep nextStep;
                if (!autoSurfInfo.DoLogin)
                    nextStep = new Betrally.Event();
                else
                    nextStep = new Betrally.Login();

                return nextStep;
            }
        }

        private class Login : AutoSurfStep
        {
            /// <summary>
            /// Login runs once the balance element exists, or once the login button has been
            /// present on TimesConditionShouldMeet earlier checks. For example, checks 1 to 4 that
            /// see the button raise the count to 4, and the fifth such check returns true. The
            /// count is never reset, so checks that do not see the button leave it unchanged.
            /// </summary>
            private const int TimesConditionShouldMeet = 4;
            private int _timesConditionMet;

            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // Only pages whose URL contains the site's host name are accepted, so no
                // credentials are typed into another page.
                return url.Contains("www.betrally.com");
            }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // The header balance dropdown counts as an open session and lets the step run
                // without waiting any longer.
                if (((GeckoDomDocument)browser.Document).GetElementById("headerTotalBalanceDrop") != null)
                {
                    return true;
                }

                if (((GeckoDomDocument)browser.Document).GetElementById("NewHeaderLoginButton") != null)
                {
                    if (_timesConditionMet >= TimesConditionShouldMeet)
                        return true;

                    _timesConditionMet++;
                }
                return false;
            }

            public override bool RequiresJQuery
            {
                get { return true; }
            }

            /// <summary>
            /// Each action is a jQuery snippet from JQuery.GetCode run through browser.Navigate.
            /// They run in a fixed order: focus and fill the username, focus and fill the password,
            /// then click the login button. Both credentials are JavaScript-string-encoded, so a
            /// quote or backslash in them cannot end the val('...') literal early.
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                string Code = JQuery.GetCode("#NewHeaderUsername", "focus()");
                browser.Navigate(Code);

                Code = JQuery.GetCode("#NewHeaderUsername", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Username)));
                browser.Navigate(Code);

                Code = JQuery.GetCode("#NewHeaderPassword", "focus()");
                browser.Navigate(Code);

                Code = JQuery.GetCode("#NewHeaderPassword", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Password)));
                browser.Navigate(Code);

                Code = JQuery.GetCode("#NewHeaderLoginButton", "click()");
                browser.Navigate(Code);
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // Odds follows directly because PreLogin already opened the line link on the login
                // path.
                return new Betrally.Odds();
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
                get
                {
                    return false;
                }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            /// <summary>
            /// The line id is read again from this run's OddsInfo rather than from the static field
            /// set by PreLogin.
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                browser.Navigate(string.Format("http://www.betrally.com/goto.aspx?LineID={0}", JsonConvert.DeserializeObject<AutoSurfData>(autoSurfInfo.OddsInfo).LineId));
                return AutoSurfResult.Success;
            }

            public override ValnoLor.Common.AutoSurfType UserRetryStep
            {
                // GetStep turns this Login retry type into an Event step.
                get { return ValnoLor.Common.AutoSurfType.Login; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Betrally.Odds();
            }
        }

        private class Odds : AutoSurfStep
        {
            /// <summary>
            /// Set by RequiredConditionMet when a matching element is found, then read by Run. Run
            /// therefore depends on the condition having succeeded first on the same instance.
            /// </summary>
            private GeckoElement _oddsElem;

            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                try
                {
                    // The line id has its R or Q prefix removed, unless it has a "_" part, in which
                    // case the full id is kept. For example, "R2_38871" stays "R2_38871", which is
                    // then found as a substring in the onclick handlers.
                    string fullLineId = JsonConvert.DeserializeObject<AutoSurfData>(autoSurfInfo.OddsInfo).LineId;
                    // TrimStart removes every leading R or Q, not just one. For example, "R38871"
                    // becomes "38871".
                    string lineId = fullLineId.TrimStart(new[] { 'R', 'Q' });

                    if (lineId.Contains("_"))
                    {
                        lineId = fullLineId;
                    }

                    // dl elements are searched before li elements, and the first element whose
                    // onclick contains the id is the one kept.
                    List<GeckoElement> elementList = ((GeckoDomDocument)browser.Document).GetElementsByTagName("dl").GetElementsByContainsAttribute("onclick", lineId);
                    if(elementList.Count > 0)
                    {
                        _oddsElem = elementList[0];
                        return true;
                    }

                    elementList = ((GeckoDomDocument)browser.Document).GetElementsByTagName("li").GetElementsByContainsAttribute("onclick", lineId);
                    if(elementList.Count > 0)
                    {
                        _oddsElem = elementList[0];
                        return true;
                    }
                    return false;
                }
                catch
                {
                    return false;
                }
            }

            public override bool RequiresJQuery
            {
                get
                {
                    return false;
                }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                /* addOdd('R2_38871cpsel0','R1_38871cpsel0','16','big','38871','1.3','154.59','','','','',128,'0.5','')	

                addQAOdd('Q79_40168799cpsel0',1,0.60,'under','1.5','1.6','2.78',1,0,0,0,0) */

                // Parse current odds
                try
                {
                    string oddsCode = _oddsElem.GetAttribute("onclick");
                    // The arguments are split on commas and their quotes trimmed. Both handlers
                    // carry the odds at index 5, as '1.3' and '1.6' above; index 4 of addOdd is the
                    // event id '38871', and index 3 of addQAOdd is the text 'under'.
                    string[] codeParams = oddsCode.Split(new[] { ',' });
                    const int oddsCodeIndex = 5;
                    string oddsString = "[NOT FOUND]";
                    if (oddsCode.StartsWith("addOdd"))
                    {
                        oddsString = codeParams[oddsCodeIndex].Trim('\'');
                    }
                    else if (oddsCode.StartsWith("addQAOdd"))
                    {
                        oddsString = codeParams[oddsCodeIndex].Trim('\'');
                    }

                    // Any parse failure, including the "[NOT FOUND]" default, is caught below and
                    // reported as a manual check. The handler writes a dotted decimal whatever the
                    // user's culture.
                    var currentOdds = decimal.Parse(oddsString, CultureInfo.InvariantCulture);

                    // Results from Moderate upward in the enum's order count as success; any lower
                    // comparison fails the step.
                    if (VerifyOdds(currentOdds, autoSurfInfo) >= OddsComparisonEnum.Moderate)
                    {
                        return AutoSurfResult.Success;
                    }

                    return AutoSurfResult.Failed;
                }
                catch
                {
                    // The catch covers a missing element, an onclick with fewer than six
                    // comma-separated parts, and odds text that does not parse. Each case ends
                    // with a warning asking for manual verification.
                    Log(autoSurfInfo.BookieNr, "Verify odds manually", LogLevel.Warning);
                    return AutoSurfResult.Failed;
                }
            }

            public override ValnoLor.Common.AutoSurfType UserRetryStep
            {
                // A user retry reruns only this odds check, without navigating again.
                get { return ValnoLor.Common.AutoSurfType.Odds; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }
    }
}
