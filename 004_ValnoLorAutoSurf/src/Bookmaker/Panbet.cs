/*
 * Automates a bookmaker site through a chain of steps: PreLogin, then Login and PostLogin when
 * DoLogin is set, then Event, Clear and Odds, ending with AutoSurfFinished. Most page actions
 * navigate to javascript: URLs built by JQuery.GetCode, so fields are filled and buttons clicked
 * inside the loaded page. PostLogin either confirms a session, hands a captcha to the user, or
 * moves on. Odds waits for the exact https event URL and for a selection whose key contains
 * autoSurfInfo.OddsInfo, then clicks it.
 */
using System;
using System.Linq;
using System.Web;
using Gecko;
using Gecko.DOM;
using Gecko.ValnoLor;
using Newtonsoft.Json;
using ValnoLor.Common;
using ValnoLor.Common.Properties;
using ValnoLor.Logging;
using ValnoLor.Bookmaker;

namespace ValnoLor.AutoSurf.Bookmaker
{
	class Panbet : AutoSurfBookmaker
	{
		/// <summary>
		/// Both fields are static, so all instances and runs share them; OddsInfo is written only
		/// by SetAutosurfParameters.
		/// </summary>
		private static global::ValnoLor.Bookmaker.Marathonbet.OddsInfo OddsInfo;
        /// <summary>
        /// Holds the last selection span that Odds.RequiredConditionMet matched.
        /// </summary>
        private static GeckoElement OddsLink;

		public Panbet()
			: base(new global::ValnoLor.Bookmaker.Panbet())
		{
			AutoSurfSupported = true;
		}

		public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
		{
			if (autoSurfType == AutoSurfType.Event)
			{
				return new Event();
			}
			else if (autoSurfType == AutoSurfType.Odds)
			{
				return new Odds();
			}
			else
			{
				return new PreLogin();
			}
		}

		private static void SetAutosurfParameters(string oddsInfo)
		{
			OddsInfo = JsonConvert.DeserializeObject<global::ValnoLor.Bookmaker.Marathonbet.OddsInfo>(oddsInfo);
		}

        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
			string mId = string.Empty;
			string tr = "tr";
			string td = "td";
			string fParent = string.Empty;
            JQuery.HighlightOddsRow(browser, autoSurfInfo, tr, td, fParent, mId, success);
        }

		public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
		{
		}

		class PreLogin : AutoSurfStep
		{
			public override string ToString()
			{
				return "PreLogin";
			}

			public override StartType StartType
			{
				get
				{
					return StartType.RunImmediately;
				}
			}

			public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
			{
				return true;
			}

			public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
			{
				// These are process-wide Gecko user preferences: 0 lifts the time limit on page
				// scripts, so a slow page is not cut off by the long-running-script check, while
				// chrome scripts keep a 60-second limit.
				GeckoPreferences.User["dom.max_script_run_time"] = 0;
                GeckoPreferences.User["dom.max_chrome_script_run_time"] = 60;	

                // With DoLogin the site's home page is opened for the login form; otherwise the
                // affiliate URL is opened and Login is skipped.
                if (autoSurfInfo.DoLogin)
				    browser.Navigate("https://www.marathonbet.co.uk");
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);	

                return AutoSurfResult.Success;
			}

			public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
			{
                				if (autoSurfInfo.DoLogin)
				    return new Login();
			    else
				    return new Event();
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
				get
				{
					return StartType.RunAfterDocumentCompleted;
				}
			}

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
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
				// A div with the head-account-buttons class marks a signed-in page, so the form is
				// left untouched and SuccessRunNext is returned.
				var alreadyLoggedIn = browser.Document.GetElementsByTagName("div").GetElementsByAttribute("class", "head-account-buttons").Count != 0;

				if (alreadyLoggedIn)
				{
					autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
					return AutoSurfResult.SuccessRunNext;
				}

