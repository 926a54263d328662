/*
 * Opens one bookmaker line and checks its odds through nested steps that each state when they may
 * start, what they run in the browser and which step follows. The chain is PreLogin, then Login
 * when login is requested, then SportsBook, Event and Odds before the sequence finishes. Login
 * posts the login form's fields directly rather than typing into the page. SportsBook opens the
 * sports page, Event points the sportsbook iframe at a goto page for the line, and Odds finds the
 * line's element inside that frame and passes its price to VerifyOdds. Each step that needs the
 * line parses autoSurfInfo.OddsInfo into its own AutoSurfData.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ValnoLor.AutoSurf;
using ValnoLor.Common;
using ValnoLor.Bookmaker;
using Gecko;
using ValnoLor.Bookmaker.OddsProvider.SBTech;

namespace ValnoLor.AutoSurf.Bookmaker
{
    class Comeon : AutoSurfBookmaker
    {
        /// <summary>
        /// Static, so it is shared by every instance. PreLogin fills it; Event and Odds read the
        /// bet data from their own run's AutoSurfInfo instead.
        /// </summary>
        private static AutoSurfData _autoSurfData;

        public Comeon()
            : base(new ValnoLor.Bookmaker.Comeon())
        {
            AutoSurfSupported = true;
        }

        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            // Only the row tag tr and the cell tag td are given; the attribute match and the tag
            // name stay empty.
            JQuery.HighlightOddsRow(browser, autoSurfInfo, "tr", "td", string.Empty, string.Empty, success);
        }

        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.Event) return new Event();
            // Event and Odds retries start at those steps; any other type runs the whole chain
            // from PreLogin.
            if (autoSurfType == AutoSurfType.Odds) return new Odds();
            return new PreLogin();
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
                // Parses OddsInfo; Event and Odds parse it again for their LineId.
                _autoSurfData = new AutoSurfData(autoSurfInfo.OddsInfo);

                string url;

                // With login, the sports page is opened and Login reads its form there. Otherwise
                // the affiliate URL is opened.
                if (autoSurfInfo.DoLogin)
                {
                    url = "https://www.comeon.com/sports";
                }

                else
                {
                    url = autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL;
                }

                browser.Navigate(url);
                return AutoSurfResult.Success;
            }
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // Without login the chain skips straight to SportsBook, whose URL check then
                // accepts any address.
                if (autoSurfInfo.DoLogin) {
                    return new Login();
                }

                return new SportsBook();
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
                return true;
            }
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var doc = browser.Document;
                // The two inputs and the form must all exist, since Run reads its fields from that
                // form.
                return ((GeckoDomDocument)doc).GetElementById("loginusername") != null
                       && ((GeckoDomDocument)doc).GetElementById("loginpassword") != null
                       && ((GeckoDomDocument)doc).GetElementById("loginhtmlform") != null;
            }
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                GeckoElement htmlform = ((GeckoDomDocument)browser.Document).GetElementById("loginhtmlform");
                
                // Every input of the login form is copied, so hidden fields go with the
                // credentials. Other inputs without a name are skipped, and only the first input
                // with a given name is kept.
                var elements = htmlform.GetElementsByTagName("input").ToList();

                var postParams = new Dictionary<string, string>();

                // The username and password inputs are found by id but posted under their name
                // attributes, with the user's values in place of whatever the page holds.
                foreach (GeckoElement element in elements)
                {
                    var elementId = element.GetAttribute("id");
                    if (elementId == "loginusername")
                    {
                        var elementName = element.GetAttribute("name");
                        // Values are URL-encoded with HttpUtility.UrlEncode before they go into
                        // the dictionary. The same applies to the copied hidden values.
                        postParams.Add(elementName, System.Web.HttpUtility.UrlEncode(autoSurfInfo.Username));

                    }
                    else if (elementId == "loginpassword")
                    {
                        var elementName = element.GetAttribute("name");
                        postParams.Add(elementName, System.Web.HttpUtility.UrlEncode(autoSurfInfo.Password));
                    }
                    else
                    {
                        var elementName = element.GetAttribute("name");
                        if (string.IsNullOrEmpty(elementName) || postParams.ContainsKey(elementName))
                            continue;
                        var elementValue = element.GetAttribute("value");
                        postParams.Add(elementName, System.Web.HttpUtility.UrlEncode(elementValue));
                    }
                }


                // The X-Requested-With header marks the post as an XMLHttpRequest-style request.
                var headers = new Dictionary<string, string> {{"X-Requested-With", "XMLHttpRequest"}};

                // Posts the collected fields to the login endpoint and passes the sports page URL
                // as the second argument.
                browser.NavigateAndPost("https://www.comeon.com/pp", "https://www.comeon.com/sports/", postParams, headers);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new SportsBook();
            }
        }

        class SportsBook : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // After login, only a URL containing "pp" is accepted, and the login endpoint's
                // URL does contain it. Without login any URL passes.
                if (autoSurfInfo.DoLogin)
                {
                    return url.Contains("pp");
                }

                return true;
            }
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Opens the sports page on both paths; Event then works with the iframe inside
                // this page.
                string script = "https://www.comeon.com/sports";
                browser.Navigate(script);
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
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // The condition is met when the first iframe inside sportsbook-container has the
                // id sportsbook-frame.
                GeckoElement element = ((GeckoDomDocument)browser.Document).GetElementById("sportsbook-container");
                GeckoElement iframe = element.GetElementsByTagName("iframe").First();

                return (iframe.GetAttribute("id") == "sportsbook-frame");
            }
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Sets the src of each iframe matched by the src*= selector to the goto page. The
                // LineID comes from a fresh parse of OddsInfo, and $rb becomes $ as in the other
                // scripts.
                string script = JQuery.GetCode("iframe[src*=comeon]", "attr('src', " + $"'{"https://sports.comeon.com/sports/goto.aspx?LineID=" + new AutoSurfData(autoSurfInfo.OddsInfo).LineId}'" + ")").Replace("$rb", "$");
                browser.Navigate(script);
                return AutoSurfResult.Success;
            }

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
            public override bool RequiresJQuery
            {
                get { return false; }
            }
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Odds starts only after GetOddsElement finds the line's element inside the frame.
                GeckoElement element = GetOddsElement(browser, autoSurfInfo);

                return (element != null);
            }
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                try
                {

                    GeckoElement element = GetOddsElement(browser, autoSurfInfo);
                    var value = element.GetAttribute("onclick");
                    //addOdd(1, R5799204_0, 121149445081, 10.51, 1, '');
                    var splitted = value.Split(',');
                    // For both addOdd and addQAOdd, the price is the fourth argument, index 3. The
                    // example above splits to " 10.51", which parses to 10.51. Any other onclick
                    // keeps the "[NOT FOUND]" marker.
                    var foundOdds = "[NOT FOUND]";
                    if (value.StartsWith("addOdd"))
                    {
                        foundOdds = splitted[3];
                    }
                    else if (value.StartsWith("addQAOdd"))
                    {
                        foundOdds = splitted[3];
                    }
                    // Parsed with the invariant culture, and the split leaves a leading space; a
                    // "[NOT FOUND]" throws and ends in the catch.
                    decimal odds = decimal.Parse(foundOdds, CultureInfo.InvariantCulture);
                    // A VerifyOdds result ordered at or above OddsComparisonEnum.Verified counts
                    // as success; anything lower fails the step.
                    var verifyOddsResult = VerifyOdds(odds,autoSurfInfo);
                    if (verifyOddsResult >= ValnoLor.Common.Constants.OddsComparisonEnum.Verified)
                    {
                        return AutoSurfResult.Success;
                    }
                    return AutoSurfResult.Failed;
                }
                catch
                {
                    // Any exception is logged at Fatal level, and the step fails. That covers a
                    // missing element or onclick, a split with too few parts, and an unparsable
                    // price.
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "Verify odds manually", ValnoLor.Logging.LogLevel.Fatal);
                    return AutoSurfResult.Failed;
                }
            }

            private GeckoElement GetOddsElement(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
               // Searches only the document of the window's first iframe.
               GeckoDomDocument doc = browser.Window.IFrames[0].ContentWindow.Document;

                // Strips leading R and Q characters and cuts everything from the first underscore.
                // For example, R5799204_0 becomes 5799204, which is then looked for inside onclick
                // attributes.
                var trimmedLine = new AutoSurfData(autoSurfInfo.OddsInfo).LineId.TrimStart('R', 'Q');
                //trim line
                if (trimmedLine.Contains("_"))
                {
                    trimmedLine = trimmedLine.Substring(0, trimmedLine.IndexOf('_'));
                }
                // dl elements are searched first, and li elements only when no dl matches. In both
                // cases the first element returned wins.
                var selectedElementsByTag = doc.GetElementsByTagName("dl").GetElementsByContainsAttribute("onclick",trimmedLine);
                if (selectedElementsByTag.Count > 0)
                {
                    return selectedElementsByTag[0];
                }
                
                //no items found?
                selectedElementsByTag = doc.GetElementsByTagName("li").GetElementsByContainsAttribute("onclick", trimmedLine);
                if (selectedElementsByTag.Count > 0)
                {
                    return selectedElementsByTag[0];
                }

                // A null return keeps RequiredConditionMet waiting. In Run it leads to the
                // exception path.
                return null;

            }


            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.Odds; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // Only Run's Success or Failed result separates the outcomes; a new
                // AutoSurfFinished follows either way.
                return new AutoSurfFinished();

            }
        }
    }
}
