/*
 * Runs the step chain for a site where credentials are posted to the domain's login URL and the
 * final step reopens the event page on the host the browser is on. PreLogin opens the site domain
 * (when logging in) or the affiliate URL. Login posts the credentials unless the username is
 * already on the page, Event opens the event URL, and both lead to Odds. Login, Event and Odds
 * each hold a firstLap flag that makes their first condition check return false. Static fields
 * keep parsed bet data and the last login result across step instances.
 */
using System;
using System.Collections.Generic;
using Gecko;
using Gecko.Collections;
using Gecko.DOM;
using Newtonsoft.Json;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using ValnoLor.Logging;

namespace ValnoLor.AutoSurf.Bookmaker
{
    class Paf : AutoSurfBookmaker
    {
        public Paf() : base(new ValnoLor.Bookmaker.Paf()) { AutoSurfSupported = true; }

        /// <summary>
        /// RedrinkStep enters at Event, OddsStep at Odds, and everything else at PreLogin.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.RedrinkStep)
                return new Event();
            if (autoSurfType == AutoSurfType.OddsStep)
                return new Odds();

            return new PreLogin();
        }

        /// <summary>
        /// Static cache shared by all instances and runs, filled by GetAutoSurfData.
        /// </summary>
        static ValnoLor.Bookmaker.Paf.AutoSurfData _autoSurfData;

        /// <summary>
        /// First reads OddsInfo as JSON into AutoSurfData and marks it Complete. If that throws and
        /// OddsInfo passes IsNumeric, a bare AutoSurfData holding it as OddsId is used instead; any
        /// other text leaves the result null. Once the cache holds a value, it is returned without
        /// looking at autoSurfInfo again.
        /// </summary>
        static ValnoLor.Bookmaker.Paf.AutoSurfData GetAutoSurfData(AutoSurfInfo autoSurfInfo)
        {
            if (_autoSurfData != null)
                return _autoSurfData;


            try
            {
                ValnoLor.Bookmaker.Paf.AutoSurfData autoSurfData = JsonConvert.DeserializeObject<ValnoLor.Bookmaker.Paf.AutoSurfData>(autoSurfInfo.OddsInfo);
                autoSurfData.Complete = true;

                _autoSurfData = autoSurfData;
            }
            catch
            {
                if (autoSurfInfo.OddsInfo.IsNumeric())
                {
                    _autoSurfData = new ValnoLor.Bookmaker.Paf.AutoSurfData();
                    _autoSurfData.OddsId = autoSurfInfo.OddsInfo;
                }
            }

            return _autoSurfData;
        }

        /// <summary>
        /// When the page has a frame named uBetOfferFrame, a script expression for that frame's
        /// document is built; otherwise that string stays empty. It goes to the shared helper with
        /// row tag tr and cell tag div.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            string document = string.Empty;

            var element = browser.Window.Frames.FindByName<GeckoFrameElement>("uBetOfferFrame");
            if (element != null)
                document = "window.frames['uBetOfferFrame'].document";

            string extraCode = "";
            JQuery.HighlightOddsRow(browser, autoSurfInfo, "tr", "div", document, extraCode, success);
        }

        /// <summary>
        /// Written by Login.Run on each check; because it is static, every instance shares it.
        /// </summary>
        static bool loggedIn = false;
        /// <summary>
        /// After a test, clicks the element with id uCouponClearAllLink through jQuery.
        /// </summary>
        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {
            browser.Navigate(JQuery.GetCode("#uCouponClearAllLink", "click()"));
        }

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

            public override bool RequiresJQuery
            {
                get { return false; }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // With login, the site domain is opened so Login can read that page and post from
                // it. Without login, the affiliate URL is opened and Event follows.
                if (autoSurfInfo.DoLogin)
                {
                    browser.Navigate(autoSurfInfo.DomainInfo.Domain);
                }
                else
                {
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL); 
                }
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                {
                    return new Login();
                }

                return new Event();
            }
        }

        private class Login : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            /// <summary>
            /// The first RequiredConditionMet call on this instance returns false and every later
            /// call returns true. Each new Login instance starts with the flag set again, and Event
            /// and Odds repeat the same pattern.
            /// </summary>
            private bool firstLap = true;
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                if (firstLap)
                {
                    firstLap = false;
                    return false;
                }
                
                return true;
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override bool RequiresJQuery
            {
                get { return true; }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Logged in means some span's text contains the username. The bookmaker is then
                // told, and SuccessRunNext moves on to Odds without posting.
                Paf.loggedIn = ((GeckoDomDocument)browser.Document).GetElementsByTagName("span").GetElementsByContainsText(autoSurfInfo.Username).Count > 0;
                if (loggedIn)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }

                // Credentials are URL-encoded before NavigateAndPost; for example, a username a b
                // is passed as a+b. The button-login field is sent with an empty value.
                var dictionary = new Dictionary<string, string>(1)
                                         {
                                             {"button-login", string.Empty},
                                             {"username", System.Web.HttpUtility.UrlEncode(autoSurfInfo.Username)},
                                             {"password", System.Web.HttpUtility.UrlEncode(autoSurfInfo.Password)}
                                         };
                // The form goes to DomainInfo.LoginUrl, with the current page URL passed
                // alongside.
                browser.NavigateAndPost(autoSurfInfo.DomainInfo.LoginUrl, currentUrl, dictionary);
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Odds();
            }
        }

        private class Event : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            private bool firstLap = true;
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                if (firstLap)
                {
                    firstLap = false;
                    return false;
                }

                return true;
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                browser.Navigate(autoSurfInfo.Url.AbsoluteUri);
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // The Odds instance created here gets RetryIntervalMilliseconds 5000, that is 5
                // seconds. Odds instances created by Login or GetStep keep their default.
                return new Odds() { RetryIntervalMilliseconds = 5000 };
            }
        }

        private class Odds : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            private bool firstLap = true;
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                if (firstLap)
                {
                    firstLap = false;
                    return false;
                }

                return true;
            }

            public override bool RequiresJQuery
            {
                get { return true; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                int urlIndex = autoSurfInfo.OddsInfo.IndexOf("Url\":\"");
                string oddsId = urlIndex < 0 ? autoSurfInfo.OddsInfo : autoSurfInfo.OddsInfo.Substring(urlIndex + 6);
                oddsId = oddsId.TrimStringBeforeAndIncluding(autoSurfInfo.Url.AbsoluteUri.TrimStringBeforeAndIncluding("event/")).TrimStringAfterAndIncluding("\"}");

                string replaceString = autoSurfInfo.Url.AbsoluteUri.Replace("https://www.", currentUrl.TrimStringAfterAndIncluding("paf"));
                string url = replaceString;

                browser.Navigate(url);
                return AutoSurfResult.Success;

            }

            /// <summary>
            /// A user retry re-enters at Odds, which reopens the event page.
            /// </summary>
            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.OddsStep; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }

    }
}
