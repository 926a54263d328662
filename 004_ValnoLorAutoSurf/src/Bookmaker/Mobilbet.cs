/*
 * Drives Mobilbet through a chain of steps. PreLogin opens the sports page or the affiliate URL.
 * With DoLogin, Login posts the site's login form itself, and SportsBook opens the sports page
 * again once the post has returned. Event then points the sportsbook iframe at the bet line's goto
 * page. Odds reads the price from the iframe's onclick handlers and checks it with VerifyOdds.
 * Most steps wait for DOM conditions on the page or inside the iframe before they run, and Event
 * and Odds rebuild AutoSurfData from OddsInfo on every call.
 */
using Gecko;
using ValnoLor.Bookmaker.OddsProvider.SBTech;
using ValnoLor.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using AutoSurfBookmaker = ValnoLor.AutoSurf.AutoSurfBookmaker;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf.Bookmaker
{
    class Mobilbet : AutoSurfBookmaker
    {
        /// <summary>
        /// Static, so it is shared by every Mobilbet instance. PreLogin fills it; Event and Odds
        /// read the bet data from their own run's AutoSurfInfo instead.
        /// </summary>
        static AutoSurfData _autoSurfData;

        public Mobilbet()
            : base(new ValnoLor.Bookmaker.Mobilbet())
        {
            AutoSurfSupported = true;
        }

        /// <summary>
        /// Uses tr as the row tag and td as the odds cell tag, with both odds strings empty.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            JQuery.HighlightOddsRow(browser, autoSurfInfo, "tr", "td", string.Empty, string.Empty, success);
        }

        /// <summary>
        /// Event and Odds start partway through the chain; every other type starts at PreLogin.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            switch (autoSurfType)
            {
                case AutoSurfType.Event:
                    return new Event();
                case AutoSurfType.Odds:
                    return new Odds();
                default:
                    return new PreLogin();
            }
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
                // Each PreLogin run overwrites whatever an earlier run stored here.
                _autoSurfData = new AutoSurfData(autoSurfInfo.OddsInfo);
                string startUrl;
                // With login, the run starts on the plain sports page, where Login waits for the
                // login form; otherwise it opens the affiliate URL.
                if (autoSurfInfo.DoLogin)
                {
                    startUrl = "https://www.mobilebet.com/sports";
                }
                else
                {
                    startUrl = autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL;
                }
                browser.Navigate(startUrl);
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                {
                    return new Login();
                }
                else
                    return new Event();

            }
        }

        class Login : AutoSurfStep
        {
            public override StartType StartType
            {
                get
                {
                    return ValnoLor.AutoSurf.StartType.RunAfterDocumentCompleted;
                }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            /// <summary>
            /// Ready only when the username input, the password input and the form, looked up by
            /// id, all exist.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                GeckoDocument doc = browser.Document;
                return doc.GetElementById("loginusername") != null &&
                       doc.GetElementById("loginpassword") != null &&
                       doc.GetElementById("loginhtmlform") != null;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                GeckoElement loginForm = browser.Document.GetElementById("loginhtmlform");
                // Every input in the form is posted, so hidden fields such as tokens are sent
                // along with the credentials. Other inputs without a name are skipped, and only the
                // first input with a given name is kept.
                var inputs = loginForm.GetElementsByTagName("input").ToList();
                var data = new Dictionary<string,string>();
                foreach (GeckoElement input in inputs)
                {
                    string id = input.GetAttribute("id");
                    // Credential inputs are recognised by id but posted under their name
                    // attribute. data.Add throws if an earlier input already used that name.
                    if (id == "loginusername")
                    {
                        string name = input.GetAttribute("name");
                        data.Add(name, System.Web.HttpUtility.UrlEncode(autoSurfInfo.Username));
                        continue;
                    }

                    if (id == "loginpassword")
                    {
                        string name = input.GetAttribute("name");
                        data.Add(name, System.Web.HttpUtility.UrlEncode(autoSurfInfo.Password));
                        continue;
                    }

                    string name1 = input.GetAttribute("name");
                    if (string.IsNullOrEmpty(name1) || data.ContainsKey(name1))
                        continue;
                    string value = input.GetAttribute("value");
                    // Every other named field keeps its current value attribute and is URL-encoded
                    // like the credentials; for example, a b+c becomes a+b%2bc.
                    data.Add(name1, System.Web.HttpUtility.UrlEncode(value));
                }

                // The X-Requested-With header marks the post as an XMLHttpRequest. The form data
                // goes to the /pp endpoint, with the sports URL passed as the second argument.
                var headers = new Dictionary<string, string>() {{"X-Requested-With", "XMLHttpRequest"}};
                browser.NavigateAndPost("https://www.mobilebet.com/pp", "https://www.mobilebet.com/sports/", data, headers);
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // SportsBook follows to move the browser from the /pp response back to the sports
                // page.
                return new SportsBook();
            }
        }

        class SportsBook : AutoSurfStep
        {
            public override StartType StartType
            {
                get
                {
                    return ValnoLor.AutoSurf.StartType.RunAfterDocumentCompleted;
                }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                {
                    // With login, the step waits for a URL containing pp, which the /pp post
                    // produces. This is a plain substring test, so any URL with pp in it passes.
                    return url.Contains("pp");
                }
                else
                    return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                string startUrl = "https://www.mobilebet.com/sports";
                browser.Navigate(startUrl);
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
                get
                {
                    return ValnoLor.AutoSurf.StartType.RunWhenConditionMet;
                }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Ready when the first iframe inside sportsbook-container has the id
                // sportsbook-frame. First throws if the container holds no iframe.
                GeckoElement container = browser.Document.GetElementById("sportsbook-container");
                GeckoElement iframe = container.GetElementsByTagName("iframe").First();
                return iframe.GetAttribute("id") == "sportsbook-frame";
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Sets the src of each iframe whose src contains mobilebet to the goto page for
                // this line. LineId comes from a fresh AutoSurfData built from OddsInfo.
                string code = JQuery.GetCode("iframe[src*=mobilebet]", "attr('src', 'https://sports.mobilebet.com/sports/goto.aspx?LineID=" + new AutoSurfData(autoSurfInfo.OddsInfo).LineId + "')").Replace("$rb", "$");
                browser.Navigate(code);
                return AutoSurfResult.Success;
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
                get
                {
                    return ValnoLor.AutoSurf.StartType.RunWhenConditionMet;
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

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Ready once GetOddsElement finds a matching element inside the iframe.
                GeckoElement odds = GetOddsElement(browser, autoSurfInfo);
                return odds != null;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                try
                {
                    // Any exception in this block ends in the catch below, which logs a request to
                    // verify manually and fails. Examples are a null element, a missing onclick
                    // attribute, a short argument list or an unparsable number.
                    GeckoElement odds = GetOddsElement(browser, autoSurfInfo);

                    string elInfo = odds.GetAttribute("onclick");

                    // The onclick text is split on commas: addOdd handlers carry the price in part
                    // 4, addQAOdd handlers in part 3. For example, addOdd(a,b,c,d,2.35,e) splits
                    // into six parts, and part 4 is 2.35.
                    string[] info = elInfo.Split(',');
                    string parsedOdds = "[NOT FOUND]";
                    if (elInfo.StartsWith("addOdd"))
                    {
                        parsedOdds = info[4];
                    }
                    else if (elInfo.StartsWith("addQAOdd"))
                    {
                        parsedOdds = info[3];
                    }

                    // If neither handler prefix matches, "[NOT FOUND]" makes Parse throw, and the
                    // catch asks for manual verification. Parse uses the invariant culture.
                    decimal odd = decimal.Parse(parsedOdds, CultureInfo.InvariantCulture);
                    var result = VerifyOdds(odd, autoSurfInfo);
                    // Higher and every later enum value count as a match; anything lower fails.
                    if (result >= Constants.OddsComparisonEnum.Higher)
                    {
                        return AutoSurfResult.Success;
                    }
                    return AutoSurfResult.Failed;
                }
                catch
                {
                    Log(autoSurfInfo.BookieNr, "Verify odds manually", Logging.LogLevel.Error);
                    return AutoSurfResult.Failed;
                }
            }

            /// <summary>
            /// Searches the document of the window's first iframe. The line id loses all leading R
            /// and Q characters and everything from its first underscore, so RQ12345_7 becomes
            /// 12345. dl elements are tried before li, and the first one whose onclick contains the
            /// id is returned, or null if none does. Because this is a substring test, id 123 also
            /// matches an onclick that holds 91234.
            /// </summary>
            private GeckoElement GetOddsElement(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                GeckoDomDocument innerDoc = browser.Window.IFrames[0].ContentWindow.Document;
                string id = new AutoSurfData(autoSurfInfo.OddsInfo).LineId.TrimStart('R', 'Q');
                if (id.Contains("_"))
                {
                    id = id.Substring(0, @id.IndexOf('_'));
                }

                List<GeckoElement> odds = innerDoc.GetElementsByTagName("dl").GetElementsByContainsAttribute("onclick", id);
                if (odds.Count > 0)
                {
                    return odds[0];
                }

                odds = innerDoc.GetElementsByTagName("li").GetElementsByContainsAttribute("onclick", id);
                if (odds.Count > 0)
                {
                    return odds[0];
                }

                return null;
            }

            /// <summary>
            /// A user retry reruns only the Odds step.
            /// </summary>
            public override AutoSurfType UserRetryStep
            {
                get
                {
                    return AutoSurfType.Odds;
                }
            }

            /// <summary>
            /// Odds is the last step, and AutoSurfFinished ends the chain.
            /// </summary>
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }
    }
}
