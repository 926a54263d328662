/*
 * Drives an embedded Gecko browser through a chain of steps that opens an Admiral mobile event
 * page and clicks a chosen odds button, optionally logging in first. GetStep picks the entry step,
 * and each step's GetNextStep names the step that follows it. From PreLogin the chain runs to
 * Login when DoLogin is set, or straight to Event otherwise; Event then leads to Odds, which ends
 * with AutoSurfFinished. Every step also reports a StartType and a RequiredUrl check, which say
 * when its Run may act. Run navigates or executes script and returns an AutoSurfResult.
 */
using System.Linq;
using System.Web;
using Gecko;
using Gecko.ValnoLor;
using ValnoLor.Common;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf.Bookmaker
{
    class AdmiralAt : AutoSurfBookmaker
    {
        /// <summary>
        /// The wrapped ValnoLor.Bookmaker.AdmiralAt is the object the steps read through
        /// autoSurfInfo.AutoSurfBookmaker.Bookmaker for LoginURL and AffiliateURL.
        /// </summary>
        public AdmiralAt()
            : base(new ValnoLor.Bookmaker.AdmiralAt()) {
            AutoSurfSupported = true;
        }

        /// <summary>
        /// A retry of the Event or Odds stage resumes at that step. Any other AutoSurfType falls
        /// back to PreLogin, which restarts the chain from the beginning.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType) {
            if (autoSurfType == AutoSurfType.Event) {
                return new Event();
            } else if (autoSurfType == AutoSurfType.Odds) {
                return new Odds();
            }
            return new PreLogin();
        }
        /// <summary>
        /// The body is empty, so no odds row is marked on this site whatever the value of success.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success) {
            
        }
        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo) {}




        class PreLogin : AutoSurfStep
        {
            public override string ToString() {
                return "PreLogin";
            }
            public override StartType StartType {
                get {
                    return StartType.RunImmediately;
                }
            }
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
                return true;
            }
            /// <summary>
            /// The page is chosen from DoLogin: the login page when logging in, the affiliate page
            /// otherwise. StartType is RunImmediately, and Run returns Success as soon as
            /// navigation is requested.
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {
                if (autoSurfInfo.DoLogin) {
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.LoginURL);
                } else {
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);
                }
                return AutoSurfResult.Success;
            }
            /// <summary>
            /// This mirrors the branch in Run, so the page that Run opened is handled by the
            /// matching step: Login for the login page, Event for the affiliate page.
            /// </summary>
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
                if (autoSurfInfo.DoLogin) {
                    return new Login();
                } else {
                    return new Event();
                }
            }
        }

        class Login : AutoSurfStep
        {
            public override string ToString() {
                return "Login";
            }
            public override StartType StartType {
                get {
                    return StartType.RunAfterDocumentCompleted;
                }
            }
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
                // Login acts only once the browser is on the mobile login path; RequiredUrl
                // returns false for any other URL.
                return url.Contains("mobile.admiral.at/en/user/system/login");
            }
            public override bool RequiresJQuery {
                get {
                    return false;
                }
            }
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {
                if (autoSurfInfo.DoLogin) {
                    // An li element whose class attribute is "logout" is taken as proof that a
                    // session is already active.
                    bool loggedIn = browser.Document.GetElementsByTagName("li").GetElementsByAttribute("class", "logout").Count > 0;
                    if (loggedIn) {
                        autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                        // The already-signed-in path returns SuccessRunNext, a different result
                        // from the Success returned after submitting the form.
                        return AutoSurfResult.SuccessRunNext;
                    } else {
                        // Username and password pass through JavaScriptStringEncode, so a quote or
                        // backslash in them cannot end the single-quoted script literal. The three
                        // scripts run in order: username, then password, then the submit click.
                        browser.ExecuteJS("$(\"#username\").val('" + HttpUtility.JavaScriptStringEncode(autoSurfInfo.Username) + "')");
                        browser.ExecuteJS("$(\"#password\").val('" + HttpUtility.JavaScriptStringEncode(autoSurfInfo.Password) + "')");
                        browser.ExecuteJS("$(\"#login_submit\").click()");
                        return AutoSurfResult.Success;
                    }
                } else {
                    // Without DoLogin this step only opens the affiliate page, and the chain still
                    // moves on to Event.
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);
                    return AutoSurfResult.Success;
                }
            }
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
                return new Event();
            }
        }

        class Event : AutoSurfStep
        {
            public override string ToString() {
                return "Event";
            }
            public override StartType StartType {
                get {
                    return StartType.RunAfterDocumentCompleted;
                }
            }
            public override bool RequiresJQuery {
                get {
                    return false;
                }
            }
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
                return true;
            }
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {
                // The event page is always opened from the full original Url string, whatever page
                // is currently loaded.
                browser.Navigate(autoSurfInfo.Url.OriginalString);
                return AutoSurfResult.Success;
            }
            /// <summary>
            /// A user retry of this step maps back through GetStep to a new Event, so the event
            /// page is reloaded.
            /// </summary>
            public override AutoSurfType UserRetryStep {
                get {
                    return AutoSurfType.Event;
                }
            }
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
                return new Odds();
            }

        }

        class Odds : AutoSurfStep
        {
            public override string ToString() {
                return "Odds";
            }
            public override StartType StartType {
                get {
                    return StartType.RunAfterDocumentCompleted;
                }
            }
            public override bool RequiresJQuery {
                get {
                    return false;
                }
            }
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
                return true;
            }
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {
                // The odds button is the first div whose data-odd-id equals OddsInfo; if there is
                // no such div, a FindOddsException stops the step.
                GeckoElement button = browser.Document.GetElementsByTagName("div").GetElementsByAttribute("data-odd-id", autoSurfInfo.OddsInfo).FirstOrDefault();
                if (button == null) {
                    throw new FindOddsException("Failed to locate odds");
                }
                decimal odds;
                // The raw data-odd-value text is converted by OddsUtil.TryParseToEU; text that
                // cannot be parsed throws, and the unparsed value is quoted in the exception
                // message.
                string unparsedOdds = button.Attributes["data-odd-value"].NodeValue;
                if (!OddsUtil.TryParseToEU(unparsedOdds, out odds))
                    throw new FindOddsException(string.Format("Failed to parse {0} to decimal odds", unparsedOdds));
                Constants.OddsComparisonEnum oddsComparisonEnum = VerifyOdds(odds, autoSurfInfo);
                // The test depends on the enum's ordering: any result at or above SameOrBetterOdds
                // counts as acceptable. Lower odds leave the button untouched, yet the step still
                // returns Success.
                if (oddsComparisonEnum >= Constants.OddsComparisonEnum.SameOrBetterOdds) {
                    // A button whose class already contains "selected" is not clicked again.
                    if (!button.ClassName.Contains("selected")) {
                        // The generated code has its $rb identifier rewritten to $, so it calls
                        // the page's own $; RequiresJQuery is false for this step. The selector is
                        // the same data-odd-id match used above.
                        string code = JQuery.GetCode(string.Format("div[data-odd-id={0}]", autoSurfInfo.OddsInfo), "click()")
                           .Replace("$rb", "$");
                        browser.Navigate(code);
                    }

                }
                return AutoSurfResult.Success;
            }
            public override AutoSurfType UserRetryStep {
                get {
                    return AutoSurfType.Odds;
                }
            }
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
                return new AutoSurfFinished();
            }
        }


        /// <summary>
        /// This step waits on RequiredConditionMet until the chosen odds div carries the "selected"
        /// class, then opens the betslip.
        /// </summary>
        class OddsSelected : AutoSurfStep
        {
            public override string ToString() {
                return "OddsSelected";
            }
            public override StartType StartType {
                get {
                    return StartType.RunWhenConditionMet;
                }
            }
            public override bool RequiresJQuery {
                get {
                    return false;
                }
            }
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
                return true;
            }
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {
                GeckoElementCollection gel = browser.Document.GetElementsByTagName("div");
                // The divs are narrowed to those whose data-odd-id matches and then filtered by a
                // class of "selected"; the condition holds once at least one remains.
                var collection = gel.GetElementsByAttribute("data-odd-id", autoSurfInfo.OddsInfo).ToRbCollection();
                return collection.GetElementsByAttribute("class", "selected").Count > 0;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {
                // This fixed URL is the one that Betslip.RequiredUrl waits for.
                browser.Navigate("https://mobile.admiral.at/en/betslip/betslip/index");
                return AutoSurfResult.Success;
            }
            public override AutoSurfType UserRetryStep {
                get {
                    return AutoSurfType.Event;
                }
            }
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
                return new Betslip();
            }
        }

        class Betslip : AutoSurfStep
        {
            public override string ToString() {
                return "Betslip";
            }
            public override StartType StartType {
                get {
                    return StartType.RunAfterDocumentCompleted;
                }
            }
            public override bool RequiresJQuery {
                get {
                    return false;
                }
            }
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
                // Betslip runs only once the mobile betslip page has loaded.
                return url.Contains("mobile.admiral.at/en/betslip/betslip/index");
            }
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {
                // After the betslip page has loaded, the browser returns to the event page and the
                // chain finishes.
                browser.Navigate(autoSurfInfo.Url.OriginalString);
                return AutoSurfResult.Success;
            }
            public override AutoSurfType UserRetryStep {
                get {
                    return AutoSurfType.Event;
                }
            }
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
                return new AutoSurfFinished();
            }
        }
    }
}