				// Each value is JavaScript-string-encoded before it goes inside the quoted
				// val('...') call, so quotes or backslashes in the credentials cannot end the
				// string early.
				string link = JQuery.GetCode("#auth_login", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Username)));
				browser.Navigate(link);

				link = JQuery.GetCode("#auth_login_password", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Password)));
				browser.Navigate(link);

				// The three navigations run in order: username, password, then a click on the
				// button whose class contains -login.
				link = JQuery.GetCode("button[class*=-login]", "click()");
				browser.Navigate(link);
			    
                return AutoSurfResult.Success;
			}

			public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
			{
				return new PostLogin();
			}
		}

		class PostLogin : AutoSurfStep
		{
			public override StartType StartType
			{
				get
				{
					return StartType.RunAfterDocumentCompleted;
				}
			}

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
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
	            // The logoutLink element is a second sign of a session, checked after the login
	            // submit.
	            var alreadyLoggedIn = browser.Document.GetElementById("logoutLink") != null;

				if (alreadyLoggedIn)
				{
					autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
					return AutoSurfResult.SuccessRunNext;
				}

				// When a captcha is shown, the password is filled in again and the user must solve
				// the captcha and submit; this branch returns Success, while the other two return
				// SuccessRunNext.
				if (browser.Document.GetElementById("captchaId") != null)
				{
					var link = JQuery.GetCode("input[id*=form_password]", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Password)));
					browser.Navigate(link);

                    Log(autoSurfInfo.BookieNr, "Enter Captcha and press login to continue");
                    return AutoSurfResult.Success;
                }

                // There is no logout link and no captcha, so the flow continues to Event.
                return AutoSurfResult.SuccessRunNext;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Event();
            }

            public override LogLevel LogLevelStatus
            {
                get
                {
                    return LogLevel.Verbose;
                }
            }
		}


		class Event : AutoSurfStep
		{
			public override string ToString()
			{
				return "Event";
			}

			public override StartType StartType
			{
				get
				{
					return StartType.RunAfterDocumentCompleted;
				}
			}

			public override bool RequiresJQuery
			{
				get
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
				browser.Navigate(autoSurfInfo.Url.OriginalString. Replace("http://", "https://"));
                return AutoSurfResult.Success;
			}

			public override AutoSurfType UserRetryStep { get { return AutoSurfType.Event; } }

			public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
			{
				return new Clear();
			}
		}

		class Clear : AutoSurfStep
		{
			public override string ToString()
			{
				return "Clear Betslip";
			}

			public override StartType StartType
			{
				get
				{
					return StartType.RunAfterDocumentCompleted;
				}
			}

			public override bool RequiresJQuery
			{
				get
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
				// jQuery's click() fires on every matched remove button, clearing all earlier bet
				// slip selections; the generated $rb is rewritten to $ so the call runs through
				// the page's own $.
				string link = JQuery.GetCode("a[class=but-remove]", "click()").Replace("$rb", "$");
				browser.Navigate(link);

                return AutoSurfResult.Success;
            }

			public override AutoSurfType UserRetryStep { get { return AutoSurfType.Event; } }

			public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
			{
				return new Odds();
			}

            public override LogLevel LogLevelStatus
            {
                get
                {
                    return LogLevel.Verbose;
                }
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
				get
				{
					return StartType.RunWhenConditionMet;
				}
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
				// An exact string comparison against the https event URL, so a trailing slash or
				// an extra query parameter on the loaded page keeps this step waiting.
				return url.Equals(autoSurfInfo.Url.OriginalString.Replace("http://", "https://"));
			}

			public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
			{
				// Scans spans whose class contains selection-link for a data-selection-key that
				// contains OddsInfo; an exception while reading one span is ignored and the next
				// span is tried.
				var links = browser.Document.GetElementsByTagName("span").GetElementsByContainsAttribute("class", "selection-link");
				if (links.Count > 0)
				{
					foreach (var link in links)
					{
						try
						{
							var ss = link.GetAttribute("data-selection-key");
                            if (ss.Contains(autoSurfInfo.OddsInfo))
							{
								OddsLink = link;
								return true;
							}
						}
						catch
						{
						}
					}
				}
                return false;
			}

			public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
			{
				// Each dot and underscore in OddsInfo gets two backslashes in front of it, so
				// 12.5_1 becomes 12\\.5\\_1 in the generated code and both are read literally in
				// the attribute selector.
				string link = JQuery.GetCode(string.Format("span[data-selection-key*={0}]", autoSurfInfo.OddsInfo.Replace(".", @"\\.").Replace("_", @"\\_")), "click()").Replace("$rb", "$");
				// Every .click() becomes [0].click(), so the click goes to the first matched
				// element only.
				link = link.Replace(".click()", "[0].click()");
				browser.Navigate(link);

                return AutoSurfResult.Success;
			}

			public override AutoSurfType UserRetryStep { get { return AutoSurfType.Odds; } }

			public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
			{
				return new AutoSurfFinished();
			}
		}
	}
}
