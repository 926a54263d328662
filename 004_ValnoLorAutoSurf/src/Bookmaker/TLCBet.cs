/*
 * Drives a browser through a TLCBet session as a chain of step objects, each deciding when it may
 * start, what it does and which step follows. A normal run begins at PreLogin, which opens
 * autoSurfInfo.Url or the affiliate page; with DoLogin it goes on to Login, otherwise to
 * Sportsbook, and both lead to Nothing and then AutoSurfFinished. Both test types go straight to
 * Nothing, which only logs a request to check the odds by hand. The steps hold no fields, so only
 * autoSurfInfo and the browser carry data between them.
 */
using System.Web;
using System.Windows.Forms;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using ValnoLor.Logging;

namespace ValnoLor.AutoSurf.Bookmaker
{
    class TLCBet : AutoSurfBookmaker
    {
        public TLCBet() : base(new ValnoLor.Bookmaker.TLCBet())
        {
            AutoSurfSupported = true;
        }

        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            // DataTest and DepositAndOddsTest both map to Nothing, so neither test touches the
            // page; any other type starts at PreLogin.
            if (autoSurfType == AutoSurfType.DataTest)
                return new Nothing();
            else if (autoSurfType == AutoSurfType.DepositAndOddsTest)
                return new Nothing();

            return new PreLogin();
        }

        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            string sport = string.Empty;
            string rowTag = "tr";
            string tdTag = "td";
            // The prefix names the document of the frame called mainFrame and is passed to
            // JQuery.HighlightOddsRow with the tr/td tag names; sport stays empty.
            string prependRowCode = "window.frames['mainFrame'].document";

            JQuery.HighlightOddsRow(browser, autoSurfInfo, rowTag, tdTag, prependRowCode, sport, success);
        }

        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {
        }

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
                // Runs first; DoLogin picks autoSurfInfo.Url, otherwise the bookmaker's
                // AffiliateURL.
                if (autoSurfInfo.DoLogin)
                    browser.Navigate(autoSurfInfo.Url.OriginalString);
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // Branches on the same DoLogin flag as Run, so the next step matches the page that
                // was opened.
                if (autoSurfInfo.DoLogin)
                {
                    return new Login();
                }

                return new Sportsbook();
            }
        }

        class Login : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // Case-sensitive substring test: any completed document whose URL contains tlc
                // anywhere, host or path, lets Login start.
                return url.Contains("tlc");
            }

            public override bool RequiresJQuery
            {
                get { return false; }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl,
                AutoSurfInfo autoSurfInfo)
            {
                // An element with id ddlSettings means a session exists; the form is skipped and
                // SuccessRunNext is returned.
                var alreadyLoggedIn = browser.Document.GetElementById("ddlSettings") != null;
                if (alreadyLoggedIn)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }

                // Each \\\\ in the C# literal becomes two backslash characters in the script text,
                // so the $ signs inside the control name reach the selector escaped; the username
                // is escaped by JavaScriptStringEncode for the val('...') literal.
                var code = JQuery.GetCode("input[name=ctl00\\\\$ctl00\\\\$MainContentPlaceHolderBase\\\\$ctl03\\\\$ctl00]",
                                          string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Username))).Replace(JQuery.Shortcut, "$");
                browser.Navigate(code);

                code = JQuery.GetCode("input[name=ctl00\\\\$ctl00\\\\$MainContentPlaceHolderBase\\\\$ctl03\\\\$ctl01]",
                                      string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Password))).Replace(JQuery.Shortcut, "$");
                browser.Navigate(code);

                // button[onclick*=Login] clicks any button whose onclick attribute contains Login,
                // matched case-sensitively; both fields are filled first.
                code = JQuery.GetCode("button[onclick*=Login]", "click()").Replace(JQuery.Shortcut, "$");
                browser.Navigate(code);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Nothing();
            }
        }

        class Sportsbook : AutoSurfStep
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
                // Reached only without DoLogin: after the affiliate page from PreLogin completes,
                // this opens autoSurfInfo.Url.
                browser.Navigate(autoSurfInfo.Url.OriginalString);
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Nothing();
            }

            public override LogLevel LogLevelStatus
            {
                get { return LogLevel.Info; }
            }
        }


        class Nothing : AutoSurfStep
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
                // Logs the manual-check message for this bookie number and returns Success without
                // reading the page; GetNextStep then ends the chain.
                Log(autoSurfInfo.BookieNr, "Can't access odds. Select sport and verify odds manually");
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // AutoSurfFinished closes the chain for both the login and the sportsbook
                // branches.
                return new AutoSurfFinished();
            }

            public override LogLevel LogLevelStatus
            {
                get { return LogLevel.Info; }
            }
        }
    }
}
