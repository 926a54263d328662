/*
 * Drives an embedded browser through the EnergyBet sportsbook as a chain of steps. PreLogin opens
 * the prematch page, and an optional Login fills in and submits the form. Sport, Country and
 * AllEvents then each click a menu entry by its text, Participant opens the chosen match's
 * markets, and Odds waits for that match's link. Each step's GetNextStep creates the step after
 * it, and GetStep picks the one a run starts with. Bet details come from the JSON in
 * AutoSurfInfo.OddsInfo, which GetAutoSurfData parses again on every call, so no step depends on
 * data stored by an earlier step; text placed into the injected JavaScript goes through EscapeJs.
 */
namespace ValnoLor.AutoSurf.Bookmaker
{
    using System;
    using Gecko;
    using Gecko.ValnoLor;
    using Newtonsoft.Json;
    using ValnoLor.Common;

    class EnergyBet : AutoSurfBookmaker
    {
        /// <summary>
        /// Static, so it is shared by all instances. PreLogin's SetAutosurfData writes it, while
        /// the steps read bet data through GetAutoSurfData instead.
        /// </summary>
        private static ValnoLor.Bookmaker.EnergyBet.AutosurfData _autoSurfData;

        /// <summary>
        /// Hands a new bookmaker definition to the base class and marks this bookmaker as
        /// supporting auto-surf.
        /// </summary>
        public EnergyBet(): base(new ValnoLor.Bookmaker.EnergyBet())
        {
            AutoSurfSupported = true;
        }

        class PreLogin : AutoSurfStep
        {
            public override StartType StartType { get { return StartType.RunImmediately; } }

            /// <summary>
            /// Accepts any URL, so the step is never held back by where the browser currently is;
            /// every step in this file does the same.
            /// </summary>
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // Hämta alltid nya odds.
                // Kan inte gå direkt till de riktiga odds för det kräver inloggning...
                // https://energybet.com/sports/betting/prematches/

                return true;
            }

            /// <summary>
            /// Parses OddsInfo into the static field before navigating. The prematch page is loaded
            /// whether or not a login follows, and GetNextStep chooses between Login and Sport.
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                SetAutosurfData(autoSurfInfo.OddsInfo);
                if (autoSurfInfo.DoLogin)
                {
                    browser.Navigate("https://energybet.com/sports/betting/prematches/");
                }
                else
                    browser.Navigate("https://energybet.com/sports/betting/prematches/");

