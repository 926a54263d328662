/*
 * Drives a Gecko browser through logging in to a bookmaker site and finding one odds cell, as a
 * chain of AutoSurfStep objects. Each step says when it may run (immediately, after a page load
 * whose URL it accepts, or once a DOM condition holds), what it does, and which step follows.
 * PreLogin opens the start page, Login fills in and submits the credentials, and SiteSelect picks
 * a branch: EuroEvent, EuroAll and EuroOdds, or AsiaSport, AsiaEvent, optionally AsiaEarlyDate,
 * and AsiaOdds. The steps share three static fields: euroSite, which picks the branch and the
 * re-entry step in GetStep, and the reloads and frameDataLoads counters, which make certain page
 * loads be skipped. Page actions are mostly done by navigating to javascript: URLs that call
 * functions in the page or its named frames.
 */
using Gecko;
using Gecko.DOM;
using Gecko.ValnoLor;
using Newtonsoft.Json;
using ValnoLor.AutoSurf;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using SBOAutoSurfData = ValnoLor.Bookmaker.SBO.SBOAutoSurfData;

namespace ValnoLor.AutoSurf.Bookmaker
{
    /// <summary>
    /// Bookmaker-specific AutoSurf behaviour: maps requested AutoSurf types to starting steps,
    /// names the frame used for highlighting, and nests all step classes, which read and write the
    /// shared static fields directly.
    /// </summary>
    class SBO: AutoSurfBookmaker
    {
        /// <summary>
        /// Wraps a new ValnoLor.Bookmaker.SBO as the underlying bookmaker and marks AutoSurf as
        /// available for it.
        /// </summary>
        public SBO() : base(new ValnoLor.Bookmaker.SBO())
        {
            this.AutoSurfSupported = true;
        }

        /// <summary>
        /// GoToMarket and GoToOdds resume part-way, and the branch depends on euroSite as last set.
        /// After a euro-layout run the resume goes to EuroEvent or EuroOdds, otherwise to
        /// AsiaEarlyDate or AsiaOdds. The asia market re-entry goes through AsiaEarlyDate whether
        /// or not the market is today's. Every other type starts over at PreLogin.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.GoToMarket)
            {
                if (euroSite)
                    return new EuroEvent();
                else
                    return new AsiaEarlyDate();
            }
            if (autoSurfType == AutoSurfType.GoToOdds)
            {
                if (euroSite)
                    return new EuroOdds();
                else
                    return new AsiaOdds();
            }
                

