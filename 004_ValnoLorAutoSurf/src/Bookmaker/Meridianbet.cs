/*
 * Drives Meridianbet through a chain of steps. PreLogin opens the start page. Login then fills the
 * site's GWT login form when DoLogin is set; otherwise PreEvent reloads the event URL. Both paths
 * lead to Event, which clicks the home selection of the match, asks the user to check it, and ends
 * with AutoSurfFinished. No step reads or verifies the odds on the page. Steps take the domain,
 * URL and credentials from AutoSurfInfo and switch .com to .gr when the configured domain contains
 * .gr. Several steps wait for class names to appear in the DOM rather than for a particular URL.
 */
using Gecko;
using ValnoLor.Common;
using ValnoLor.Logging;
using System;
using System.Linq;
using AutoSurfBookmaker = ValnoLor.AutoSurf.AutoSurfBookmaker;

namespace ValnoLor.AutoSurf.Bookmaker
{
    class Meridianbet : AutoSurfBookmaker
    {
        public Meridianbet()
            : base(new ValnoLor.Bookmaker.Meridianbet())
        {
            AutoSurfSupported = true;
        }

        /// <summary>
        /// Any type other than Event or Odds starts at PreLogin.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            switch (autoSurfType)
            {
                case AutoSurfType.Event:
                    return new Event();
                case AutoSurfType.Odds: // We don't support going directly to Odds at the moment
                    return new Event();
                default:
                    return new PreLogin();
            }
        }

