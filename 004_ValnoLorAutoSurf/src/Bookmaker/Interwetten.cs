/*
 * Drives a browser through a chain of steps for a second bookmaker, in the same way as above, but
 * it logs in by filling the visible form with injected jQuery calls instead of posting fields.
 * With DoLogin, PreLogin opens the event URL and Login fills the form and clicks, then goes
 * straight to Odds. If a welcome dialog is visible, Login hands over to CloseWelcomeBox, which
 * closes it and returns a Login that skips the dialog check. Without DoLogin the chain is PreLogin
 * → Event → Odds → AutoSurfFinished. Login keeps its dialog flag as a field between Run and
 * GetNextStep, so both calls must be made on the same instance, in that order.
 */
using System;
using System.Web;
using Gecko;
using Gecko.Cookies;
using Gecko.DOM;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using ValnoLor.Logging;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf.Bookmaker
{
    class Interwetten : AutoSurfBookmaker
    {
        /// <summary>
        /// Wraps a new ValnoLor.Bookmaker.Interwetten as the bookmaker data and marks this
        /// bookmaker as able to auto-surf.
        /// </summary>
        public Interwetten()
            : base(new ValnoLor.Bookmaker.Interwetten())
        {
            this.AutoSurfSupported = true;
        }

        /// <summary>
        /// Home maps to Event, not Login, so a retry from Home reloads the event page instead of
        /// logging in again. Unlisted types restart at PreLogin.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.Home)
                return new Event();
            if (autoSurfType == AutoSurfType.Odds)
                return new Odds();
            // if nothing else defined, return start step
            return new PreLogin();
        }

        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            var tableRow = "tr";
            var tableRowData = "td";
            var tableRowPrefix = String.Empty;
            var suffix = String.Empty;

            JQuery.HighlightOddsRow(browser, autoSurfInfo, tableRow, tableRowData, tableRowPrefix, suffix, success);
        }

        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {
            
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

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // With DoLogin the event page itself is opened first, and Login works on whatever
                // page loads. The separate Event step is then skipped, because Login's next step
                // is Odds.
                if (autoSurfInfo.DoLogin)
                {
                    browser.Navigate(autoSurfInfo.Url.OriginalString);
                }else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                    return new Login();

                return new Event();
            }
        }

        private class Login : AutoSurfStep
        {
            /// <summary>
            /// Whether Run looks for the welcome dialog first. It is true for a fresh Login and
            /// false for the Login created by CloseWelcomeBox, which stops the close-and-retry loop
            /// after one round.
            /// </summary>
            private bool _checkForWelcomeBox;

            /// <summary>
            /// Written by WelcomeBoxShown during Run and read by GetNextStep to choose
            /// CloseWelcomeBox over Odds. Unless WelcomeBoxShown ran, it keeps its default of
            /// false.
            /// </summary>
            private bool _welcomeBoxShown;

            public Login()
            {
                _checkForWelcomeBox = true;    
            }

            public Login(bool checkForWelcomeBox)
            {
                _checkForWelcomeBox = checkForWelcomeBox;
            }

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
                return true;
            }

            public override bool RequiresJQuery
            {
                get { return false; }
            }

            /// <summary>
            /// Resets the flag, then treats the dialog as visible only when the parent of element
            /// ui-dialog-title_id has an inline style containing exactly "display: block;". A style
            /// such as "display:block" without the space would not match.
            /// </summary>
            private bool WelcomeBoxShown(RebelBrowser browser)
            {
                
                _welcomeBoxShown = false;

                var welcomeBoxTitle = browser.Document.GetElementById("ui-dialog-title_id");
                if (welcomeBoxTitle == null)
                    return false;

                _welcomeBoxShown = welcomeBoxTitle.Parent.GetAttribute("style").Contains("display: block;");

                return _welcomeBoxShown;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // While the dialog is open, the form is left untouched and Success is returned, so
                // GetNextStep moves to CloseWelcomeBox.
                if (_checkForWelcomeBox && WelcomeBoxShown(browser))
                {
                    return AutoSurfResult.Success;
                }

                // The session counts as active when an element with id lnkLogout exists.
                var logoutButton = browser.Document.GetElementById("lnkLogout");
                var loggedIn = logoutButton != null;

                if (loggedIn)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }

                var idPostfix = "ctl00_";


                idPostfix = string.Empty;
                // The username box is searched for in three places, in order: id txtLoginUsername,
                // then idPostfix + "txtUsername" (idPostfix is empty here), then the first input
                // whose id contains ucLogin_txtUsername.
                var usernameBox = browser.Document.GetElementById("txtLoginUsername");
                if (usernameBox == null)
                {
                    usernameBox = browser.Document.GetElementById(idPostfix + "txtUsername");
                    if (usernameBox == null)
                    {
                        var inputs = browser.Document.GetElementsByTagName("input");
                        var loginUsernames = inputs.GetElementsByContainsAttribute("id", "ucLogin_txtUsername");
                        if (loginUsernames.Count == 0)
                        {
                            // Returns Success instead of Failed, so the chain moves on to Odds
                            // while the user finishes the login by hand.
                            AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "Failed to find login boxes. Enter details manually and press login to continue");
                            return AutoSurfResult.Success;
                        }

                        usernameBox = loginUsernames[0];
                    }
                    
                    idPostfix = "";
                }

                // find username
                var usernameBoxId = usernameBox.Attributes["id"].TextContent;

                // find password
                var passwordBox = browser.Document.GetElementById("txtLoginPassword");
                if (passwordBox == null)
                {
                    var inputs = browser.Document.GetElementsByTagName("input");
                    var loginPasswords = inputs.GetElementsByContainsAttribute("id", "ucLogin_txtPassword");
                    if (loginPasswords.Count == 0)
                    {
                        AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "Failed to find login boxes. Enter details manually and press login to continue");
                        return AutoSurfResult.Success;
                    }

                    // The partial id match on ucLogin_txtPassword also catches ids containing
                    // ucLogin_txtPasswordPlacebo. The loop therefore takes the first candidate
                    // whose id lacks "Placebo".
                    foreach (var loginPassword in loginPasswords)
                    {
                        if (!loginPassword.Attributes["id"].TextContent.Contains("Placebo"))
                        {
                            passwordBox = loginPassword;
                            break;
                        }
                    }
                }

                var passwordBoxId = passwordBox.Attributes["id"].TextContent;

                // find fake password
                var passwordPlaceboBox = browser.Document.GetElementById("txtLoginPasswordPlacebo");
                // The placebo field is located separately because it, not the real password box,
                // is the one given focus below.
                if (passwordPlaceboBox == null)
                {
                    var inputs = browser.Document.GetElementsByTagName("input");
                    var loginPasswordPlacebos = inputs.GetElementsByContainsAttribute("id", "ucLogin_txtPasswordPlacebo");
                    if (loginPasswordPlacebos.Count == 0)
                    {
                        AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "Failed to find login boxes. Enter details manually and press login to continue");
                        return AutoSurfResult.Success;
                    }

                    passwordPlaceboBox = loginPasswordPlacebos[0];
                }

                var passwordPlaceboBoxId = passwordPlaceboBox.Attributes["id"].TextContent;

                // Each jQuery snippet is run by passing it to Navigate after the browser takes
                // focus. The field values are written in order: focus, then value.
                browser.Focus();
                // set username
                var code = JQuery.GetCode(String.Format("#{0}", usernameBoxId), "focus()").Replace("$rb", "$");
                browser.Navigate(code);
                // JavaScriptStringEncode escapes quotes and backslashes, so the username cannot
                // break out of the single-quoted val('...') literal.
                code = JQuery.GetCode(String.Format("#{0}", usernameBoxId), String.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Username))).Replace("$rb", "$");
                browser.Navigate(code);

                // set password
                code = JQuery.GetCode(String.Format("#{0}", passwordPlaceboBoxId), "focus()").Replace("$rb", "$");
                browser.Navigate(code);
                code = JQuery.GetCode(String.Format("#{0}", passwordBoxId), String.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Password))).Replace("$rb", "$");
                browser.Navigate(code);

                // find login button
                var loginButton = browser.Document.GetElementById(idPostfix + "btntLogIn");
                if (loginButton == null)
                {
                    var inputs = browser.Document.GetElementsByTagName("input");
                    var loginButtons = inputs.GetElementsByContainsAttribute("id", "ucLogin_btnLogin");
                    if (loginButtons.Count == 0)
                    {
                        // As with the boxes, this returns Success so the chain waits on Odds while
                        // the user clicks the button.
                        AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "Failed to find login button. Press it manually and AutoLogin will continue");
                        return AutoSurfResult.Success;
                    }

                    loginButton = loginButtons[0];
                }
                
                var loginButtonId = loginButton.Attributes["id"].TextContent;

                // click login button
                code = JQuery.GetCode(String.Format("#{0}", loginButtonId), "focus()").Replace("$rb", "$");
                browser.Navigate(code);
                code = JQuery.GetCode(String.Format("#{0}", loginButtonId), "click()").Replace("$rb", "$");
                browser.Navigate(code);

                return AutoSurfResult.Success;
            }

            /// <summary>
            /// Reads the flag set during this same instance's Run. A Login built with
            /// checkForWelcomeBox false never sets it, so it always moves on to Odds.
            /// </summary>
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (_welcomeBoxShown)
                    return new CloseWelcomeBox();

                return new Odds();
            }
        }

        /// <summary>
        /// Closes the welcome dialog, then hands control back to Login.
        /// </summary>
        private class CloseWelcomeBox : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunImmediately; }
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
                // The escaped space lets the unquoted attribute value hold both class names, so
                // the selector matches a span whose class is exactly "ui-icon ui-icon-closethick".
                var closebuttonSelector = "span[class=ui-icon\\\\ ui-icon-closethick]";

                // Replaces JQuery.Shortcut, not the "$rb" literal used elsewhere, with "$".
                var code = JQuery.GetCode(closebuttonSelector, "click()").Replace(JQuery.Shortcut, "$");
                browser.Navigate(code);

                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.Home; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // The new Login skips the dialog check and fills the form straight away. This
                // keeps a dialog that stays visible from looping back here.
                return new Login(false);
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
            /// With DoLogin, it accepts any URL containing the session's DomainInfo.Domain, or the
            /// literal "Home" value. Without DoLogin, only URLs on the bookmaker's DefaultDomain
            /// are accepted.
            /// </summary>
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                {
                    return url.Contains(autoSurfInfo.DomainInfo.Domain) || url.Equals(AutoSurfType.Home.ToString());
                }

                return url.Contains(autoSurfInfo.AutoSurfBookmaker.Bookmaker.DefaultDomain.Domain);
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                browser.Navigate(autoSurfInfo.Url.OriginalString);

                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.Home; }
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
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiresJQuery
            {
                get { return true; }
            }

            /// <summary>
            /// Runnable once some td has a class containing "bo" followed by OddsInfo. For example,
            /// OddsInfo "123" looks for a class containing "bo123".
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var oddsRow = browser.Document.GetElementsByTagName("td").GetElementsByContainsAttribute("class", String.Format("bo{0}", autoSurfInfo.OddsInfo)); 

                return oddsRow.Count > 0;
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // Accepts any URL containing the event URL, or the literal "Odds" value used when
                // a retry resumes here.
                return url.Contains(autoSurfInfo.Url.OriginalString) || url.Equals(AutoSurfType.Odds.ToString());
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var elements = browser.Document.GetElementsByTagName("td").GetElementsByContainsAttribute("class", String.Format("bo{0}", autoSurfInfo.OddsInfo));
                if (elements.Count == 0)
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, String.Format("Failed to find odds for {0}", autoSurfInfo.Participant));
                    return AutoSurfResult.Failed;
                }

                var oddsElement = elements[0];

                decimal odds;
                // Whitespace is collapsed and the last token is taken as the price. For example,
                // "Team A\n\t1,85" becomes "Team A 1,85", which splits into "Team", "A" and
                // "1,85". The last token becomes "1.85" once the comma is replaced.
                var textContent = oddsElement.TextContent.Replace("\n", " ").Replace("\t", " ").Replace("  ", " ").Trim();
                var separator = new string[] { " " };
                var oddsStrings = textContent.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                var lastOddsString = oddsStrings[oddsStrings.Length - 1];
                lastOddsString = lastOddsString.Replace(',', '.');
                if (!OddsUtil.TryParseToEU(lastOddsString, out odds))
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, String.Format("Failed to parse {0} to decimal odds", lastOddsString));
                    return AutoSurfResult.Failed;
                }

                // The comparison is worked out here. The click below runs without any check on its
                // result.
                var oddsDifference = AutoSurfBookmaker.VerifyOdds(odds, autoSurfInfo);

                var approval = oddsDifference >= Constants.OddsComparisonEnum.OddsDifferenceFine;

                var attribute = oddsElement.GetAttribute("class");
                // Split with no arguments splits the class attribute on whitespace. The first
                // class token then builds a td[class*=...] selector; for example, class "bo123
                // odds" gives td[class*=bo123].
                var itemIndex = attribute.Split();

                var selector = String.Concat("td[class*=", itemIndex[0], "]");
                var code = JQuery.GetCode(selector, "click()").Replace("$rb", "$");
                browser.Navigate(code);

                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.Odds; }
            }

            /// <summary>
            /// Always ends the chain after Run, whatever the odds check found.
            /// </summary>
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }
    }
}
