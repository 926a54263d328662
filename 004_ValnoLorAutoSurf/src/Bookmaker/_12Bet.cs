/*
 * Drives the browser through the surf steps for a bookmaker whose odds are never reached
 * automatically. GetStep picks the first step: odds requests and verifications go straight to
 * Nothing, and any other type starts at PreLogin. PreLogin opens either the login page or the
 * affiliate page, then hands over to Login or to Nothing. Login fills the member fields inside the
 * frame named topFrame and then stops for a manual validation code. Nothing only logs that odds
 * must be checked by hand and ends the chain with AutoSurfFinished. Each step is a new object
 * returned by GetNextStep, so no state is carried between steps.
 */
using System.Web;
using Gecko;
using Gecko.DOM;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using BetBookmaker = ValnoLor.Bookmaker;

namespace ValnoLor.AutoSurf.Bookmaker
{
    using ValnoLor.Logging;

    internal class _12Bet : AutoSurfBookmaker
    {
        public _12Bet() : base(new BetBookmaker._12Bet())
        {
            // Marks the bookmaker as able to run the surf chain, even though every path through it
            // ends with a manual odds check.
            AutoSurfSupported = true;
        }

        /// <summary>
        /// Both odds types return Nothing, so only a full run ever visits the login pages.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.OddsRequest)
                return new Nothing();
            if (autoSurfType == AutoSurfType.OddsVerification)
                return new Nothing();
            return new PreLogin();
        }

        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            var elementClass = string.Empty;
            var elementTag = "tr";
            var elementDataTag = "td";
            // Odds rows are looked up inside the document of the frame named mainFrame, as tr rows
            // with td cells and no class filter.
            var containingFrame = "window.frames['mainFrame'].document";

            JQuery.HighlightOddsRow(browser, autoSurfInfo, elementTag, elementDataTag, containingFrame, elementClass,
                success);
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

            /// <summary>
            /// Accepts any address, so the step can start on whatever page is loaded.
            /// </summary>
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // With login requested, the browser goes to the domain's login URL. Otherwise it
                // opens the affiliate URL and the chain moves straight to Nothing.
                if (autoSurfInfo.DoLogin)
                    browser.Navigate(autoSurfInfo.DomainInfo.LoginUrl);
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                {
                    return new Login();
                }
                else return new Nothing();
            }
        }

        private class Login : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // The login fields are searched for only once the loaded address contains
                // index.aspx.
                return url.Contains("index.aspx");
            }

            public override bool RequiresJQuery
            {
                get { return false; }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // The member login box is inside the frame named topFrame, not in the top
                // document.
                var topFrame = browser.Window.Frames.FindByName<GeckoFrameElement>("topFrame");

                if (topFrame == null)
                {
                    // Each failed lookup in this method logs a request for manual entry but still
                    // returns Success, so the chain goes on to Nothing instead of stopping.
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr,
                        "Failed to find login region. Enter details manually and press login and AutoSurf will continue");
                    return AutoSurfResult.Success;
                }

                var document = topFrame.ContentWindow.Document;

                var loginBox = ((GeckoDomDocument)document).GetElementById("Memberlogin");

                if (loginBox == null || loginBox.ChildNodes.Length < 2)
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr,
                        "Failed to find login region. Enter details manually and press login and AutoSurf will continue");
                    return AutoSurfResult.Success;
                }

                // The second child node of Memberlogin decides the state. A DIV there is taken as
                // the logged-in view, and anything else as the login form. Boxes with fewer than
                // two child nodes were rejected above, so index 1 always exists here.
                var hasLogin = (loginBox.ChildNodes[1].NodeName == "DIV");

                if (hasLogin)
                {
                    // Tells the bookmaker it is already signed in before SuccessRunNext moves the
                    // chain on.
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }

                var userbox = ((GeckoDomDocument) document).GetElementById("txtID");

                if (userbox == null)
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr,
                        "Failed to find user name box. Enter details manually and press login and AutoSurf will continue");
                    return AutoSurfResult.Success;
                }
                // The user name and password are written into the value attributes of txtID and
                // txtPW.
                userbox.SetAttribute("value", autoSurfInfo.Username);

                var passwordBox = ((GeckoDomDocument) document).GetElementById("txtPW");

                if (passwordBox == null)
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr,
                     "Failed to find password box. Enter details manually and press login and AutoSurf will continue");
                    return AutoSurfResult.Success;
                }
                passwordBox.SetAttribute("value", autoSurfInfo.Password);

                var valiDation = ((GeckoDomDocument) document).GetElementById("txtCode");

                if (valiDation != null)
                {
                    // Any text in txtCode is cleared. The step returns without submitting the
                    // form, so the user has to type the code and press login.
                    valiDation.SetAttribute("value", "");
                }

                AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "Paused. Enter validation code and press login!");

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Nothing();
            }
        }

        private class Nothing : AutoSurfStep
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
                // Only logs. No odds page is opened, whether the chain arrived from PreLogin, from
                // Login or directly from GetStep.
                AutoSurfBookmaker.Log(autoSurfInfo.BookieNr,
                    "Can't access odds. Select sport and verify odds manually");
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }

            /// <summary>
            /// Reports this step at Verbose level.
            /// </summary>
            public override LogLevel LogLevelStatus
            {
                get { return LogLevel.Verbose; }
            }
        }
    }
}
