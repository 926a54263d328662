/*
 * Steps a browser through a short page sequence for one bookmaker, using nested step classes that
 * each say when they may start, what they do in the browser and which step follows. GetStep picks
 * the entry step: PreLogin by default, or Event when either an event or an odds retry is asked
 * for. PreLogin opens the event URL when login is requested and hands over to Login; otherwise it
 * opens the affiliate URL and hands over to Event. No step selects odds here. Instead, the
 * login-filling branch and Event both log that the odds must be added to the betslip by hand, and
 * every path ends in AutoSurfFinished.
 */
using System;
using System.Diagnostics;
using System.Web;
using ValnoLor.AutoSurf;
using ValnoLor.Common;

namespace ValnoLor.AutoSurf.Bookmaker
{
    class Bets10 : AutoSurfBookmaker
    {
        public Bets10()
            : base(new ValnoLor.Bookmaker.Bets10())
        {
            AutoSurfSupported = true;
        }

        public override AutoSurfStep GetStep(ValnoLor.Common.AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.Event) return new Event();
            // There is no odds-selecting step for this bookmaker, so an Odds retry also starts at
            // Event, which reopens the event page.
            if (autoSurfType == AutoSurfType.Odds) return new Event();
            return new PreLogin();
        }

        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            string tagName = string.Empty;
            string type = "tr";
            string attribute = "td";
            string attributeMatch = string.Empty;

            // Only the row tag tr and the cell tag td are given; the attribute match and the tag
            // name stay empty.
            JQuery.HighlightOddsRow(browser, autoSurfInfo, type, attribute, attributeMatch, tagName, success);
        }

        /// <summary>
        /// Nothing runs after a test for this bookmaker.
        /// </summary>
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
                // With login, the event URL is opened here and Login then works on that page.
                // Without login, the affiliate URL is opened and Event opens the event URL
                // afterwards.
                if (autoSurfInfo.DoLogin)
                {
                    browser.Navigate(autoSurfInfo.Url.OriginalString);
                    return AutoSurfResult.Success;
                }

                browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);
                return AutoSurfResult.Success;
            }
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin) return new Login();

                return new Event();
            }
        }

        class Login : AutoSurfStep
        {
            /// <summary>
            /// Counts the checks that found the password field. Each new Login instance starts it
            /// at zero, and PreLogin creates a new one each time it hands over.
            /// </summary>
            int timesConditionMet = 0;

            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                try
                {
                    // The condition turns true only after the password field has been seen on 16
                    // checks. Those 16 hits raise the count to 16, and the next call returns true.
                    // Every earlier call returns false, even one that has just found the field.
                    if (timesConditionMet > 15)
                    {
                        Debug.WriteLine("condition met");
                        return true;
                    }
                    // A failed cast or lookup throws into the catch below, which also reports the
                    // condition as not met.
                    var result = (((Gecko.GeckoDomDocument)browser.Document).GetElementById("tbPassword") != null);

                    if (result) timesConditionMet++;
                    Debug.WriteLine("condition met " + timesConditionMet);
                    return false;
                }
                catch
                {
                    return false;
                }
            }
            public override bool RequiresJQuery
            {
                get { return false; }
            }
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Without login there is nothing to fill, so the run moves straight on to the next
                // step.
                if (!autoSurfInfo.DoLogin) return AutoSurfResult.SuccessRunNext;

                // A missing account-username element is treated as not logged in; finding it leads
                // to the AlreadyLoggedIn branch.
                var doShit = ((Gecko.GeckoDomDocument)browser.Document).GetElementById("account-username") == null;

                if (doShit)
                {
                    // JavaScriptStringEncode escapes quotes and backslashes, so the username can
                    // sit inside the single-quoted val argument. The $rb token in the generated
                    // code is replaced with $ before the script is passed to Navigate.
                    string script = JQuery.GetCode("#tbUsername", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Username))).Replace("$rb", "$");
                    browser.Navigate(script);
                    script = JQuery.GetCode("#tbPassword", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Password))).Replace("$rb", "$");
                    browser.Navigate(script);
                    script = JQuery.GetCode("#loginbutton", "click()").Replace("$rb", "$");
                    browser.Navigate(script);
                    // The login button is clicked but nothing waits for the result. The user is
                    // told to add the odds manually, and GetNextStep ends the sequence.
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "Cannot add odds to betslip, please verify and add manually.");
                    return AutoSurfResult.Success;

                }
                else
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }
            }
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }

        class Event : AutoSurfStep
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
                // This step only opens the event URL. GetNextStep then logs the manual-betslip
                // message and finishes.
                browser.Navigate(autoSurfInfo.Url.OriginalString);
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "Cannot add odds to betslip, please verify and add manually.");
                return new AutoSurfFinished();
            }
        }

    }
}
