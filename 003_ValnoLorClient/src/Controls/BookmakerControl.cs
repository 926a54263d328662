using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Gecko.Events;
using NLog;
using NLog.Config;
using NLog.Windows.Forms;
using ValnoLor.AutoSurf;
using ValnoLor.AutoSurf.Bookmaker;
using ValnoLor.Bookmaker;
using ValnoLor.Calculate.Common;
using ValnoLor.Calculate.Common.Bets;
using ValnoLor.Client.Common;
using ValnoLor.Client.Core;
using ValnoLor.Client.Forms;
using ValnoLor.Client.Properties;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using OddsInfo = ValnoLor.Bookmaker.BetFairAPI.OddsInfo;

namespace ValnoLor.Client.Controls
{
    /// <summary>
    /// One outcome of the betting form: what to bet on the left, and on the right the bookmaker's
    /// page in a browser that AutoSurf drives to the odds, or the Betfair panel for an exchange
    /// outcome while logged in to Betfair.
    /// </summary>
    public class BookmakerControl : XtraUserControl
    {
        private readonly SplitContainerControl splitContainerBookie = new SplitContainerControl { Name = "splitContainerBookie", Dock = DockStyle.Fill, SplitterPosition = 190 };
        private readonly LabelControl lblBet = new LabelControl { Dock = DockStyle.Top, Height = 120, AutoSize = false };
        private readonly RichTextBox txtLog = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true };
        private readonly BetWrapper betWrapper;
        private readonly int nr;
        private AutoSurfBookmaker autoSurfBookmaker;
        private AutoSurfStatus autoSurfStatus;
        private AutoSurfInfo autoSurfInfo;
        private string available;

        public event EventHandler AutoSurfComplete;

        public BookmakerControl(BetWrapper betWrapper, int nr)
        {
            this.betWrapper = betWrapper;
            this.nr = nr;
            Bet = betWrapper.Outcomes[nr];
            Bookmaker = Bet.BookmakerEnum;
            Dock = DockStyle.Fill;
            txtLog.Name = "txtAutoSurfLog" + nr;
            LogToBox("AutoSurf" + (nr + 1), txtLog.Name);
            splitContainerBookie.Panel1.Controls.Add(txtLog);
            splitContainerBookie.Panel1.Controls.Add(lblBet);
            Controls.Add(splitContainerBookie);

            bool exchange = Bookmaker == BookmakerEnum.Betfair || Bookmaker == BookmakerEnum.BetfairExchange;
            if (exchange && MainForm.Instance.Betfair != null && MainForm.Instance.Betfair.LoggedIn)
            {
                var oddsInfo = OddsInfo.FromString(Bet.OddsInfo);
                var panel = new BetfairBet(new BetInfo
                    {
                        Bookies = betWrapper.GetBookies(), MarketId = oddsInfo.FullMarketId, SelectionId = (int)oddsInfo.SelectionId,
                        RunnerId = oddsInfo.RunnerId, Handicap = Bet.Limit1, OddsType = Bet.OddsType, Sport = betWrapper.Sport,
                        IsBack = Bet.Back, Bet = betWrapper.Arb, Nr = nr, EventName = Bet.EventName, Participant = Participant
                    }) { Dock = DockStyle.Fill, SetDisplayAvailable = a => { available = a; ShowStake(betWrapper.Arb); } };
                BetfairPanel = panel;
                // The panel reads its betting form as soon as it has a parent: it is added once this control is on the form.
                ParentChanged += (s, e) => { if (panel.Parent == null) { splitContainerBookie.Panel2.Controls.Add(panel); panel.Load(); } };
                Disposed += (s, e) => panel.Dispose(); // stops its price refresh
            }
            else
            {
                Browser = new RebelBrowser { Dock = DockStyle.Fill };
                Browser.DocumentCompleted += Browser_DocumentCompleted;
                splitContainerBookie.Panel2.Controls.Add(Browser);
            }
            ShowStake(betWrapper.Arb);
        }

        /// <summary>
        /// Shows the autosurf log of this outcome's number (AutoSurf1..3) in its box on the betting form.
        /// </summary>
        private static void LogToBox(string logName, string boxName)
        {
            var config = LogManager.Configuration ?? new LoggingConfiguration();
            if (config.FindTargetByName(logName) != null) return;
            config.AddRule(NLog.LogLevel.Debug, NLog.LogLevel.Fatal, new RichTextBoxTarget { Name = logName, FormName = "BettingForm", ControlName = boxName,
                Layout = "${time} ${message}", UseDefaultRowColoringRules = true, AutoScroll = true, MaxLines = 1000 }, logName);
            LogManager.Configuration = config;
        }