        /// <summary>
        /// Passes tr and td as row and odds cell tags to the shared helper, with both odds strings
        /// empty.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            string odds = string.Empty;
            string rowTagType = "tr";
            string oddsTag = "td";
            string newOdds = string.Empty;
            JQuery.HighlightOddsRow(browser, autoSurfInfo, rowTagType, oddsTag, newOdds, odds, success);
        }

        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {

        }

        class PreLogin : AutoSurfStep
        {
            public override StartType StartType
            {
                get
                {
                    return ValnoLor.AutoSurf.StartType.RunImmediately;
                }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                {
                    string domain, startUrl;
                    // The .gr check is a substring test on the configured domain. Every .com in
                    // the absolute URL is then replaced, so a host ending in .com ends in .gr, and
                    // the cookie domain is switched to match.
                    if (autoSurfInfo.DomainInfo.Domain.Contains(".gr"))
                    {
                        startUrl = autoSurfInfo.Url.AbsoluteUri.Replace(".com", ".gr");
                        domain = "meridianbet.gr";
                    }
                    else
                    {
                        startUrl = autoSurfInfo.Url.AbsoluteUri;
                        domain = "meridianbet.com";
                    }

                    // The landing-page cookie with value !home is set for the chosen domain before
                    // navigating, so the first request already carries it. It is added with three
                    // false flags and the largest possible tick count as its expiry.
                    Gecko.CookieManager.Add(domain, "/", "landing-page", "!home",
                        false, false, false, DateTime.MaxValue.Ticks);
                    browser.Navigate(startUrl);
                }
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // Without login, PreEvent follows; it waits for the page's form elements and then
                // reloads the event URL.
                if (autoSurfInfo.DoLogin)
                    return new Login();
                else
                    return new PreEvent();
            }
        }

        /// <summary>
        /// Waits for the GWT page to render, then navigates again to the event URL for the right
        /// domain.
        /// </summary>
        class PreEvent : AutoSurfStep
        {
            public override StartType StartType
            {
                get
                {
                    return ValnoLor.AutoSurf.StartType.RunWhenConditionMet;
                }
            }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // The step is ready once any element with class gwt-TextBox or greenBtn exists;
                // either one is enough.
                if (((GeckoDomDocument)browser.Document).GetElementsByClassName("gwt-TextBox").Length > 0 || ((GeckoDomDocument)browser.Document).GetElementsByClassName("greenBtn").Length > 0)
                {
                    return true;
                }
                return false;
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
                // Accepts URLs that contain ?affiliate, or the literal string Event that
                // AutoSurfType.Event.ToString() yields; no other URL matches.
                return url.Contains("?affiliate") || url.Equals(AutoSurfType.Event.ToString());
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Applies the same .gr switch as PreLogin but sets no cookie.
                if (autoSurfInfo.DomainInfo.Domain.Contains(".gr"))
                    browser.Navigate(autoSurfInfo.Url.AbsoluteUri.Replace(".com", ".gr"));
                else
                    browser.Navigate(autoSurfInfo.Url.AbsoluteUri);

                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get
                {
                    return AutoSurfType.Event;
                }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Event();
            }
        }

        /// <summary>
        /// Logs in through the GWT form unless the page already shows the user's name.
        /// </summary>
        class Login : AutoSurfStep
        {
            public override StartType StartType
            {
                get
                {
                    return ValnoLor.AutoSurf.StartType.RunAfterDocumentCompleted;
                }
            }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                if (((GeckoDomDocument)browser.Document).GetElementsByClassName("gwt-TextBox").Length > 0 || ((GeckoDomDocument)browser.Document).GetElementsByClassName("greenBtn").Length > 0)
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
                get
                {
                    return true;
                }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // The session counts as active when any div's text contains the username. In that
                // case AlreadyLoggedIn is reported and the form is left alone.
                bool success = browser.Document.GetElementsByTagName("div").GetElementsByContainsText(autoSurfInfo.Username).Count > 0;

                if (success)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }
                else
                {
                    // Fields are found by placeholder: the username placeholder must contain
                    // Username, and the password placeholder must equal Password exactly. No $rb
                    // rewrite is applied to these snippets, and this step declares RequiresJQuery
                    // true.
                    string code = JQuery.GetCode("input[placeholder*=Username]", string.Format("val('{0}')", EscapeJsString(autoSurfInfo.Username)));
                    browser.Navigate(code);

                    string code1 = JQuery.GetCode("input[placeholder=Password]", string.Format("val('{0}')", EscapeJsString(autoSurfInfo.Password)));
                    browser.Navigate(code1);

                    // Clicks the button whose class attribute is exactly gwt-Button; a button with
                    // any extra class does not match a [class=...] selector.
                    string code2 = JQuery.GetCode("button[class=gwt-Button]", "click()");
                    browser.Navigate(code2);

                    return AutoSurfResult.Success;
                }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Event();
            }

            private static string EscapeJsString(string value)
            {
                if (string.IsNullOrEmpty(value))
                    return value;
                var sb = new System.Text.StringBuilder();
                foreach (char c in value)
                {
                    if (c < 128 && char.IsLetterOrDigit(c))
                        sb.Append(c);
                    else
                        sb.Append("\\u").Append(((int)c).ToString("x4"));
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Clicks the match's home selection and leaves adding it to the slip to the user.
        /// </summary>
        class Event : AutoSurfStep
        {
            public override StartType StartType
            {
                get
                {
                    return ValnoLor.AutoSurf.StartType.RunWhenConditionMet;
                }
            }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Waits until at least one element with class match is on the page.
                if (((GeckoDomDocument)browser.Document).GetElementsByClassName("match").Length > 0)
                {
                    return true;
                }
                return false;
            }

            public override bool RequiresJQuery
            {
                get
                {
                    return true;
                }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Picks a div whose class is exactly match and whose text contains both the
                // participant and the opponent, then clicks its child div with class gwt-Label
                // home. The C# sequence \\\" emits \", so the quotes stay escaped inside the
                // generated script. If no div fits, jQuery clicks nothing and the step still
                // returns Success.
                string code = JQuery.GetCode("div[class=match]:contains(\\\"" + autoSurfInfo.Participant + "\\\"):contains(\\\"" + autoSurfInfo.Opponent + "\\\") div[class=\\\"gwt-Label home\\\"]", "click()");
                browser.Navigate(code);

                // Odds are not checked here. The Fatal log line tells the user to confirm the
                // selection and add it to the slip.
                Log(autoSurfInfo.BookieNr, "Please verify and add bet to slip manually.", LogLevel.Fatal);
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
            /// Event ends the chain; no Odds step follows for this bookmaker.
            /// </summary>
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }
    }
}
