/*
 * Automates a bookmaker site in steps: PreLogin, then Login when DoLogin is set or Event
 * otherwise, then OddsType and Odds, ending with AutoSurfFinished. Login reads four hidden inputs
 * from the page's login form and posts them with the credentials to the domain's login URL.
 * OddsType waits until only the event's region is shown, collapsing one other region each time its
 * condition is checked, and then opens the wanted market. Odds waits for the price cell, parses
 * and verifies the price, and clicks it only if the comparison ranks high enough.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Windows.Forms;
using Gecko;
using Gecko.DOM;
using ValnoLor.Common;
using ValnoLor.Logging;
using ValnoLor.Bookmaker;
using ValnoLor.Common.Properties;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf.Bookmaker
{
	/// <summary>
	/// Tipico automation. OddsInfo is static and filled by PreLogin, Event and Odds, so every later
	/// step reads what the last of them parsed.
	/// </summary>
	class Tipico : AutoSurfBookmaker
	{
		/// <summary>
		/// Built by OddsInfo.FromString from the raw autoSurfInfo.OddsInfo text; its MatchId,
		/// MarketId and OddsId drive every DOM lookup in OddsType and Odds.
		/// </summary>
		private static global::ValnoLor.Bookmaker.Tipico.OddsInfo OddsInfo;

		public Tipico()
			: base(new global::ValnoLor.Bookmaker.Tipico())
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
			OddsInfo = global::ValnoLor.Bookmaker.Tipico.OddsInfo.FromString(oddsInfo);
		}

		public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
		{
			string mId = string.Empty;
			string tr = "tr";
			string td = "td";
			string fParent = string.Empty;
			JQuery.HighlightOddsRow(browser, autoSurfInfo, tr, td, fParent, mId, success);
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

			public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
			{
				// Parsing happens first so OddsInfo is filled even when Login, not Event, comes
				// next.
				SetAutosurfParameters(autoSurfInfo.OddsInfo);

				if (autoSurfInfo.DoLogin)
				{
					// With DoLogin the event page itself is opened; Login reads the form from it
					// and later passes this URL to NavigateAndPost.
					browser.Navigate(autoSurfInfo.Url.OriginalString);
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

		class Login : AutoSurfStep
		{
			public override StartType StartType
			{
				get
				{
					return StartType.RunWhenConditionMet;
				}
			}

			public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
			{
				return true;
			}

			public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
			{
				// A logout form means the user is already signed in; otherwise the login form must
				// carry all four hidden inputs, because Run reads the value of each one.
				if (browser.Document.GetElementById("logout-form") != null)
				{
					return true;
				}


				if (browser.Document.GetElementById("loginForm") != null)
				{
					var input = browser.Document.GetElementsByTagName("input");
					if (input.GetElementByName("loc") != null && input.GetElementByName("viewId") != null && input.GetElementByName("queryString") != null && input.GetElementByName("telekomLoginRedirect") != null)
					{
						return true;
					}
				}

				return false;
			}

			public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
			{
				if (browser.Document.GetElementById("logout-form") != null)
				{
					autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
					return AutoSurfResult.Success;
				}

				var input = browser.Document.GetElementsByTagName("input");

				string loc = input.GetElementByName("loc").GetAttribute("value");
				string viewId = input.GetElementByName("viewId").GetAttribute("value");
				string queryString = input.GetElementByName("queryString").GetAttribute("value");
				string telekomLoginRedirect = input.GetElementByName("telekomLoginRedirect").GetAttribute("value");

				Dictionary<string, string> post = new Dictionary<string, string> 
				{
					{ "login", autoSurfInfo.Username }, 
					{ "password", autoSurfInfo.Password }, 
					{ "loc", loc }, 
					{ "viewId", viewId }, 
					{ "queryString", queryString }, 
					{ "telekomLoginRedirect", telekomLoginRedirect }, 
				};

				// Sends the credentials together with the copied hidden fields, using the event
				// URL as the second argument.
				browser.NavigateAndPost(autoSurfInfo.DomainInfo.LoginUrl, autoSurfInfo.Url.OriginalString, post);

				return AutoSurfResult.Success;
			}

			/// <summary>
			/// Login goes straight to OddsType because in this branch PreLogin opened the event
			/// URL, not the affiliate link.
			/// </summary>
			public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
			{
				return new OddsType();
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

			public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
			{
				return true;
			}

			public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
			{
				// OddsInfo is parsed again from the current autoSurfInfo, so a retry that starts
				// here uses fresh values.
				SetAutosurfParameters(autoSurfInfo.OddsInfo);
				browser.Navigate(autoSurfInfo.Url.OriginalString);

				return AutoSurfResult.Success;
			}

			public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
			{
				return new OddsType();
			}
		}

		class OddsType : AutoSurfStep
		{
			public override StartType StartType
			{
				get
				{
					return StartType.RunWhenConditionMet;
				}
			}

			public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
			{
				return true;
			}

			private string GetEventId(AutoSurfInfo autoSurfInfo)
			{
				// Takes the digits after a final /g in a URL that ends with a slash, so
				// .../g12345/ gives 12345 and any other shape gives null.
				var match = Regex.Match(autoSurfInfo.Url.OriginalString, @".*/g(?<Id>[0-9]+)/$");
				return match.Success ? match.Groups["Id"].Value : null;
			}

            private string GetRegionId(GeckoElement regionDiv)
            {
                string id = regionDiv.GetAttribute("id");
                // Regex.Replace returns the id unchanged when there is no match;
                // x_groupId_17_type_y gives 17.
                string result = System.Text.RegularExpressions.Regex.Replace(id, @".*groupId_([0-9]+)_type.*", "$1");

                return result;
            }

            private string GetLeagueId(GeckoElement leagueDiv)
            {
                string id = leagueDiv.GetAttribute("id");
                // The pattern has no trailing .*, so any text after the digits is kept:
                // comp-UPCOMING_42 gives 42, but comp-UPCOMING_42_x gives 42_x.
                string result = System.Text.RegularExpressions.Regex.Replace(id, @".*comp-UPCOMING_([0-9]+)", "$1");

                return result;
            }

			public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
			{
				var divs = browser.Document.GetElementsByTagName("div");
				if (divs != null)
				{
					try
					{

						// Indexing with [0] throws when the event block is missing; the catch
						// below turns that into false, so the step keeps waiting.
						var match = divs.GetElementsByContainsAttribute("id", string.Format("_program_groupSelectionEvent_eventId_{0}", OddsInfo.MatchId))[0];

                        var regions = divs.GetElementsByContainsAttribute("id", "_program_blocks_compoundEventBlock_groupId_");
                        // With exactly one region on the page the event is ready; with DoLogin
                        // set, the step also waits for the logout form so the login has taken
                        // effect.
                        if (regions.Count == 1)
                        {
                            if (match != null)
                            {
                                if (autoSurfInfo.DoLogin)
                                {
                                    return browser.Document.GetElementById("logout-form") != null;
                                }
                                return true;
                            }
                        }
                        else
                        {
                            // The event block's grandparent is treated as its region and that
                            // region's grandparent as its league. The first region whose id
                            // differs from the league element's id is collapsed through its
                            // removeAll image, and false keeps the step waiting.
                            GeckoElement region = match.Parent.Parent;
                            GeckoElement league = region.Parent.Parent;


                            foreach (var r in regions)
                            {
                                if (r.GetAttribute("id") != league.GetAttribute("id"))
                                {
                                    string regionId = GetRegionId(r);

                                    string link = string.Format("javascript:( jQuery('#jq-navBlock-GROUP-{0} img[onclick*=removeAll]').click() );", regionId);

                                    browser.Navigate(link);
                                    break;
                                }
                            }
                        }
					}
					catch
					{
					}
                }

                return false;
			}

			public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
			{
				var divs = browser.Document.GetElementsByTagName("div");

				try
				{
					// If the price cell for OddsId already exists, the market is open and nothing
					// needs clicking.
					var odds = divs.GetElementsByAttribute("result_pk", OddsInfo.OddsId)[0];

					if (odds != null)
					{
						return AutoSurfResult.Success;
					}
				}
				catch
				{
				}

				// Otherwise the step finds the first market tab whose selectResultTypeId onclick
				// contains MarketId and replays that onclick, unless the tab's class already
				// contains on.
				var typeLinks = divs.GetElementsByContainsAttribute("onclick", "selectResultTypeId(this,");
				foreach (var typeLink in typeLinks)
				{
					if (typeLink.GetAttribute("onclick").Contains(OddsInfo.MarketId))
					{
						if (!typeLink.GetAttribute("class").Contains("on"))
						{
							var onClick = typeLink.GetAttribute("onclick");

							var link = "javascript:( " + onClick + " );";

							browser.Navigate(link);
						}
                        
                        return AutoSurfResult.Success;
					}
				}

				// As a last fallback, the first div inside the limits_hover element of this
				// match's market container is clicked through jQuery; if none is found, the step
				// returns Failed.
				var market = divs.GetElementsByContainsAttribute("id", string.Format("_eventId_{0}_resultTypeId_", OddsInfo.MatchId)).FirstOrDefault();

				if (market != null)
				{
					var c = market.GetElementCollectionByTagName("div");
					var limitsHover = c.GetElementsByContainsAttribute("class", "limits_hover").FirstOrDefault();
					if (limitsHover != null)
					{
						var div = limitsHover.GetElementsByTagName("div").FirstOrDefault();
						if (div != null)
						{
                            string link = string.Format("javascript:( jQuery('div[id*=_eventId_{0}_resultTypeId_] div[class*=limits_hover] div')[0].click() );", OddsInfo.MatchId);

							browser.Navigate(link);

							return AutoSurfResult.Success;
						}
					}
				}

				return AutoSurfResult.Failed;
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
					return StartType.RunWhenConditionMet;
				}
            }

			public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
			{
				return true;
			}

			/// <summary>
			/// The count lives on this step instance, so each new Odds step starts at zero, and the
			/// condition can first hold on the third check that finds the price cell.
			/// </summary>
			int _count = 0;

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
			{
				var divs = browser.Document.GetElementsByTagName("div");
				try
				{
					var odds = divs.GetElementsByAttribute("result_pk", OddsInfo.OddsId)[0];

					return odds != null && ++_count > 2; // Hack to fix issue where div is not loaded when odds has not been loaded
				}
				catch
				{
					return false;
				}
			}

			public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
			{
				// OddsInfo is parsed again here, after the condition check has already used the
				// previous value.
				SetAutosurfParameters(autoSurfInfo.OddsInfo);
				var divs = browser.Document.GetElementsByTagName("div");
				var odds = divs.GetElementsByAttribute("result_pk", OddsInfo.OddsId)[0];

				decimal decimalOdds;
				var oddsText = odds.TextContent;
				// Commas become dots before parsing, so 2,50 is read as 2.50; a failed parse logs
				// the raw text and fails the step.
				if (!OddsUtil.TryParseToEU(oddsText.Replace(",", "."), out decimalOdds))
				{
					Log(autoSurfInfo.BookieNr,  string.Format("Failed to parse {0} to decimal odds", oddsText));
					return AutoSurfResult.Failed;
				}

				var result = VerifyOdds(decimalOdds, autoSurfInfo);

				// This relies on the order of OddsComparisonEnum: any result ranked at or above
				// BadSingleOdds counts as acceptable and the cell's onclick is run, while lower
				// results fail without clicking.
				if (result >= Constants.OddsComparisonEnum.BadSingleOdds)
				{
					var onClick = odds.GetAttribute("onclick");

					browser.Navigate("javascript:( " + onClick + " );");
					return AutoSurfResult.Success;
				}
				else
				{
					return AutoSurfResult.Failed;
				}
			}

			public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
			{
				return new AutoSurfFinished();
			}
		}
	}
}
