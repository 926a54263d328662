/*
 * Drives a browser through the bookmaker's site to find one bet: it opens the event page,
 * optionally posts login credentials, finds the table cell for the requested market and outcome,
 * reads and parses its odds, and checks them against the expected range. GetStep picks an entry
 * step from the requested surf type and the static _beta flag. Each step's GetNextStep then
 * returns the step after it, so the chain runs PreLogin, an optional Login and PostLogin, then
 * either Event and Odds or BetaEvent and BetaOdds. PostLogin is the only place that sets _beta,
 * which later GetStep calls read. On the beta path, BetaOdds builds a BetaMarket subclass for the
 * odds type to find the row and column and click the selection through injected JavaScript.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Gecko;
using Gecko.ValnoLor;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using ValnoLor.Logging;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf.Bookmaker
{
    /// <summary>
    /// Wraps the shared bookmaker definition passed to the base class and hands out the steps. The
    /// static _beta field at the bottom is shared by every instance in the process.
    /// </summary>
    class Pinnacle : AutoSurfBookmaker
    {
        public Pinnacle()
            : base(new ValnoLor.Bookmaker.Pinnacle())
        {
            AutoSurfSupported = true; 
        }

        /// <summary>
        /// Event and Odds requests map to the classic or beta step depending on _beta. Nothing in
        /// this class sets _beta back to false, so once PostLogin has set it, every later Event or
        /// Odds request in the process gets the beta steps.
        /// </summary>
        public override AutoSurfStep GetStep(Common.AutoSurfType autoSurfType)
        {
            if (!_beta)
            {
                if (autoSurfType == Common.AutoSurfType.Event) return new Event();
                if (autoSurfType == Common.AutoSurfType.Odds) return new Odds();
            }
            else
            {
                if (autoSurfType == Common.AutoSurfType.Event) return new BetaEvent();
                if (autoSurfType == Common.AutoSurfType.Odds) return new BetaOdds();
            }

            // Any other surf type starts the full chain from PreLogin.
            return new PreLogin();
        }

        /// <summary>
        /// First step of a full run. It runs immediately, accepts any current URL and only opens
        /// the target page.
        /// </summary>
        private class PreLogin : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return ValnoLor.AutoSurf.StartType.RunImmediately; }
            }


            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                browser.Navigate(autoSurfInfo.Url.OriginalString.Replace("pinnaclesports", "pinnacle"));
                return AutoSurfResult.Success;
            }

            /// <summary>
            /// Chooses the branch after the first page: stop when the domain supports no steps
            /// beyond initialisation, log in when requested, or otherwise go straight to the beta
            /// event page.
            /// </summary>
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DomainInfo.SupportedToStep <= 0)
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, String.Format("AutoSurf only supports initialization for domain {0}. Proceed manually.", autoSurfInfo.DomainInfo.Domain));
                    return new AutoSurfFinished();
                }

                // The surfLogin middle step is optional. 
                if (autoSurfInfo.DoLogin)
                    return new Login();

                // This path skips PostLogin, so _beta is not set here, and later GetStep calls for
                // Event or Odds still return the classic steps unless _beta was set earlier.
                return new BetaEvent(); // skip login
            }
        }

        /// <summary>
        /// Posts the credentials to the domain's login endpoint once the current document has
        /// finished loading.
        /// </summary>
        private class Login : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return ValnoLor.AutoSurf.StartType.RunAfterDocumentCompleted; }
            }


            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // Writes the URL to debug output only; every URL is accepted.
                System.Diagnostics.Debug.WriteLine(url);
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // The username and password are URL-encoded and sent twice, under the
                // fakeusernameremembered/fakepasswordremembered keys and under
                // CustomerId/Password. AppId is fixed to "Classic".
                var postData = new Dictionary<string, string>()
                {
                    {"fakeusernameremembered", System.Web.HttpUtility.UrlEncode(autoSurfInfo.Username)},
                    {"fakepasswordremembered", System.Web.HttpUtility.UrlEncode(autoSurfInfo.Password)},
                    {"CustomerId", System.Web.HttpUtility.UrlEncode(autoSurfInfo.Username)},
                    {"Password", System.Web.HttpUtility.UrlEncode(autoSurfInfo.Password)},
                    {"AppId", "Classic"}
                };

                // This is where our form is waiting.
                String url = String.Format("https://{0}/login/authenticate/Classic/en-GB", autoSurfInfo.DomainInfo.Domain);

                // Nagivate-And-Post with a referer. 
                browser.NavigateAndPost(url, currentUrl, postData);

                // Success here means only that the post was issued. Whether the login worked is
                // judged by the URL PostLogin waits for.
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new PostLogin();
            }
        }

        /// <summary>
        /// Waits for the page reached after login and picks the next step from that URL. Run does
        /// nothing itself.
        /// </summary>
        private class PostLogin : AutoSurfStep
        {
            /// <summary>
            /// Set only by RequiredUrl. GetNextStep returns null until RequiredUrl has matched a
            /// URL, so the two must be called in that order.
            /// </summary>
            private AutoSurfStep _nextStep;


            public override StartType StartType
            {
                get { return ValnoLor.AutoSurf.StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiresJQuery
            {
                get { return false; }
            }


            /// <summary>
            /// Both checks use case-sensitive Contains on the full URL. The members page is tested
            /// first, so a URL matching both patterns takes the classic Odds path and leaves _beta
            /// unchanged.
            /// </summary>
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // also matches canvas.asp (new)
                if (url.Contains("members/canvas.asp"))
                {
                    _nextStep = new Odds();
                    return true;
                }

                if (url.Contains("beta.pin"))
                {
                    _nextStep = new BetaEvent();
                    // Setting the static flag here changes what GetStep returns for every later
                    // Event or Odds request, on any instance.
                    _beta = true;
                    return true;
                }

                // No match leaves _nextStep as it was and keeps the step waiting.
                return false;
            }


            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.Event; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return _nextStep;
            }

            public override LogLevel LogLevelStatus
            {
                get { return LogLevel.Trace; }
            }
        }

        /// <summary>
        /// Classic event step. It runs immediately and, like PreLogin, just navigates to the target
        /// URL with the domain rewritten.
        /// </summary>
        private class Event : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return ValnoLor.AutoSurf.StartType.RunImmediately; }
            }

            public override bool RequiresJQuery
            {
                get { return false; }
            }


            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                Console.WriteLine(url);
                return true;
            }

            /// <summary>
            /// Collects anchors whose onclick attribute contains "/Members/Lineoffering.asp" and
            /// returns the first one whose trimmed text equals the event name, ignoring case. It
            /// returns null when no anchor matches.
            /// </summary>
            private GeckoElement FindByExactMatch(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                List<GeckoElement> linkList = browser.Document.GetElementsByTagName("a").GetElementsByContainsAttribute("onclick", "/Members/Lineoffering.asp");

                foreach (GeckoElement eventElement in linkList)
                {
                    if (eventElement.TextContent.Trim().ToLower().Equals(autoSurfInfo.Event.ToLower()))
                    {
                        return eventElement;
                    }
                }

                return null;
            }


            /// <summary>
            /// Removes every hyphen from the event name and splits it on spaces, so "Team A - Team
            /// B" gives the parts "Team", "A", "Team", "B". The first link whose text contains
            /// every part, case-sensitively, is returned. An empty event name gives no parts, so
            /// All is true and the first link is returned.
            /// </summary>
            private GeckoElement FindByPartialMatch(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                List<GeckoElement> linkList = browser.Document.GetElementsByTagName("a").GetElementsByContainsAttribute("onclick", "/Members/Lineoffering.asp");

                string[] eventNameParts = autoSurfInfo.Event.Replace("-", "").Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);

                foreach (GeckoElement eventElement in linkList)
                {
                    if (eventNameParts.All(enp => eventElement.TextContent.Contains(enp)))
                    {
                        return eventElement;
                    }
                }

                return null;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Just navigate directly to the URL
                browser.Navigate(autoSurfInfo.Url.OriginalString.Replace("pinnaclesports", "pinnacle"));

                return AutoSurfResult.Success;
            }


            /// <summary>
            /// Joins three pieces: what TrimStringAfterAndIncluding leaves of correctUrl for
            /// "pinnaclesports.com", then that domain, then what TrimStringBeforeAndIncluding
            /// leaves of url.
            /// </summary>
            private String ChangeSubdomain(String url, String correctUrl)
            {
                String domain = "pinnaclesports.com";

                String protocolWithDomain = correctUrl.TrimStringAfterAndIncluding(domain);
                return protocolWithDomain + domain + url.TrimStringBeforeAndIncluding(domain);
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

        /// <summary>
        /// Classic odds step. It waits until the target cell exists, then reads the price from it,
        /// parses and verifies it, and highlights the row.
        /// </summary>
        private class Odds : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return ValnoLor.AutoSurf.StartType.RunWhenConditionMet; }
            }

            public override bool RequiresJQuery
            {
                get { return false; }
            }

            /// <summary>
            /// The literal "Odds" is accepted because an enum's ToString returns the member name,
            /// so AutoSurfType.Odds.ToString() is "Odds".
            /// </summary>
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return url.Contains("pinnacle") || url.Equals(AutoSurfType.Odds.ToString());
            }

            /// <summary>
            /// Reads the event id from the serialized OddsInfo. If AutoSurfData throws for any
            /// reason, the raw OddsInfo string is used as the match id instead.
            /// </summary>
            private string GetMatchId(AutoSurfInfo autoSurfInfo)
            {
                try
                {
                    var data = new ValnoLor.Bookmaker.Pinnacle.AutoSurfData(autoSurfInfo.OddsInfo);
                    return data.EventId.ToString();
                }
                catch
                {
                    return autoSurfInfo.OddsInfo;
                }
            }

            /// <summary>
            /// The condition holds as soon as an element with the computed cell id exists in the
            /// document.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                string matchId = GetMatchId(autoSurfInfo);
                string trIdentifier = GetRowIdentifier(matchId, autoSurfInfo);

                return (browser.Document.GetElementById(trIdentifier) != null);
            }

            /// <summary>
            /// Builds the id "td{market}{outcome}_{matchId}_0". For example, OverUnder with a
            /// Visitor outcome and match 123 gives "tdT2_123_0". An OddsType outside the four known
            /// values leaves the market letter empty, giving "td2_123_0".
            /// </summary>
            private string GetRowIdentifier(string matchId, AutoSurfInfo autoSurfInfo)
            {
                string first = "";
                if (autoSurfInfo.OddsType == "AsianHandicap")
                    first = "S";
                else if (autoSurfInfo.OddsType == "OverUnder")
                    first = "T";
                else if (autoSurfInfo.OddsType == "Win" || autoSurfInfo.OddsType == "Threeway")
                    first = "M";

                // Always visitor perspective
                string selectedOutcome = "1";
                // Draw maps to 3 and Visitor to 2. Home and every other outcome keep the default
                // 1.
                if (autoSurfInfo.Outcome == Constants.OutcomeEnum.Draw)
                    selectedOutcome = "3";
                else if (autoSurfInfo.Outcome == Constants.OutcomeEnum.Visitor)
                    selectedOutcome = "2";

                string rowIdentifier = string.Format("td{0}{1}_{2}_0", first, selectedOutcome, matchId);
                return rowIdentifier;
            }

            /// <summary>
            /// Order matters here: the login check and the initial non-success highlight come
            /// before any reading, so every failure return after this point leaves the row
            /// highlighted as not successful.
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var loggedIn = LoggedIn(browser, autoSurfInfo);
                // The row is first highlighted with success false. Only the final call, made after
                // a successful parse, passes the real verification result.
                autoSurfInfo.AutoSurfBookmaker.HighlightOddsRow(browser, autoSurfInfo, false);

                string matchId = GetMatchId(autoSurfInfo);
                string rowIdentifier = GetRowIdentifier(matchId, autoSurfInfo);

                var oddsTd = browser.Document.GetElementById(rowIdentifier);

                // Highlight correct submission row
                if (oddsTd != null)
                {
                    oddsTd.Style.CssText = "background-color: " + autoSurfInfo.AutoSurfBookmaker.HighlightBackColor2 + ";";
                }

                // An OddsType matching neither branch below leaves this "0.0" to be parsed and
                // verified.
                string odds = "0.0";

                // Any cell whose text contains "offline", in any case, fails the step before
                // parsing.
                if (oddsTd.TextContent.ToLower().Contains("offline"))
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "Odds is offline");
                    return AutoSurfResult.Failed;
                }

                // The non-breaking space U+00A0 is the separator searched for first between
                // handicap and price. A plain space is the fallback wherever this is used.
                var seperator = "\u00A0";
                string elementId = string.Empty;

                // For threeway and win (moneyline) when not member
                if (autoSurfInfo.OddsType == "Threeway" || autoSurfInfo.OddsType == "Win")
                {
                    // The name of the cell's first input is later used by the scroll script. On
                    // any error, such as there being no input, elementId stays empty.
                    try
                    {
                        // Correct odds mark
                        elementId = oddsTd.GetElementsByTagName("input")[0].Attributes["name"].NodeValue;
                    }
                    catch
                    {
                        
                    }
                    // All in the TD for both members and not members
                    odds = oddsTd.TextContent.Replace("\n", "").Replace("o", "").Trim();
                }
                else if (autoSurfInfo.OddsType == "OverUnder" || autoSurfInfo.OddsType == "AsianHandicap")
                {
                    // Quarter lines are split into their two halves. For 0.25 this gives 0 and
                    // 0.5, written "pk" and "0.5". For -1.25 it gives -1.5 and -1.0, and the swap
                    // below reorders these to -1 then -1.5, so the half nearer zero always comes
                    // first. Whole and half lines keep their value and leave otherAdjHandicap at
                    // -1.
                    decimal adjParticipantHandicapNorm = autoSurfInfo.ParticipantHandicapNorm;
                    // -1 is the value that the option loop below reads as "no second half".
                    decimal otherAdjHandicap = -1;

                    if (Math.Abs(autoSurfInfo.ParticipantHandicapNorm % 1) == 0.25m || Math.Abs(autoSurfInfo.ParticipantHandicapNorm % 1) == 0.75m)
                    {
                        adjParticipantHandicapNorm = autoSurfInfo.ParticipantHandicapNorm - 0.25m;
                        otherAdjHandicap = autoSurfInfo.ParticipantHandicapNorm + 0.25m;

                        if (adjParticipantHandicapNorm < 0 || otherAdjHandicap < 0) // switch negative numbers around 
                        {
                            if (adjParticipantHandicapNorm < otherAdjHandicap)
                            {
                                var temp = adjParticipantHandicapNorm;
                                adjParticipantHandicapNorm = otherAdjHandicap;
                                otherAdjHandicap = temp;
                            }
                        }
                    }

                    // Zero is written "pk" to match the site's text. ToString("0.##") uses the
                    // current culture, so the decimal separator depends on the machine's settings.
                    string hcap;

                    if (adjParticipantHandicapNorm == 0)
                        hcap = "pk";
                    else
                        hcap = adjParticipantHandicapNorm.ToString("0.##");

                    string otherHcap;

                    if (otherAdjHandicap == 0)
                        otherHcap = "pk";
                    else
                        otherHcap = otherAdjHandicap.ToString("0.##");

                    // Logged in dont have k factors    
                    if (loggedIn)
                    {
                        try
                        {
                            // Correct odds mark
                            elementId = oddsTd.GetElementsByTagName("input")[0].Attributes["name"].NodeValue;
                        }
                        catch
                        {
                            
                        }

                        // Without a dropdown, the price is the text from the last space onward in
                        // the first anchor, or in the cell when there is no anchor. With no space
                        // at all, Math.Max gives index 0 and the whole text is taken. Otherwise
                        // the result keeps the leading space.
                        if (oddsTd.GetElementsByTagName("select").Length == 0)
                        {
                            GeckoElementRbCollection geckoElementCollectionByTagName = oddsTd.GetElementCollectionByTagName("a");
                            if (geckoElementCollectionByTagName.Length != 0)
                            {
                                GeckoElement geckoElement = geckoElementCollectionByTagName[0];
                                int index = geckoElement.TextContent.LastIndexOf(" ");
                                odds = geckoElement.TextContent.Substring(Math.Max(index, 0));
                            }
                            else
                            {
                                int index = oddsTd.TextContent.LastIndexOf(" ");
                                odds = oddsTd.TextContent.Substring(Math.Max(index, 0));
                            }
                        }
                        else
                        {
                            // With a dropdown, each option's text is matched against the handicap,
                            // and the first option that matches supplies the price.
                            GeckoNodeCollection childNodes = oddsTd.GetElementsByTagName("select")[0].ChildNodes;

                            foreach (GeckoNode childNode in childNodes)
                            {
                                string option = childNode.TextContent.Replace("\n", "").Trim();

                                if (String.IsNullOrEmpty(option))
                                {
                                    continue;
                                }
                                //2 1/2 (-110)
                                //2 1/2 and 3 -120
                                int secSeperatorIndex = option.IndexOf(seperator);

                                // Options containing neither a non-breaking nor a plain space are
                                // skipped, because handicap and price cannot be separated.
                                if (secSeperatorIndex == -1)
                                {
                                    secSeperatorIndex = option.LastIndexOf(" ");

                                    if (secSeperatorIndex == -1)
                                    {
                                        continue;
                                    }
                                }

                                // The handicap part is lowercased with "over" and "under" removed,
                                // so a total option keeps only its numbers.
                                string optionHandicap = option.Substring(0, secSeperatorIndex).ToLower().Replace("over", "").Replace("under", "");

                                // For a split line, only an option of the form "x and y" with
                                // exactly two parts matches. After removing "+" and trimming, its
                                // parts must equal hcap and otherHcap as text, in that order.
                                if (otherAdjHandicap != -1) // k factored handicap
                                {
                                    if (!optionHandicap.Contains("and"))
                                    {
                                        continue;
                                    }

                                    var combinedHandicap = optionHandicap.Split(new[] { "and" }, StringSplitOptions.RemoveEmptyEntries);

                                    if (combinedHandicap.Length != 2)
                                    {
                                        continue;
                                    }

                                    if (combinedHandicap[0].Replace("+", "").Trim() == hcap && combinedHandicap[1].Replace("+", "").Trim() == otherHcap)
                                    {
                                        odds = option.Substring(secSeperatorIndex);
                                        break;
                                    }
                                }
                                else
                                {
                                    // For a single line, combined options are skipped. The parsed
                                    // number is compared with the unadjusted
                                    // ParticipantHandicapNorm, which is the same value here
                                    // because no split was made.
                                    if (optionHandicap.Contains("and"))
                                    {
                                        continue;
                                    }

                                    decimal optNumber;

                                    if (optionHandicap.Trim() == "pk")
                                        optNumber = 0;
                                    else
                                        optNumber = NumericHelper.GetNumber(optionHandicap);

                                    if (optNumber == autoSurfInfo.ParticipantHandicapNorm)
                                    {
                                        odds = option.Substring(secSeperatorIndex);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else // not logged in
                    {

                        // Not logged in: the price is taken from the last separator in the whole
                        // cell text. The last non-breaking space is preferred, then the last plain
                        // space.
                        int firstSeperatorIndex = oddsTd.TextContent.LastIndexOf(seperator);

                        // else if its 2 1/2 and 3 -110 we want to use -110 instead of 1/2 and 3
                        if (firstSeperatorIndex == -1)
                            firstSeperatorIndex = oddsTd.TextContent.LastIndexOf(" ");

                        // No separator at all means the price cannot be isolated, so the step
                        // fails.
                        if (firstSeperatorIndex == -1)
                        {
                            AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "Could not find odds");
                            return AutoSurfResult.Failed;
                        }

                        odds = oddsTd.TextContent.Substring(firstSeperatorIndex);
                    }
                }

                //undo fractional odds att 1/10 or fractonial form 100/90 or even 1000/1 etc which is represented as 0.83 decimal, instead of 1.83
                //atm only in Jai Alai
                if (autoSurfInfo.Sport == Constants.SportEnum.JaiAlai && odds.Length > 7) // dont want to compare 1/2 halfs etc
                {
                    // NumericHelper.GetNumber replaces the long text with its numeric value before
                    // the EU parse.
                    odds = NumericHelper.GetNumber(odds).ToString();
                }

                // Navigating to a javascript: URL runs the script in the current page instead of
                // loading a document. The script uses the page's $ and the input name captured
                // above.
                string scrollToElementScript = "javascript: void ( $('html, body').animate({'scrollTop': $('*[name=" + elementId + "]').offset().top}, 'slow', 'swing') )";
                browser.Navigate(scrollToElementScript);

                decimal odd;
                // A price that cannot be parsed to decimal odds fails the step, and the earlier
                // non-success highlight stays in place.
                if (!OddsUtil.TryParseToEU(odds, out odd))
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, String.Format("Failed to parse {0} to decimal odds", odds));
                    return AutoSurfResult.Failed;
                }
                else
                {
                    var oddsComparisonResult = AutoSurfBookmaker.VerifyOdds(odd, autoSurfInfo);
                    // This relies on the numeric order of OddsComparisonEnum: WorseThanMinOdds and
                    // every member with a higher value count as acceptable and turn the highlight
                    // green.
                    var highlightGreen = oddsComparisonResult >= Constants.OddsComparisonEnum.WorseThanMinOdds;

                    autoSurfInfo.AutoSurfBookmaker.HighlightOddsRow(browser, autoSurfInfo, highlightGreen);

                    return AutoSurfResult.Success;
                }
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.Odds; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }

            /// <summary>
            /// The page counts as logged in when it contains an element with id "logoutForm". That
            /// choice decides between reading the dropdown or link and reading the raw cell text.
            /// </summary>
            private bool LoggedIn(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return (browser.Document.GetElementById("logoutForm") != null);
            }
        }

        /// <summary>
        /// Beta event step. It builds the event page URL from the ids in OddsInfo, so sport 29,
        /// league 1980 and event 123 give ".../Sports/29/Leagues/1980/Events/123".
        /// </summary>
        private class BetaEvent : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return ValnoLor.AutoSurf.StartType.RunImmediately; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                try
                {
                    var data = new ValnoLor.Bookmaker.Pinnacle.AutoSurfData(autoSurfInfo.OddsInfo);
                    const string url = "https://beta.pinnacle.com/en/Sports/{0}/Leagues/{1}/Events/{2}";
                    browser.Navigate(string.Format(url, data.SportId, data.LeagueId, data.EventId));
                    return AutoSurfResult.Success;
                }
                catch
                {
                    // Any exception, for example OddsInfo that AutoSurfData cannot parse, fails
                    // the step without navigating.
                    return AutoSurfResult.Failed;
                }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new BetaOdds();
            }
        }

        /// <summary>
        /// Beta odds step. It waits until the event page for the right event id shows a loaded
        /// market, then delegates reading and clicking to a BetaMarket.
        /// </summary>
        private class BetaOdds : AutoSurfStep
        {
            private const int TimesConditionShouldBeMet = 3;
            /// <summary>
            /// Counts the checks that found the event and a loaded market. It is never reset, so
            /// the three positive checks need not be consecutive; a check that fails in between
            /// does not lower the count. A fresh BetaOdds instance starts again at zero.
            /// </summary>
            private int _timesConditionMet;

            public override StartType StartType
            {
                get { return ValnoLor.AutoSurf.StartType.RunWhenConditionMet; }
            }

            /// <summary>
            /// Returns true only on the third or later positive check. Any exception while querying
            /// or parsing OddsInfo counts as not met.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                try
                {
                    var elements = browser.Document.GetElementsByTagName("ps-event-page");
                    var data = new ValnoLor.Bookmaker.Pinnacle.AutoSurfData(autoSurfInfo.OddsInfo);

                    if (elements.GetElementsByAttribute("event-id", data.EventId.ToString()).Any())
                    {
                        // A new market object is built on every check, so it reflects the document
                        // as it is now.
                        var market = BetaMarket.Create(browser, autoSurfInfo);

                        if (market.HasLoaded())
                        {
                            if (++_timesConditionMet >= TimesConditionShouldBeMet)
                            {
                                return true;
                            }
                        }
                    }

                    return false;
                }
                catch
                {
                    return false;
                }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Handle builds its market again from the current document; the object used in the
                // condition check is not reused.
                var market = BetaMarket.Create(browser, autoSurfInfo);
                return market.Handle();
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }

        /// <summary>
        /// Base for the beta markets. It finds the market's container div by the id prefix plus the
        /// period taken from the URL, and shares row access, odds reading and the click script. Its
        /// constructor is private, so only the nested market classes can derive from it.
        /// </summary>
        private abstract class BetaMarket
        {
            private readonly RebelBrowser _browser;
            private readonly GeckoElement _div;
            private readonly AutoSurfInfo _info;
            private readonly string _marketDivId;

            /// <summary>
            /// The div id is the subclass prefix plus the period, so "handicap-" with period "0"
            /// looks up "handicap-0". _div is null when no such element exists yet, which HasLoaded
            /// reports.
            /// </summary>
            private BetaMarket(RebelBrowser browser, string id, AutoSurfInfo autoSurfInfo)
            {
                _browser = browser;
                var divId = id + GetPeriodFromUrl(autoSurfInfo);
                _div = browser.Document.GetElementById(divId);
                _info = autoSurfInfo;
                _marketDivId = divId;
            }

            /// <summary>
            /// Everything after "periodnumber=" up to the end of the URL becomes the period. A URL
            /// ending "periodnumber=1" gives "1", but any query text that follows is included too.
            /// A missing parameter logs a warning and gives "0".
            /// </summary>
            private string GetPeriodFromUrl(AutoSurfInfo autoSurfInfo)
            {
                try
                {
                    const string re = "periodnumber=";
                    var index = autoSurfInfo.Url.OriginalString.IndexOf(re);
                    if (index < 0)
                        throw new FormatException(re);
                    return autoSurfInfo.Url.OriginalString.Substring(index + re.Length);
                }
                catch (Exception e)
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, string.Format("Failed to extract period for autosurf from {0}. {1}", autoSurfInfo.Url.OriginalString, e), LogLevel.Warn);
                    return "0";
                }
            }

            /// <summary>
            /// Each access runs the tr query on the div again and builds a new list, so loops that
            /// read Rows.Count and Rows[i] re-query the page every time. Nested table rows are
            /// included as well.
            /// </summary>
            private List<GeckoElement> Rows
            {
                get { return _div.GetElementsByTagName("tr").ToList(); }
            }

            public abstract AutoSurfResult Handle();

            public virtual bool HasLoaded()
            {
                return _div != null;
            }

            /// <summary>
            /// Builds a script that clicks the first ps-line div in cell (row, column) of the
            /// market table, using jQuery's zero-based :eq. For example, "moneyline-0" with row 0
            /// and column 1 selects "#moneyline-0 ps-game-event-singles div table tr:eq(0) td:eq(1)
            /// ps-line div".
            /// </summary>
            private string GetBetslipJs(int row, int column)
            {
                return string.Format(
                    "javascript:void( $('#{0} ps-game-event-singles div table tr:eq({1}) td:eq({2}) ps-line div')[0].click() )",
                    _marketDivId, row, column);
            }

            /// <summary>
            /// Reads a cell's price. If the cell's child node at index 1 is a DIV or PS-LINE, that
            /// child is searched; otherwise the child at index 2 is. ChildNodes counts text nodes
            /// as well as elements.
            /// </summary>
            internal decimal GetOdds(int rowIndex, int columnIndex, string oddsClass)
            {
                // we are interessed in the td column at columnIndex.
                var row = Rows[rowIndex];
                string childNodeName = row.GetElementsByTagName("td")[columnIndex].ChildNodes[1].NodeName;

                // awz sometimes they have a blank div, so we jsut check how many children there are
                int childNodeIndex = (childNodeName == "DIV" || childNodeName == "PS-LINE") ? 1 : 2;

                // getting the div element with class "btn-price" from the td element at columnIndex
                var containsAttribute = row.GetElementsByTagName("td")[columnIndex].ChildNodes[childNodeIndex].GetElementsByTagName("div").ToRbCollection().GetElementsByContainsAttribute("class", oddsClass);

                // The last div whose class contains oddsClass supplies the text, and
                // NumericHelper.GetNumber turns it into a decimal.
                var valueElement = containsAttribute.LastOrDefault();

                var text = valueElement.TextContent;

                var odds = NumericHelper.GetNumber(text);

                return odds; // For SP, odds means points
            }

            /// <summary>
            /// Chooses the market handler from the odds type. Win and Threeway share the moneyline
            /// handler. Any other value is logged as a warning and gets Fail, whose HasLoaded is
            /// true, so BetaOdds can still run and then return Failed.
            /// </summary>
            public static BetaMarket Create(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                switch (autoSurfInfo.OddsType)
                {
                    case "AsianHandicap":
                        return new Spread(browser, autoSurfInfo);
                    case "OverUnder":
                        return new Total(browser, autoSurfInfo);
                    case "Threeway":
                    case "Win":
                        return new MoneyLine(browser, autoSurfInfo);
                }

                AutoSurfBookmaker.Log(autoSurfInfo.BookieNr,
                    string.Format("Unexpected market: {0}", autoSurfInfo.OddsType), LogLevel.Warn);

                return new Fail(browser, autoSurfInfo);
            }

            // Spread
            private sealed class Spread : BetaMarket
            {
                /// <summary>
                /// Spread markets live in the div "handicap-" plus the period.
                /// </summary>
                public Spread(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
                    : base(browser, "handicap-", autoSurfInfo)
                {
                }

                /// <summary>
                /// Finds the participant's column, then the row with the exact handicap, then reads
                /// that cell's price. Unlike Total and MoneyLine, it returns Success whenever a row
                /// is found, even when the odds are out of range and no click is made.
                /// </summary>
                public override AutoSurfResult Handle()
                {
                    int column = GetColumn();

                    if (column >= 0)
                    {
                        decimal handicap = _info.ParticipantHandicapNorm;
                        int row = GetRow(column, handicap);

                        if (row >= 0)
                        {
                            decimal odds = GetOdds(row, column, "col-xs-2 pd-left");
                            Constants.OddsComparisonEnum oddsComparisonResult = AutoSurfBookmaker.VerifyOdds(odds, _info);

                            // Odds within range for autosurf
                            if (oddsComparisonResult >= Constants.OddsComparisonEnum.WorseThanMinOdds)
                            {
                                var js = GetBetslipJs(row, column);
                                _browser.Navigate(js);
                            }

                            return AutoSurfResult.Success;
                        }
                    }

                    return AutoSurfResult.Failed;
                }

                /// <summary>
                /// Needs exactly two spans whose class contains "team-header". The participant must
                /// equal the trimmed header text exactly and case-sensitively: the first header
                /// gives column 0, the second column 1, and anything else gives -1.
                /// </summary>
                private int GetColumn()
                {
                    var participantsName = _div.GetElementsByTagName("span").ToRbCollection().GetElementsByContainsAttribute("class", "team-header");

                    if (participantsName.Count == 2)
                    {
                        if (participantsName[0].TextContent.Trim().Equals(_info.Participant))
                        {
                            return 0;
                        }

                        if (participantsName[1].TextContent.Trim().Equals(_info.Participant))
                        {
                            return 1;
                        }
                    }

                    return -1;
                }

                /// <summary>
                /// Only rows with exactly two cells are checked. The handicap text is parsed with
                /// the invariant culture, whose default number style accepts a leading sign, so
                /// "+1.5" equals 1.5. A missing element or unparsable text throws, and that row is
                /// skipped.
                /// </summary>
                private int GetRow(int columnIndex, decimal hcp)
                {
                    for (int i = 0; i < Rows.Count; i++)
                    {
                        var row = Rows[i];
                        var columns = row.GetElementsByTagName("td");
                        if (columns.Length == 2)
                        {
                            try
                            {
                                // Sometimes hcap has k factors
                                var span = columns[columnIndex].GetElementsByTagName("div").ToRbCollection().GetElementsByAttribute("class", "col-xs-2 pd-left").FirstOrDefault();
                                var spread = decimal.Parse(span.TextContent, CultureInfo.InvariantCulture);

                                if (spread == hcp)
                                {
                                    return i;
                                }
                            }
                            catch { }
                        }
                    }

                    return -1;
                }
            }

            // handle total
            private sealed class Total : BetaMarket
            {
                private readonly string _pattern;

                /// <summary>
                /// Home or Over selects the over column; every other outcome, including Visitor and
                /// Draw, selects the under column.
                /// </summary>
                public Total(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
                    : base(browser, "total-", autoSurfInfo)
                {
                    if (_info.Outcome == Constants.OutcomeEnum.Home || _info.Outcome == Constants.OutcomeEnum.Over)
                    {
                        _pattern = "SIDE_TYPES.OVER";
                    }
                    else
                    {
                        _pattern = "SIDE_TYPES.UNDER";
                    }
                }

                /// <summary>
                /// Returns Success only after the click script has run. A missing column or row, or
                /// odds out of range, gives Failed.
                /// </summary>
                public override AutoSurfResult Handle()
                {
                    var column = GetColumn();
                    if (column >= 0)
                    {
                        decimal limit = _info.ParticipantHandicapNorm;
                        int row = GetRow(column, limit);

                        if (row >= 0)
                        {
                            decimal odds = GetOdds(row, column, "col-xs-2 pd-left");
                            Constants.OddsComparisonEnum oddsComparisonResult = AutoSurfBookmaker.VerifyOdds(odds, _info);

                            // Odds within range for autosurf
                            if (oddsComparisonResult >= Constants.OddsComparisonEnum.WorseThanMinOdds)
                            {
                                var js = GetBetslipJs(row, column);
                                _browser.Navigate(js);
                                return AutoSurfResult.Success;
                            }
                        }
                    }

                    return AutoSurfResult.Failed;
                }

                /// <summary>
                /// The column is the position of the ps-line in the first row whose side-type
                /// attribute equals the pattern exactly. The first row must have at least two
                /// ps-line elements for the second check.
                /// </summary>
                private int GetColumn()
                {
                    var rowZero = Rows[0];
                    var tds = rowZero.GetElementsByTagName("ps-line");
                    if (tds[0].GetAttribute("side-type") == _pattern) return 0;
                    if (tds[1].GetAttribute("side-type") == _pattern) return 1;
                    return -1;
                }

                /// <summary>
                /// Only rows with exactly two cells are checked. "Over 2.5" is lowercased, stripped
                /// to "2.5" and parsed, so it matches a limit of 2.5. Rows that throw or lack the
                /// div are skipped.
                /// </summary>
                private int GetRow(int columnIndex, decimal limit)
                {
                    for (int i = 0; i < Rows.Count; i++)
                    {
                        var row = Rows[i];
                        var columns = row.GetElementCollectionByTagName("td");
                        if (columns.Length == 2)
                        {
                            try
                            {
                                var div = ((GeckoElement) columns[columnIndex]).GetElementsByTagName("div").ToRbCollection()
                                    .GetElementsByAttribute("class", "col-xs-2 pd-left").FirstOrDefault(); // col-sm-2 col-xs-2 pd-left

                                if (div != null)
                                {
                                    // remove "Over" and "Under" texts
                                    var text = div.TextContent.ToLower().Replace("over", "").Replace("under", "").Trim();
                                    var total = NumericHelper.GetNumber(text);

                                    if (total == limit)
                                    {
                                        return i;
                                    }
                                }                                
                            }
                            catch { }
                        }
                    }

                    return -1;
                }
            }

            /// <summary>
            /// Moneyline markets live in the div "moneyline-" plus the period.
            /// </summary>
            private sealed class MoneyLine : BetaMarket
            {
                private readonly string _pattern;

                public MoneyLine(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
                    : base(browser, "moneyline-", autoSurfInfo)
                {
                    // A draw is located by the title "Draw"; any other outcome by the
                    // participant's name.
                    _pattern = (autoSurfInfo.Outcome == Constants.OutcomeEnum.Draw) ? "Draw" : autoSurfInfo.Participant;
                }

                /// <summary>
                /// The row is fixed at 0. The column comes from the titled divs, and a click is
                /// made only when the odds are in range.
                /// </summary>
                public override AutoSurfResult Handle()
                {
                    var column = GetColumn();
                    var row = GetRow();

                    if (row >= 0 && column >= 0)
                    {
                        decimal odds = GetOdds(row, column, "col-xs-3");
                        var oddsComparisonResult = AutoSurfBookmaker.VerifyOdds(odds, _info);

                        // Odds within range for autosurf
                        if (oddsComparisonResult >= Constants.OddsComparisonEnum.WorseThanMinOdds)
                        {
                            var js = GetBetslipJs(row, column);
                            _browser.Navigate(js);
                            return AutoSurfResult.Success;
                        }
                    }

                    return AutoSurfResult.Failed;
                }

                /// <summary>
                /// Scans the divs that match the title query in each row, checking only even
                /// indices. A match at index j gives column j/2, so a title at index 4 gives column
                /// 2. Titles at odd indices are never compared.
                /// </summary>
                private int GetColumn()
                {
                    for (int i = 0; i < Rows.Count; i++)
                    {
                        var row = Rows[i];
                        var divs = row.GetElementsByTagName("div").ToRbCollection().GetElementsByContainsAttribute("title", "");

                        for (int j = 0; j < divs.Count; j += 2)
                        {
                            var title = divs[j].GetAttribute("title");
                            if (title == _pattern)
                            {
                                return j/2;
                            }
                        }
                    }

                    return -1;
                }

                private int GetRow()
                {
                    return 0;
                }
            }

            /// <summary>
            /// Handler for unknown odds types. The empty id prefix means it looks up a div named
            /// only by the period. It reports loaded so BetaOdds reaches Handle, which always
            /// fails.
            /// </summary>
            private sealed class Fail : BetaMarket
            {
                public Fail(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
                    : base(browser, "", autoSurfInfo)
                {
                }

                public override AutoSurfResult Handle()
                {
                    return AutoSurfResult.Failed;
                }

                public override bool HasLoaded()
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Static, so one value is shared by every Pinnacle instance in the process. It starts
        /// false and only PostLogin sets it.
        /// </summary>
        private static bool _beta;

        /// <summary>
        /// Passes fixed "tr" and "td" element types and an empty outcome to the shared JQuery
        /// highlighter; only the success flag varies between calls.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            string selectedOutcome = String.Empty;
            String innerElementType = "tr";
            String oddsRowType = "td";

            JQuery.HighlightOddsRow(browser, autoSurfInfo, innerElementType, oddsRowType, String.Empty, selectedOutcome, success);
        }

        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {
            return;
        }
    }
}