                return AutoSurfResult.Success;
            }


            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                    return new Login();
                return new Sport();
            }
        }

        class Login : AutoSurfStep
        {
            public override StartType StartType { get { return StartType.RunAfterDocumentCompleted; } }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override bool RequiresJQuery {
                get { return false; }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // A page without the #userLogin field counts as an already logged-in session. The
                // bookmaker is told so, and SuccessRunNext is returned in place of Success.
                if (browser.Document.GetElementById("userLogin") == null)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }


                // JQuery.GetCode builds the call on the selector, and each "$rb" in the result is
                // replaced with "$". The escaped username sits in single quotes, so a name such as
                // O'Neil becomes O\x27Neil and cannot end the string early.
                var username = JQuery.GetCode("#userLogin", $"val('{EscapeJs(autoSurfInfo.Username)}')").Replace("$rb", "$");
                browser.Navigate(username);

                var password = JQuery.GetCode("#userPassword", $"val('{EscapeJs(autoSurfInfo.Password)}')").Replace("$rb", "$");
                browser.Navigate(password);

                // The click is sent last, so both fields are already filled when the form is
                // submitted.
                var login = JQuery.GetCode("#userConButton", "click()").Replace("$rb", "$");
                browser.Navigate(login);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Sport();
            }
        }

        /// <summary>
        /// Opens the sport's menu entry once name-box divs have been seen often enough.
        /// </summary>
        class Sport : AutoSurfStep
        {
            /// <summary>
            /// Counts the checks that found name-box divs. It starts at zero for each new Sport
            /// instance and keeps its value between calls of RequiredConditionMet.
            /// </summary>
            private int counter = 0;

            public override StartType StartType { get { return StartType.RunWhenConditionMet; } }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var elements = browser.Document
                                      .GetElementsByTagName("div")
                                      .GetElementsByContainsAttribute("class", "name-box");

                if (elements.Count > 0)
                    counter++;

                // True only from the seventh check that found name-box divs onward: the counter
                // runs 1 to 7, and 7 is the first value above 6. Checks that find none leave the
                // counter unchanged, so the seven hits need not be consecutive.
                if (counter > 6)
                {
                    return true;
                }
                else
                    return false;
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }


            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var elements = browser.Document
                                      .GetElementsByTagName("div")
                                      .GetElementsByContainsAttribute("class", "name-box");

                Log(autoSurfInfo.BookieNr, $"Sport-steget körs. div har {elements.Count} element.");

                // Clicks every nameNode div whose text contains the sport name. Because :contains
                // matches substrings, Sport "Tennis" matches a div reading "Tennis" and also one
                // reading "Table Tennis".
                var sportselection = $"javascript:void( $(\"div[data-dojo-attach-point='nameNode']:contains('{EscapeJs(GetAutoSurfData(autoSurfInfo).Sport)}')\").click() )";

                browser.Navigate(sportselection);

                return AutoSurfResult.Success;
            }


            

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Country();
            }
        }

        class Country : AutoSurfStep
        {
            /// <summary>
            /// Has its own counter and uses the same seven-hit wait as Sport.
            /// </summary>
            private int counter = 0;

            public override StartType StartType { get { return StartType.RunWhenConditionMet; } }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var elements = browser.Document
                                      .GetElementsByTagName("div")
                                      .GetElementsByContainsAttribute("class", "name-box");

                if (elements.Count > 0)
                    counter++;

                if (counter > 6)
                {
                    return true;
                }
                else
                    return false;
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, String currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Uses the same click pattern as Sport, driven by the Category field of the parsed
                // data.
                var js = $"javascript:void( $(\"div[data-dojo-attach-point='nameNode']:contains('{EscapeJs(GetAutoSurfData(autoSurfInfo).Category)}')\").click() )";

                browser.Navigate(js);

                Log(autoSurfInfo.BookieNr, $"Country-steget körs. JQuery-string: {js}.");

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AllEvents();
            }
        }

        class AllEvents : AutoSurfStep
        {
            /// <summary>
            /// Has a separate counter that starts at zero again, so the menu must be seen on seven
            /// more checks before this step runs.
            /// </summary>
            private int counter = 0;

            public override StartType StartType { get { return StartType.RunWhenConditionMet; } }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var elements = browser.Document
                                      .GetElementsByTagName("div")
                                      .GetElementsByContainsAttribute("class", "name-box");

                if (elements.Count > 0)
                    counter++;

                if (counter > 6)
                {
                    return true;
                }
                else
                    return false;
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, String currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // The literal ALL-EVENTS needs no escaping because it contains no quote, backslash
                // or percent sign.
                var js = $"javascript:void( $(\"div[data-dojo-attach-point='nameNode']:contains('{"ALL-EVENTS"}')\").click() )";

                browser.Navigate(js);

                Log(autoSurfInfo.BookieNr, $"All Events-steget körs. JQuery-string: {js}.");

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Participant();
            }
        }

        class Participant : AutoSurfStep
        {
            /// <summary>
            /// Uses the same seven-hit wait on name-box divs as the earlier steps.
            /// </summary>
            private int counter = 0;

            public override StartType StartType { get { return StartType.RunWhenConditionMet; } }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var elements = browser.Document
                                      .GetElementsByTagName("div")
                                      .GetElementsByContainsAttribute("class", "name-box");
                if (elements.Count > 0)
                    counter++;

                if (counter > 6)
                {
                    return true;
                }
                else
                    return false;
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, String currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // From each text-container div containing the participant name, this climbs three
                // levels up and clicks the div directly inside the total-markets-button found
                // there. The depth is fixed at three parents, so the path only works while the
                // page keeps that nesting.
                var js = $"javascript: void( $(\"div[class='text-container']:contains('{EscapeJs(autoSurfInfo.Participant)}')\").parent().parent().parent().find(\"div[class='total-markets-button'] > div\").click() )";
                
                browser.Navigate(js);

                Log(autoSurfInfo.BookieNr, $"Participant-steget körs. Participant: {autoSurfInfo.Participant}.");

                return AutoSurfResult.Success;
            }


            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Odds();
            }
        }

        class Odds : AutoSurfStep
        {
            public override StartType StartType { get { return StartType.RunWhenConditionMet; } }

            /// <summary>
            /// Waits for an anchor whose data-evid is "game_" plus MatchId; for example, MatchId
            /// 123 gives game_123.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var elements = browser.Document
                                      .GetElementsByTagName("a")
                                      .GetElementsByAttribute("data-evid", $"game_{GetAutoSurfData(autoSurfInfo).MatchId}");

                return elements != null;
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            /// <summary>
            /// Does nothing more, and GetNextStep then ends the run.
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }

        /// <summary>
        /// Picks the first step of a run: Odds starts at Sport, Event at AllEvents and any other
        /// type at PreLogin. Starting after PreLogin skips SetAutosurfData, but the steps do not
        /// need it because they parse OddsInfo themselves.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            switch (autoSurfType)
            {
                case AutoSurfType.Odds:
                    return new Sport();
                case AutoSurfType.Event:
                    return new AllEvents();
                default: return new PreLogin();
            }
        }

        /// <summary>
        /// Overwrites the shared static field with the newly parsed OddsInfo.
        /// </summary>
        private static void SetAutosurfData(string autosurfInfo)
        {
            _autoSurfData = JsonConvert
                .DeserializeObject<ValnoLor.Bookmaker.EnergyBet.AutosurfData>(autosurfInfo);
        }

        /// <summary>
        /// Parses OddsInfo afresh on each call, so every caller gets a new object that reflects the
        /// current OddsInfo.
        /// </summary>
        private static ValnoLor.Bookmaker.EnergyBet.AutosurfData GetAutoSurfData(AutoSurfInfo autoSurfInfo)
        {
            return JsonConvert.DeserializeObject<ValnoLor.Bookmaker.EnergyBet.AutosurfData>(autoSurfInfo.OddsInfo);
        }

        /// <summary>
        /// Escapes text for a single-quoted JavaScript string inside a javascript: URL. The
        /// backslash is doubled first so that the backslashes added by later replacements are not
        /// doubled again. Quotes become hex escapes, and % becomes \x25 so the URL's
        /// percent-decoding cannot turn it into another character. Line breaks, including U+2028
        /// and U+2029, become escapes because a raw one would end the literal. Null input returns
        /// null, which string interpolation writes as nothing.
        /// </summary>
        private static string EscapeJs(string value)
        {
            return value?.Replace("\\", "\\\\")
                .Replace("'", "\\x27")
                .Replace("\"", "\\x22")
                .Replace("%", "\\x25")
                .Replace("\r", "\\r")
                .Replace("\n", "\\n")
                .Replace("\u2028", "\\u2028")
                .Replace("\u2029", "\\u2029");
        }

        /// <summary>
        /// Left empty, so no odds row is highlighted for this bookmaker.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
        }
    }
}
