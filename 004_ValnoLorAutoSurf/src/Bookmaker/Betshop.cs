/*
 * Puts one selection on a bookmaker's betslip through a chain of nested steps, each declaring when
 * it may start, what it runs in the browser and which step follows. The chain is PreLogin, then
 * Login when login is requested or Sports otherwise, then Clear, Event, Odds and Check, after
 * which the sequence finishes. Most steps wait for page elements in RequiredConditionMet and act
 * by passing script code to Navigate, so each one depends on the page state the previous step
 * left. Clear cancels the betslip, Event waits for the empty betslip before opening the event, and
 * Odds waits for the odd's link. GetStep lets a retry restart at Event or Odds.
 */
using System;
using System.Web;
using ValnoLor.AutoSurf;
using Gecko.WebIDL;
using ValnoLor.Common;
using Gecko;

namespace ValnoLor.AutoSurf.Bookmaker
{
    class Betshop : AutoSurfBookmaker
    {
        public Betshop() : base(new ValnoLor.Bookmaker.Betshop())
        {
            AutoSurfSupported = true;
        }

        public override AutoSurfStep GetStep(ValnoLor.Common.AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.Event) return new Event();
            // An Odds retry starts directly at Odds and skips login and clearing. The default
            // start is the full chain from PreLogin.
            if (autoSurfType == AutoSurfType.Odds) return new Odds();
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
                // With login, the sports page is opened and Login works on it. Without login, the
                // affiliate URL is opened, and Sports loads the sports page afterwards.
                if (autoSurfInfo.DoLogin) browser.Navigate("http://www.betshop.com/sports");
                else browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);
                return AutoSurfResult.Success;
            }
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin) return new Login();

                return new Sports();
            }
        }

        class Sports : AutoSurfStep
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
                // Sports is reached only from PreLogin without login. It loads the same sports
                // page that the login path opens in PreLogin, so both paths reach Clear from that
                // page.
                browser.Navigate("http://www.betshop.com/sports");
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Clear();
            }
        }

        class Login : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Both inputs are looked up by their name attribute, and both must be present.
                if (browser.Document.GetElementsByName("UserName").Length != 0 && browser.Document.GetElementsByName("Password").Length != 0)
                {
                    return true;
                }

                return false;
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
                // The user counts as logged in when some span matched by GetElementsByContainsText
                // for the username is found. In that case the form is left alone.
                var alreadyLoggedIn = ((GeckoDomDocument)browser.Document).GetElementsByTagName("span").GetElementsByContainsText(autoSurfInfo.Username).Count > 0;

                if (alreadyLoggedIn)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.Success;
                }
                else
                {
                    // Each value is escaped with JavaScriptStringEncode to fit inside the
                    // single-quoted val argument, and $rb in the generated code becomes $.
                    // Username, password and the submit click are sent through Navigate in that
                    // order, so both fields are filled before the click.
                    string script = JQuery.GetCode("input[name=UserName]", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Username))).Replace("$rb", "$");
                    browser.Navigate(script);
                    script = JQuery.GetCode("input[name=Password]", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Password))).Replace("$rb", "$");
                    browser.Navigate(script);
                    script = JQuery.GetCode("#header-login-submit", "click()").Replace("$rb", "$");
                    browser.Navigate(script);
                    return AutoSurfResult.Success;
                }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // The already-logged-in case and the just-submitted case both continue to Clear.
                // With login, Clear's condition also waits for the client-login element.
                return new Clear();

            }
        }

        class Clear : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // The betslip must show either its empty-coupon element or its cancel-bet element
                // before anything else is checked.
                if (((GeckoDomDocument)browser.Document).GetElementById("emptycoupon") != null || 
                    ((GeckoDomDocument)browser.Document).GetElementById("cancelbet") != null)
                {
                    // With login, the client-login element must also be present, so Clear keeps
                    // waiting until it appears. Without login, either betslip element is enough.
                    if (autoSurfInfo.DoLogin)
                    {
                        if (((GeckoDomDocument)browser.Document).GetElementById("client-login") != null)
                            return true;

                        return false;
                    }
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
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Clicks #cancelbet to cancel the betslip contents. Event then waits for the
                // empty-coupon element before opening the event.
                GeckoElement cancel = ((GeckoDomDocument)browser.Document).GetElementById("cancelbet");
                browser.Navigate(JQuery.GetCode("#cancelbet", "click()").Replace("$rb","$"));
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Event();
            }
        }

        class Event : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Waiting for the empty-coupon element means the event is opened only once the
                // betslip shows as empty.
                if (((GeckoDomDocument)browser.Document).GetElementById("emptycoupon") != null)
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
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // The javascript: URL calls the page's own Bet.Sports.ShowEventNewModal with the
                // part of OddsInfo that StringHelper.TrimStringAfterAndIncluding returns for "-".
                // The void wrapper keeps the call's return value from replacing the page.
                string script = "javascript: void( Bet.Sports.ShowEventNewModal({0}) )";
                browser.Navigate(string.Format(script, StringHelper.TrimStringAfterAndIncluding(autoSurfInfo.OddsInfo, "-")));
                return AutoSurfResult.Success;
            }

            /// <summary>
            /// GetStep maps AutoSurfType.Event back to a new Event step, so a retry of this kind
            /// resumes here.
            /// </summary>
            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.Event; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Odds();
            }
        }

        class Odds : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // The whole OddsInfo value is compared with the data-event-odd attribute of
                // anchors. One or more matches means the odd's link is on the page.
                if (((GeckoDomDocument)browser.Document).GetElementsByTagName("a").GetElementsByAttributeMatches("data-event-odd", autoSurfInfo.OddsInfo).Count != 0)
                {
                    return true;
                }

                return false;
            }
            public override bool RequiresJQuery
            {
                // Odds is the only step in this chain that declares it needs jQuery, because its
                // Run clicks through a jQuery selector.
                get { return true; }
            }
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // OddsInfo is placed in the selector without quotes, so it has to be valid as an
                // unquoted attribute value.
                string script = JQuery.GetCode(string.Format("a[data-event-odd={0}]", autoSurfInfo.OddsInfo), "click()").Replace("$rb", "$");
                // Rewriting .click() as [0].click() makes the click go to the first matched anchor
                // only, as a DOM click, and not to every match.
                script = script.Replace(".click()", "[0].click()");
                browser.Navigate(script);
                return AutoSurfResult.Success;

            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.Odds; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Check();

            }
        }

        class Check : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // The condition is met once at least one element with class event-row-alt exists.
                if (((GeckoDomDocument)browser.Document).GetElementsByClassName("event-row-alt").Length != 0)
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
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Any errorMessage element at this point fails the run with the minimum-event
                // message. Its text is not read, so every error shown here is reported that way.
                if (((GeckoDomDocument)browser.Document).GetElementById("errorMessage") != null)
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "Bookmaker has minimum event requirement for this oddstype.");
                    return AutoSurfResult.Failed;
                }
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // A Success result, with no error element present, ends the chain.
                return new AutoSurfFinished();
            }
        }

    }
}
