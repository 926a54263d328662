/*
 * Automates a bookmaker site up to clicking the chosen odds. PreLogin loads either the event URL
 * or the affiliate URL and stores the matching next step. A login run then goes Login, PostLogin,
 * Odds; a run without login goes Event, Odds. Odds polls until exactly one favourite row for the
 * event exists. It then finds the odds link for the outcome, checks the price with VerifyOdds, and
 * clicks the link unless it is already selected, which finishes the run. HighlightOddsRow hands
 * table row and cell selectors to the shared jQuery helper.
 */
using System;
using System.Linq;
using Gecko;
using Gecko.DOM;
using Gecko.ValnoLor;
using ValnoLor.Common.Constants;
using ValnoLor.Common;
using ValnoLor.Logging;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf.Bookmaker {

    class _18bet : AutoSurfBookmaker {

        public _18bet()
            : base(new ValnoLor.Bookmaker._18bet()) {
                AutoSurfSupported = true;
        }

        public override AutoSurfStep GetStep(AutoSurfType autoSurfType) {
            if (autoSurfType == AutoSurfType.Event)
                return new Event();
            else if (autoSurfType == AutoSurfType.Odds)
                return new Odds();
            else            
                return new PreLogin();
        }

        

        /// <summary>
        /// Uses plain table rows and cells, with empty bet-type and end strings.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success) {
            var endString = String.Empty;
            var rowSelector = "tr";
            var cellSelector = "td";
            var betTypeSelector = String.Empty;
            JQuery.HighlightOddsRow(browser, autoSurfInfo, rowSelector, cellSelector, betTypeSelector, endString, success);
        }


        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
        }

        class PreLogin : AutoSurfStep {

             /// <summary>
             /// Set only by Run and read by GetNextStep, so GetNextStep returns null if it is
             /// called before Run.
             /// </summary>
             private AutoSurfStep _nextStep;

            public override StartType StartType {
                get { return StartType.RunImmediately; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
                return true;
            }

            public override AutoSurfResult Run(
                RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {

                   // Event is the default next step; it is replaced by Login only when logging in.
                   _nextStep = new Event();
                   if ( autoSurfInfo.DoLogin ) {
                       browser.Navigate( autoSurfInfo.Url.OriginalString );
                       _nextStep = new Login();
                   } else {
                       browser.Navigate( autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL );
                   }
                   
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
                return _nextStep;
            }
        }

        class Login : AutoSurfStep {

            public override StartType StartType {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
                return true; 
            }


            public override bool RequiresJQuery {
                get { return false; }
            }

            public override AutoSurfResult Run(
                RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {

                    // Any div whose text contains the username counts as a sign of being logged
                    // in. In that case the form is skipped and SuccessRunNext is returned instead
                    // of Success.
                    bool alreadyLoggedIn = ((GeckoDomDocument)browser.Document).GetElementsByTagName("div").GetElementsByContainsText(autoSurfInfo.Username).Count > 0;
                    if (alreadyLoggedIn) {
                        autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                        return AutoSurfResult.SuccessRunNext;
                    }

                    GeckoElement element = ((GeckoDomDocument)browser.Document).GetElementById("login_form");

                    // The inputs are searched only inside login_form, so matching ids elsewhere on
                    // the page are ignored.
                    GeckoElementRbCollection rbCollection = element.GetElementsByTagName("input").ToRbCollection();

                    var usernameElement = (GeckoInputElement)rbCollection.GetElementById("username");
                    usernameElement.Focus();
                    usernameElement.Value = autoSurfInfo.Username;

                    var passwordElement = (GeckoInputElement)rbCollection.GetElementById("password");
                    passwordElement.Focus();
                    passwordElement.Value = autoSurfInfo.Password;

                    // Takes the first input of type submit within the form.
                    var submitElement = (GeckoInputElement)rbCollection.GetElementsByAttribute("type","submit").FirstOrDefault();
                    submitElement.Click();

                    return AutoSurfResult.Success;
                }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
                return new PostLogin();
            }
        }

        class PostLogin : AutoSurfStep {

            public override StartType StartType {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            /// <summary>
            /// Uses exact equality, so PostLogin waits until the browser is back on the exact event
            /// URL. Its Run does nothing else.
            /// </summary>
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
                return url.Equals(autoSurfInfo.Url.OriginalString);
            }

            public override AutoSurfResult Run(
                RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
                return new Odds();
            }
        }

        class Event : AutoSurfStep {
            public override StartType StartType {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiresJQuery {
                get { return false; }
            }

            /// <summary>
            /// Accepts any URL that contains the site's fixed https root.
            /// </summary>
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
                return url.Contains("https://www.18bet.com/");
            }

            public override AutoSurfResult Run(
                RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {
                browser.Navigate(autoSurfInfo.Url.OriginalString);
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
                return new Odds();
            }
        }

        class Odds : AutoSurfStep {

            private string _rowSelector;
            private GeckoElementRbCollection _rows;
            private int _count = 0;

            public override StartType StartType {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiresJQuery {
                get { return false; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
                return true;
            }

            public override bool RequiredConditionMet(
                RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {

                // The part of OddsInfo before the first "@@@" names the row class, e.g. "987@@@x"
                // gives "eFav-987". Only rows inside event-container divs are searched.
                _rowSelector = String.Format("eFav-{0}",autoSurfInfo.OddsInfo.Split(new[] {"@@@"}, StringSplitOptions.None)[0]);
                var container = ((GeckoDomDocument)browser.Document).GetElementsByTagName("div").GetElementsByContainsAttribute("class","event-container").ToRbCollection();
                _rows = container.GetElementsByContainsAttribute("class",_rowSelector).ToRbCollection();                

                // Zero or several matching rows keep the step waiting. The counter rises only on
                // polls that see exactly one row and is never reset: polls 1 to 5 reach 5 and
                // return false, and poll 6 returns true.
                if ( _rows.Count() == 1 ) {
                    return (++_count > 5);
                }

                return false;
            }

            public override AutoSurfResult Run(
                RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {

                var odds = GetSelector(autoSurfInfo);
                // Single requires exactly one div inside the stored row whose class contains the
                // outcome container name.
                var match = _rows.GetElementsByTagName("div").ToRbCollection().GetElementsByContainsAttribute("class",odds).Single();

                if ( match == null ) {
                    Log(autoSurfInfo.BookieNr, "Failed to find odds", LogLevel.Debug );
                    return AutoSurfResult.Failed;
                }

                // The first anchor in the container holds the displayed odds text.
                var onlyLink = match.GetElementsByTagName("a").First() as GeckoAnchorElement;
                
                var oddsString = onlyLink.TextContent;
                decimal actualOdds;
                // An unparsable price throws FindOddsException instead of returning Failed.
                if (!OddsUtil.TryParseToEU(oddsString, out actualOdds))
                    throw new FindOddsException(string.Format("Failed to parse {0} to decimal odds", oddsString));
                var comp = VerifyOdds(actualOdds, autoSurfInfo);
                // Any comparison result ordered at or above ActualIsMatching counts as correct.
                bool correct = comp >= Constants.OddsComparisonEnum.ActualIsMatching;

                if ( correct ) {
                    // A link whose class already contains "selected" is only logged, not clicked.
                    if (((GeckoElement)onlyLink).GetAttribute("class").Contains("selected")) {
                        Log(autoSurfInfo.BookieNr, "Odds already in betslip", LogLevel.Info);
                    } else {
                        onlyLink.Click();
                    }
                    
                    return AutoSurfResult.Success;
                }
               
                return AutoSurfResult.Failed;
            }

            /// <summary>
            /// For handicap, over/under, three-way and win markets, Away, Draw and Home map to the
            /// container of the same name. For DoubleChance, Away maps to "draw-container", Draw to
            /// "away-container" and Home to "home-container". Any other odds type or outcome throws
            /// ArgumentException.
            /// </summary>
            private string GetSelector(AutoSurfInfo autoSurfInfo) {
                switch (autoSurfInfo.OddsType) {
                    case "AsianHandicap" :
                    case "EuropeanHandicap" :
                    case "OverUnder" :
                    case "Threeway" :
                    case "Win" :
                        switch (autoSurfInfo.Outcome.ToOldStyle()) {
                            case Constants.OutcomeEnum.Away :
                                return "away-container";
                            case Constants.OutcomeEnum.Draw :
                                return "draw-container";
                            case Constants.OutcomeEnum.Home :
                                return "home-container";
                            default:
                                throw new ArgumentException(autoSurfInfo.Outcome.ToString());
                        }
                    case "DoubleChance" :
                        switch (autoSurfInfo.Outcome.ToOldStyle()) {
                            case Constants.OutcomeEnum.Away :
                                return "draw-container";
                            case Constants.OutcomeEnum.Draw :
                                return "away-container";
                            case Constants.OutcomeEnum.Home :
                                return "home-container";
                            default:
                                throw new ArgumentException(autoSurfInfo.Outcome.ToString());
                        }
                    default :
                        throw new ArgumentException(autoSurfInfo.OddsType);
                }
            }

            /// <summary>
            /// Clicking the odds ends the run; this bookmaker has no separate bet-slip step.
            /// </summary>
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
                return new AutoSurfFinished();
            }
        }
    }
}
