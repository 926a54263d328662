/*
 * Drives a browser through a Fun88 session as a chain of step objects, each deciding when it may
 * start, what it does to the page and which step follows. A normal run begins at PreLogin, which
 * opens either autoSurfInfo.Url or the affiliate page. With DoLogin it continues to Login and then
 * Nothing; without it, it continues to Sportsbook and then Nothing. Nothing logs a request to
 * check the odds by hand and hands over to AutoSurfFinished. Each step is created fresh by the
 * previous step's GetNextStep, and none of them holds fields, so nothing passes between steps
 * except autoSurfInfo and the browser.
 */
using System.Web;
using System.Windows.Forms;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using ValnoLor.Logging;

namespace ValnoLor.AutoSurf.Bookmaker
{
    class Fun88 : AutoSurfBookmaker
    {
        public Fun88() : base(new ValnoLor.Bookmaker.Fun88())
        {
            AutoSurfSupported = true;
        }

        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            // DataTest and DepositAndOddsTest both map to Nothing, so neither test touches the
            // page; any other type starts the full chain at PreLogin.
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
            // The prefix names the document of the frame called mainFrame and goes to
            // JQuery.HighlightOddsRow with the tr/td tag names; sport is left empty.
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
                // StartType RunImmediately makes this navigation the first action of a run;
                // DoLogin chooses autoSurfInfo.Url, otherwise the bookmaker's AffiliateURL.
                if (autoSurfInfo.DoLogin)
                    browser.Navigate(autoSurfInfo.Url.OriginalString);
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // The same DoLogin flag that chose the page in Run chooses the branch here, so the
                // next step always matches the page that was opened.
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
                // Login waits for a completed document whose URL contains fun88.com
                // (case-sensitive), so a page on another host does not start it.
                return url.Contains("fun88.com");
            }

            public override bool RequiresJQuery
            {
                get { return false; }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl,
                AutoSurfInfo autoSurfInfo)
            {
                // An element with id ddlSettings is taken as the sign of an existing session; the
                // form is then left alone and SuccessRunNext is returned instead of Success.
                var alreadyLoggedIn = browser.Document.GetElementById("ddlSettings") != null;
                if (alreadyLoggedIn)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }

                // JavaScriptStringEncode escapes quotes and backslashes so the username stays
                // inside the single-quoted val('...') literal; the JQuery.Shortcut token is
                // replaced with $, and this step declares RequiresJQuery false.
                var code = JQuery.GetCode("#UserName", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Username))).Replace(JQuery.Shortcut, "$");
                browser.Navigate(code);

                code = JQuery.GetCode("#Password", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Password))).Replace(JQuery.Shortcut, "$");
                browser.Navigate(code);

                // Both fields are filled before btnLogin is clicked, so the form is submitted with
                // the credentials in place.
                code = JQuery.GetCode("#btnLogin", "click()").Replace(JQuery.Shortcut, "$");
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
                // Reached only when DoLogin is false: PreLogin opened the affiliate page, and once
                // that document completes this opens autoSurfInfo.Url.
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
                // Writes the manual-check message for this bookie number and returns Success
                // without reading the page; GetNextStep then ends the chain.
                Log(autoSurfInfo.BookieNr, "Can't access odds. Select sport and verify odds manually");
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }

            public override LogLevel LogLevelStatus
            {
                get { return LogLevel.Info; }
            }
        }
    }
}
