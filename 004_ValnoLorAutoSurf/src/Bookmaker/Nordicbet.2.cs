/*
 * Drives an embedded browser through NordicBet so that a chosen outcome is put on the ticket and
 * the match page is shown. Nordicbet pairs its bookmaker data with nested steps; each step says
 * when it may start, which URL it waits for, what it navigates to and which step follows. The
 * normal chain is PreLogin, then Login only when DoLogin is set, then Odds, Match and CheckMatch,
 * ending in AutoSurfFinished. OddsInfo carries the game id and outcome id read by both Odds and
 * HighlightOddsRow, and UserRetryStep values feed back into GetStep as restart points.
 */
using Skybound.Gecko;
using ValnoLor.AutoSurf;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ValnoLor.AutoSurf.Bookmaker
{
    class Nordicbet : AutoSurfBookmaker
    {
        public Nordicbet()
            : base(new ValnoLor.Bookmaker.NordicBet())
        {
            AutoSurfSupported = true;
        }

        /// <summary>
        /// Maps a retry type to the step to restart from: Link returns to Match, Button returns to
        /// Odds, and any other type starts over at PreLogin. These pairs match the UserRetryStep
        /// values of Odds, Match and CheckMatch.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.Link)
                return new Match();
            else if (autoSurfType == AutoSurfType.Button)
                return new Odds();
            return new PreLogin();
        }

		public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            //gameid,selectionid
            string[] info = autoSurfInfo.OddsInfo.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // OddsInfo must hold at least two non-empty comma-separated parts or info[1] throws.
            // Empty parts are dropped by RemoveEmptyEntries, so "123,,456" still gives game 123
            // and outcome 456.
            string gameId = info[0];
            string outcomeId = info[1];
            // The attribute-contains selector matches any element whose id includes the outcome id
            // as a substring, so outcome 456 matches an id "o_456" and also one "14567".
            string selector = "[id*='" + outcomeId + "']";
			JQuery.HighlightOddsRow(browser, autoSurfInfo, "tr", "span", "", selector, success);
        }

        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {
        }

        #region Steps

        class PreLogin : AutoSurfStep
        {
            public override string ToString()
            {
                return "PreLogin";
            }

            public override StartType StartType
            {
                get { return StartType.RunImmidiately; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

           

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // When DoLogin is not set, GetNextStep skips Login and goes straight to Odds.
                if (autoSurfInfo.DoLogin)
                    browser.Navigate(autoSurfInfo.Url); //We need to login first, no need for affiliate url yet!
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                    return new Login();
                else
                    return new Odds();
            }
        }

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

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override bool RequiresJQuery
            {
                get{ return false; }

            }
            
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                if (!autoSurfInfo.DoLogin)
                {
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);
                    return AutoSurfResult.Success;
                }

                // A page with any element of class main_balance_label is treated as an active
                // session, and the credential post is skipped.
                bool alreadyLoggedIn = browser.Window.Document.GetElementsByClassName("main_balance_label").Count > 0;
                if (alreadyLoggedIn)
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "Already logged in!", log4net.Core.Level.Info);
                    return AutoSurfResult.SuccessRunNext;
                }
                else
                {
                    string after = autoSurfInfo.Url.Replace("http://www.nordicbet.com", "");
                    string redirectUrl = "https://www.nordicbet.com/go_login";
					Dictionary<string, string> keyValues = new Dictionary<string, string>(3);
                    keyValues.Add("username", autoSurfInfo.Username);
                    keyValues.Add("password", autoSurfInfo.Password);
                    keyValues.Add("submit-button", "Login");
                    keyValues.Add("loginFor", after);

					browser.NavigateAndPost(redirectUrl, string.Empty, keyValues);
                    return AutoSurfResult.Success;
                }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Odds();
            }
        }

        class Odds : AutoSurfStep
        {
            public override string ToString()
            {
                return "Odds";
            }

            public override StartType StartType
            {
                get{ return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiresJQuery
            {
                get { return false; }

            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // Odds runs only after the browser has left any URL containing "login", so the
                // ticket request is not sent while the login page is still showing.
                return !url.Contains("login");
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
				//gameid,selectionid
                string[] info = autoSurfInfo.OddsInfo.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                string gameId = info[0];
                string outcomeId = info[1];

                string url = string.Format("https://www.nordicbet.com/ticket?cmd=choose_outcome&game_id={0}&outcome_id={1}", gameId, outcomeId);

                browser.Navigate(url);
                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.Button; }
            }


            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Match();
            }
        }

        class Match : AutoSurfStep
        {
            public override string ToString()
            {
                return "Match";
            }

            public override StartType StartType
            {
                get{ return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiresJQuery
            {
                get{ return false; }
            }
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // Match waits until the browser has left the ticket page opened by Odds, then
                // loads the match page from autoSurfInfo.Url.
                return !url.Contains("ticket");
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                browser.Navigate(autoSurfInfo.Url);
                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.Link; }
            }


            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new CheckMatch();
            }
        }

        class CheckMatch : AutoSurfStep
        {
            public override string ToString()
            {
                return "Check Match";
            }

            public override StartType StartType
            {
                get{ return StartType.RunAfterDocumentCompleted; }
            }

			public override bool RequiresJQuery
			{
				get { return false; }

			}

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return (url.Contains("selection"));
            }

			public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
			{
                // A "No selections found" page triggers one reload of the match Url with
                // sidebet_type=all, which the log line describes as showing all odds. A page that
                // has selections is left as it is.
                if (browser.Document.Body.InnerHtml.Contains("No selections found"))
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "Displaying ALL odds on this match");
                    string url = autoSurfInfo.Url;
                    url = StringHelper.TrimStringAfterAndIncluding(url, "&sidebet_type");
                    url += "&sidebet_type=all";
                    browser.Navigate(url);

                }
                else
                {
                    //Already displays odds, do nothing!
                }


				// Success is returned in both branches and GetNextStep ends the chain, so a
				// reloaded page is not checked again.
				return AutoSurfResult.Success;
			}

			public override AutoSurfType UserRetryStep
			{
				get { return AutoSurfType.Link; }
			}

			public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }
        #endregion
    }
}
