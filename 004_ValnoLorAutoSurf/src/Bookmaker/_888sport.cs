/*
 * Drives an 888sport browser session along the chain PreLogin, then Login or Event, then Odds when
 * the domain supports it, then AutoSurfFinished. Login does not type into the page. It pulls a
 * JSON settings object out of a script in the user-area block, copies its fields alongside the
 * credentials, and posts them to the site's ManualLogin API over https. When logging in, Event
 * only accepts a URL containing ManualLogin. It then opens the event URL and moves on to Odds only
 * if DomainInfo.SupportedToStep is at least 5. Odds only asks the user to locate the odds by hand.
 */
using System;
using Gecko;
using Gecko.ValnoLor;
using Newtonsoft.Json.Linq;
using ValnoLor.Bookmaker;
using ValnoLor.Common;

namespace ValnoLor.AutoSurf.Bookmaker
{
    internal class _888sport : AutoSurfBookmaker
    {
        public _888sport()
            : base(new ValnoLor.Bookmaker._888sport())
        {
            AutoSurfSupported = true;
        }


        /// <summary>
        /// Event and Odds map to their own steps; any other type starts at PreLogin.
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

        /// <summary>
        /// Rows are matched as tr and header cells as td. The empty table selector and empty header
        /// condition go unchanged to JQuery.HighlightOddsRow.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            const string tableSelector = "";
            const string rowSelector = "tr";
            const string headerSelector = "td";
            const string headerCondition = "";

            JQuery.HighlightOddsRow(browser, autoSurfInfo, rowSelector, headerSelector, headerCondition, tableSelector, success);
        }

        /// <summary>
        /// Overrides the post-test hook with no action for this bookmaker.
        /// </summary>
        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {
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

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {

                // With login, the event URL is opened first so Login can read the login settings
                // from that page. Without login, the affiliate URL is opened.
                if( autoSurfInfo.DoLogin )
                    browser.Navigate(autoSurfInfo.Url.OriginalString);
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if( autoSurfInfo.DoLogin )
                    return new Login();

                return new Event();
            }
        }


        private class Login : AutoSurfStep
        {

            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // An element with id ai-welcome counts as a live session. In that case the step
                // returns SuccessRunNext.
                bool loggedIn = ((GeckoDomDocument)browser.Document).GetElementById("ai-welcome") != null;
                if (loggedIn)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }

                // Collects the body's div elements, keeps those whose ng-controller attribute
                // contains userAreaController, and gathers the script tags inside them.
                var scriptList =
                    ((GeckoElement) browser.Document.Body)
                        .GetElementCollectionByTagName("div").GetElementsByContainsAttribute("ng-controller", "userAreaController").ToRbCollection().GetElementsByTagName("script");

                // A null or empty collection means the login parameters are not on the page.
                bool hasScript = false;
                if (scriptList != null)
                {
                    // The loop only tests whether the collection has at least one item.
                    foreach (var script in scriptList)
                    {
                        hasScript = true;
                        break;
                    }
                }

                if (!hasScript)
                {
                    Log(autoSurfInfo.BookieNr, "Failed to find login parameters. Login manually");
                    return AutoSurfResult.Failed;
                }

                // Cuts from the first '{' to the first '}', so only a flat object is parsed. For
                // example, "var s = {\"BrandID\":1};" becomes "{\"BrandID\":1}". Text with no '{'
                // makes Substring throw, because IndexOf returns -1.
                string jsonFlowSetup = scriptList[0].TextContent;
                jsonFlowSetup = jsonFlowSetup.Substring(jsonFlowSetup.IndexOf('{'));
                jsonFlowSetup = jsonFlowSetup.Substring(0, jsonFlowSetup.IndexOf('}') + 1);
                JObject json = JObject.Parse(jsonFlowSetup);

                // Numeric settings are read as int and sent as decimal strings. The string
                // settings and the credentials are sent as read, with no encoding here.
                var keyValues = new System.Collections.Generic.Dictionary<string, string>
                    {
                        {"BrandID", json["BrandID"].Value<int>().ToString()},
                        {"ClientVersion", json["ClientVersion"].Value<string>()},
                        {"CssPath", json["CssPath"].Value<string>()},
                        {"LangID", json["LangID"].Value<string>()},
                        {"LoginType", json["LoginType"].Value<int>().ToString()},
                        {"SourceProductPackage", json["SourceProductPackage"].Value<int>().ToString()},
                        {"TargetProductPackage", json["SourceProductPackage"].Value<int>().ToString()},
                        {"TargetSubBrand", json["TargetSubBrand"].Value<int>().ToString()},
                        {"UserName", autoSurfInfo.Username},
                        {"Password", autoSurfInfo.Password},
                    };


                browser.NavigateAndPost(autoSurfInfo.Url.GetLeftPart(UriPartial.Authority).Replace("http:","https:") + "/api/ManualLogin/Post/", autoSurfInfo.Url.OriginalString, keyValues);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Event();
            }
        }

        private class Event : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiresJQuery
            {
                get { return false; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // When logging in, the step waits until the current URL contains ManualLogin, the
                // path of the login post. Without login, any URL is accepted.
                if( autoSurfInfo.DoLogin && !url.Contains("ManualLogin") )
                    return false;

                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Opens the event URL after the login post, or directly when no login was
                // requested.
                browser.Navigate(autoSurfInfo.Url.OriginalString);

                return AutoSurfResult.Success;
            }

            /// <summary>
            /// A user retry of this step resumes at Event.
            /// </summary>
            public override AutoSurfType UserRetryStep { get { return AutoSurfType.Event; } }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // SupportedToStep is compared as an int. A value below 5, for example 4, ends the
                // flow after Event, while 5 or more continues to Odds.
                if ( (int) autoSurfInfo.DomainInfo.SupportedToStep < 5)
                    return new AutoSurfFinished();

                return new Odds();
            }
        }


        private class Odds : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            /// <summary>
            /// Unlike the other steps in this class, Odds reports that it needs jQuery.
            /// </summary>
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
                // No price is read or verified; the step logs the request and always succeeds.
                Log(autoSurfInfo.BookieNr, "Locate odds manually");

                return AutoSurfResult.Success;
            }

            /// <summary>
            /// A user retry resumes at Odds, which only repeats the log message.
            /// </summary>
            public override AutoSurfType UserRetryStep { get { return AutoSurfType.Odds; } }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }

        }
    }
}
