/*
 * Drives a browser through a chain of steps that open the bookmaker's site, optionally log in,
 * pick the euro or the asia layout, move to an event and find one odds cell whose price is checked
 * against the expected value. GetStep picks the entry step for a stage, and each step's
 * GetNextStep hands control to the next one. The chain runs PreLogin, then Login and SiteSelect
 * when logging in, then either EuroEvent, EuroAll and EuroOdds, or AsiaSport, AsiaEvent, an
 * optional AsiaEarlyDate and AsiaOdds. The static fields euroSite, reloads and frameDataLoads are
 * shared by every step instance, so the layout choice and the load counters carry from step to
 * step. Most steps act by navigating to javascript: URLs that run script in the page or in its
 * leftFrame and mainFrame frames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using Gecko;
using ValnoLor.Logging;
using Newtonsoft.Json;
using System.Diagnostics;
using Gecko.DOM;
using ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf.Bookmaker
{
    class SBO : AutoSurfBookmaker
    {
        /// <summary>
        /// Shared one-shot skip for "/default.aspx?" loads. The RequiredUrl methods of Login,
        /// EuroEvent and AsiaSport reject such a URL while this is 0 and then set it to 1, so only
        /// one load is skipped. PreLogin sets it to 1, which means nothing is skipped until
        /// AsiaSport sets it back to 0.
        /// </summary>
        static int reloads = 1;
        /// <summary>
        /// Counts the frame-data loads that AsiaOdds has skipped. AsiaOdds accepts a load only once
        /// this has reached 1, so the first load is skipped and the second is accepted. PreLogin
        /// resets it to 0.
        /// </summary>
        static int frameDataLoads = 0;
        /// <summary>
        /// The core bookmaker object is handed to the base class, and the flag marks this bookmaker
        /// as able to run the step chain.
        /// </summary>
        public SBO() : base(new ValnoLor.Bookmaker.SBO())
        {
            this.AutoSurfSupported = true;
        }

        /// <summary>
        /// FindOdds and EventOdds jump straight into the layout-specific chain, using the euroSite
        /// flag left by earlier steps. For asia, FindOdds starts at AsiaEarlyDate, not AsiaSport.
        /// Any other type restarts from PreLogin.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.FindOdds)
            {
                if (euroSite) return new EuroEvent();
                else return new AsiaEarlyDate();
            }

            if (autoSurfType == AutoSurfType.EventOdds)
            {
                if (euroSite) return new EuroOdds();
                else return new AsiaOdds();
            }

            return new PreLogin();
        }

        /// <summary>
        /// The URL passed in may be the name of an AutoSurfType value rather than a real address,
        /// since the RequiredUrl methods also compare against these names. In that case the stored
        /// flag is returned unchanged. Otherwise the flag is reset from whether the URL contains
        /// "/euro", e.g. ".../euro/..." gives true and ".../default.aspx?..." gives false.
        /// </summary>
        static bool EuroSite(string currentUrl)
        {
            if (currentUrl == AutoSurfType.EventOdds.ToString() || currentUrl == AutoSurfType.FindOdds.ToString())
            {
                return euroSite;
            }

            euroSite = currentUrl.Contains("/euro");
            return euroSite;
        }

        /// <summary>
        /// Returns the suffix of the tab element id that EuroAll clicks. "AsianHandicap" gives "2"
        /// and "Threeway" gives "3". Any other value, including null, gives "4", which is also the
        /// tab whose presence EuroAll and EuroOdds wait for.
        /// </summary>
        static string GetOddsTypeIndexForTab(AutoSurfInfo asI)
        {
            if (asI.OddsType == "AsianHandicap") // Asian Handicap (Eng Asian Handicap)
            {
                return "2";
            }
            else if (asI.OddsType == "Threeway")
            {
                return "3";
            }

            // OTHERS... Money Line (Eng Money Line), Over/Under (Eng Over/Under)
            return "4";
        }

        /// <summary>
        /// Delegates to the shared JQuery helper, telling it that rows are tr elements with td
        /// cells inside mainFrame's document. The empty row class means no class filter. The odds
        /// steps call this first with false to reset the highlight, and again with the verification
        /// result.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            string rowClass = string.Empty;
            string rowTag = "tr";
            string cellTag = "td";
            string docCode = "window.frames['mainFrame'].document";
            JQuery.HighlightOddsRow(browser, autoSurfInfo, rowTag, cellTag, docCode, rowClass, success);
        }

        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {

        }

        /// <summary>
        /// Entry step of every full run. It starts immediately and accepts any URL.
        /// </summary>
        class PreLogin : AutoSurfStep
        {
            public override string ToString() { return "PreLogin"; }

            public override ValnoLor.AutoSurf.StartType StartType
            {
                get { return ValnoLor.AutoSurf.StartType.RunImmediately; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // The counters are reset so that values left by an earlier run cannot make later
                // steps skip or accept the wrong page loads.
                frameDataLoads = 0;
                reloads = 1;

                // With login the browser goes to the account's domain; without login it goes to
                // the affiliate URL.
                if (autoSurfInfo.DoLogin)
                    browser.Navigate(autoSurfInfo.DomainInfo.Domain);
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                    return new Login();
                else
                {
                    // Without login, no Login or SiteSelect step runs to detect the layout, so the
                    // euro layout is forced here.
                    euroSite = true;
                    return new EuroEvent();
                }
            }
        }

        /// <summary>
        /// Runs after any document finishes loading. It only detects the layout and returns
        /// SuccessRunNext, so the following step is chosen at once without waiting for another
        /// load.
        /// </summary>
        class SiteSelect : AutoSurfStep
        {
            public override ValnoLor.AutoSurf.StartType StartType
            {
                get { return ValnoLor.AutoSurf.StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override bool RequiresJQuery
            {
                get
                {
                    return false;
                }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // The return value is not needed here. The side effect sets euroSite, which
                // GetNextStep reads next.
                EuroSite(currentUrl);

                return AutoSurfResult.SuccessRunNext;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (euroSite)
                {
                    return new EuroEvent();
                }
                else
                    return new AsiaSport();
            }
        }

        class Login : AutoSurfStep
        {
            public override string ToString() { return "Login"; }

            public override ValnoLor.AutoSurf.StartType StartType
            {
                get { return ValnoLor.AutoSurf.StartType.RunAfterDocumentCompleted; }
            }

            /// <summary>
            /// Accepts the frame pages, the asian-handicap page, euro pages, the home page, or any
            /// URL on the account domain. The "/default.aspx?" check comes before the domain check,
            /// so a URL of that form on the domain can still be skipped once when reloads is 0,
            /// e.g. reloads 0 gives false and sets it to 1, and the next such URL gives true.
            /// </summary>
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                if (url.Contains("menuFrame.aspx") || url.Contains("template-data.aspx")) return true;
                if (url.Contains("asian-handicap.aspx")) return true;

                if (url.Contains("/default.aspx?"))
                {
                    if (reloads == 0)
                    {
                        reloads++;
                        return false;
                    }
                    return true;
                }

                if (url.Contains("sbobet.com/euro")) return true;
                if (url.EndsWith("www.sbobet.com/")) return true;

                if (url.Contains(autoSurfInfo.DomainInfo.Domain)) return true;

                return false;
            }

            public override bool RequiresJQuery
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// Dispatches on the layout found from the current URL, which also updates the shared
            /// euroSite flag.
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                if (EuroSite(currentUrl))
                {
                    return LoginEuro(browser, autoSurfInfo);
                }
                else
                    return LoginAsia(browser, autoSurfInfo);
            }

            /// <summary>
            /// Prepares a value for a single-quoted JavaScript string. Backslashes are doubled
            /// before quotes are escaped; the other order would double the backslash added for each
            /// quote. Null becomes empty, e.g. a'b\c becomes a\'b\\c.
            /// </summary>
            static string EscapeJs(string value)
            {
                return (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
            }

            /// <summary>
            /// A UserInfo element means a session already exists. In that case the step reports it
            /// and returns SuccessRunNext so the chain moves on without waiting for a load.
            /// Otherwise it fills the fields through jQuery, clears three field labels and calls
            /// the page's sign-in handler. It then returns Success, so the next step waits for a
            /// matching URL.
            /// </summary>
            AutoSurfResult LoginEuro(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                bool alreadyLoggedIn = browser.Document.GetElementsByClassName("UserInfo").Length > 0;
                if (alreadyLoggedIn)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }

                string code = JQuery.GetCode("#username", $"val('{EscapeJs(autoSurfInfo.Username)}')");
                browser.Navigate(code);

                code = JQuery.GetCode("#password", $"val('{EscapeJs(autoSurfInfo.Password)}')");
                browser.Navigate(code);

                // Empties the visible label text of the username, password and captcha fields
                // before sign-in is triggered.
                code = JQuery.GetCode("label[for=username]", "text('')");
                browser.Navigate(code);

                code = JQuery.GetCode("label[for=password]", "text('')");
                browser.Navigate(code);

                code = JQuery.GetCode("label[for=captcha]", "text('')");
                browser.Navigate(code);

                code = "javascript:$M('tb').onSignIn();";
                browser.Navigate(code);

                return AutoSurfResult.Success;
            }

            AutoSurfResult LoginAsia(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // The user counts as logged in when any div's text contains the username.
                bool alreadyLoggedIn = browser.Document.GetElementsByTagName("div").GetElementsByContainsText(autoSurfInfo.Username).Count > 0;
                if (alreadyLoggedIn)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }

                var userNameElement = browser.Document.GetElementById("username");
                if (userNameElement == null)
                {
                    // When a field is missing, the step logs an instruction and still returns
                    // Success. This lets the user log in by hand, and the chain continues on the
                    // next page load.
                    Log(autoSurfInfo.BookieNr, "Failed to find user name box. Enter details manually and press login and AutoSurf will continue");
                    return AutoSurfResult.Success;
                }

                // Unlike the euro path, the value attribute is set directly on the element rather
                // than through jQuery.
                userNameElement.SetAttribute("value", autoSurfInfo.Username);

                var passwordElement = browser.Document.GetElementById("password");
                if (passwordElement == null)
                {
                    Log(autoSurfInfo.BookieNr, "Failed to find password box. Enter details manually and press login and AutoSurf will continue");
                    return AutoSurfResult.Success;
                }

                passwordElement.SetAttribute("value", autoSurfInfo.Password);


                string code = "javascript: void ( $M('tb').onSignIn() )";
                browser.Navigate(code);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // SiteSelect always follows, and it decides the layout from the page that loads
                // after sign-in.
                return new SiteSelect();
            }

        }

        class EuroEvent : AutoSurfStep
        {
            public override string ToString() { return "EuroEvent"; }

            public override ValnoLor.AutoSurf.StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiresJQuery
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// Any URL on the site's domain, or exactly the affiliate URL, is accepted before the
            /// login rules apply. With login, only defaultframe URLs or the FindOdds marker pass.
            /// Without login, the home page, the asian-handicap page, or a "/default.aspx?" URL
            /// pass, the last with the one-time skip.
            /// </summary>
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                Console.WriteLine(url);

                if (url.Contains("sbobet.com"))
                    return true;

                if (url.Equals(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL))
                    return true;

                if (autoSurfInfo.DoLogin)
                {
                    return url.ToLower().Contains("defaultframe") || url.Equals(AutoSurfType.FindOdds.ToString());
                }

                if (url.ToLower().Equals("http://www.sbobet.com/") || url.Contains("asian-handicap.aspx"))
                    return true;

                if (url.Contains("/default.aspx?"))
                {
                    if (reloads == 0)
                    {
                        reloads++;
                        return false;
                    }
                    return true;
                }

                return false;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // The url we want send the browser to
                string newUrl;
                if (autoSurfInfo.Url.OriginalString.StartsWith("http://") || autoSurfInfo.Url.OriginalString.StartsWith("https://"))
                {
                    newUrl = autoSurfInfo.Url.OriginalString;
                }
                else
                {
                    if (currentUrl.Contains("/euro")) // If we are using euro site already
                        newUrl = currentUrl.Substring(0, currentUrl.IndexOf("/euro")) + autoSurfInfo.Url;
                    else
                        newUrl = currentUrl;
                }

                // The host is taken from the current URL. When that URL is not absolute, for
                // example a step-type marker, the default host is kept, so the replacement below
                // changes nothing.
                string currentHost = Uri.TryCreate(currentUrl, UriKind.Absolute, out Uri currentUri) ? currentUri.DnsSafeHost : "www.sbobet.com";

                // We replace www. with the current affiliate host
                newUrl = newUrl.Replace("www.sbobet.com", currentHost);

                browser.Navigate(newUrl);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new EuroAll();
            }

        }

        /// <summary>
        /// Waits until the market tab element exists, then clicks the tab for the wanted odds type.
        /// </summary>
        class EuroAll : AutoSurfStep
        {
            /// <summary>
            /// The counter belongs to each instance, and GetNextStep creates a new instance, so
            /// every pass starts counting from 0.
            /// </summary>
            int NumTimesConditionMet = 0;

            public override string ToString() { return "EuroAll"; }

            public override ValnoLor.AutoSurf.StartType StartType
            {
                get { return ValnoLor.AutoSurf.StartType.RunWhenConditionMet; }
            }

            public override bool RequiresJQuery
            {
                get { return true; }
            }

            /// <summary>
            /// The tab has to be seen present on four checks. Checks one to three return false and
            /// raise the counter to 3, and the fourth check returns true.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                bool isLoaded = browser.Document.GetElementById($"bu:od:go:mt:4") != null;

                if (!isLoaded)
                    return false;

                if (NumTimesConditionMet < 3)
                {
                    NumTimesConditionMet++;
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
                // Colons in the id are escaped because jQuery reads a bare colon as a
                // pseudo-class. The C# literal puts two backslashes before each colon.
                string code = JQuery.GetCode($"#bu\\\\:od\\\\:go\\\\:mt\\\\:{GetOddsTypeIndexForTab(autoSurfInfo)}", "click()");

                browser.Navigate(code);
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new EuroOdds();
            }

        }

        /// <summary>
        /// Finds the cell for the wanted outcome in the euro layout, verifies its price, highlights
        /// it and follows its link.
        /// </summary>
        class EuroOdds : AutoSurfStep
        {
            public override string ToString() { return "EuroOdds"; }

            public override ValnoLor.AutoSurf.StartType StartType
            {
                get { return ValnoLor.AutoSurf.StartType.RunWhenConditionMet; }
            }

            public override bool RequiresJQuery
            {
                get
                {
                    return true;
                }
            }

            int NumTimesConditionMet = 0;

            /// <summary>
            /// Same wait as EuroAll but with a shorter count: the tab must be seen on three checks,
            /// and the third returns true.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                bool isLoaded = browser.Document.GetElementById($"bu:od:go:mt:4") != null;

                if (!isLoaded)
                    return false;

                if (NumTimesConditionMet < 2)
                {
                    NumTimesConditionMet++;
                    return false;
                }

                return true;
            }

            /// <summary>
            /// Never matches a URL, so this step starts only through RequiredConditionMet.
            /// </summary>
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return false;
            }


            /// <summary>
            /// Builds the id of the market container from the odds type and whether the rule is
            /// first half. For example, Threeway with "Half1" gives "od-ma-2-8", AsianHandicap full
            /// match gives "od-ma-2-1", DoubleChance ignores the game length and gives
            /// "od-ma-2-15", and an unknown type gives "od-ma-2-0".
            /// </summary>
            string GetMarketDivCode(string oddsType, string gameLengthRule)
            {
                string code = "0";
                switch (oddsType)
                {
                    case "Threeway":
                        code = gameLengthRule == "Half1" ? "8" : "5";

                        break;
                    case "AsianHandicap":
                        code = gameLengthRule == "Half1" ? "7" : "1";

                        break;
                    case "OverUnder":
                        code = gameLengthRule == "Half1" ? "9" : "3";

                        break;
                    case "DoubleChance":
                        code = "15";

                        break;
                }

                return $"od-ma-2-{code}";
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // The highlight is cleared first, so a failure below leaves no stale highlight
                // from an earlier search.
                autoSurfInfo.AutoSurfBookmaker.HighlightOddsRow(browser, autoSurfInfo, false);

                GeckoElement oddsCell = null;

                string marketCode = GetMarketDivCode(autoSurfInfo.OddsType, autoSurfInfo.GameLengthRule);
                GeckoElement marketDiv = browser.Document.GetElementById(marketCode);
                if (marketDiv == null)
                {
                    Log(autoSurfInfo.BookieNr, $"Failed to find market for {autoSurfInfo.OddsType}");
                    return AutoSurfResult.Failed;
                }

                // Handicap and total markets are matched by line and label. The other types are
                // matched by the outcome code embedded in each link's href.
                if (autoSurfInfo.OddsType == "AsianHandicap" || autoSurfInfo.OddsType == "OverUnder")
                {
                    // The line is formatted as the page shows it, with two decimals and a plus
                    // sign only for positive Asian handicaps. For example, AsianHandicap 0.25
                    // gives "+0.25", OverUnder 2.5 gives "2.50", -0.5 gives "-0.50", and 0 gives
                    // "0.00".
                    var attributeValue = autoSurfInfo.ParticipantHandicapNorm > 0 ? (autoSurfInfo.OddsType == "AsianHandicap" ? "+" : string.Empty) + autoSurfInfo.ParticipantHandicapNorm.ToString("0.00") : autoSurfInfo.ParticipantHandicapNorm.ToString("0.00");

                    // Looking for out of all 'a', the one that has the class OddsM (ref above) with the value of the '.ParticipantHandicapNorm' and has the class OddsL with the of the '.participant' (ref below)
                    var links = marketDiv.GetElementsByTagName("a").Where(e => e.GetAttribute("href") != null && e.GetAttribute("href").Contains("javascript:$M('od').onPrice")).ToList();

                    // The first onPrice link whose OddsM text equals the line and whose OddsL text
                    // fits the outcome wins. Links that lack either element are passed over.
                    foreach (GeckoElement element in links.ToList())
                    {
                        var oddsCells = element.GetElementsByClassName("OddsM");
                        if (oddsCells.Length == 0)
                            continue;

                        if (!oddsCells[0].TextContent.Equals(attributeValue))
                            continue;

                        var textCells = element.GetElementsByClassName("OddsL");
                        if (textCells.Length == 0)
                            continue;

                        if (autoSurfInfo.OddsType == "OverUnder")
                        {
                            // For totals, the label must contain "over" when the outcome equals
                            // the old-style BackHome value; otherwise it must contain "under".
                            if (!textCells[0].TextContent.ToLower().Contains(autoSurfInfo.Outcome == Outcomes.ToOldStyle(OutcomeEnum.BackHome) ? "over" : "under"))
                                continue;
                        }
                        else
                        {
                            if (!textCells[0].TextContent.Equals(autoSurfInfo.Participant))
                                continue;
                        }

                        oddsCell = element;

                        break;
                    }
                }
                else
                {
                    // The inverted outcome's code is tried when no link carries the direct one.
                    // Among the links found, the first whose text contains the participant is
                    // taken, or, for LayDraw, the first whose text contains "draw".
                    string outcomeCode = GetOutcomeCode(autoSurfInfo.OddsType, autoSurfInfo.Outcome);

                    var cells = GetOddsCells(marketDiv, outcomeCode);
                    if (cells.Count == 0)
                    {
                        string invertedCode = GetOutcomeCode(autoSurfInfo.OddsType, Outcomes.Invert(autoSurfInfo.Outcome));

                        cells = GetOddsCells(marketDiv, invertedCode);
                        if (cells.Count == 0)
                        {
                            Log(autoSurfInfo.BookieNr, $"Failed to find odds for {autoSurfInfo.Participant}");
                            return AutoSurfResult.Failed;
                        }
                    }


                    foreach (var cell in cells)
                    {
                        if (cell.TextContent.Contains(autoSurfInfo.Participant))
                        {
                            oddsCell = cell;
                            break;
                        }
                        else
                        {
                            // Perhaps the term "Draw" is used instead of x or empty
                            if (autoSurfInfo.Outcome == OutcomeEnum.LayDraw && cell.TextContent.ToLower().Contains("draw"))
                            {
                                oddsCell = cell;
                                break;
                            }
                        }
                    }
                }

                // Unable to find the row with the correct text
                if (oddsCell == null)
                {
                    Log(autoSurfInfo.BookieNr, $"Failed to find odds for {autoSurfInfo.Participant}");
                    return AutoSurfResult.Failed;
                }

                // The price is read from the first OddsR element inside the chosen link.
                var oddsCells = oddsCell.GetElementsByClassName("OddsR");

                var oddsText = oddsCells[0].TextContent.Trim();

                decimal decimalOdds;
                if (!OddsUtil.TryParseToEU(oddsText, out decimalOdds))
                {
                    Log(autoSurfInfo.BookieNr, $"Failed to parse {oddsText} to decimal odds");
                    return AutoSurfResult.Failed;
                }

                OddsComparisonEnum priceChange = AutoSurfBookmaker.VerifyOdds(decimalOdds, autoSurfInfo);

                // We can observe two different states:
                //
                // IF user logged in, then the odds are in EU
                // IF user NOT logged then the odds are in Hong Kong
                if (priceChange != OddsComparisonEnum.Unchanged && !autoSurfInfo.DoLogin)
                {
                    Log(autoSurfInfo.BookieNr, "When not logged in, the odds may be in hong kong format (1 lower than decimal)");
                }

                // Unchanged, and any comparison value ordered after it in the enum, count as
                // success.
                bool success = priceChange >= OddsComparisonEnum.Unchanged;

                autoSurfInfo.AutoSurfBookmaker.HighlightOddsRow(browser, autoSurfInfo, success);

                // Highlight the winning odds
                if (oddsCell != null)
                {
                    // The chosen link is colored with the success color or the warning color, on
                    // top of the row highlight above.
                    string color = success ? autoSurfInfo.AutoSurfBookmaker.HighlightBackColor2 : autoSurfInfo.AutoSurfBookmaker.HighlightWarningBackColor2;
                    ((GeckoHtmlElement)oddsCell).Style.CssText = "background-color: " + color + ";";
                }

                // Navigating to the link's href runs the javascript call it holds, so the page
                // handles the click for that price itself.
                string url = oddsCell.Attributes["href"].NodeValue;

                browser.Navigate(url);

                return AutoSurfResult.Success;
            }

            /// <summary>
            /// Collects the links whose href contains the outcome code between ",'" and "',", e.g.
            /// code "x" matches an href containing ",'x',".
            /// </summary>
            List<GeckoElement> GetOddsCells(GeckoElement marketDiv, string outcomeCode)
            {
                var aHrefCellsWithOdds = marketDiv.GetElementsByTagName("a");
                List<GeckoElement> elements = new List<GeckoElement>();
                foreach (var element in aHrefCellsWithOdds)
                {
                    if (element.HasAttribute("href") && element.Attributes["href"].NodeValue.Contains($",'{outcomeCode}',"))
                        elements.Add(element);
                }

                return elements;
            }

            /// <summary>
            /// Maps an odds type and a lay outcome to the code used in the hrefs. For example,
            /// Threeway LayDraw gives "x" and DoubleChance LayDraw gives "12". Pairs that are not
            /// listed, such as Win with LayDraw, or unknown types give null.
            /// </summary>
            string GetOutcomeCode(string oddsType, OutcomeEnum outcome)
            {
                switch (oddsType)
                {
                    case "Threeway":
                        if (outcome == OutcomeEnum.LayHome) return "1";

                        if (outcome == OutcomeEnum.LayDraw) return "x";

                        if (outcome == OutcomeEnum.LayAway) return "2";
                        break;
                    case "Win":
                        if (outcome == OutcomeEnum.LayHome) return "1";

                        if (outcome == OutcomeEnum.LayAway) return "2";

                        break;

                    case "AsianHandicap":
                    case "OverUnder":
                        if (outcome == OutcomeEnum.LayHome) return "h"; // h for home a for away

                        if (outcome == OutcomeEnum.LayAway) return "a";
                        break;

                    case "DoubleChance":
                        if (outcome == OutcomeEnum.LayHome) return "1x";

                        if (outcome == OutcomeEnum.LayDraw) return "12";

                        if (outcome == OutcomeEnum.LayAway) return "x2";
                        break;
                }

                return null;
            }

            /// <summary>
            /// A retry goes back through GetStep with EventOdds, which returns EuroOdds or AsiaOdds
            /// according to the current layout.
            /// </summary>
            public override AutoSurfType UserRetryStep
            {
                get
                {
                    return AutoSurfType.EventOdds;
                }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }

        }
        /// <summary>
        /// Layout flag: true for euro, false for asia. It defaults to asia until EuroSite or
        /// PreLogin sets it. Being static, it persists between runs, and GetStep relies on it.
        /// </summary>
        static bool euroSite = false;
        class AsiaSport : AutoSurfStep
        {
            public override string ToString() { return "AsiaSport"; }

            public override ValnoLor.AutoSurf.StartType StartType
            {
                get { return ValnoLor.AutoSurf.StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiresJQuery
            {
                get
                {
                    return true;
                }
            }
            /// <summary>
            /// Same URL rules as EuroEvent without its domain and affiliate checks. With login,
            /// only defaultframe URLs or the FindOdds marker pass.
            /// </summary>
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                Console.WriteLine(url);

                if (autoSurfInfo.DoLogin)
                {
                    return url.ToLower().Contains("defaultframe") || url.Equals(AutoSurfType.FindOdds.ToString());
                }

                if (url.ToLower().Equals("http://www.sbobet.com/") || url.Contains("asian-handicap.aspx"))
                    return true;

                if (url.Contains("/default.aspx?"))
                {
                    if (reloads == 0)
                    {
                        reloads++;
                        return false;
                    }
                    return true;
                }

                return false;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // On the asian-handicap page, reloads is set to 0 so the next "/default.aspx?"
                // load is skipped once. The page's redirect function is called, and
                // FailedRetryAfterPageLoad makes this step run again after the load.
                if (currentUrl.Contains("asian-handicap.aspx"))
                {
                    // Have to do this all over, when clicking on Asian handicap link in left menu
                    reloads = 0;
                    string code = "javascript: void ( redirect('sport','http://casino.sbobet.com','en') )";

                    browser.Navigate(code);
                    
                    return AutoSurfResult.FailedRetryAfterPageLoad;
                }

                //
                // So, I have no control over each SBO bookie id, so the only way to select the event is to execute the onclick for the side menu
                //

                // Get the sportid
                ValnoLor.Bookmaker.SBO.SBOAutoSurfData sboAutoSurfData = JsonConvert.DeserializeObject<ValnoLor.Bookmaker.SBO.SBOAutoSurfData>(autoSurfInfo.OddsInfo);

                // The sport id comes from the JSON in OddsInfo, and openMarket is called in
                // leftFrame's window. For example, SportId "1" gives "javascript:void (
                // document.getElementById('leftFrame').contentWindow.openMarket('1') )".
                string openMethodCall = $"openMarket('{sboAutoSurfData.SportId}')";

                string code2 = $"javascript:void ( document.getElementById('leftFrame').contentWindow.{openMethodCall} )";

                browser.Navigate(code2);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AsiaEvent();
            }
        }

        class AsiaEvent : AutoSurfStep
        {
            public override string ToString() { return "AsiaEvent"; }

            public override ValnoLor.AutoSurf.StartType StartType
            {
                get { return ValnoLor.AutoSurf.StartType.RunWhenConditionMet; }
            }

            public override bool RequiresJQuery
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// Ready once leftFrame has an anchor whose text contains TODAY or EARLY.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Make sure the left frame includes the links to today or early

                GeckoFrameElement leftFrame = browser.Window.Frames.FindByName<GeckoFrameElement>("leftFrame");
                if (leftFrame == null)
                {
                    return false;

                }

                else
                {
                    var isLoaded = leftFrame.ContentWindow.Document.GetElementsByTagName("a").GetElementsByContainsText("TODAY").Count > 0 || leftFrame.ContentWindow.Document.GetElementsByTagName("a").GetElementsByContainsText("EARLY").Count > 0;

                    return isLoaded;
                }

            }

            /// <summary>
            /// Besides the FindOdds marker, SoccerNew accepts dataframe URLs, and other sports
            /// accept URLs carrying both "page=" and "sport=".
            /// </summary>
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                if (url.Equals(AutoSurfType.FindOdds.ToString()))
                    return true;

                if (autoSurfInfo.Sport == SportEnum.SoccerNew)
                {
                    return url.ToLower().Contains("dataframe");
                }
                else
                {
                    return url.Contains("page=") && url.Contains("sport=");
                }
            }

            /// <summary>
            /// Picks the TODAY or EARLY anchor according to the Today flag in OddsInfo. A missing
            /// frame or anchor is logged and returns Success, so a manual click by the user lets
            /// the chain continue.
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                GeckoFrameElement leftFrame = browser.Window.Frames.FindByName<GeckoFrameElement>("leftFrame");
                if (leftFrame == null)
                {
                    Log(autoSurfInfo.BookieNr, "");
                    return AutoSurfResult.Success;
                }

                ValnoLor.Bookmaker.SBO.SBOAutoSurfData sboAutoSurfData = JsonConvert.DeserializeObject<ValnoLor.Bookmaker.SBO.SBOAutoSurfData>(autoSurfInfo.OddsInfo);

                List<GeckoElement> elements;
                if (sboAutoSurfData.Today)
                    elements = leftFrame.ContentWindow.Document.GetElementsByTagName("a").GetElementsByContainsText("TODAY");
                else
                    elements = leftFrame.ContentWindow.Document.GetElementsByTagName("a").GetElementsByContainsText("EARLY");

                if (elements.Count == 0)
                {
                    if (sboAutoSurfData.Today)
                        Log(autoSurfInfo.BookieNr, "Failed to find today link. Press TODAY link to continue");
                    else
                        Log(autoSurfInfo.BookieNr, "Failed to find early link. Press EARLY MARKET link to continue");

                    return AutoSurfResult.Success;
                }

                // The first anchor's href is reduced to its bare call by removing "javascript:"
                // and every semicolon, e.g. "javascript:f(1);" gives "f(1)". The call is then run
                // inside leftFrame's window.
                var openTodayMethodCall = elements[0].Attributes["href"].TextContent.Replace("javascript:", string.Empty).Replace(";", string.Empty);

                var todayCode = $"javascript:void ( document.getElementById('leftFrame').contentWindow.{openTodayMethodCall} )";

                browser.Navigate(todayCode);

                return AutoSurfResult.Success;
            }


            /// <summary>
            /// An early (not "Today") market goes through AsiaEarlyDate, while a today market goes
            /// straight to AsiaOdds.
            /// </summary>
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                ValnoLor.Bookmaker.SBO.SBOAutoSurfData sboAutoSurfData = JsonConvert.DeserializeObject<ValnoLor.Bookmaker.SBO.SBOAutoSurfData>(autoSurfInfo.OddsInfo);

                if (!sboAutoSurfData.Today)
                    return new AsiaEarlyDate();

                return new AsiaOdds();
            }
        }

        class AsiaEarlyDate : AutoSurfStep
        {
            public override string ToString() { return "AsiaEarlyDate"; }

            public override ValnoLor.AutoSurf.StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiresJQuery
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// Besides the FindOdds marker, accepts the template-data and frame-data loads that
            /// follow clicks on anchors in the frames.
            /// </summary>
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                if (url.Equals(AutoSurfType.FindOdds.ToString()))
                    return true;

                // Control what happens when anchor in left frames are clicked
                return url.Contains("template-data") || url.Contains("frame-data");
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                GeckoFrameElement mainFrame = browser.Window.Frames.FindByName<GeckoFrameElement>("mainFrame");
                if (mainFrame == null)
                {
                    Log(autoSurfInfo.BookieNr, "");
                    return AutoSurfResult.Success;

                }

                int jqueryIndex = 7;
                // The selector resolves in mainFrame's document, and the date selector's value is
                // set to 7. Setting a value through jQuery does not fire a change event, so the
                // frame's change handler is called on the next navigation.
                string code = JQuery.GetCode("#OddsDate", "window.frames['mainFrame'].document", $"val('{jqueryIndex}')", false);
                browser.Navigate(code);

                code = "javascript: void ( document.getElementById('mainFrame').contentWindow.onOddsDateChanged() );";
                browser.Navigate(code);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AsiaOdds();
            }
        }

        class AsiaOdds : AutoSurfStep
        {
            public override string ToString() { return "AsiaOdds"; }

            public override ValnoLor.AutoSurf.StartType StartType
            {
                get { return ValnoLor.AutoSurf.StartType.RunWhenConditionMet; }
            }

            public override bool RequiresJQuery
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// Ready only when mainFrame's #events element holds a first ContentTable that is a
            /// table element whose markup contains "LeagueRow".
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                GeckoFrameElement mainFrame = browser.Window.Frames.FindByName<GeckoFrameElement>("mainFrame");
                if (mainFrame == null)
                {
                    return false;
                }

                var cells = mainFrame.ContentWindow.Document.GetElementById("events");
                if (cells is null) return false;

                var elementCollection = cells.GetElementsByClassName("ContentTable");
                if (elementCollection.Length == 0) { return false; }

                if (Debugger.IsAttached)
                    Debugger.Break();

                if (elementCollection[0].GetType().Name == "GeckoTableElement")
                {
                    if ((elementCollection[0].InnerHtml).Contains("LeagueRow"))
                        return true;

                }

                return false;
            }

            /// <summary>
            /// SoccerLive and SoccerNew accept template-data loads. Other sports accept only the
            /// second frame-data load, counted in the shared frameDataLoads field.
            /// </summary>
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {

                if (url.Equals(AutoSurfType.EventOdds.ToString()))
                    return true;

                if (autoSurfInfo.Sport == SportEnum.SoccerLive)
                {
                    return url.Contains("template-data");

                }

                if ( autoSurfInfo.Sport == SportEnum.SoccerNew)
                {
                    return url.Contains("template-data");
                }

                if (url.Contains("frame-data"))
                {
                    // This url is called twice. The fist time page has load but not inserted data.
                    // So we wait for the second time when all data has been inserted
                    if (frameDataLoads == 1)
                        return true;

                    Log(autoSurfInfo.BookieNr, $"Skipping frame load {frameDataLoads}");
                    frameDataLoads++;

                    return false;
                }

                return false;
            }

            /// <summary>
            /// Finds the rows of the match, picks the row for the outcome and the column for the
            /// sport and odds type, then verifies the price. When logged in, it also clicks the
            /// cell.
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                autoSurfInfo.AutoSurfBookmaker.HighlightOddsRow(browser, autoSurfInfo, false);

                GeckoFrameElement mainFrame = browser.Window.Frames.FindByName<GeckoFrameElement>("mainFrame");
                if (mainFrame == null)
                {
                    Log(autoSurfInfo.BookieNr, $"Failed to find odds for {autoSurfInfo.Participant}");
                    return AutoSurfResult.Failed;
                }

                ValnoLor.Bookmaker.SBO.SBOAutoSurfData sboAutoSurfData = JsonConvert.DeserializeObject<ValnoLor.Bookmaker.SBO.SBOAutoSurfData>(autoSurfInfo.OddsInfo);

               

                // Find the market we are looking for
                var rows = mainFrame.ContentWindow.Document.GetElementsByTagName("tr").GetElementsByContainsAttribute("id", sboAutoSurfData.MatchId);
                // Rows are the tr elements whose id contains the MatchId. Threeway needs at least
                // three rows (home, away, draw) and the other types need two.
                if ((autoSurfInfo.OddsType == "Threeway" && rows.Count < 3) || (autoSurfInfo.OddsType != "Threeway" && rows.Count < 2))
                {
                    Log(autoSurfInfo.BookieNr, $"Failed to find odds for {autoSurfInfo.Participant}");
                    return AutoSurfResult.Failed;
                }

                // Check whether home and away are swapped on the page
                bool homeAwayChanged = false;
                // The first row's "AL BB" element is expected to hold two spans, home then away.
                // If the participant appears in the opposite span for the outcome, the rows are
                // swapped. When that element is missing, the exception is swallowed and no swap is
                // made.
                try
                {
                    var elements = rows[0].GetElementCollectionByClassName("AL BB")[0].GetElementCollectionByTagName("span");
                    if (elements.Length == 2)
                    {
                        if ((autoSurfInfo.Outcome == OutcomeEnum.LayHome && elements[1].TextContent == autoSurfInfo.Participant) || (autoSurfInfo.Outcome == OutcomeEnum.LayAway && elements[0].TextContent == autoSurfInfo.Participant))
                        {
                            homeAwayChanged = true;
                        }
                    }
                }
                catch
                {
                }

                GeckoElement row = null;
                // LayHome uses row 0, LayAway uses row 1 (reversed when swapped), and LayDraw
                // always uses row 2.
                switch (autoSurfInfo.Outcome)
                {
                    case OutcomeEnum.LayHome:
                        if (homeAwayChanged)
                            row = rows[1];
                        else
                            row = rows[0];

                        break;

                    case OutcomeEnum.LayDraw:
                        row = rows[2];
                        break;

                    case OutcomeEnum.LayAway:
                        if (homeAwayChanged)
                            row = rows[0];
                        else
                            row = rows[1];

                        break;
                }

                var cells = row.GetElementCollectionByTagName("td");

                // Only td cells whose class starts with "Odds" are kept, in page order.
                List<GeckoElement> oddsCells = new List<GeckoElement>();
                foreach (var cell in cells)
                {
                    if (cell.ClassName.StartsWith("Odds"))
                        oddsCells.Add(cell);
                }

                GeckoElement oddsCell = null;
                // Soccer and futsal use column 0 for Threeway or Win, 1 for AsianHandicap and 2
                // for OverUnder. Tennis and basketball use 0 for AsianHandicap and 1 for
                // OverUnder. Other sports or types leave the cell null, which fails below.
                switch (autoSurfInfo.Sport)
                {
                    case SportEnum.SoccerLive:
                    case SportEnum.SoccerNew:
                    case SportEnum.FutsalOld:
                    case SportEnum.Futsal:
                        if (autoSurfInfo.OddsType == "Threeway" || autoSurfInfo.OddsType == "Win")
                        {
                            oddsCell = oddsCells[0];
                        }
                        else if (autoSurfInfo.OddsType == "AsianHandicap")
                        {
                            oddsCell = oddsCells[1];
                        }
                        else if (autoSurfInfo.OddsType == "OverUnder")
                        {
                            oddsCell = oddsCells[2];
                        }
                        break;

                    case SportEnum.Tennis:
                    case SportEnum.Basketball:
                        if (autoSurfInfo.OddsType == "AsianHandicap")
                        {
                            oddsCell = oddsCells[0];
                        }
                        else if (autoSurfInfo.OddsType == "OverUnder")
                        {
                            oddsCell = oddsCells[1];
                        }
                        break;
                }

                if (oddsCell == null)
                {
                    Log(autoSurfInfo.BookieNr, $"Failed to find odds for {autoSurfInfo.Participant}");
                    return AutoSurfResult.Failed;
                }

                var oddsText = oddsCell.TextContent.Trim();

                decimal decimalOdds;
                if (!OddsUtil.TryParseToEU(oddsText, out decimalOdds))
                {
                    Log(autoSurfInfo.BookieNr, $"Failed to parse {oddsText} to decimal odds");
                    return AutoSurfResult.Failed;
                }

                OddsComparisonEnum priceChange = AutoSurfBookmaker.VerifyOdds(decimalOdds, autoSurfInfo);

                // We can observe two different states:
                //
                // IF user logged in, then the odds are in EU
                // IF user NOT logged then the odds are in Hong Kong
                if (priceChange != OddsComparisonEnum.Unchanged && !autoSurfInfo.DoLogin)
                {
                    Log(autoSurfInfo.BookieNr, "When not logged in, the odds may be in hong kong format (1 lower than decimal)");
                }

                bool success = priceChange >= OddsComparisonEnum.Unchanged;

                autoSurfInfo.AutoSurfBookmaker.HighlightOddsRow(browser, autoSurfInfo, success);

                // Only a logged-in session clicks the price. The id of the cell's first child is
                // used to click that span through jQuery in mainFrame's document.
                if (autoSurfInfo.DoLogin)
                {
                    string spanId = oddsCell.FirstChild.Attributes["id"].TextContent;
                    string code = JQuery.GetCode($"span[id={spanId}]", "window.frames['mainFrame'].document", "click()", false);
                    browser.Navigate(code);
                }

                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get
                {
                    return AutoSurfType.EventOdds;
                }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }
    }
}