        public BookmakerEnum Bookmaker { get; private set; }

        public Control BetfairPanel { get; private set; }

        public RebelBrowser Browser { get; private set; }

        public OddsEntityInTheArb Bet { get; private set; }

        public AutoSurfStatus AutoSurfStatus { get { return autoSurfStatus; } }

        public AutoSurfInfo AutoSurfInfo { get { return autoSurfInfo; } }

        /// <summary>
        /// The side's own participant first: an away outcome is bet on the second participant.
        /// </summary>
        private string Participant
        {
            get { return Bet.Outcome.ToOldStyle() == OutcomeEnum.Away ? Bet.Participant2Original : Bet.Participant1Original; }
        }

        private string Opponent
        {
            get { return Bet.Outcome.ToOldStyle() == OutcomeEnum.Away ? Bet.Participant1Original : Bet.Participant2Original; }
        }

        /// <summary>
        /// Shows the bookmaker, event, market, odds and the stake (and liability of a lay bet) of
        /// this outcome in the given bet.
        /// </summary>
        public void ShowStake(BetBase bet)
        {
            string text = string.Format("{0}\n{1}\n{2}\n{3}: {4}\n{5} {6}", Bookmakers.GetDisplayName(Bookmaker), Bet.EventName,
                FormatHelper.FormatCompleteMarket(betWrapper.Bet, Bet.OddsType, Bet.Outcome, nr), Bet.Back ? "Back" : "Lay",
                bet.Odds[nr].ToString(Format.ODDSFORMAT), bet.DisplayStake[nr].ToString(Format.CURRENCY_DISPLAY), Bet.Currency);
            if (!Bet.Back) text += string.Format("\nLiability {0} {1}", bet.DisplayLiability[nr].ToString(Format.CURRENCY_DISPLAY), Bet.Currency);
            if (available != null) text += "\nAvailable " + available;
            lblBet.Text = text;
        }

        /// <summary>
        /// Opens the bookmaker's page and lets AutoSurf find the event and the odds; each loaded
        /// page runs the next step.
        /// </summary>
        public void AutoSurf(bool testMode, bool runPostTest, bool doLogin)
        {
            if (Browser == null) return;
            autoSurfBookmaker = AutoSurfBookmakerFactory.Get(Bookmaker);
            if (autoSurfBookmaker == null)
            {
                Browser.Navigate(Bet.Url);
                return;
            }
            autoSurfStatus = new AutoSurfStatus(nr, AutoSurfType.AutoRun) { Bookmaker = Bookmaker };
            autoSurfBookmaker.Status = autoSurfStatus;
            autoSurfInfo = new AutoSurfInfo(Bet.Url, Bet.EventName, betWrapper.Sport, Participant, Opponent, Bet.Outcome, Bet.Odds, Bet.OddsInfo,
                Bet.OddsType, Bet.Limit1Original, Bet.Limit1, Bet.LastBetDate, doLogin, testMode, runPostTest, Settings.Current.OddsFormat,
                AutoSurfType.Regular, nr, autoSurfBookmaker, Bet.Reversed, Bet.GameInterruptionRule, Bet.Back, Bet.Domain, Bet.GameLengthRule);
            autoSurfBookmaker.AutoSurf(Browser, autoSurfStatus, AutoSurfType.Regular, autoSurfInfo, Settings.Current.Language);
        }

        private void Browser_DocumentCompleted(object sender, GeckoDocumentCompletedEventArgs e)
        {
            if (autoSurfBookmaker == null) return;
            autoSurfBookmaker.AutoSurfDocumentCompleted(Browser, e.Uri == null ? string.Empty : e.Uri.ToString());
            // The odds step is the last one: once it has an outcome, the run is complete.
            if (autoSurfStatus.StatusOdds != AutoSurfStatus.SurfStatus.NotRun && autoSurfStatus.StatusOdds != AutoSurfStatus.SurfStatus.NotActive)
            {
                autoSurfBookmaker = null;
                if (AutoSurfComplete != null) AutoSurfComplete(this, new AutoSurfCompleteEventArgs(autoSurfStatus, autoSurfInfo));
            }
        }
    }
}
