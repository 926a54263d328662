using System;
using System.Net.Configuration;
using System.Xml.Serialization;
using Gecko;
using Gecko.DOM;
using Newtonsoft.Json;
using ValnoLor.Common;
using ValnoLor.Logging;

namespace ValnoLor.AutoSurf.Bookmaker
{
    internal class EsporteNet : AutoSurfBookmaker
    {
        /// <summary>
        /// Static, so it is shared by every instance. PreLogin fills it; Odds reads the bet data
        /// from its own run's AutoSurfInfo instead.
        /// </summary>
        private static ValnoLor.Bookmaker.EsporteNet.AutoSurfData _autoSurfData;

        /// <summary>
        /// Passes a new bookmaker definition to the base class and turns auto-surf on.
        /// </summary>
        public EsporteNet() : base(new ValnoLor.Bookmaker.EsporteNet())
        {
            AutoSurfSupported = true;
        }

        class PreLogin : AutoSurfStep
        {
            public override StartType StartType {
                get { return StartType.RunImmediately; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            /// <summary>
            /// Prelogin
            /// 
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Stores the parsed OddsInfo in the static field, then opens the site over plain
                // http.
                SetAutoSurfData(autoSurfInfo.OddsInfo);
                browser.Navigate("http://esportenet.net/");

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                    return new Login();
                return new Todos();
            }
        }

        class Login : AutoSurfStep
        {
            public override StartType StartType {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            //#txtUser
            //#txtPwd
            //#loguese

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // The ConsultarJogos(-1) link marks a loaded page, so the fields are filled only
                // once that link is present.
                return browser.Document
                    .GetElementsByTagName("a")
                    .GetElementsByAttribute("href", "javascript:ConsultarJogos(-1)")
                    .Count > 0;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // In each snippet from GetCode, JQuery.Shortcut is swapped back to "$". The
                // credentials go through EscapeJs because they sit inside single quotes, and the
                // submit click is sent only after both fields are set.
                var username = JQuery.GetCode("#txtUser", $"val('{EscapeJs(autoSurfInfo.Username)}')").Replace(JQuery.Shortcut, "$");
                browser.Navigate(username);

                var password = JQuery.GetCode("#txtPwd", $"val('{EscapeJs(autoSurfInfo.Password)}')").Replace(JQuery.Shortcut, "$");
                browser.Navigate(password);

                var login = JQuery.GetCode("#loguese", "click()").Replace(JQuery.Shortcut, "$");
                browser.Navigate(login);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Todos();
            }
        }

        class Todos : AutoSurfStep
        {
            public override StartType StartType {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Uses the same readiness check as Login, so a run that starts at this step also
                // waits for the link.
                return browser.Document
                    .GetElementsByTagName("a")
                    .GetElementsByAttribute("href", "javascript:ConsultarJogos(-1)")
                    .Count > 0;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Calls the page's own function directly rather than clicking the link, passing
                // the same -1 the link uses.
                var js = "javascript:void( ConsultarJogos(-1) )";
                browser.Navigate(js);
                
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Odds();
            }
        }

        class Odds : AutoSurfStep
        {
            public override StartType StartType {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiresJQuery {
                get { return false; }
            }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // The match is by substring, so an OddsId of 45 also matches an href containing
                // 145 or 450.
                return browser.Document
                    .GetElementsByTagName("a")
                    .GetElementsByContainsAttribute("href", GetAutoSurfData(autoSurfInfo).OddsId)
                    .Count > 0;
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Parses OddsInfo once and uses it for both the lookup and the call.
                var data = GetAutoSurfData(autoSurfInfo);
                var elements = browser.Document
                    .GetElementsByTagName("a")
                    .GetElementsByContainsAttribute("href", data.OddsId);

                // When the lookup gives null, the participant is logged and Failed is returned.
                if (elements == null)
                {
                    Log(autoSurfInfo.BookieNr, $"Failed to find odds for {autoSurfInfo.Participant}. Verify manually");
                    return AutoSurfResult.Failed;
                }

                

                // MatchId and OddsId are inserted without quotes or escaping, so they are read as
                // JavaScript expressions; for example, MatchId 10 and OddsId 45 give
                // CheckOddLocal(10, 45).
                var js = $"javascript:void( CheckOddLocal({data.MatchId}, {data.OddsId}) )";
                browser.Navigate(js);

                return AutoSurfResult.Success;
            }

            /// <summary>
            /// A retry resumes at AutoSurfType.Odds, which GetStep maps back to this same step.
            /// </summary>
            public override AutoSurfType UserRetryStep {
                get {
                    return AutoSurfType.Odds;
                }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }

        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            switch (autoSurfType) {
                case AutoSurfType.Odds:
                    return new Odds();
                case AutoSurfType.Event:
                    return new Todos();
                default: return new PreLogin();
            }
        }

        /// <summary>
        /// Replaces the shared static field with the parsed OddsInfo.
        /// </summary>
        private static void SetAutoSurfData(string oddsInfo)
        {
            _autoSurfData = JsonConvert.DeserializeObject<ValnoLor.Bookmaker.EsporteNet.AutoSurfData>(oddsInfo);

        }

        private static ValnoLor.Bookmaker.EsporteNet.AutoSurfData GetAutoSurfData(AutoSurfInfo autoSurfInfo)
        {
            return JsonConvert.DeserializeObject<ValnoLor.Bookmaker.EsporteNet.AutoSurfData>(autoSurfInfo.OddsInfo);
        }

        /// <summary>
        /// Uses the same escaping as the other bookmakers: the backslash is handled first, then
        /// quotes, the percent sign and line breaks, and null stays null.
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
        /// Left empty, so no row is highlighted.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
        }
    }
}
