/*
 * Drives an automated browser through the Paddy Power site as a chain of steps: pre-login
 * navigation, login, the event page and selecting odds. Each step says when it may start, which
 * URL it accepts and which step follows, and the route depends on whether a login is wanted, on
 * the sport and on how far the domain supports automation (SupportedToStep). For horse racing the
 * login happens on the domain's home page, so the route goes back through Event to open the race;
 * for other sports login happens on the event page and goes straight to Odds. The odds step finds
 * the selection by sport-specific markup, checks its price, highlights the row and clicks it.
 */
using System;
using System.Linq;
using Gecko;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf.Bookmaker
{
    class PaddyPower : AutoSurfBookmaker
    {
        public PaddyPower() : base(new ValnoLor.Bookmaker.PaddyPower())
        {
            AutoSurfSupported = true;
        }

        /// <summary>
        /// Maps a requested starting point to its first step: Event and Odds have their own steps,
        /// and every other type starts at PreLogin.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.Event)
                return new Event();

            if (autoSurfType == AutoSurfType.Odds)
                return new Odds();

            return new PreLogin();
        }

        /// <summary>
        /// Highlights by table row and cell (tr and td), with no outer container and no extra
        /// filter.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            string topContainer = string.Empty;
            string oddsContainer = "tr";
            string odds = "td";
            string additionalFilter = string.Empty;

            JQuery.HighlightOddsRow(browser, autoSurfInfo, oddsContainer, odds, additionalFilter, topContainer, success);
        }

        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {
        }

        #region Steps

        class PreLogin : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunImmediately; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            /// <summary>
            /// With a login, chooses the page that holds the login form: the login URL when the
            /// domain only supports the main URL, the domain home page for horse racing, or the
            /// event URL for other sports. Without a login, opens the affiliate URL.
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin) {
					if (autoSurfInfo.DomainInfo.SupportedToStep.Equals(AutoSurfType.MainUrl))
						browser.Navigate(autoSurfInfo.DomainInfo.LoginUrl);
					else
					{
                        if (autoSurfInfo.Sport == Constants.SportEnum.HorseRacing)
                            browser.Navigate(autoSurfInfo.DomainInfo.Domain);
                        else
                           browser.Navigate(autoSurfInfo.Url.OriginalString);
					}
					
				}
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL); 

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                    return new Login();
				// This compares the enum's numeric values, so it depends on the declaration order
				// of AutoSurfType; domains supported only below Event stop here.
				if ((int)autoSurfInfo.DomainInfo.SupportedToStep < (int)AutoSurfType.Event)
					return new AutoSurfFinished();
				return new Event();
            }
        }


		class Login : AutoSurfStep
		{
			public override StartType StartType
			{
				get { return StartType.RunAfterDocumentCompleted; }
			}

			public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
			{
                // For horse racing or main-URL-only domains any page is accepted, because PreLogin
                // did not open the event URL in those cases.
                if (autoSurfInfo.Sport == Constants.SportEnum.HorseRacing || autoSurfInfo.DomainInfo.SupportedToStep.Equals(AutoSurfType.MainUrl))
                    return true;

				// Both sides are unescaped first, so %20 in one and a space in the other still
				// match.
				return Uri.UnescapeDataString(url).Contains(Uri.UnescapeDataString(autoSurfInfo.Url.OriginalString));
			}

		    public override bool RequiresJQuery { get { return true; } }

		    public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
			{
				// The login area's first attribute containing "none", such as a hidden style, is
				// taken to mean the user is already logged in.
				bool logout = browser.Document.GetElementById("guest_login_body").Attributes[0].TextContent.Contains("none");
				if (logout)
				{
					autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
					return AutoSurfResult.SuccessRunNext;
				}

                // Looks for the username box by id "un" and, failing that, by name "tbUsername";
                // when both are missing the user is asked to log in by hand and the step still
                // returns Success.
                GeckoElement _username = browser.Document.GetElementById("un");

                if (_username == null)
                {
                    _username = browser.Document.GetElementsByName("tbUsername").FirstOrDefault();

                    if (_username == null)
                    {
                        Log(autoSurfInfo.BookieNr, "Failed to find username box. Enter details manually and press login to continue");
                        return AutoSurfResult.Success;
                    }
                }

				// Sets the value attribute directly on the element instead of running a script.
				_username.SetAttribute("value", autoSurfInfo.Username);

                GeckoElement _password = browser.Document.GetElementById("pw");

                if (_password == null)
                {
                    _password = browser.Document.GetElementsByName("tbPassword").FirstOrDefault();

                    if (_password == null)
                    {
                        Log(autoSurfInfo.BookieNr, "Failed to find password box. Enter password manually and press login to continue");
                        return AutoSurfResult.Success;
                    }
                }

				_password.SetAttribute("value", autoSurfInfo.Password);

				// Clicks #login after both boxes are filled.
				string jqueryLogin = JQuery.GetCode("#login", "click()");
				browser.Navigate(jqueryLogin);	
				
				return AutoSurfResult.Success;
			}

			public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
			{
				// Main-URL-only domains stop after login; horse racing goes back through Event
				// because login happened on the home page, while other sports are already on the
				// event page.
				if (autoSurfInfo.DomainInfo.SupportedToStep.Equals(AutoSurfType.MainUrl))
					return new AutoSurfFinished();

			    if (autoSurfInfo.Sport == Constants.SportEnum.HorseRacing)
			        return new Event();

                return new Odds();
			}
		}

        class Event : AutoSurfStep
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
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                browser.Navigate(autoSurfInfo.Url.OriginalString);
                return AutoSurfResult.Success;
            }
			
			public override AutoSurfType UserRetryStep
			{
				get
				{
					return AutoSurfType.Event;
				}
			}

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Odds();
            }
        }

		/// <summary>
		/// Finds the selection for OddsInfo, parses and checks its price, highlights the row with
		/// the result and then clicks the selection.
		/// </summary>
		class Odds : AutoSurfStep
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
				// Also accepts the literal text "Odds", the name of AutoSurfType.Odds, in place of
				// a URL; otherwise the unescaped current URL must begin with the event URL.
				if (url.Equals(AutoSurfType.Odds.ToString()))
					return true;

				if (Uri.UnescapeDataString(url).StartsWith(Uri.UnescapeDataString(autoSurfInfo.Url.OriginalString)))
					return true;

				return false;
			}

			public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
			{
				// Clears the highlight first, so a failed step leaves the row marked as not
				// verified.
				autoSurfInfo.AutoSurfBookmaker.HighlightOddsRow(browser, autoSurfInfo, false);

				string odds = "";
				string jscode = "";

                if (autoSurfInfo.Sport == Constants.SportEnum.GreyhoundRacing)
                {
                    // With OddsInfo 123 this searches for links whose onclick contains
                    // fbm_bet('123', then uses the first match and its odds-value text.
                    string oddsTag = string.Format("fbm_bet('{0}'", autoSurfInfo.OddsInfo);

                    GeckoElementCollection all = browser.Document.GetElementsByTagName("a");
                    var allEls = all.GetElementsByContainsAttribute("onclick", oddsTag);

                    string onClick = allEls[0].GetAttribute("onclick");
                    odds = allEls[0].GetElementsByClassName("odds-value")[0].TextContent;
                    jscode = string.Format("javascript:void( {0} );", onClick);
                }
                else if (autoSurfInfo.Sport == Constants.SportEnum.HorseRacing)
			    {
			        // Keeps only the link whose onclick also contains 'L'. If there is none, odds
			        // stays empty, the parse below fails and the step returns Failed, while more
			        // than one such link makes SingleOrDefault throw.
			        string oddsTag = string.Format("hr_ev_do_racecard_bet('{0}'", autoSurfInfo.OddsInfo);

			        var link = browser.Document.GetElementsByTagName("a")
			            .GetElementsByContainsAttribute("onclick", oddsTag)
			            .Where(el => el.GetAttribute("onclick").Contains("'L'"))
			            .SingleOrDefault();

			        if (link != null)
			        {
			            odds = link.TextContent;
			            jscode = string.Format("javascript:void( {0} );", link.GetAttribute("onclick"));
			        }
			    }
                else
                {
					GeckoElementCollection all = browser.Document.GetElementsByTagName("div");
					var elements = all.GetElementsByContainsAttribute("class", autoSurfInfo.OddsInfo);
					
					if (elements.Count == 0)
					{
						Log(autoSurfInfo.BookieNr, string.Format("Failed to find odds for {0}", autoSurfInfo.Participant));
						return AutoSurfResult.Failed;
					}
					
					// The price is read from the element two siblings after the matched div, and
					// the click code is its onclick handler with tabs, newlines and return false
					// removed.
					odds = elements[0].NextSibling.NextSibling.TextContent;
					jscode = elements[0].Attributes["onclick"].TextContent.Replace("\t", "").Replace("\n", "").Replace("return false", "");
                }
				
				decimal odds_EU;
				// Decimal odds are needed for VerifyOdds, so price text that will not convert ends
				// the step as Failed.
				if (!OddsUtil.TryParseToEU(odds, out odds_EU))
				{
					Log(autoSurfInfo.BookieNr, string.Format("Failed to parse {0} to decimal odds", odds));
					return AutoSurfResult.Failed;
				}
				
				var comparisonResult = VerifyOdds(odds_EU, autoSurfInfo);
				// Verification only sets the highlight colour; the selection is clicked below
				// whatever the result.
				bool verified = (int)comparisonResult >= (int)Constants.OddsComparisonEnum.AcceptedOdds;
				autoSurfInfo.AutoSurfBookmaker.HighlightOddsRow(browser, autoSurfInfo, verified);
				
				browser.Navigate(jscode);
				return AutoSurfResult.Success;
			}
			
			public override AutoSurfType UserRetryStep
			{
				get
				{
					return AutoSurfType.Odds;
				}
			}
			
			public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
			{
				return new AutoSurfFinished();
			}
		}
        #endregion
    }
}
