/*
 * Drives the browser through one bookmaker site as a chain of steps. GetStep picks the entry step,
 * and each step's GetNextStep names the one after it, giving PreLogin, then Login when DoLogin is
 * set, then Event, Odds and AutoSurfFinished. Each step declares when it may start (StartType),
 * which URLs it accepts and, for some, a page condition that must hold first. Login posts the
 * credentials as JSON instead of filling in the form. Odds only waits for the market markup and
 * leaves the price check to the user.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Web;
using Gecko;
using Gecko.DOM;
using Newtonsoft.Json;
using ValnoLor.Common;
using ValnoLor.Common.Properties;

namespace ValnoLor.AutoSurf.Bookmaker
{
	class MatchBook : AutoSurfBookmaker
	{
		/// <summary>
		/// Wraps the bookmaker definition of the same name from the ValnoLor.Bookmaker namespace.
		/// </summary>
		public MatchBook()
			: base(new global::ValnoLor.Bookmaker.MatchBook())
		{
			AutoSurfSupported = true;
		}

		public override Color BackColor { get { return Color.FromArgb(171, 226, 242); } }
		public override Color LayColor { get { return Color.FromArgb(255, 196, 181); } }
		public override string BackString { get { return strings.ArbHelper_Back; } }

		/// <summary>
		/// Any type other than Event or Odds starts from PreLogin, so a full run begins there,
		/// while Event and Odds let a run restart midway.
		/// </summary>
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

		class PreLogin : AutoSurfStep
		{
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

			/// <summary>
			/// With DoLogin the site's home page is opened so Login can find its button; otherwise
			/// the affiliate URL is opened and GetNextStep skips Login.
			/// </summary>
			public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
			{
				if (autoSurfInfo.DoLogin)
				{
					browser.Navigate("https://matchbook.com");
				}
				else
				{
					browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);	
				}
            
                return AutoSurfResult.Success;
			}

			public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
			{
                				if (autoSurfInfo.DoLogin)
				{
					return new Login();
				}

				return new Event();
			}
		}

		/// <summary>
		/// Looks for an anchor whose class contains the logout-header marker, which this code
		/// treats as proof of an open session.
		/// </summary>
		static bool LoggedInAlready(RebelBrowser browser)
		{
			var elements = browser.Document.GetElementsByTagName("a").GetElementsByContainsAttribute("class", "mb-acc-header-logout");
			return elements.Count > 0;
		}

		class Login : AutoSurfStep
		{
			public override StartType StartType
			{
				get
				{
					return StartType.RunAfterDocumentCompleted;
				}
			}

			/// <summary>
			/// Lets Login run once either the login button or the logout link is present, so a page
			/// that has not rendered either yet does not trigger a post.
			/// </summary>
			public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
			{
				var elements = browser.Document.GetElementsByTagName("button").GetElementsByContainsAttribute("data-i18n", "login");
				if (elements.Count > 0)
				{
					return true;
				}

				if (LoggedInAlready(browser))
				{
					return true;
				}

				return false;
			}

			public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
			{
				return true;
			}

			/// <summary>
			/// Login needs no jQuery because it posts directly instead of scripting the form.
			/// </summary>
			public override bool RequiresJQuery
			{
				get
				{
                    return false;
				}
			}

			public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
			{
				// An existing session is reported and the post is skipped.
				if (LoggedInAlready(browser))
				{
					autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
					return AutoSurfResult.Success;
				}

				// Serialized into a JSON object with username and password keys and sent with an
				// application/json content type; currentUrl is passed as the second argument.
				Dictionary<string, string> post = new Dictionary<string, string> 
				{
					{ "username", autoSurfInfo.Username }, 
					{ "password", autoSurfInfo.Password }, 
				};

				var header = new Dictionary<string, string>()
				{
					{ "X-Rrequested-With", "XMLHttpRequest" },
				};

				browser.NavigateAndPost(
					"https://matchbook.com/bpapi/rest/security/session/", 
                    currentUrl,
					JsonConvert.SerializeObject(post), header, "application/json");

			    return AutoSurfResult.Success;
			}

			public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
			{
				return new Event();
			}
		}

		class Event : AutoSurfStep
		{
			public override StartType StartType
			{
				get
				{
					return StartType.RunAfterDocumentCompleted;
				}
			}

			/// <summary>
			/// Accepts any URL on the bookmaker's domain or one carrying loadId=, so Event can
			/// start either after login or after the affiliate link.
			/// </summary>
			public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
			{
				return url.Contains("matchbook.com") || url.Contains("loadId=");
			}

			public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
			{
				browser.Navigate(autoSurfInfo.Url.OriginalString.Replace("www.", ""));

				return AutoSurfResult.Success;
			}

			public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
			{
				return new Odds();
			}
		}

		class Odds : AutoSurfStep
		{
			public override StartType StartType
			{
				get
				{
					return StartType.RunAfterDocumentCompleted;
                }
            }

			/// <summary>
			/// Odds may run only once at least one element with class showFirst exists.
			/// </summary>
			public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
			{
				return browser.Document.GetElementsByClassName("showFirst").Length > 0;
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
				return true;
			}

			public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
			{
				// No price is read or compared here; the log asks the user to check the odds by
				// hand.
				Log(autoSurfInfo.BookieNr, "Verify odds manually");

				return AutoSurfResult.Success;
			}

			/// <summary>
			/// A user retry restarts the flow at this step.
			/// </summary>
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

		/// <summary>
		/// Anchors act as rows and divs as cells, with an empty market id and a nested frame path,
		/// for the shared jQuery highlighter.
		/// </summary>
		public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
		{
			string mId = string.Empty;
			string tr = "a";
			string td = "div";
			string fParent = "window.frames['Content'].frames['main'].document";
			JQuery.HighlightOddsRow(browser, autoSurfInfo, tr, td, fParent, mId, success);
		}

		public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
		{
		}
	}
}
