/*
 * Shows the details of the bet row currently selected in SelectedArb in a fixed three-row panel,
 * with odds, market, age, rules, warnings and notices. UpdateArb builds a BetBase from the row
 * with BetBuilder and asks UpdateNeeded whether the row differs from the last snapshot. Only then
 * does it call UpdatePanel, which rewrites every label and tooltip, and it takes a new snapshot
 * after that. Per-outcome labels are reached through six parallel lists indexed by outcome
 * position. Bet and Close are raised from button handlers with lock-guarded subscriber lists, and
 * the embedded calculator is exposed through properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors;
using ValnoLor.AutoSurf;
using ValnoLor.AutoSurf.Bookmaker;
using ValnoLor.Bookmaker;
using ValnoLor.Calculate.Common;
using ValnoLor.Calculate.Common.Bets;
using ValnoLor.Calculate.Common.Market;
using ValnoLor.Client.Common;
using ValnoLor.Client.Core;
using ValnoLor.Client.Forms;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.Utils;

namespace ValnoLor.Client.Controls
{
	public partial class ArbInfo : XtraUserControl
	{
		/// <summary>
		/// Each list holds exactly three designer labels, where element i belongs to outcome row i,
		/// so UpdatePanel can fill or blank a row with one index.
		/// </summary>
		private List<DevExpress.XtraLayout.SimpleLabelItem> _lblBookieSpacers;
		private List<DevExpress.XtraLayout.SimpleLabelItem> _lblOutcomes;
		private List<DevExpress.XtraLayout.SimpleLabelItem> _lblOddsTypes;
		private List<DevExpress.XtraLayout.SimpleLabelItem> _lblParticipants;
		private List<DevExpress.XtraLayout.SimpleLabelItem> _lblOdds;
		private List<DevExpress.XtraLayout.SimpleLabelItem> _lblBookies;

		public ArbInfo()
		{
			System.Diagnostics.Debug.WriteLine("Thread.CurrentThread.CurrentUICulture: " + System.Threading.Thread.CurrentThread.CurrentUICulture);
			// The culture is set before InitializeComponent because its ComponentResourceManager
			// picks localized texts for the current UI culture; setting it afterwards would leave
			// the designer strings in the previous culture.
			System.Threading.Thread.CurrentThread.CurrentUICulture = Localization.GetCultureInfo;
			InitializeComponent();
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(ArbInfo));
			// Applies the resources keyed by label1's Name to the help button again, now under the
			// culture set above.
			resources.ApplyResources(label1, label1.Name);

			// Must follow InitializeComponent, because it overwrites captions and tooltips that
			// the designer code assigns.
			ApplyVisualAppearance();

			// Reads the designer fields, so it must run after InitializeComponent; earlier, the
			// lists would hold nulls.
			InitOutcomeAccessors();
		}

		private void InitOutcomeAccessors()
		{
			// The order inside each list follows the layout's rows: item 0 sits at Y 98/118, item
			// 1 at 138/158 and item 2 at 178/198.
			_lblBookieSpacers = new List<DevExpress.XtraLayout.SimpleLabelItem>() { lblBookie1Spacer, lblBookie2Spacer, lblBookie3Spacer };
			_lblOutcomes = new List<DevExpress.XtraLayout.SimpleLabelItem>() { lblOutcome1, lblOutcome2, lblOutcome3 };
			_lblOddsTypes = new List<DevExpress.XtraLayout.SimpleLabelItem>() { lblOddsType1, lblOddsType2, lblOddsType3 };
			_lblParticipants = new List<DevExpress.XtraLayout.SimpleLabelItem>() { lblParticipant1, lblParticipant2, lblParticipant3 };
			_lblOdds = new List<DevExpress.XtraLayout.SimpleLabelItem>() { lblOdds1, lblOdds2, lblOdds3 };
			_lblBookies = new List<DevExpress.XtraLayout.SimpleLabelItem>() { lblBookie1, lblBookie2, lblBookie3 };
		}

		private void ApplyVisualAppearance()
		{
			// Only application code "MB" swaps in its own group title, captions and tooltips; any
			// other code keeps the designer texts.
			if (Program.ApplicationCode == "MB")
			{
				layoutControlGroup1.Text = Properties.strings.ArbInfo_MB_Details;
				lblArbCaption.Text = Properties.strings.ArbInfo_MB_ROI;
				lblOddsTypeCaption.Text = Properties.strings.ArbInfo_MB_Type;
				lblOddsTypeCaption.OptionsToolTip.ToolTip = Properties.strings.ArbInfo_MB_OddsType;
				lblArbReliabilityCaption.OptionsToolTip.ToolTip = Properties.strings.ArbInfo_MB_Reliability;
				lblArbCaption.OptionsToolTip.ToolTip = Properties.strings.ArbInfo_RetentionRate;
				btnClose.ToolTip = Properties.strings.ArbInfo_MB_CloseDetailsTab;
				lblAgeCaption.OptionsToolTip.ToolTip = Properties.strings.ArbInfo_MB_Age;
			}

			if (Program.IsVB)
			{
				// The reliability row is hidden here under IsVB, and UpdatePanel fills the
				// confidence text only in that case.
				lblArbReliabilityCaption.Visibility = lblArbReliability.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			}
		}

		private bool HighlightNegativeValues()
		{
			// For "MB" a negative value in lblArb is not highlighted.
			return Program.ApplicationCode != "MB";
		}

		public void HideArbInfoPanel()
		{
			// Clearing the snapshot makes the next UpdateArb rebuild the panel, because
			// UpdateNeeded returns true when previousArb is null.
			previousArb = null;
			Visible = false;
		}

		/// <summary>
		/// Snapshot of the last row shown, taken only after UpdatePanel finishes; null means
		/// nothing is shown yet or the panel was hidden.
		/// </summary>
		private IBetEntityLight previousArb = null;

		public void UpdateArb(OddsOperator oddsOperator)
		{
			// The row comes from SelectedArb, not from a parameter; oddsOperator is used only to
			// build the bet.
			var arbRow = SelectedArb.Row;
			if (arbRow != null)
			{
				if (!UpdateNeeded(arbRow))
				{
					return;
				}

				// m_Arb must be set before UpdatePanel, which reads its Value, RetentionRate and
				// MarketRule outcomes.
				var b = new BetBuilder(Program.ApplicationCode, oddsOperator);
				m_Arb = b.Create(arbRow);

				UpdatePanel();
				Visible = true;

				// The snapshot is taken last, so if UpdatePanel throws, previousArb keeps the old
				// row and the next call tries again.
				previousArb = arbRow.DeepCopy<IBetEntityLight>();
			}
			else
			{
				HideArbInfoPanel();
			}
		}

		/// <summary>
		/// Returns true only when what is shown may differ: no snapshot yet, a new ID, no outcomes,
		/// a different outcome count, different bookmakers or order, other odds, or any Betfair
		/// outcome. The same ID with the same bookmakers and odds in the same order returns false.
		/// </summary>
		private bool UpdateNeeded(IBetEntityLight arbRow)
		{
			// We only need to update the GUI if something in the arb has changed.
			// This is important because UpdatePanel() is much more CPU intensive, than just checking if update is needed

			try
			{
				if (arbRow == null)
				{
					return false;
				}

				if (previousArb == null)
				{
					return true;
				}

				if (previousArb.ID != arbRow.ID)
				{
					return true;
				}

				var previousOutcomes = previousArb.TopOutcomes;
				var newOutcomes = arbRow.TopOutcomes;

				// An empty outcome array always forces a rebuild, even when the previous one was
				// empty too.
				if (newOutcomes.Length == 0)
				{
					return true;
				}

				if (newOutcomes.Length != previousOutcomes.Length)
				{
					return true;
				}

				if (!newOutcomes.Select(o => o.Bookmaker).SequenceEqual(previousOutcomes.Select(o => o.Bookmaker)))
				{
					return true;
				}

				// New odds at the same bookmakers (a poll's change) change the odds and ROI shown.
				if (!newOutcomes.Select(o => o.Odds).SequenceEqual(previousOutcomes.Select(o => o.Odds)))
				{
					return true;
				}

				// This scans AllOutcomes rather than TopOutcomes, so Betfair anywhere in the row
				// makes every call rebuild the panel.
				bool isBetfairAndisPermanentlyDisabled = arbRow.AllOutcomes.Any(o => o.Bookmaker == BookmakerEnum.Betfair.ToString());
				if (isBetfairAndisPermanentlyDisabled) // Betfair bet are disabled in this application. This bet will never update.
				{
					return true;
				}

				return false;
			}
			catch (Exception ex)
			{
				ExceptionHandler.Handle(ex);
			}

			// Reached only after an exception has been passed to ExceptionHandler.
			return true; // try to be safe, because we could not check
		}

		private ValnoLor.Calculate.Common.Bets.BetBase m_Arb;
		/// <summary>
		/// Browsable(false) keeps the property out of the designer's property grid; the setter only
		/// stores the value and does not refresh the panel.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.DefaultValue(null)]
		public ValnoLor.Calculate.Common.Bets.BetBase Arb
		{
			get
			{
				return m_Arb;
			}
			set
			{
				m_Arb = value;
			}
		}

		private void UpdatePanel()
		{
			// Hide and SuspendLayout here, paired with ResumeLayout(true) and Show at the end,
			// make the many label changes appear as one update.
			Hide();
			SuspendLayout();

			var selectedArbRow = SelectedArb.Row;

			// By default m_Arb.Value is shown; for "MB" it is replaced by the retention rate of
			// the side that BonusHelper picks from the bookmakers' bonus settings, times 100, so
			// 0.952 becomes 95.2.
			decimal arbPercentage = m_Arb.Value;

			if (Program.ApplicationCode == "MB")
			{
				var bonusBookmakers = selectedArbRow.TopOutcomes.Select(o => o.Bookmaker).ToList();
                BetNumberEnum betNumber = BonusHelper.GetSideWithBonusActive(bonusBookmakers, Properties.Settings.Current.BookmakerSettings);

				arbPercentage = m_Arb.RetentionRate(betNumber) * 100;
			}

			// "##0.0#" keeps one or two decimals: 3.456 gives "3.46 %", 3 gives "3.0 %" and -0.5
			// gives "-0.5 %".
			lblArb.Text = arbPercentage.ToString("##0.0#") + " %";
			if (HighlightNegativeValues())
			{
				// Highlighted only when the value is strictly negative; zero is not highlighted.
				Helper.HighlightLabel(lblArb, arbPercentage < 0);
			}
			lblArb.OptionsToolTip.ToolTip = lblArbCaption.OptionsToolTip.ToolTip;

			if (MainForm.Instance.DebugMode)
			{
				lblArbCaption.AppearanceItemCaption.Options.UseForeColor = true;
				// In debug mode the caption colour shows whether the first top outcome has a URL:
				// DarkGreen when it has one, the normal text colour when Url is empty.
				if (selectedArbRow.TopOutcomes[0].Url == string.Empty)
				{
					lblArbCaption.AppearanceItemCaption.ForeColor = System.Drawing.SystemColors.ControlText;
				}
				else
				{
					lblArbCaption.AppearanceItemCaption.ForeColor = System.Drawing.Color.DarkGreen;
				}
			}


			// Age is measured against the time of the last data update rather than the clock, so
			// it does not grow between refreshes.
			DateTime now = MainForm.LastArbUpdate;
			lblAge.Text = StringHelper.SmartDateTimeAgoExact(selectedArbRow.Created, now, false);
			lblAge.OptionsToolTip.ToolTip = lblAgeCaption.OptionsToolTip.ToolTip;

			DateTime time;

			time = selectedArbRow.LastBetDate;
			lblLastBet.Text = StringHelper.SmartDate(time, true);
			lblLastBet.OptionsToolTip.ToolTip = Properties.strings.ArbInfo_The_last_chance_to_place_your_bets + " " + lblLastBet.Text;
			lblLastBetCaption.OptionsToolTip.ToolTip = lblLastBet.OptionsToolTip.ToolTip;

			// Highlighted when the last-bet time is earlier than ten minutes from now or more than
			// two days ahead; at 12:00, 12:05 and any past time are highlighted, 13:00 is not.
			if (time < DateTime.Now.AddMinutes(10) || time > DateTime.Now.AddDays(2))
			{
				Helper.HighlightLabel(lblLastBet);
			}
			else
			{
				Helper.HighlightLabel(lblLastBet, false);
			}

			int outcomesCount = selectedArbRow.TopOutcomes.Length;

			for (int i = 0; i < 3; i++)
			{
				var bookieSpacer = _lblBookieSpacers[i];

				// Per-outcome last-bet dates appear in the spacer labels only under a debugger or
				// in debug mode; otherwise the label gets a single space.
				if ((System.Diagnostics.Debugger.IsAttached || MainForm.Instance.DebugMode) && i < outcomesCount)
				{
					time = selectedArbRow.TopOutcomes[i].LastBetDate;
					bookieSpacer.Text = StringHelper.SmartDate(time);
				}
				else
				{
					bookieSpacer.Text = " ";
				}
			}

			string participant1 = selectedArbRow.Match.Participant1.Name;
			string participant2 = selectedArbRow.Match.Participant2.Name;

			// One entry per top outcome, which is null when AutoSurfBookmakerFactory has nothing
			// for that bookmaker; the loops below index it by the same i.
			var bookies = new List<AutoSurfBookmaker>(outcomesCount);
			for (int i = 0; i < outcomesCount; i++)
			{
				bookies.Add(AutoSurfBookmakerFactory.Get(selectedArbRow.TopOutcomes[i].Bookmaker));

				// Market rule outcome i is paired with top outcome i by position; the Assert below
				// checks this in debug builds only.
				Outcome outcome = m_Arb.MarketRule.Outcomes[i];

				bool isBack = m_Arb.MarketRule.Outcomes[i].IsBack;
				OutcomeEnum side = m_Arb.MarketRule.Outcomes[i].Side.Value;
				string market = m_Arb.MarketRule.Outcomes[i].Market.Value;

				System.Diagnostics.Debug.Assert(outcome.Index == i);

				OutcomeInfo outcomeInfo = new FormatHelper().GetOutcomeInfo(selectedArbRow, side, market, 
                    isBack, i, participant1, participant2);

				_lblOutcomes[i].Text = outcomeInfo.Outcome;
				_lblOddsTypes[i].Text = outcomeInfo.Oddstype;
				_lblParticipants[i].Text = outcomeInfo.ParticipantDisplay;
			}

			// Any bookmaker that the factory has no autosurf class for (null) turns on the error notice below.
			bool allBookiesAreSupported = true;
			for (int i = 0; i < outcomesCount; i++)
			{
				if (bookies[i] == null)
				{
					allBookiesAreSupported = false;
					break;
				}
			}

			string importantText;
			bool importantTextIsError;
			DevExpress.XtraLayout.Utils.LayoutVisibility importantIsVisible;

			// The pause block further down can overwrite this notice's text and visibility.
			if (!allBookiesAreSupported)
			{
				importantText = Properties.strings.ArbInfo_One_of_the_selected_bookmakers_is_not_supported;
				importantTextIsError = true;
				importantIsVisible = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
			}
			else
			{
				importantText = "";
				importantTextIsError = false;
				importantIsVisible = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			}

			for (int i = 0; i < outcomesCount; i++)
			{
				// Odds are converted from the bookmaker's own format into the format chosen in
				// settings; without an autosurf bookmaker the format is the bookmaker's own (006).
				_lblOdds[i].Text = OddsUtil.Format(selectedArbRow.TopOutcomes[i].Odds, (OddsFormat)Properties.Settings.Current.OddsFormat,
					(bookies[i]?.Bookmaker ?? BookmakerFactory.Get(Bookmakers.ParseToEnum(selectedArbRow.TopOutcomes[i].Bookmaker))).OddsFormat);
			}

			lblImportant.Text = importantText;
			Helper.HighlightLabel(lblImportant, importantTextIsError);
			lblImportant.Visibility = importantIsVisible;

			if (Program.IsVB)
			{
				// Casts the row to ValueBetEntityLight, which happens only under IsVB.
				lblConfidence.Text = ValueBetEntityLightExtension.GetConfidencePercentage(((ValueBetEntityLight)selectedArbRow)).ToString();
			}

			for (int i = 0; i < outcomesCount; i++)
			{
				// A tooltip is set only when the odds text is not blank after trimming.
				if (_lblOdds[i].Text.Trim().Length > 0)
					_lblOdds[i].OptionsToolTip.ToolTip = Properties.strings.Odds + " " + _lblOdds[i].Text;
				else
					_lblOdds[i].OptionsToolTip.ToolTip = string.Empty;
				_lblOddsTypes[i].OptionsToolTip.ToolTip = Properties.strings.Odds_type;
				_lblOutcomes[i].OptionsToolTip.ToolTip = Properties.strings.Outcome;
				_lblParticipants[i].OptionsToolTip.ToolTip = _lblParticipants[i].Text;

				// The bookmaker label is numbered from 1, for example "2. " followed by the
				// display name.
				_lblBookies[i].Text = (i + 1).ToString() + ". " + Bookmakers.GetDisplayName(selectedArbRow.TopOutcomes[i].Bookmaker);
			}

			lblEvent.Text = BetCollectionToEventTable.GetEventName(selectedArbRow);
			string eventTooltipString = string.Empty;
			// Joins each outcome's original event name on its own line and skips a name already
			// contained in the text. Because the newline is added before that check, the names A,
			// A, B give "A", a blank line, then "B".
			for (int i = 0; i < outcomesCount; i++)
			{
				if (eventTooltipString.Length > 0) eventTooltipString += Environment.NewLine;
				string originalEventString = selectedArbRow.TopOutcomes[i].EventNameOriginal;
				if (!eventTooltipString.Contains(originalEventString)) eventTooltipString += originalEventString;
			}
			lblEvent.OptionsToolTip.ToolTip = eventTooltipString;

			// Enum.Parse throws when Match.Sport is not the exact name of a SportEnum member.
			SportEnum sport = (SportEnum)Enum.Parse(typeof(SportEnum), selectedArbRow.Match.Sport);
			lblSport.Text = SportUtil.GetLocalizedString(sport);

			lblOddsType.Text = FormatHelper.FormatMarket(selectedArbRow, false, true);
			// Under a debugger the calculation group is appended in brackets.
			if (System.Diagnostics.Debugger.IsAttached) lblOddsType.Text += " (" + selectedArbRow.CalculationGroup + ")";
			lblOddsType.OptionsToolTip.ToolTip = StringHelper.FormatOddsTypeDescription(selectedArbRow.MarketType);

			Helper.SetReliability(lblArbReliability, selectedArbRow.Reliability);
			if (!string.IsNullOrEmpty(selectedArbRow.ReliabilityDescription))
			{
				lblArbReliability.OptionsToolTip.ToolTip = selectedArbRow.ReliabilityDescription.TrimTrailingNewlines();
			}
			else
			{
				if (Program.ApplicationCode == "MB")
					lblArbReliability.OptionsToolTip.ToolTip = Properties.strings.ArbInfo_MB_This_matched_bet_looks_reliable;
				else
					lblArbReliability.OptionsToolTip.ToolTip = Properties.strings.ArbInfo_This_arbitrage_looks_reliable;
			}
			lblRulesCaption.OptionsToolTip.ToolTip = Properties.strings.ArbInfo_Rules_identified_for_arb;

			// A null result hides the rules row. Tennis always ends with a text, baseball uses its
			// interruption rule, and other sports get the game length rule only when
			// ShowGameLengthRuleForSport says so.
			string rulesString = null;
			string rulesToolTipString = "";
			if (sport == SportEnum.Tennis)
			{
				// The warning field is searched as a string for the enum member's name.
				if ((selectedArbRow.Warning != null) &&
					(selectedArbRow.Warning.Contains(Warning.WarningEnum.AtleastOneDifferentTennisGameRule.ToString())))
				{
					// Handle a warning that there are different tennis game rules.
					rulesString = Warning.GetName(Warning.WarningEnum.AtleastOneDifferentTennisGameRule);
					rulesToolTipString = Warning.GetDescription(Warning.WarningEnum.AtleastOneDifferentTennisGameRule) + Environment.NewLine + Environment.NewLine;

					for (int i = 0; i < outcomesCount; i++)
					{
						TennisRuleEnum rule = Rules.ParseTennisRule(selectedArbRow.TopOutcomes[i].GameInterruptionRule);
						string name = Rules.GetName(rule);
						string desc = Rules.GetDescription(rule);

						rulesToolTipString += Bookmakers.GetDisplayName(selectedArbRow.TopOutcomes[i].Bookmaker) + ": " +
											   name + ". " + desc;
						// A line break follows only the first bookmaker's rule, so with three
						// outcomes the second and third descriptions run together on one line.
						if (i == 0) rulesToolTipString += Environment.NewLine;
					}
				}

				// The ", " separator is added only when the tennis rule warning set a name, for
				// example "warning name, game length name".
				if (!string.IsNullOrEmpty(rulesString)) rulesString += ", ";
				rulesString += Rules.GetGameLengthRuleName(selectedArbRow.TopOutcomes.First().GameLengthRule);
			}
			else if (sport == SportEnum.Baseball)
			{
				BaseballRuleEnum rule = Rules.ParseBaseballRule(selectedArbRow.TopOutcomes.First().GameInterruptionRule);
				rulesString = Rules.GetName(rule);
				rulesToolTipString = Rules.GetDescription(rule);
			}
			else if (Rules.ShowGameLengthRuleForSport(sport))
			{
				// Show only the game length rule for sports different than tennis or baseball, which have different interruption rules
				rulesString = Rules.GetGameLengthRuleName(selectedArbRow.TopOutcomes.First().GameLengthRule);
				rulesToolTipString = string.Empty;
			}

			if (rulesString == null)
			{
				lblRulesCaption.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
				lblRules.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			}
			else
			{
				lblRules.Text = rulesString;
				lblRulesCaption.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
				lblRules.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
			}
			lblRules.OptionsToolTip.ToolTip = rulesToolTipString;

			string warning;
			if (string.IsNullOrEmpty(selectedArbRow.Warning))
			{
				warning = string.Empty;
			}
			else
			{
				warning = selectedArbRow.Warning;
			}

			// BetfairWarning returns a leading space before its name, which separates it from any
			// warning text already in the row.
			warning += BetfairWarning(selectedArbRow);

			// The literal "NULL" counts as no warning.
			if ((warning.Trim().Length > 0) && (warning != "NULL"))
			{
				string warningString = Warning.GetNames(warning);

				lblWarnings2.Text = warningString;
				Helper.HighlightLabel(lblWarnings2);

				string warningTooltipString = Warning.GetDescriptions(warning);

				const string showBookiesTemplate = "BOOKMAKERWARNING_BOOKMAKERS";
				// The placeholder is replaced by a comma-separated list of the bookmakers with
				// HasBookmakerWarning; if none have it, the placeholder stays in the tooltip.
				if (warningTooltipString.Contains(showBookiesTemplate))
				{
					// we do this to include bookies with bookmaker warnings (if any)
					// do not show Bookmaker warning directly, replace this template with specific bookmakers

					string bookmakerWarningBookmakers = string.Empty;
					for (int i = 0; i < outcomesCount; i++) AddBookmakerWarningBookmaker(bookies[i], ref bookmakerWarningBookmakers);

					if (!string.IsNullOrEmpty(bookmakerWarningBookmakers))
						warningTooltipString = warningTooltipString.Replace(showBookiesTemplate, bookmakerWarningBookmakers);
				}

				lblWarnings2.OptionsToolTip.ToolTip = warningTooltipString;
			}
			else
			{
				lblWarnings2.Text = Properties.strings.None;
				lblWarnings2.OptionsToolTip.ToolTip = "";
				Helper.HighlightLabel(lblWarnings2, false);
			}

			// paused is static, so the notice changes only when the pause state flips for all
			// instances together. Its time is that of the first panel refresh after pausing;
			// otherwise lblImportant keeps what was set above.
			if (MainForm.Instance.Paused && !paused)
			{
				lblImportant.Text = Properties.strings.ArbInfo_ValnoLor_paused_since + " " + DateTime.Now.ToString(Format.TIME_HM);
				lblImportant.OptionsToolTip.ToolTip = Properties.strings.ArbInfo_Press_button_above_to_resume_ValnoLor;
				lblImportant.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
				paused = true;
			}
			else if (!MainForm.Instance.Paused && paused)
			{
				lblImportant.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
				paused = false;
			}

			// Hide info not needed:
			for (int i = 0; i < 3; i++)
			{
				var bookieSpacer = _lblBookieSpacers[i];
				var outcome = _lblOutcomes[i];
				var oddsType = _lblOddsTypes[i];
				var participantLabel = _lblParticipants[i];
				var odds = _lblOdds[i];
				var bookie = _lblBookies[i];

				// Rows at or beyond the outcome count get a single space, including the spacer
				// text written earlier; their layout items stay visible.
				bool available = i < outcomesCount;

				if (!available)
				{
					participantLabel.Text = " ";
					bookie.Text = " ";
					bookieSpacer.Text = " ";
					odds.Text = " ";
					oddsType.Text = " ";
					outcome.Text = " ";
				}
			}

			ResumeLayout(true);
			Show();
		}

		private static void AddBookmakerWarningBookmaker(AutoSurfBookmaker surfBookie, ref string bookmakerWarningBookmakers)
		{
			// A bookmaker without an autosurf class adds nothing.
			if (surfBookie == null) return;

			// Contains on the joined text skips display names already listed, and it matches
			// substrings as well as whole names.
			if (surfBookie.Bookmaker.HasBookmakerWarning && !bookmakerWarningBookmakers.Contains(surfBookie.Bookmaker.DisplayName))
			{
				if (!string.IsNullOrEmpty(bookmakerWarningBookmakers)) bookmakerWarningBookmakers += ", ";
				bookmakerWarningBookmakers += surfBookie.Bookmaker.DisplayName;
			}
		}

		private string BetfairWarning(IBetEntityLight row)
		{
			// Unlike UpdateNeeded, this looks only at TopOutcomes, and it adds a warning only
			// while Betfair is not logged in.
			bool isBetfairAndisPermanentlyDisabled = row.TopOutcomes.Any(o => o.Bookmaker == BookmakerEnum.Betfair.ToString());
			if (isBetfairAndisPermanentlyDisabled)
			{
				if (!MainForm.Instance.Betfair.LoggedIn)
					return ' ' + Warning.WarningEnum.BetfairSupportNotActivated.ToString();
			}

			return "";
		}

		private void btnBet_Click(object sender, EventArgs e)
		{
			// Raises Bet with empty event arguments.
			OnBet(new EventArgs());
		}

		#region Click Bet

		private readonly object BetLock = new object();
		public event EventHandler Bet
		{
			add
			{
				// Subscription and removal run under BetLock; OnBet copies the delegate under the
				// same lock and calls it outside, so handlers run on a stable snapshot of the
				// list.
				lock (BetLock)
				{
					this.BetEvent += value;
				}
			}
			remove
			{
				lock (BetLock)
				{
					this.BetEvent -= value;
				}
			}
		}
		private EventHandler BetEvent;

		protected virtual void OnBet(EventArgs e)
		{
			EventHandler handler;
			lock (BetLock)
			{
				handler = this.BetEvent;
			}
			if (handler != null)
			{
				handler(this, e);
			}
		}

		#endregion

		private void btnClose_Click(object sender, EventArgs e)
		{
			OnClose(new EventArgs());
		}

		#region Close

		private readonly object closeLock = new object();
		public event EventHandler Close
		{
			add
			{
				// Guarded by closeLock in the same way as Bet.
				lock (closeLock)
				{
					this.closeEvent += value;
				}
			}
			remove
			{
				lock (closeLock)
				{
					this.closeEvent -= value;
				}
			}
		}
		private EventHandler closeEvent;

		protected virtual void OnClose(EventArgs e)
		{
			EventHandler handler;
			lock (closeLock)
			{
				handler = this.closeEvent;
			}
			if (handler != null)
			{
				handler(this, e);
			}
		}

		#endregion

		public bool CalculatorActive
		{
			get
			{
				// True only while the calculator is this control's ActiveControl.
				return ActiveControl == calculatorControl;
			}
			set
			{
				// Setting false does nothing; true hands focus back to the calculator's last
				// active control.
				if (value) calculatorControl.FocusLastActiveControl();
			}
		}

		public bool CalculatorVisible
		{
			get
			{
				return calculatorControl.Visible;
			}
			set
			{
				calculatorControl.Visible = value;
			}
		}

		/// <summary>
		/// Shared by every ArbInfo instance and read and written only in UpdatePanel's pause block.
		/// </summary>
		private static bool paused;

		private void readMore_Click(object sender, EventArgs e)
		{
			// Opens the warnings page for the current application code when the warnings link is
			// clicked.
			OpenWebPage.OpenWebPageAsync(URLs.WarningsExplained(Program.ApplicationCode), false, false);
		}

		public CalculatorControl Calculator
		{
			get
			{
				return calculatorControl;
			}
		}

		#region Debugging

		private void lblArbCaption_Click(object sender, EventArgs e)
		{
			// Responds only in debug mode.
			if (MainForm.Instance.DebugMode) GetFullArbData();
		}

		internal void GetFullArbData()
		{
			// Does nothing once the control is null or disposed.
			if (FormHelper.ControlIsNullOrDisposed(this)) return;

			SelectedArb.GetArbDetails();
		}

		#endregion

		private void lblArb_Click(object sender, EventArgs e)
		{
			// Both lblArb and btnGoto scroll the arb form to its selected row.
			MainForm.Instance.ArbForm.ScrollRowIntoView();
		}

		private void btnGoto_Click(object sender, EventArgs e)
		{
			MainForm.Instance.ArbForm.ScrollRowIntoView();
		}
    }
}
