/*
 * Shows the details of the selected arb row in a side panel, and turns its button clicks into
 * events. UpdateArb reads the row from SelectedArb and builds m_Arb from the row's calculation
 * odds, back/lay flags and market rule. It then calls UpdatePanel, which fills every label from
 * the same row and from m_Arb. UpdateNeeded compares the row with the copy kept in previousArb, so
 * repeated calls with an unchanged row skip the redraw. HideArbInfoPanel clears that copy. The
 * static paused flag is shared by all instances, and Bet and Close are raised through handler
 * fields guarded by locks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using ValnoLor.Client.Common;
using ValnoLor.Client.Core;
using ValnoLor.Common;
using ValnoLor.Client.Forms;
using ValnoLor.Bookmaker;
using ValnoLor.Common.Constants;
using ValnoLor.Client.Properties;
using ValnoLor.AutoSurf;
using ValnoLor.AutoSurf.Bookmaker;
using Prop = ValnoLor.Client.Properties;
using strings = ValnoLor.Client.Properties.strings;
using ValnoLor.Common.Market;

namespace ValnoLor.Client.Controls
{
	public partial class ArbInfo : DevExpress.XtraEditors.XtraUserControl
	{
		/// <summary>
		/// Backing delegate for the Bet event. It is read and written only while holding BetLock.
		/// </summary>
		private System.EventHandler BetEvent;
        /// <summary>
        /// Backing delegate for the Close event. It is read and written only while holding
        /// closeLock.
        /// </summary>
        private System.EventHandler closeEvent;
		/// <summary>
		/// Detached copy of the last row drawn. Null means the next UpdateArb always redraws.
		/// </summary>
		private DataRow previousArb = null;
		/// <summary>
		/// Starts as an arb built from two values of 1.0, so Arb and UpdateNeeded have an object to
		/// read before the first row arrives.
		/// </summary>
		private Arb m_Arb = new Arb(1.0m, 1.0m);

		public ArbInfo()
		{
            System.Diagnostics.Debug.WriteLine("Thread.CurrentThread.CurrentUICulture: " + System.Threading.Thread.CurrentThread.CurrentUICulture);
            // Sets the UI culture of the whole calling thread, not just this control, before
            // InitializeComponent loads the designer resources. Those resources then resolve in
            // the application's localization culture.
            System.Threading.Thread.CurrentThread.CurrentUICulture = Localization.GetCultureInfo;

            this.InitializeComponent();

            // Using WinForms declarative localization approach
            System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(ArbInfo));
            // Reapplies the resources for label1 after InitializeComponent, looked up under the
            // control's Name.
            componentResourceManager.ApplyResources(this.label1, this.label1.Name);

            // Must run after InitializeComponent, because it overwrites captions and tooltips that
            // the designer code just loaded from resources.
            this.ApplyVisualAppearance();
		}

        /// <summary>
        /// Changes texts only when Program.ApplicationCode equals ApplicationCodeEnum.MB. For any
        /// other code the resource texts stay unchanged.
        /// </summary>
        private void ApplyVisualAppearance()
        {
            if (Program.ApplicationCode == ApplicationCodeEnum.MB.ToString())
            {
                this.layoutControlGroup1.Text = strings.ArbInfo_MB_Details;
                this.lblArbCaption.Text = strings.ArbInfo_MB_ROI;
                this.lblOddsTypeCaption.Text = strings.ArbInfo_MB_Type;
                this.lblOddsTypeCaption.OptionsToolTip.ToolTip = strings.ArbInfo_MB_OddsType;
                this.lblArbReliabilityCaption.OptionsToolTip.ToolTip = strings.ArbInfo_MB_Reliability;
                // For this application code, UpdatePanel shows a retention rate in lblArb and
                // copies this tooltip onto lblArb.
                this.lblArbCaption.OptionsToolTip.ToolTip = strings.ArbInfo_RetentionRate;
                this.btnClose.ToolTip = strings.ArbInfo_MB_CloseDetailsTab;
                this.lblAgeCaption.OptionsToolTip.ToolTip = strings.ArbInfo_MB_Age;
            }
        }

        /// <summary>
        /// Returns false only for the MB application code. In that case UpdatePanel leaves lblArb
        /// unhighlighted, even for a negative value.
        /// </summary>
        private bool HighlightNegativeValues()
        {
            return Program.ApplicationCode != ApplicationCodeEnum.MB.ToString();
        }

		#region IsHiddenArb

		public bool IsHiddenArb
		{
			// Reads the current selection on every access, so the result can differ from the row
			// last drawn.
			get { return ArbHelper.IsHiddenArb(SelectedArb.Get()); }
		}

		#endregion

		public void HideArbInfoPanel()
		{
			// Clearing the snapshot makes the next UpdateArb redraw, even if the same ArbId is
			// selected again.
			previousArb = null;
			this.Visible = false;
		}

		public void UpdateArb()
		{
			DataRow arbRow = SelectedArb.Get();

			decimal[] odds;
			MarketRule marketRule;
			SportEnum sport;

			// With no selected row, the panel is hidden and the snapshot is dropped.
			if (arbRow != null)
			{
				if (!IsHiddenArb)
				{
					// For a visible arb, returns early when UpdateNeeded reports no change, which
					// leaves both the labels and m_Arb as they were. A hidden arb skips this check
					// and is redrawn on every call.
					if (!UpdateNeeded(arbRow))
						return;

					marketRule = MarketRuleHelper.CreateMarketRule(arbRow);

					// The leg count follows ArbOdds3. For example, ArbOddsForCalculation1 = 2.10,
					// ArbOddsForCalculation2 = 2.05 and ArbOdds3 = DBNull give odds {2.10, 2.05}.
					// The casts require decimals in the calculation columns used.
					if (arbRow["ArbOdds3"] != DBNull.Value)
						odds = new decimal[3] { (decimal)arbRow["ArbOddsForCalculation1"], (decimal)arbRow["ArbOddsForCalculation2"], (decimal)arbRow["ArbOddsForCalculation3"] };
					else
						odds = new decimal[2] { (decimal)arbRow["ArbOddsForCalculation1"], (decimal)arbRow["ArbOddsForCalculation2"] };
				}
				else
				{
					// Placeholder

					if (arbRow["EventNameBookie3"] != DBNull.Value)
					{
						// A hidden arb gets odds of 1 instead of prices: three of them when
						// EventNameBookie3 is set, otherwise two.
						odds = new decimal[3] { 1, 1, 1 };
						marketRule = new MarketRule(ArbTypeID.EuroFootballThreeWay);
					}
					else
					{
						odds = new decimal[2] { 1, 1 };
						marketRule = new MarketRule(ArbTypeID.EuroFootball);
					}

					marketRule = MarketRuleHelper.CreateMarketRule(arbRow);
				}

				SportUtil.TryParse(arbRow["Sport"].ToString(), out sport);

				// backBookies is sized to the odds array, so BackBookie3 is read only for three
				// legs. The BackBookie columns must hold booleans, or the cast throws.
				bool[] backBookies = new bool[odds.Length];
				backBookies[0] = (bool)arbRow["BackBookie1"];
				backBookies[1] = (bool)arbRow["BackBookie2"];

				if (backBookies.Length == 3)
					backBookies[2] = (bool)arbRow["BackBookie3"];

                // m_Arb must be replaced before UpdatePanel runs, because the ROI and
                // SetOutcomeInfo read its odds and MarketRule.Outcomes.
                m_Arb = new Arb(odds, backBookies, marketRule);

                UpdatePanel(IsHiddenArb);

				this.Visible = true;

				// A copy of the row is remembered only after the panel is drawn, so UpdateNeeded
				// compares against what is on screen (an odds refresh writes into the selected row).
				previousArb = arbRow.Table.NewRow();
				// NewRow gives a detached row with the table's schema. It holds the copied values
				// without being added to the table.
				previousArb.ItemArray = arbRow.ItemArray;
			}
			else
			{
				HideArbInfoPanel();
			}
		}

		/// <summary>
		/// Decides whether UpdateArb must rebuild the panel. A null row gives false, and no
		/// previous row or a new ArbId gives true. Blank ArbOdds1/ArbOdds2, a null m_Arb.Odds, a
		/// changed Bookie1/Bookie2, a third leg that appeared, a changed Bookie3 or changed ArbOdds
		/// also give true.
		/// Any Betfair leg gives true on every call, and everything else gives false.
		/// </summary>
		private bool UpdateNeeded(DataRow arbRow)
		{
			// Any exception, such as a missing column, goes to ExceptionHandler.Handle, and the
			// method then falls through to return true. A comparison that fails therefore redraws
			// the panel.
			try
			{
				#region Do updates if we don't have anything to compare to, if we are hiding an arb, or if hidden or skinny odds are missing

				if (arbRow == null)
					return false;

				if (previousArb == null)
					return true;

				// Values are compared through ToString, so DBNull and an empty string count as
				// equal.
				if (previousArb["ArbId"].ToString() != arbRow["ArbId"].ToString())
					return true;

				if (ArbHelper.IsHiddenArb(arbRow))
					return false; // This doesn't matter, we are only showing dummy ODDs which doesn't change through time

				if (String.IsNullOrEmpty(arbRow["ArbOdds1"].ToString()))
					return true; // We miss odds so update

				if (String.IsNullOrEmpty(arbRow["ArbOdds2"].ToString()))
					return true; // We miss odds so update

				if (this.m_Arb.Odds == null)
					return true;

				#endregion

				#region Do updates if our bookies have changed

				if (arbRow["Bookie1"].ToString() != previousArb["Bookie1"].ToString())
					return true;

				if (arbRow["Bookie2"].ToString() != previousArb["Bookie2"].ToString())
					return true;

				// A leg counts as present only when its value is not null, not DBNull and not
				// empty text. The same test is applied to the stored copy.
				bool hasArbOdds3 = arbRow["ArbOdds3"] != null && arbRow["ArbOdds3"] != DBNull.Value && !string.IsNullOrEmpty(arbRow["ArbOdds3"].ToString());
				bool hadArbOdds3 = previousArb["ArbOdds3"] != null && previousArb["ArbOdds3"] != DBNull.Value && !string.IsNullOrEmpty(previousArb["ArbOdds3"].ToString());

				// A third leg that disappears is not caught here. It is caught by the odds
				// comparison below: for example, a previous ArbOdds3 of "3.5" against DBNull gives
				// "3.5" != "" and returns true.
				if (hasArbOdds3)
				{
					if (!hadArbOdds3)
						return true;

					if (arbRow["Bookie3"].ToString() != previousArb["Bookie3"].ToString())
						return true;
				}

				// New odds at the same bookmakers change the odds and ROI shown.
				if (new[] { "ArbOdds1", "ArbOdds2", "ArbOdds3" }.Any(c => arbRow[c].ToString() != previousArb[c].ToString()))
					return true;

				#endregion

				#region Do updates when Betfair are one of the bookies
				// When Betfair bookie is one of the bookies, the ODDS and BookmakerIndex needs to be reloaded,
				//	when the User is connected or disconnected to http://www.Betfair.com
				//	such that the correct ODDS are available for the User

				string bfName = BookmakerEnum.Betfair.ToString();
				string[] bookieKeys = { "Bookie1", "Bookie2", "Bookie3" };

				// DBNull bookie columns are dropped before the test, so a two-leg row is checked
				// on Bookie1 and Bookie2 only. The match is case-sensitive against the enum name.
				bool bfBookie = bookieKeys.Select(c => arbRow[c]).Where(c => c != DBNull.Value).Select(c => c.ToString()).Any(c => c.Equals(bfName));
				
				if (bfBookie)
					return true;

				#endregion

				#region ALL Updates disabled

				// Reached only when the ArbId, bookmakers and ArbOdds texts equal the snapshot and
				// no leg is BookmakerEnum.Betfair.
				return false;

				#endregion
			}
			catch (Exception exception)
			{
				ExceptionHandler.Handle(exception);
			}

			return true; // Do the update if we something went wrong
		}

		#region Arb Property

		/// <summary>
		/// Hidden from the designer's property grid. The setter replaces m_Arb without redrawing,
		/// and UpdateArb overwrites it on its next redraw.
		/// </summary>
		[Browsable(false), DefaultValue(null)]
		public Arb Arb
		{
			get { return m_Arb; }
			set { m_Arb = value; }
		}

		#endregion

		/// <summary>
		/// Use against your own risk, as much as possible use UpdateArb instead
		/// </summary>
		void UpdatePanel()
		{
			// Works out the hidden flag again from the current selection before drawing.
			UpdatePanel(this.IsHiddenArb);
		}

		/// <summary>
		/// Static, so it is shared by every ArbInfo instance. It records that the pause notice has
		/// been written into lblImportant, so the notice is set on the first redraw after pausing
		/// and hidden on the first redraw after resuming.
		/// </summary>
		static bool paused = false;

		/// <summary>
		/// Use against your own risk, as much as possible use UpdateArb instead
		/// </summary>
		void UpdatePanel(bool freeArb)
		{
			// The control stays hidden with layout suspended while the labels change. ResumeLayout
			// and Show at the end undo this; an exception in between leaves the control hidden.
			this.Hide();
			this.SuspendLayout();

			// Reads the selection again. It must be the same row that built m_Arb, because the
			// outcome labels index m_Arb.MarketRule.Outcomes.
			DataRow arbRow = SelectedArb.Get();
			decimal roi;

			if (freeArb)
			{
				// For a hidden arb the figure comes from the row, because m_Arb holds only odds of
				// 1.
				roi = Alert.GetRoiOrRetentionRate(arbRow);
				// The format "##0.0#" gives one or two decimals: 3.456 shows "3.46 %", 3 shows
				// "3.0 %" and -1.5 shows "-1.5 %".
				this.lblArb.Text = roi.ToString("##0.0#") + " %";

				if (HighlightNegativeValues())
					Helper.HighlightLabel(lblArb, roi < 0);
			}
			else
			{
				roi = this.m_Arb.ROI;

				// MatchedBetting: Take Retention Rate and bonus into account
				if (Program.ApplicationCode == ApplicationCodeEnum.MB.ToString())
				{
					// Only Bookie1 and Bookie2 decide the bonus side. The RetentionRate result is
					// multiplied by 100 before formatting, so 0.85 is shown as "85.0 %".
					List<string> bookies = new List<string>(2) { arbRow["Bookie1"].ToString(), arbRow["Bookie2"].ToString() };
					BonusSideEnum sideWithBonusActive = Settings.Current.BookmakerSettings.GetSideWithBonusActive(bookies);
					roi = this.m_Arb.RetentionRate(sideWithBonusActive) * 100;
				}

				this.lblArb.Text = roi.ToString("##0.0#") + " %";

				if (HighlightNegativeValues())
					Helper.HighlightLabel(lblArb, roi < 0);
			}

			// Update tooltip
			this.lblArb.OptionsToolTip.ToolTip = lblArbCaption.OptionsToolTip.ToolTip;

			// In debug mode we highlight the arbcaption to indicate that the arb is from API, and therefore is fast
			// When we load the arb from the HTML, it takes much longer to show the arb, but the actual data should be exactly the same
			if (MainForm.Instance.DebugMode)
			{
				this.lblArbCaption.AppearanceItemCaption.Options.UseForeColor = true;
				if (arbRow["URLBookie1"].ToString() == String.Empty)
				{
					this.lblArbCaption.AppearanceItemCaption.ForeColor = System.Drawing.SystemColors.ControlText;
				}
				else
				{
					this.lblArbCaption.AppearanceItemCaption.ForeColor = Color.DarkGreen;
				}
			} 

			if (arbRow["Created"] != DBNull.Value)
			{
				// Created is parsed from its string form. The age is measured against
				// MainForm.LastArbUpdate rather than the current clock.
				this.lblAge.Text = ValnoLor.Common.StringHelper.SmartDateTimeAgoExact(DateTime.Parse(arbRow["Created"].ToString()), MainForm.LastArbUpdate);
			}
			else
			{
				// A missing Created value breaks into an attached debugger, then shows "N/A".
				if (Debugger.IsAttached) Debugger.Break();
				this.lblAge.Text = "N/A";
			}

			// Update Age tooltip
			this.lblAge.OptionsToolTip.ToolTip = lblAgeCaption.OptionsToolTip.ToolTip;

			// LastBetDate must hold a DateTime, because the unboxing cast throws on DBNull.
			DateTime dt = (DateTime)arbRow["LastBetDate"];
			this.lblLastBet.Text = StringHelper.SmartDate(dt, true);

			// Update lastbet tooltip
			this.lblLastBet.OptionsToolTip.ToolTip = strings.ArbInfo_The_last_chance_to_place_your_bets + " " + this.lblLastBet.Text;

			// Update laybet tooltip
			this.lblLastBetCaption.OptionsToolTip.ToolTip = this.lblLastBet.OptionsToolTip.ToolTip;

			// Highlights a last-bet time that is less than 10 minutes ahead (past times included)
			// or more than 2 days ahead. For example, with now at 12:00, 12:05 is highlighted and
			// 15:00 the same day is not.
			if (dt < DateTime.Now.AddMinutes(10) || dt > DateTime.Now.AddDays(2))
			{
				Helper.HighlightLabel(lblLastBet);
			}
			else
			{
				Helper.HighlightLabel(lblLastBet, false);
			}

			// Decides every write to the third leg's labels. When it is false, those labels are
			// blanked near the end.
			bool hasThreeParticipants = ArbHelper.IsThreeWay(arbRow);

			#region Visual Bookmaker Information

			// The per-bookie last-bet dates go into the spacer labels only with a debugger
			// attached or in DebugMode. Otherwise all three spacers are set to a single space.
			if (Debugger.IsAttached || MainForm.Instance.DebugMode)
			{
				dt = (DateTime)arbRow["LastBetDateBookie1"];
				this.lblBookie1Spacer.Text = StringHelper.SmartDate(dt);
				dt = (DateTime)arbRow["LastBetDateBookie2"];
				this.lblBookie2Spacer.Text = StringHelper.SmartDate(dt);
				if (hasThreeParticipants)
				{
					dt = (DateTime)arbRow["LastBetDateBookie3"];

					this.lblBookie3Spacer.Text = StringHelper.SmartDate(dt);
				}
				else this.lblBookie3Spacer.Text = " ";
			}
			else
			{
				this.lblBookie1Spacer.Text = this.lblBookie2Spacer.Text = this.lblBookie3Spacer.Text = " ";
			}

			#endregion

			string p1 = arbRow["Participant1"].ToString();
			string p2 = arbRow["Participant2"].ToString();

			#region AutoSurfModules availability

			#region Get AutoSurfModules

			AutoSurfBookmaker aSBookmaker1 = null, aSBookmaker2 = null, aSBookmaker3 = null;
			// Bookie2 and Bookie3 are looked up only when Bookie1 is non-empty. With an empty
			// Bookie1, all three modules stay null and modulesMissing1 is true.
			if (!string.IsNullOrEmpty(arbRow["Bookie1"].ToString()))
			{
				aSBookmaker1 = AutoSurfBookmakerFactory.Get(arbRow["Bookie1"].ToString());
				aSBookmaker2 = AutoSurfBookmakerFactory.Get(arbRow["Bookie2"].ToString());
				if (hasThreeParticipants)
				{
					aSBookmaker3 = AutoSurfBookmakerFactory.Get(arbRow["Bookie3"].ToString());
				}
			} 

			#endregion

            // The null tests come first, so || short-circuits before any NameEnum read on a null
            // module. The hasThreeParticipants guards skip the third module on two-leg arbs.
            bool modulesMissing1 = (aSBookmaker1 == null || aSBookmaker2 == null) || (hasThreeParticipants && aSBookmaker3 == null) || aSBookmaker1.NameEnum == BookmakerEnum.Unsupported || aSBookmaker2.NameEnum == BookmakerEnum.Unsupported || (hasThreeParticipants && aSBookmaker3.NameEnum == BookmakerEnum.Unsupported);

			// Without a module, the odds text falls back to Format.ODDSFORMAT.
			string oddsformat1 = aSBookmaker1 == null ? Format.ODDSFORMAT : aSBookmaker1.Bookmaker.OddsFormat;
			string oddsformat2 = aSBookmaker2 == null ? Format.ODDSFORMAT : aSBookmaker2.Bookmaker.OddsFormat;
			string oddsformat3 = aSBookmaker3 == null ? Format.ODDSFORMAT : aSBookmaker3.Bookmaker.OddsFormat;

			#endregion

			// Index is 1-based: it picks Outcomes[index - 1] and the OddsTypeBookie{index} column.
			// The third leg is filled only for three-way arbs.
			SetOutcomeInfo(this.lblOutcome1, this.lblOddsType1, this.lblParticipant1, 1, p1, p2);
			SetOutcomeInfo(this.lblOutcome2, this.lblOddsType2, this.lblParticipant2, 2, p1, p2);
			if (hasThreeParticipants)
				SetOutcomeInfo(this.lblOutcome3, this.lblOddsType3, this.lblParticipant3, 3, p1, p2);

			string nameOfImportantLabel;
			bool hlImportantLabel;
			LayoutVisibility visibilityOfImportantLabel;

			// A DBNull ArbOdds1 means the row carries no prices. The odds labels are blanked and
			// lblImportant shows the subscription notice.
			if (arbRow["ArbOdds1"] == DBNull.Value)
			{
				this.lblOdds1.Text = this.lblOdds2.Text = this.lblOdds3.Text = " ";

				nameOfImportantLabel = strings.ArbInfo_To_see_details_of_this_arb_you_need_to_subscribe;
				hlImportantLabel = true;
				visibilityOfImportantLabel = LayoutVisibility.Always;
			}
			else
			{

				#region Update odds values

				if (modulesMissing1)
				{
					nameOfImportantLabel = strings.ArbInfo_One_of_the_selected_bookmakers_is_not_supported;
					hlImportantLabel = true;
					visibilityOfImportantLabel = LayoutVisibility.Always;
				}
				else
				{
					nameOfImportantLabel = "";
					hlImportantLabel = false;
					visibilityOfImportantLabel = LayoutVisibility.Never;
				}

				// OddsUtil.Format receives the decimal odds, the user's OddsFormat setting and the
				// bookie module's format string.
				this.lblOdds1.Text = OddsUtil.Format((decimal)arbRow["ArbOdds1"], (OddsFormat)Settings.Current.OddsFormat, oddsformat1);
				this.lblOdds2.Text = OddsUtil.Format((decimal)arbRow["ArbOdds2"], (OddsFormat)Settings.Current.OddsFormat, oddsformat2);

				if (hasThreeParticipants)
				{
					this.lblOdds3.Text = OddsUtil.Format((decimal)arbRow["ArbOdds3"], (OddsFormat)Settings.Current.OddsFormat, oddsformat3);
				}

				#endregion
			}

			// The pause block further down can overwrite this text and visibility within the same
			// redraw.
			this.lblImportant.Text = nameOfImportantLabel;
			Helper.HighlightLabel(lblImportant, hlImportantLabel);
			this.lblImportant.Visibility = visibilityOfImportantLabel;

			#region Set tooltip for lblOdds

			// A tooltip is set only when the label has non-blank text, so the " " placeholder
			// gives an empty tooltip.
			this.lblOdds1.OptionsToolTip.ToolTip = this.lblOdds1.Text.Trim().Length > 0 ? strings.Odds + this.lblOdds1.Text : String.Empty;
			this.lblOdds2.OptionsToolTip.ToolTip = this.lblOdds2.Text.Trim().Length > 0 ? strings.Odds + this.lblOdds2.Text : String.Empty;
			this.lblOdds3.OptionsToolTip.ToolTip = this.lblOdds3.Text.Trim().Length > 0 ? strings.Odds + this.lblOdds3.Text : String.Empty;

			#endregion

			#region Set Tooltips
			this.lblOddsType1.OptionsToolTip.ToolTip =
			this.lblOddsType2.OptionsToolTip.ToolTip =
			this.lblOddsType3.OptionsToolTip.ToolTip = strings.Odds_type;

			this.lblOutcome1.OptionsToolTip.ToolTip =
			this.lblOutcome2.OptionsToolTip.ToolTip =
			this.lblOutcome3.OptionsToolTip.ToolTip = strings.Outcome;

			// Participant tooltips copy the label text as SetOutcomeInfo left it, including any
			// LAY prefix.
			this.lblParticipant1.OptionsToolTip.ToolTip = this.lblParticipant1.Text;
			this.lblParticipant2.OptionsToolTip.ToolTip = this.lblParticipant2.Text;
			this.lblParticipant3.OptionsToolTip.ToolTip = this.lblParticipant3.Text;
			#endregion

			// Bookie labels are prefixed with their leg number, for example "2. " plus the display
			// name.
			this.lblBookie1.Text = "1. " + Bookmakers.GetDisplayName(arbRow["Bookie1"].ToString());
			this.lblBookie2.Text = "2. " + Bookmakers.GetDisplayName(arbRow["Bookie2"].ToString());

			if (hasThreeParticipants)
				this.lblBookie3.Text = "3. " + Bookmakers.GetDisplayName(arbRow["Bookie3"].ToString()); 

            #region Highlight the correct br in the EVENT name

            string eventName = arbRow["EventName"].ToString();
            string tootip = eventName;
            // The tooltip lists EventName first, then each bookie's own event name once if it
            // differs. For example, EventName "A v B" with bookie names "A v B", "A - B", "A - B"
            // gives "A v B" and "A - B" on two lines.
            if (!String.IsNullOrEmpty(arbRow["EventNameBookie2"].ToString()))
            {
                // Display bookier differences
                List<string> names = new List<string>() { arbRow["EventNameBookie1"].ToString(), arbRow["EventNameBookie2"].ToString() };
                if (!String.IsNullOrEmpty(arbRow["EventNameBookie3"].ToString())) names.Add(arbRow["EventNameBookie3"].ToString());
                if (names.Contains(eventName)) names.Remove(eventName);
                names = names.Distinct().ToList();
                tootip = eventName + Environment.NewLine + string.Join(Environment.NewLine, names.ToArray());
            } 

            this.lblEvent.Text = eventName;
            this.lblEvent.OptionsToolTip.ToolTip = tootip;

            #endregion

            // Enum.Parse throws when the Sport text is not a SportEnum name.
            SportEnum sport = (SportEnum)Enum.Parse(typeof(SportEnum), arbRow["Sport"].ToString());
            this.lblSport.Text = SportUtil.GetLocalizedString(sport);

            lblOddsType.Text = FormatHelper.FormatMarket(arbRow, false, true);

			if (Debugger.IsAttached)
			{
				// With a debugger attached, the raw OddsTypeDescription is appended in brackets.
				this.lblOddsType.Text += " (" + arbRow["OddsTypeDescription"].ToString() + ")";
			}

            this.lblOddsType.OptionsToolTip.ToolTip = StringHelper.FormatOddsTypeDescription(arbRow["OddsType"].ToString());

			// ArbReliability must hold a decimal, because the cast throws on DBNull.
			decimal reliability = (decimal)arbRow["ArbReliability"];
			Helper.SetReliability(this.lblArbReliability, reliability);

			// Uses the row's description, with trailing newlines trimmed, when it has one.
			// Otherwise a generic text is chosen by application code.
			if (arbRow["ArbReliabilityDescription"] != DBNull.Value)
			{
                string reliabilityText = ValnoLor.Common.StringHelper.TrimTrailingNewlines(StringHelper.NullNotExpected(arbRow["ArbReliabilityDescription"]));

                lblArbReliability.OptionsToolTip.ToolTip = reliabilityText;
			}
			else
			{
                if (Program.ApplicationCode == ApplicationCodeEnum.MB.ToString())
                    lblArbReliability.OptionsToolTip.ToolTip = strings.ArbInfo_MB_This_matched_bet_looks_reliable;
                else
				    lblArbReliability.OptionsToolTip.ToolTip = strings.ArbInfo_This_arbitrage_looks_reliable;
			}

			lblRulesCaption.OptionsToolTip.ToolTip = strings.ArbInfo_Rules_identified_for_arb;
            string rules = null;
            string rulesTooltip = "";

            // The rules row depends on the sport. Tennis shows it only when Warning contains
            // SetOrGameDifference, listing both bookies' interruption rules. Baseball uses
            // Bookie1's rule. Other sports show it only when ShowGameLengthRuleForSport allows it
            // or a debugger is attached. Otherwise rules stays null and the row is hidden.
            if (sport == SportEnum.Tennis) 
            {
                string warnings = arbRow["Warning"].ToString();
                if (warnings.Contains(Warning.WarningEnum.SetOrGameDifference.ToString()))
                {
                    rules = Warning.GetName(Warning.WarningEnum.SetOrGameDifference);
                    rulesTooltip = Warning.GetDescription(Warning.WarningEnum.SetOrGameDifference) + Environment.NewLine + Environment.NewLine;
                    for (int bookieIndex = 1; bookieIndex <= 2; bookieIndex++)
                    {
                        // Replacing "1" with the loop index builds the column names
                        // GameInterruptionRuleBookie1/2 and Bookie1/2.
                        TennisRuleEnum tennisRule = Rules.ParseTennisRule(arbRow["GameInterruptionRuleBookie1".Replace("1", bookieIndex.ToString())].ToString());
                        string ruleName = Rules.GetName(tennisRule);
                        string ruleDesc = Rules.GetDescription(tennisRule);
                        rulesTooltip += Bookmakers.GetDisplayName(arbRow["Bookie1".Replace("1", bookieIndex.ToString())].ToString()) + ": " + ruleName + ". " + ruleDesc;
                        // Puts a newline only between the two bookie lines, not after the last
                        // one.
                        if (bookieIndex == 1) rulesTooltip += Environment.NewLine;
                    }
                }
            }
            else if (sport == SportEnum.Baseball)
            {
                BaseballRuleEnum baseballRule = Rules.ParseBaseballRule(arbRow["GameInterruptionRuleBookie1"].ToString());
                rules = Rules.GetName(baseballRule);
                rulesTooltip = Rules.GetDescription(baseballRule);
            }
			else if (Rules.ShowGameLengthRuleForSport(sport) || Debugger.IsAttached) 
            {
				rules = Rules.GetGameLengthRuleName(arbRow["GameLengthRuleBookie1"].ToString());
				rulesTooltip = string.Empty;
			}

			if (rules == null)
			{
				this.lblRulesCaption.Visibility = LayoutVisibility.Never;
				this.lblRules.Visibility = LayoutVisibility.Never;
			}
			else
			{
				this.lblRules.Text = rules;
				this.lblRulesCaption.Visibility = LayoutVisibility.Always;
				this.lblRules.Visibility = LayoutVisibility.Always;
			}

			this.lblRules.OptionsToolTip.ToolTip = rulesTooltip;

            // Combines the row's Warning tokens with the optional not-logged-in token. An empty
            // result or the literal text "NULL" shows strings.None instead.
            string warningText = StringHelper.NullNotExpected(arbRow["Warning"]);

            warningText += BetfairWarning(arbRow);

			if (warningText.Trim().Length > 0 && warningText != "NULL")
			{
				// Warning.GetNames turns the token text into the label; GetDescriptions gives the
				// tooltip.
				string warnings = Warning.GetNames(warningText);
				this.lblWarnings2.Text = warnings;
				Helper.HighlightLabel(lblWarnings2);

                string warningTootip = Warning.GetDescriptions(warningText);				                

				this.lblWarnings2.OptionsToolTip.ToolTip = warningTootip;
			}
			else
			{
				this.lblWarnings2.Text = strings.None;
				this.lblWarnings2.OptionsToolTip.ToolTip = "";
				Helper.HighlightLabel(lblWarnings2, false);
			}

			#region Visual Bookmaker Information

			// Acts only when the pause state changes. The first redraw after pausing writes the
			// notice with the current time, and the first redraw after resuming hides
			// lblImportant.
			if (MainForm.Instance.Paused && !paused)
			{
				lblImportant.Text = strings.ArbInfo_ValnoLor_paused_since + " " + DateTime.Now.ToString(Format.TIME_HM);
				lblImportant.OptionsToolTip.ToolTip = strings.ArbInfo_Press_button_above_to_resume_ValnoLor;

				lblImportant.Visibility = LayoutVisibility.Always;
				paused = true;
			}
			else if (!MainForm.Instance.Paused && paused)
			{
				lblImportant.Visibility = LayoutVisibility.Never;
				paused = false;
			}

			// On two-leg arbs the writes for the third row were skipped above, so the third row is
			// blanked here rather than keeping the previous arb's texts.
			if (!hasThreeParticipants)
			{
				lblBookie3.Text = " ";
				lblParticipant3.Text = " ";
				lblOdds3.Text = " ";
				lblOddsType3.Text = " ";
				lblOutcome3.Text = " ";
			}

			#endregion

			this.ResumeLayout();
			this.Show();
		}

        /// <summary>
        /// Returns " NotLoggedIntoBetfair", with a leading space that separates it from the other
        /// warning tokens, when any bookie column equals BookmakerEnum.Betfair's name and
        /// MainForm.Instance.Betfair.LoggedIn is false. Otherwise it returns an empty string. A
        /// DBNull Bookie3 simply fails the Equals test.
        /// </summary>
        private string BetfairWarning(DataRow row)
        {
            bool isBetfairBet = (row["Bookie1"].Equals(BookmakerEnum.Betfair.ToString()) ||
                row["Bookie2"].Equals(BookmakerEnum.Betfair.ToString())) ||
                (row["Bookie3"] != null && row["Bookie3"].Equals(BookmakerEnum.Betfair.ToString()));

            if (isBetfairBet)
            {
                if (!MainForm.Instance.Betfair.LoggedIn)
                    return " " + Warning.WarningEnum.NotLoggedIntoBetfair.ToString();
            }

            return "";
        }

		/// <summary>
		/// Fills one leg's outcome, odds type and participant labels. A DoubleChance market covers
		/// two results: Bookie1 gives "p1 or Draw", TheDraw gives "p1 or p2" and Bookie2 gives "p2
		/// or Draw". A side value outside these three leaves the participant text unchanged. A lay
		/// outcome is then prefixed, for example "LAY: Team A".
		/// </summary>
		private void SetOutcomeInfo(SimpleLabelItem lblOutcome, SimpleLabelItem lblOddsType, SimpleLabelItem lblParticipant, int index, string p1, string p2)
		{
			DataRow arbRow = SelectedArb.Get(); // Avoid long lines

			lblOutcome.Text = FormatHelper.FormatOutcome(arbRow, m_Arb.MarketRule.Outcomes[index - 1]);
			lblOddsType.Text = StringHelper.FormatOddsType(arbRow["OddsTypeBookie" + index].ToString(), m_Arb.MarketRule.Outcomes[index - 1].IsBack);

			switch (m_Arb.MarketRule.Outcomes[index - 1].Side.Value)
			{
				case OutcomeEnum.Bookie1:
					if (m_Arb.MarketRule.Outcomes[index - 1].Market.Value == "DoubleChance") 
						lblParticipant.Text = p1 + " " + strings.or + " " + strings.Draw;
					else lblParticipant.Text = p1;
					break;
				case OutcomeEnum.TheDraw:
					if (m_Arb.MarketRule.Outcomes[index - 1].Market.Value == "DoubleChance") 
						lblParticipant.Text = p1 + " " + strings.or + " " + p2;
					else lblParticipant.Text = strings.Draw;
					break;
				case OutcomeEnum.Bookie2:
					if (m_Arb.MarketRule.Outcomes[index - 1].Market.Value == "DoubleChance") 
						lblParticipant.Text = p2 + " " + strings.or + " " + strings.Draw;
					else lblParticipant.Text = p2;
					break;
			}

			if (!m_Arb.MarketRule.Outcomes[index - 1].IsBack)
				lblParticipant.Text = strings.LAY_UpperCase + ": " + lblParticipant.Text;
		}

		#region Bet event

		private void btnBet_Click(object sender, System.EventArgs e)
		{
			// Raises Bet with empty EventArgs.
			this.OnBet(new System.EventArgs());
		}

		private readonly object BetLock = new object();
		/// <summary>
		/// The custom accessors serialize subscription changes under BetLock.
		/// </summary>
		public event EventHandler Bet
		{
			add
			{
				lock (this.BetLock)
					this.BetEvent += value;
			}
			remove
			{
				lock (this.BetLock)
					this.BetEvent -= value;
			}
		}

		protected virtual void OnBet(System.EventArgs e)
		{
			// Takes the delegate under the lock and invokes it outside, so handlers do not run
			// while the lock is held, and changes made during the call do not affect this call.
			System.EventHandler BetEvent;

			lock (this.BetLock)
				BetEvent = this.BetEvent;

			if (BetEvent != null)
			{
				BetEvent(this, e);
			} 
		}

		#endregion

		#region Close event

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			// Wired to btnClose.Click in InitializeComponent.
			this.OnClose(new System.EventArgs());
		}

		private readonly object closeLock = new object();
		public event EventHandler Close
		{
			add
			{
				lock (this.closeLock)
					this.closeEvent += value;
			}
			remove
			{
				lock (this.closeLock)
					this.closeEvent -= value;
			}
		}

		protected virtual void OnClose(System.EventArgs e)
		{
			// Same pattern as OnBet: the delegate is taken under closeLock and called outside it.
			System.EventHandler closeEvent;

			lock (this.closeLock)
				closeEvent = this.closeEvent;

			if (closeEvent != null)
			{
				closeEvent(this, e);
			}
		}
		#endregion

		#region CalculatorActive

		public bool CalculatorActive
		{
			// Setting true moves focus to the calculator's last active control. Setting false does
			// nothing.
			set
			{
				if (value)
					calculatorControl.FocusLastActiveControl();
			}
			// True only when the calculator itself is this control's ActiveControl.
			get { return this.ActiveControl == calculatorControl; }
		}

		#endregion

		#region CalculatorVisible

		public bool CalculatorVisible
		{
			get { return this.calculatorControl.Visible; }
			set { this.calculatorControl.Visible = value; }
		}

		#endregion

		private void readMore_Click(object sender, EventArgs e)
		{
			// Opens the warnings page for the current application code. Wired to
			// linkWarnings.Click.
			OpenWebPage.OpenWebPageAsync(URLs.WarningsExplained(Program.ApplicationCode), false, false);
		}

		public CalculatorControl Calculator
		{
			get
			{
				return this.calculatorControl;
			}
		}

		private void lblArbCaption_Click(object sender, EventArgs e)
		{
			// Only in DebugMode does a click ask SelectedArb to load the full arb details.
			if (MainForm.Instance.DebugMode)
				GetFullArbData();
		}

		/// <summary>
		/// In DebugMode, a right-click lists the other odds rows in a message box, padded into
		/// 40-character columns of "odds @ bookie".
		/// </summary>
		private void lblArbCaption_MouseDown(object sender, MouseEventArgs e)
		{
			if (!MainForm.Instance.DebugMode)
				return;

			if (e.Button != MouseButtons.Right)
				return;

			List<DataRow> options = SelectedArb.GetOtherOdds();

			if (options == null)
			{
				MainForm.Instance.PrintStatus("No other odds gather (yet)");
			}
			else
			{
				StringBuilder sb = new StringBuilder();
				sb.Append(String.Format("{0,-40}{1,-40}{2,-40}\n", "Odds1", "Odds2", "Odds3"));
				bool hasThreeParticipant;
				decimal odds1 = 0, odds2 = 0, odds3 = 0;
				bool odds1parsed, odds2parsed, odds3parsed;
				string bookie1, bookie2, bookie3;
				foreach (DataRow row in options)
				{
					hasThreeParticipant = ArbHelper.IsThreeWay(row);

					odds1 = 0;
					odds2 = 0;
					odds3 = 0;

					// Unparseable odds become 0 through TryParse. For three-way rows ArbOdds3 is
					// parsed again with Decimal.Parse, which throws on text it cannot read.
					odds1parsed = Decimal.TryParse(row["ArbOdds1"].ToString(), out odds1);
					odds2parsed = Decimal.TryParse(row["ArbOdds2"].ToString(), out odds2);
					odds3parsed = Decimal.TryParse(row["ArbOdds3"].ToString(), out odds3);

					if (hasThreeParticipant)
						odds3 = Decimal.Parse(row["ArbOdds3"].ToString());

					bookie1 = row["Bookie1"].ToString();
					bookie2 = row["Bookie2"].ToString();
					bookie3 = row["Bookie3"].ToString();
					if (hasThreeParticipant)
						sb.Append(String.Format("{0,-40}{1,-40}{2,-40}\n", odds1.ToString(Format.ODDSFORMAT) + " @ " + bookie1, odds2.ToString(Format.ODDSFORMAT) + " @ " + bookie2, odds3.ToString(Format.ODDSFORMAT) + " @ " + bookie3));
					else
						sb.Append(String.Format("{0,-40}{1,-40}\n", odds1.ToString(Format.ODDSFORMAT) + " @ " + bookie1, odds2.ToString(Format.ODDSFORMAT) + " @ " + bookie2));
				}
				XtraMessageBox.Show(sb.ToString());
			}
		}

		internal void GetFullArbData()
		{
			// Returns early when the control is null or already disposed.
			if (FormHelper.ControlIsNullOrDisposed(this)) 
				return;

			bool updateNeeded = SelectedArb.GetArbDetailsIfRequired();
		}

		private void lblArb_Click(object sender, EventArgs e)
		{
			// The arb label and btnGoto both scroll the arb grid to the selected row.
			MainForm.Instance.ArbForm.ScrollRowIntoView();
		}

		private void btnGoto_Click(object sender, EventArgs e)
		{
			MainForm.Instance.ArbForm.ScrollRowIntoView();
		}
	}
}