            return new PreLogin();
        }

        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            string condition = string.Empty;
            string rowTag = "tr";
            string cellTag = "td";
            // Script expression for the document of the frame named mainFrame, so the JQuery
            // helper looks for tr rows with td cells there rather than in the top document.
            string document = "window.frames['mainFrame'].document";
            JQuery.HighlightOddsRow(browser, autoSurfInfo, rowTag, cellTag, document, condition, success);
        }

        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {
        }

        /// <summary>
        /// Shared by the URL checks of Login, EuroEvent and AsiaSport. While it is 0, the next URL
        /// containing "/default.aspx?" is rejected once and the counter moves to 1. PreLogin sets
        /// it to 1 and only AsiaSport.Run sets it to 0, so the skip happens only after the asia
        /// redirect.
        /// </summary>
        static int reloads = 1;

        /// <summary>
        /// First step of a full run. It needs no earlier page, so it runs at once and accepts any
        /// URL.
        /// </summary>
        class PreLogin : AutoSurfStep
        {
            public override string ToString()
            {
                return "PreLogin";
            }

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
                // Resets both shared counters so that values left from an earlier run cannot skip
                // or accept the wrong loads. It then opens the login domain when logging in, or
                // the affiliate URL otherwise.
                frameDataLoads = 0;
                reloads = 1;
                if (autoSurfInfo.DoLogin)
                {
                    browser.Navigate(autoSurfInfo.DomainInfo.Domain);
                }
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);
                return AutoSurfResult.Success;
            }

            /// <summary>
            /// Without a login the euro layout is assumed, and Login and SiteSelect are bypassed.
            /// euroSite is set here because nothing else sets it on that path.
            /// </summary>
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                    return new Login();
                else
                {
                    euroSite = true;
                    return new EuroEvent();
                }
            }
        }

        /// <summary>
        /// Runs after the page that follows login has loaded, and routes to the euro or asia
        /// branch.
        /// </summary>
        class SiteSelect : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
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
                // Called for its side effect: EuroSite records from the current URL whether the
                // euro layout is shown, and GetNextStep and the outer GetStep then read that flag.
                bool v = EuroSite(currentUrl);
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

        /// <summary>
        /// Layout the steps follow. Written by EuroSite, and by PreLogin when no login is made;
        /// read by GetStep and SiteSelect.
        /// </summary>
        static bool euroSite = false;

        /// <summary>
        /// When a step is re-entered, the GoToOdds and GoToMarket enum names are passed in place of
        /// a real URL, so for them the stored flag is returned unchanged. Any other string is
        /// treated as a URL, and the flag becomes whether it contains "/euro". Example: a URL with
        /// a "/euro/" path sets true; a default.aspx page sets false.
        /// </summary>
        static bool EuroSite(String currentUrl)
        {
            if (currentUrl == AutoSurfType.GoToOdds.ToString() || currentUrl == AutoSurfType.GoToMarket.ToString())
                return euroSite;

            euroSite = currentUrl.Contains("/euro");
            return euroSite;
        }

        /// <summary>
        /// Fills in the credentials on whichever layout the current page shows, or detects a
        /// session that already exists.
        /// </summary>
        class Login : AutoSurfStep
        {
            public override string ToString()
            {
                return "Login";
            }

            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }
            /// <summary>
            /// Accepts the frame pages, the asian handicap page, the default page (after the
            /// one-time skip governed by reloads), euro paths and the site root on the bookmaker's
            /// host, and any URL containing the configured login domain. Every other load is
            /// ignored.
            /// </summary>
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                if (url.Contains("menuFrame.aspx") || url.Contains("template-data.aspx"))
                    return true;
                if (url.Contains("asian-handicap.aspx"))
                    return true;
                else if (url.Contains("/default.aspx?"))
                {
                    //Kind of a hack, but right now treat the first default page load as a reload, form glitches if not reloaded
                    if (reloads == 0)
                    {
                        reloads++;
                        return false;
                    }

                    return true;
                }                   
                else if (url.Contains("sbobet.com/euro")) {
                    return true;
                }
                else if (url.EndsWith("www.sbobet.com/"))
                    return true;
                else if (url.Contains(autoSurfInfo.DomainInfo.Domain))
                    return true;
                else
                    return false;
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

                // The layout is decided from this URL, which also updates euroSite for the later
                // steps.
                if (EuroSite(currentUrl))
                {
                    return LoginEuro(browser, autoSurfInfo);
                }
                else
                    return LoginAsia(browser, autoSurfInfo);

              
            }

            /// <summary>
            /// Prepares a value for use inside a single-quoted script string literal. Backslashes
            /// are doubled first and single quotes escaped second; the reverse order would double
            /// the backslash just added. Example: O'Neil becomes O\'Neil. Null stays null, which
            /// String.Format writes as an empty argument.
            /// </summary>
            static string EscapeJs(string value)
            {
                if (value == null)
                    return null;
                return value.Replace("\\", "\\\\").Replace("'", "\\'");
            }

            /// <summary>
            /// Any element with class UserInfo means a session already exists. The bookmaker is
            /// told so, and the step returns SuccessRunNext without touching the form.
            /// </summary>
            AutoSurfResult LoginEuro(RebelBrowser browser,AutoSurfInfo autoSurfInfo)
            {
                //Check if already logged in by looking for class
                var userInfoEls = browser.Document.GetElementsByClassName("UserInfo");
                if (userInfoEls.Length > 0)
                {
                    //Already logged in
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();                                      
                    return AutoSurfResult.SuccessRunNext;
                }

                // Each value is written into its input with jQuery val() by navigating to the
                // generated code, so username and password are escaped to stay inside the quoted
                // argument.
                string selector = JQuery.GetCode("#username", String.Format("val('{0}')", EscapeJs(autoSurfInfo.Username)));
                browser.Navigate(selector);

                selector = JQuery.GetCode("#password", String.Format("val('{0}')", EscapeJs(autoSurfInfo.Password)));
                browser.Navigate(selector);

                // The labels for the username, password and captcha fields are emptied of text
                // before sign-in is triggered.
                selector = JQuery.GetCode("label[for=username]", "text('')");
                browser.Navigate(selector);

                selector = JQuery.GetCode("label[for=password]", "text('')");
                browser.Navigate(selector);

                selector = JQuery.GetCode("label[for=captcha]", "text('')");
                browser.Navigate(selector);

                // Submits through the onSignIn handler of the object that the page's $M('tb')
                // returns, rather than by clicking a button.
                selector = "javascript:$M('tb').onSignIn();";
                browser.Navigate(selector);

                return AutoSurfResult.Success;
            }

            /// <summary>
            /// Any div whose text contains the username counts as proof of a session. If the
            /// username or password box is missing, the step logs it and returns Success, so the
            /// user can log in by hand as the log message asks. Values are set through the DOM
            /// value attribute, so no script escaping is needed here.
            /// </summary>
            AutoSurfResult LoginAsia(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                //Check if already logged in by looking for the user name
                var userInfoEls = browser.Document.GetElementsByTagName("div").GetElementsByContainsText(autoSurfInfo.Username);
                if (userInfoEls.Count > 0)
                {
                    //Already logged in
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }

                var userNameBox = browser.Document.GetElementById("username");
                if (userNameBox == null)
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "Failed to find user name box. Enter details manually and press login and AutoSurf will continue");
                    return AutoSurfResult.Success;
                }

                userNameBox.SetAttribute("value", autoSurfInfo.Username);

                var passwordBox = browser.Document.GetElementById("password");
                if (passwordBox == null)
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "Failed to find password box. Enter details manually and press login and AutoSurf will continue");
                    return AutoSurfResult.Success;
                }

                passwordBox.SetAttribute("value", autoSurfInfo.Password);

                // void makes the javascript: URL produce no value, so the browser runs the call
                // without replacing the current document with its result.
                String url = "javascript: void ( $M('tb').onSignIn() )";
                browser.Navigate(url);
                return AutoSurfResult.Success;
            }

            /// <summary>
            /// Login always leads to SiteSelect, which waits for the next completed page load.
            /// </summary>
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new SBO.SiteSelect();
            }
        }

        /// <summary>
        /// Counts frame-data page loads that AsiaOdds skips for sports other than soccer and
        /// basketball. PreLogin resets it to 0, so the first such load is skipped and later ones
        /// are accepted.
        /// </summary>
        static int frameDataLoads = 0;


        /// <summary>
        /// Euro branch: navigates to the target event page, adjusted to the mirror host actually in
        /// use.
        /// </summary>
        class EuroEvent : AutoSurfStep
        {
                      
            public override string ToString()
            {
                return "EuroEvent";
            }

            public override StartType StartType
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
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // Each URL is traced to the console. Any URL on the bookmaker's host is accepted
                // at once, so the later checks only matter for other URLs: the affiliate URL, the
                // not-logged-in cases with the one-time default-page skip, and otherwise a
                // defaultframe page or the GoToMarket re-entry marker.
                Console.WriteLine(url);

                if (url.Contains("sbobet.com"))
                {
                    return true;
                }
               
                if (url.Equals(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL))
                    return true;

                if (!autoSurfInfo.DoLogin)
                {
                    if (url.ToLower().Equals("http://www.sbobet.com/") || url.Contains("asian-handicap.aspx"))
                        return true;
                    else if (url.Contains("/default.aspx?"))
                    {
                        //Kind of a hack, but right now treat the first default page load as a reload, form glitches if not reloaded
                        if (reloads == 0)
                        {
                            reloads++;
                            return false;
                        }

                        return true;
                    }             
                    else
                        return false;
                }

                return (url.ToLower().Contains("defaultframe") || url.Equals(AutoSurfType.GoToMarket.ToString()));
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                String url;
                //Need to refresh url, we may have logged in on a different mirror
                if (autoSurfInfo.Url.OriginalString.StartsWith("http://"))
                {
                    url = autoSurfInfo.Url.OriginalString;
                }
                else
                {
                    if (currentUrl.Contains("/euro"))
                    {
                        url = currentUrl.Substring(0, currentUrl.IndexOf("/euro")) + autoSurfInfo.Url.ToString();
                    }
                    else
                        url = currentUrl;
                        
                }

                Uri currentUri;
                // If the current URL parses as absolute, the default www host name in the target
                // is replaced by the host now in use. A target on the default host is thereby
                // moved to the mirror the session lives on.
                if (Uri.TryCreate(currentUrl, UriKind.Absolute, out currentUri))
                    url = url.Replace("www.sbobet.com", currentUri.DnsSafeHost);
                browser.Navigate(url);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new EuroAll();
            }
        }

        /// <summary>
        /// Maps the odds type to the suffix of the market tab id that EuroAll clicks: AsianHandicap
        /// gives 2, Threeway 3, and every other type 4. Tab 4 is also the one EuroAll and EuroOdds
        /// wait for.
        /// </summary>
        static String GetOddsTypeIndexForTab(AutoSurfInfo asI)
        {
            if (asI.OddsType == "AsianHandicap")
            {
                return "2";

            }
            else if (asI.OddsType == "Threeway")
            {
                return "3";

            }
            return "4";
        }

        /// <summary>
        /// Waits for the market tabs and clicks the one for the wanted odds type.
        /// </summary>
        class EuroAll : AutoSurfStep
        {
            /// <summary>
            /// Counts polls that found the tab. Each GetNextStep and GetStep call creates a new
            /// instance, so the count starts at 0 for every run of this step.
            /// </summary>
            int NumTimesConditionMet = 0;

            public override string ToString()
            {
                return "EuroAll";
            }

            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }
            
            public override bool RequiresJQuery
            {
                get
                {
                    return true;
                }
            }
            /// <summary>
            /// The tab with id bu:od:go:mt:4 must be found on four polls, not necessarily
            /// consecutive, because a miss does not reset the count. The first three finds only
            /// raise NumTimesConditionMet from 0 to 3 and return false; the fourth returns true.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                bool found = browser.Document.GetElementById(String.Format("bu:od:go:mt:4")) != null;
                if (!found)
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
                // The id contains colons, which jQuery reads as pseudo-class syntax unless they
                // are escaped. The C# literal puts two backslashes before each colon in the string
                // handed to JQuery.GetCode, for example ending in mt\\:2 for AsianHandicap.
                String selector = JQuery.GetCode(String.Format("#bu\\\\:od\\\\:go\\\\:mt\\\\:{0}", GetOddsTypeIndexForTab(autoSurfInfo)), "click()");
                browser.Navigate(selector);
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new EuroOdds();
            }
        }

        /// <summary>
        /// Finds the wanted price inside the chosen market block, checks it, highlights it and
        /// follows its link.
        /// </summary>
        class EuroOdds: AutoSurfStep
        {
            int NumTimesConditionMet = 0;

            public override string ToString()
            {
                return "EuroOdds";
            }

            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiresJQuery
            {
                get
                {
                    return true;
                }
            }
            /// <summary>
            /// Same wait as EuroAll, but only three finds are needed: two raise the count, and the
            /// third returns true.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {

                bool found = browser.Document.GetElementById(String.Format("bu:od:go:mt:4")) != null;
                if (!found)
                    return false;

                if (NumTimesConditionMet < 2)
                {
                    NumTimesConditionMet++;
                    return false;
                }

                return true;
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return false;
            }

            /// <summary>
            /// Builds the id of the market container from odds type and period. "Half1" picks the
            /// first-half market for Threeway, AsianHandicap and OverUnder; any other period picks
            /// the full-time one. Example: OverUnder with Half1 gives "od-ma-2-9", OverUnder
            /// otherwise "od-ma-2-3". DoubleChance ignores the period and gives "od-ma-2-15", and
            /// unknown types give "od-ma-2-0".
            /// </summary>
            String GetMarketDivCode(String oddsType, String gameLengthRule) {
                
                String id;
                switch (oddsType)
                {
                    case "Threeway": 
                        if (gameLengthRule == "Half1")
                            id = "8";
                        else
                        id ="5";
                        break;
                    case "AsianHandicap": 
                        if (gameLengthRule == "Half1")
                            id = "7";
                        else
                            id = "1";                       
                        break;
                    case "OverUnder": 
                        if (gameLengthRule == "Half1")
                            id = "9";
                        else
                            id = "3";
                        break;
                    case "DoubleChance": id = "15"; break;
                    default: id = "0"; break;
                }          

                return "od-ma-2-" + id;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                autoSurfInfo.AutoSurfBookmaker.HighlightOddsRow(browser, autoSurfInfo, false);

                GeckoElement odds = null;

                String targetMarketId = GetMarketDivCode(autoSurfInfo.OddsType, autoSurfInfo.GameLengthRule);

                GeckoElement outerContainer = browser.Document.GetElementById(targetMarketId);
                if (outerContainer == null)
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, String.Format("Failed to find market for {0}", autoSurfInfo.OddsType));
                    return AutoSurfResult.Failed;
                }



                // Handicap lines are found by their line text. domCondition is the normalised
                // handicap with two decimals and a leading "+" only for positive AsianHandicap
                // lines. Example: 0.5 gives "+0.50" for AsianHandicap and "0.50" for OverUnder;
                // -0.25 gives "-0.25"; 0 gives "0.00".
                if (autoSurfInfo.OddsType == "AsianHandicap" || autoSurfInfo.OddsType == "OverUnder")
                {
                    String domCondition;
                    if (autoSurfInfo.ParticipantHandicapNorm > 0)
                        domCondition = (autoSurfInfo.OddsType == "AsianHandicap" ? "+" : String.Empty) +
                            autoSurfInfo.ParticipantHandicapNorm.ToString("0.00");
                    else
                    domCondition = autoSurfInfo.ParticipantHandicapNorm.ToString("0.00");

                    // Only anchors whose href calls the page's onPrice function are price links.
                    // Null hrefs are filtered out before Contains is called.
                    List<GeckoElement> articles = outerContainer.GetElementsByTagName("a").Where(e => e.GetAttribute("href") != null && e.GetAttribute("href").Contains("javascript:$M('od').onPrice")).ToList();

                    foreach (GeckoElement element in (new List<GeckoElement>(articles)))
                    {
                        var elements = element.GetElementsByClassName("OddsM");
                        if (elements.Length == 0)
                           continue;

                        // Within a matching line, the OddsL label decides. For OverUnder it must
                        // contain "over" or "under" (by Outcome), ignoring case; for AsianHandicap
                        // it must equal the participant exactly. The first anchor that passes both
                        // checks is kept.
                        if (elements[0].TextContent.Equals(domCondition))
                        {
                            var oddLinks = element.GetElementsByClassName("OddsL");
                            if (oddLinks.Length == 0)
                               continue;

                            if (autoSurfInfo.OddsType == "OverUnder")
                            {
                                if (!oddLinks[0].TextContent.ToLower().Contains(autoSurfInfo.Outcome == OutcomeEnum.Over ? "over" : "under"))
                                    continue;
                            }
                            else
                            {
                                if (!oddLinks[0].TextContent.Equals(autoSurfInfo.Participant))
                                    continue;
                            }
                          

                            odds = element;
                            break;
                        }
                    }
                }
                else
                {
                    // Other markets: price anchors are found by the outcome code quoted between
                    // commas in their href. Example: Threeway Draw gives "x", which matches hrefs
                    // containing ",'x',".
                    var outcomeCode = GetOutcomeCode(autoSurfInfo.OddsType, autoSurfInfo.Outcome);
                    var oddFields = GetOddsCells(outerContainer, outcomeCode);

                    // If no anchor carries the code for the wanted outcome, the code for
                    // Outcomes.Invert of that outcome is tried. If that also finds nothing, the
                    // step fails.
                    if (oddFields.Count == 0) {
                        var oppositeOutcomeCode = GetOutcomeCode(autoSurfInfo.OddsType, Outcomes.Invert(autoSurfInfo.Outcome));
                        oddFields = GetOddsCells(outerContainer, oppositeOutcomeCode);
                        if (oddFields.Count == 0)
                        {
                            AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, String.Format("Failed to find odds for {0}", autoSurfInfo.Participant));
                            return AutoSurfResult.Failed;
                        }
                    }

                    // Among the candidates, the first whose text contains the participant name
                    // wins. For a draw, an anchor whose text contains "draw" in any case also
                    // wins.
                    foreach (GeckoElement oddField in oddFields)
                    {
                        if (oddField.TextContent.Contains(autoSurfInfo.Participant) || (autoSurfInfo.Outcome == OutcomeEnum.Draw && oddField.TextContent.ToLower().Contains("draw")))
                        {
                            odds = oddField;
                            break;
                        }
                    }

                }

                if (odds == null)
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, String.Format("Failed to find odds for {0}", autoSurfInfo.Participant));
                    return AutoSurfResult.Failed;
                }

                // The price is read from the chosen anchor's OddsR element and converted to
                // decimal by OddsUtil.TryParseToEU. Text that cannot be parsed fails the step.
                var oddTextEl = odds.GetElementsByClassName("OddsR");
                var oddText = oddTextEl[0].TextContent.Trim();
                decimal parsedOdds;
                if (!OddsUtil.TryParseToEU(oddText, out parsedOdds))
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, String.Format("Failed to parse {0} to decimal odds", oddText));
                    return AutoSurfResult.Failed;
                }


                // VerifyOdds compares the page price with the expected one. Any result other than
                // Same triggers the format hint when no login was made. Results ordered at or
                // above SameHighlightBackUp count as good for the colours chosen below.
                OddsComparisonEnum res = VerifyOdds(parsedOdds, autoSurfInfo);
                if (res != OddsComparisonEnum.Same && !autoSurfInfo.DoLogin)
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "When not logged in, the odds may be in hong kong format (1 lower than decimal)");
                }
                var goododds = res >= OddsComparisonEnum.SameHighlightBackUp;

                autoSurfInfo.AutoSurfBookmaker.HighlightOddsRow(browser, autoSurfInfo, goododds);

                if (odds != null)
                {
                    // The chosen cell is coloured with the bookmaker's second highlight colour or
                    // its warning colour, replacing any inline style the cell had.
                    String color = goododds ? autoSurfInfo.AutoSurfBookmaker.HighlightBackColor2 : autoSurfInfo.AutoSurfBookmaker.HighlightWarningBackColor2;
                    ((GeckoHtmlElement)odds).Style.CssText = "background-color: " + color + ";";
                    
                }

                // Following the anchor's own href runs the same action a click on that price
                // would.
                var url = odds.Attributes["href"].NodeValue;
                browser.Navigate(url);



                return AutoSurfResult.Success;
                
            }

            /// <summary>
            /// Scans every anchor in the market block and keeps, in document order, those whose
            /// href contains the code wrapped as ,'code',. The commas and quotes keep "1" from
            /// matching inside "1x": "1" matches ,'1', but not ,'1x',.
            /// </summary>
            private List<GeckoElement> GetOddsCells(GeckoElement marketDiv, String outcomeCode)
            {
                var outcomeEls = marketDiv.GetElementsByTagName("a");
                var matches = new List<GeckoElement>();
                foreach (GeckoElement element in outcomeEls)
                {
                    if (element.HasAttribute("href")
                        && element.Attributes["href"].NodeValue.Contains(String.Format(",'{0}',", outcomeCode)))
                        matches.Add(element);
                }
                return matches; 
            }

            /// <summary>
            /// Translates an outcome into the code used in price links. Combinations not listed
            /// give null: Draw for Win, AsianHandicap or OverUnder, and any outcome of another odds
            /// type.
            /// </summary>
            private String GetOutcomeCode(String oddsType, OutcomeEnum outcome)
            {
                switch (oddsType)
                {
                    case "Threeway":
                        if (outcome == OutcomeEnum.Home) return "1";
                        if (outcome == OutcomeEnum.Draw) return "x";
                        if (outcome == OutcomeEnum.Away) return "2";
                        break;
                    case "Win":
                        if (outcome == OutcomeEnum.Home) return "1";
                        if (outcome == OutcomeEnum.Away) return "2";
                        break;
                    case "AsianHandicap":
                    case "OverUnder":
                        if (outcome == OutcomeEnum.Home) return "h";
                        if (outcome == OutcomeEnum.Away) return "a";
                        break;
                    case "DoubleChance":
                        if (outcome == OutcomeEnum.Home) return "1x";
                        if (outcome == OutcomeEnum.Draw) return "12";
                        if (outcome == OutcomeEnum.Away) return "x2";
                        break;
                }

                return null;
            }

            /// <summary>
            /// A user retry resumes at GoToOdds, which GetStep maps back to EuroOdds or AsiaOdds
            /// according to euroSite.
            /// </summary>
            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.GoToOdds; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }

        /// <summary>
        /// Asia branch: opens the wanted sport from the left frame.
        /// </summary>
        class AsiaSport : AutoSurfStep
        {
            public override string ToString()
            {
                return "AsiaSport";
            }

            public override StartType StartType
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
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                Console.WriteLine(url);

                // Same rules as EuroEvent, except that URLs are not accepted just for being on the
                // bookmaker's host or for matching the affiliate URL.
                if (!autoSurfInfo.DoLogin)
                {
                    if (url.ToLower().Equals("http://www.sbobet.com/") || url.Contains("asian-handicap.aspx"))
                        return true; 
                    else if (url.Contains("/default.aspx?"))
                    {
                        //Kind of a hack, but right now treat the first default page load as a reload, form glitches if not reloaded
                        if (reloads == 0)
                        {
                            reloads++;
                            return false;
                        }

                        return true;
                    }                   
                    else
                        return false;
                }

                return (url.ToLower().Contains("defaultframe") || url.Equals(AutoSurfType.GoToMarket.ToString()));
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // On the asian handicap page, the page's redirect function is called to switch to
                // the sport view. reloads is set to 0 so that the first default page after it is
                // skipped. FailedRetryAfterPageLoad makes this step run again once a new page has
                // loaded.
                if (currentUrl.Contains("asian-handicap.aspx"))
                {
                    reloads = 0;
                    String url2 = "javascript: void ( redirect('sport','http://casino.sbobet.com','en') )";
                    browser.Navigate(url2);
                    return AutoSurfResult.FailedRetryAfterPageLoad;
                }


                // OddsInfo holds the SBOAutoSurfData JSON. Its SportId is passed to openMarket,
                // which is called in the leftFrame window because the function is looked up on
                // that frame's content window.
                var asiaAutoSurfData = JsonConvert.DeserializeObject<SBOAutoSurfData>(autoSurfInfo.OddsInfo);

                String call = String.Format("openMarket('{0}')", asiaAutoSurfData.SportId);

                String code = String.Format("javascript:void ( document.getElementById('leftFrame').contentWindow.{0} )", call);

                browser.Navigate(code);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AsiaEvent();
            }
        }

        /// <summary>
        /// Opens today's or the early markets in the left frame.
        /// </summary>
        class AsiaEvent : AutoSurfStep
        {
            public override string ToString()
            {
                return "AsiaEvent";
            }

            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiresJQuery
            {
                get
                {
                    return true;
                }
            }
            /// <summary>
            /// Ready once the frame named leftFrame exists and holds an anchor whose text contains
            /// TODAY or EARLY.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                GeckoFrameElement leftFrame = browser.Window.Frames.FindByName<GeckoFrameElement>("leftFrame");
                if (leftFrame == null)
                {
                    return false;
                }

                bool found = leftFrame.ContentWindow.Document.GetElementsByTagName("a").GetElementsByContainsText("TODAY").Count > 0 || leftFrame.ContentWindow.Document.GetElementsByTagName("a").GetElementsByContainsText("EARLY").Count > 0;
                return found;
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {

                // The GoToMarket marker always matches. Basketball waits for a dataframe page;
                // other sports wait for a URL containing both page= and sport=.
                if (url.Equals(AutoSurfType.GoToMarket.ToString()))
                    return true;
               
                if (autoSurfInfo.Sport == SportEnum.Basketball)
                {
                    return url.ToLower().Contains("dataframe");
                }
                else
                {
                    return url.Contains("page=") && url.Contains("sport=");
                }


            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                GeckoFrameElement leftFrame = browser.Window.Frames.FindByName<GeckoFrameElement>("leftFrame");

                if (leftFrame == null)
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "");
                    return AutoSurfResult.Success;
                }



                var asiaAutoSurfData = JsonConvert.DeserializeObject<SBOAutoSurfData>(autoSurfInfo.OddsInfo);

                List<GeckoElement> dateLinks;
                if (asiaAutoSurfData.Today)
                    dateLinks = leftFrame.ContentWindow.Document.GetElementsByTagName("a").GetElementsByContainsText("TODAY");
                else
                    dateLinks = leftFrame.ContentWindow.Document.GetElementsByTagName("a").GetElementsByContainsText("EARLY");


                // If the link is missing, the user is asked to click it, and the step returns
                // Success so the run goes on after that click.
                if (dateLinks.Count == 0)
                {
                    
                    if(asiaAutoSurfData.Today)
                        AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "Failed to find today link. Press TODAY link to continue");
                    else
                        AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "Failed to find early link. Press EARLY MARKET link to continue");

                    return AutoSurfResult.Success;
                }


                // The link's href becomes a call in the left frame's window: the javascript:
                // prefix and every semicolon are removed, including any inside arguments, and the
                // rest is wrapped in void. Example: "javascript:f('a');" becomes a void call of
                // contentWindow.f('a') on leftFrame.
                String js = dateLinks[0].Attributes["href"].TextContent.Replace("javascript:", "").Replace(";", "");

                js = String.Format("javascript:void ( document.getElementById('leftFrame').contentWindow.{0} )", js);

                browser.Navigate(js);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                var asiaAutoSurfData = JsonConvert.DeserializeObject<SBOAutoSurfData>(autoSurfInfo.OddsInfo);
                // Early markets go through AsiaEarlyDate, which sets the date selector, before
                // odds are read; today's markets go straight to AsiaOdds.
                if(!asiaAutoSurfData.Today)
                    return new AsiaEarlyDate();

                return new AsiaOdds();
            }
        }

        /// <summary>
        /// Sets the date selector for early markets before AsiaOdds reads the table.
        /// </summary>
        class AsiaEarlyDate : AutoSurfStep
        {
            public override string ToString()
            {
                return "AsiaEarlyDate";
            }

            public override StartType StartType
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
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // Accepts the GoToMarket marker, or a template-data or frame-data page.
                if (url.Equals(AutoSurfType.GoToMarket.ToString()))
                    return true;

                return (url.Contains("template-data") || url.Contains("frame-data"));
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                GeckoFrameElement mainFrame = browser.Window.Frames.FindByName<GeckoFrameElement>("mainFrame");

                if (mainFrame == null)
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "");
                    return AutoSurfResult.Success;
                }

                int selectedIndex = 7;

                // Sets the OddsDate select in the mainFrame document to value 7 through jQuery.
                // The frame's onOddsDateChanged is then called directly, since a value set by
                // jQuery val() fires no change event.
                String code = JQuery.GetCode("#OddsDate", "window.frames['mainFrame'].document", String.Format("val('{0}')", selectedIndex), false);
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

        /// <summary>
        /// Reads the price for the match from the main frame's table and checks it; when logged in,
        /// it also clicks the price.
        /// </summary>
        class AsiaOdds : AutoSurfStep
        {
            public override string ToString()
            {
                return "AsiaOdds";
            }

            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }
            public override bool RequiresJQuery
            {
                get
                {
                    return true;
                }
            }
            /// <summary>
            /// Ready when mainFrame contains an element with id events holding a ContentTable
            /// element. The first such element must be a GeckoTableElement (checked by runtime type
            /// name) whose inner HTML contains LeagueRow.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                GeckoFrameElement mainFrame = browser.Window.Frames.FindByName<GeckoFrameElement>("mainFrame");

                if (mainFrame == null)
                {
                    return false;
                }

                var events = mainFrame.ContentWindow.Document.GetElementById("events");
                if(events == null)
                    return false;

                var contentTable = events.GetElementsByClassName("ContentTable");
                if(contentTable.Length == 0)
                    return false;

                if (Debugger.IsAttached)
                    Debugger.Break();

                if(contentTable[0].GetType().Name == "GeckoTableElement")
                {
                    if (contentTable[0].InnerHtml.Contains("LeagueRow"))
                        return true;                
                }
                return false;             
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // The GoToOdds marker always matches. Soccer and basketball wait for
                // template-data. Other sports take frame-data pages only from the second one on:
                // with frameDataLoads at 0 the load is logged, counted and skipped; at 1 this and
                // every later frame-data load is accepted.
                if (url.Equals(AutoSurfType.GoToOdds.ToString()))
                    return true;
                if (autoSurfInfo.Sport == SportEnum.Soccer)
                {
                    return (url.Contains("template-data"));
                }
                else if (autoSurfInfo.Sport == SportEnum.Basketball)
                {
                    return url.Contains("template-data");
                }
                else
                {
                    if (url.Contains("frame-data"))
                    {
                        if (frameDataLoads == 1)
                            return true;
                        else
                        {
                            AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, String.Format("Skipping frame load {0}", frameDataLoads));
                            frameDataLoads++;
                            return false;
                        }
                    }
                    else
                        return false;
                }
            }
            
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                autoSurfInfo.AutoSurfBookmaker.HighlightOddsRow(browser, autoSurfInfo, false);

                GeckoFrameElement mainFrame = browser.Window.Frames.FindByName<GeckoFrameElement>("mainFrame");
                if (mainFrame == null)
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, String.Format("Failed to find odds for {0}", autoSurfInfo.Participant));
                    return AutoSurfResult.Failed;
                }



                SBOAutoSurfData asiaAutoSurfData = JsonConvert.DeserializeObject<SBOAutoSurfData>(autoSurfInfo.OddsInfo);

                // Rows whose id contains MatchId are the match's lines. The code below reads them
                // in order as home, away and, for Threeway, draw.
                List<GeckoElement> matches = mainFrame.ContentWindow.Document.GetElementsByTagName("tr").GetElementsByContainsAttribute("id", asiaAutoSurfData.MatchId);


               

                // Fails unless there are at least three rows for Threeway, or at least two for any
                // other type, which covers the row indexes used below.
                if (!(autoSurfInfo.OddsType == "Threeway" && matches.Count >= 3) &&
                    !(autoSurfInfo.OddsType != "Threeway" && matches.Count >= 2))
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, String.Format("Failed to find odds for {0}", autoSurfInfo.Participant));
                    return AutoSurfResult.Failed;

                
                }
                // The first row's AL BB cell holds the team names in spans. If exactly two spans
                // are found and the participant sits in the span opposite its outcome, home and
                // away rows are read the other way round. Example: Outcome Home with the
                // participant in the second span takes the price from matches[1]. Any exception
                // here leaves swapped false, and Draw always uses the third row.
                bool swapped = false;
                try
                {
                    //Sometimes the teams switch sides
                    var flags = ((GeckoElement)matches[0].GetElementCollectionByClassName("AL BB")[0]).GetElementCollectionByTagName("span");
                    if (flags.Length == 2)
                    {
                        if ((autoSurfInfo.Outcome == OutcomeEnum.Home && flags[1].TextContent == autoSurfInfo.Participant)
                            || (autoSurfInfo.Outcome == OutcomeEnum.Away && flags[0].TextContent == autoSurfInfo.Participant))
                        {
                            swapped = true;
                        }
                    }

                }
                catch (Exception e)
                {
                }
                GeckoElement outerContainer = null;
                switch (autoSurfInfo.Outcome) {
                    case OutcomeEnum.Home: outerContainer = swapped ? matches[1] : matches[0]; break;
                    case OutcomeEnum.Draw: outerContainer = matches[2]; break;
                    case OutcomeEnum.Away: outerContainer = swapped ? matches[0] : matches[1]; break;
                }

                // Only td cells whose class starts with "Odds" are kept, in document order, so the
                // index positions below refer to market columns.
                GeckoElementRbCollection innerContainers = outerContainer.GetElementCollectionByTagName("td");

                List<GeckoElement> actualOdds = new List<GeckoElement>();
                foreach (GeckoElement element in innerContainers)
                {
                    if (element.ClassName.StartsWith("Odds"))
                        actualOdds.Add(element);
                }


                // Column by sport and type. Soccer, basketball, rugby and volleyball: Threeway or
                // Win at 0, AsianHandicap at 1, OverUnder at 2. Tennis and table tennis:
                // AsianHandicap at 0, OverUnder at 1. Any other combination leaves odds null and
                // the step fails.
                GeckoElement odds = null;
                switch (autoSurfInfo.Sport)
                {
                    case SportEnum.Soccer:
                    case SportEnum.Basketball:
                    case SportEnum.Rugby:
                    case SportEnum.VolleyBall:
                        if (autoSurfInfo.OddsType == "Threeway" || autoSurfInfo.OddsType == "Win")
                        {
                            odds = actualOdds[0];
                        }
                        else if (autoSurfInfo.OddsType == "AsianHandicap")
                        {
                            odds = actualOdds[1];
                        }
                        else if (autoSurfInfo.OddsType == "OverUnder")
                        {
                            odds = actualOdds[2];
                        }
                        break;
                    case SportEnum.TableTennis:
                    case SportEnum.Tennis:
                        if (autoSurfInfo.OddsType == "AsianHandicap")
                        {
                            odds = actualOdds[0];
                        }
                        else if (autoSurfInfo.OddsType == "OverUnder")
                        {
                            odds = actualOdds[1];
                        }
                        break;
                }


               
                if(odds == null)
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, String.Format("Failed to find odds for {0}", autoSurfInfo.Participant));
                    return AutoSurfResult.Failed;
                }

                // The whole cell text is the price here, unlike EuroOdds, which reads an OddsR
                // child.
                var oddText = odds.TextContent.Trim();
                decimal parsedOdds;
                if (!OddsUtil.TryParseToEU(oddText, out parsedOdds))
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, String.Format("Failed to parse {0} to decimal odds", oddText));
                    return AutoSurfResult.Failed;
                }

                // Checked and highlighted as in EuroOdds, with the same format hint for runs
                // without login.
                OddsComparisonEnum res = VerifyOdds(parsedOdds, autoSurfInfo);

                if (res != OddsComparisonEnum.Same && !autoSurfInfo.DoLogin)
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "When not logged in, the odds may be in hong kong format (1 lower than decimal)");
                }

                var goododds = res >= OddsComparisonEnum.SameHighlightBackUp;

                autoSurfInfo.AutoSurfBookmaker.HighlightOddsRow(browser, autoSurfInfo, goododds);


                // Only a logged-in run clicks the price: the id of the cell's first child is used
                // in a span selector run against the mainFrame document. Without login the price
                // is only checked and highlighted.
                if (autoSurfInfo.DoLogin)
                {
                    String spanId = odds.FirstChild.Attributes["id"].TextContent;

                    String code = JQuery.GetCode(String.Format("span[id={0}]", spanId), "window.frames['mainFrame'].document", "click()", false);
                    browser.Navigate(code);
                }

                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.GoToOdds; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }
    }
}
