/*
 * Records a placed bet: it can confirm the bet in a dialog, writes it to the bet log file and can
 * copy a tab-separated row to the clipboard. ConfirmAndLogBet runs the sequence. ConfirmBet writes
 * the odds and stakes edited in ConfirmBetForm back into the calculated bet before LogToFile runs,
 * so the log holds the edited values. CopyBetToClipboard builds a fixed-column row for up to three
 * outcomes, with numbers passed through FormatForClipboard. Settings.Current supplies the log
 * path, the toggles and the bookmaker settings, and the dialog can change and save the confirm
 * toggle.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using BetLog;
using ValnoLor.Bookmaker;
using ValnoLor.Calculate.Common.Bets;
using ValnoLor.Calculate.Common.Currency;
using ValnoLor.Client.Common;
using ValnoLor.Client.Controls;
using ValnoLor.Client.Properties;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using SportUtil = ValnoLor.Common.Constants.SportUtil;

namespace ValnoLor.Client.Core
{
    public class BetLogger
    {
        #region Fields

        private string _betTrackerHost;
        private string _authServerHost;
        private string _applicationCode;
        private string _email;
        private HttpClient _http;

        #endregion

        #region Constructor(s)

        public BetLogger(string betTrackerHost, string authServerHost, string applicationCode, string email)
        {
            _betTrackerHost = betTrackerHost;
            _authServerHost = authServerHost;
            _applicationCode = applicationCode;
            _email = email;
            _http = new HttpClient();
        }

        #endregion

        #region Properties

        public static string Token { get; private set; }

        #endregion

        /// <summary>
        /// Returns false only when the user cancels the confirm dialog. Confirmation is skipped for
        /// a VB application code or when the setting is off.
        /// </summary>
        internal async Task<bool> ConfirmAndLogBet(BetBase calculatedBet, IBetEntityLight sourceBet, IWin32Window owner,
                                                   bool usedInBettingBrowser = true)
        {
            // VB application codes never see the dialog, even when the confirm setting is on.
            if (!ApplicationCode.IsVB(_applicationCode) && Settings.Current.BetLogConfirmPlacedBet)
            {
                if (!ConfirmBet(calculatedBet, sourceBet, owner, usedInBettingBrowser)) return false;
            }

            // Logging comes after confirmation so the edited odds and stakes are written, and the
            // clipboard copy follows the log.
            LogToFile(calculatedBet, sourceBet);
            if (Settings.Current.BetLogCopyToClipBoard) CopyBetToClipboard(sourceBet, calculatedBet);
            return true;
        }

        private bool ConfirmBet(BetBase calculatedBet, IBetEntityLight sourceBet, IWin32Window owner, bool usedInBettingBrowser)
        {
            using (ConfirmBetForm form = new ConfirmBetForm(Format.ODDSFORMAT_3DECIMALS, calculatedBet.NrOfBets, usedInBettingBrowser))
            {
                form.Odds = calculatedBet.Odds;
                form.Stake = calculatedBet.DisplayStake;
                form.Bookmakers = sourceBet.TopOutcomes.Select(o => BookmakerFactory.Get(o.Bookie).DisplayName).ToArray();

                // Cancel returns before calculatedBet is touched, so a cancelled bet keeps its
                // original odds and stakes.
                if (form.ShowDialog(owner) == DialogResult.Cancel)
                {
                    return false;
                }

                //confirmBetForm.Stake contains manual stakes, or stakes from Arb calc

                calculatedBet.SetRounding(0.01m);
                // This branches on Program.IsVB, not on this instance's application code. Each
                // edited odds is set, and the edited stake becomes the maximum stake for bet
                // number i.
                if (Program.IsVB)
                {
                    for (int i = 0; i < form.Odds.Length; i++)
                    {
                        calculatedBet.SetOdds(i, form.Odds[i]);
                        calculatedBet.SetMaxStakeOnBet(form.Stake[i], (BetNumberEnum)i);
                    }
                }
                else //Arb
                {
                    // AutoCalculate is switched off before the odds are overwritten and is not
                    // switched back on in this method.
                    calculatedBet.AutoCalculate = false;
                    for (int i = 0; i < form.Odds.Length; i++)
                    {
                        calculatedBet.SetOdds(i, form.Odds[i]);
                    }
                    var arbStakes = new decimal[form.Stake.Length];
                    for (int i = 0; i < arbStakes.Length; i++)
                    {
                        arbStakes[i] = form.Stake[i];
                        // A lay outcome's stake becomes its liability. For example, laying 50 at
                        // odds 3.0 gives (3.0 - 1) * 50 = 100. Back outcomes keep their stake
                        // unchanged.
                        if (!calculatedBet.OddsIsBack[i]) //we need liabilities for CalculateForFixedStakes
                        {
                            arbStakes[i] = (calculatedBet.Odds[i]-1) * form.Stake[i];
                        }
                    }
                    calculatedBet.CalculateForFixedStakes(form.Stake, arbStakes);
                }
                // The setting is saved only when the dialog's "always show" choice differs from
                // the stored value, so an unchanged choice causes no write.
                if (Settings.Current.BetLogConfirmPlacedBet != form.AlwaysShow)
                {
                    Settings.Current.BetLogConfirmPlacedBet = form.AlwaysShow;
                    Settings.Current.Save();
                }
            }

            return true;
        }

        private void LogToFile(BetBase calculatedBet, IBetEntityLight sourceBet)
        {
            // A new Logger is built on every call, using the current log file path from the
            // settings.
            Logger logger = new Logger(Settings.Current.BetLogFile, Program.ApplicationCode);
            logger.Log(sourceBet, calculatedBet, Settings.Current.BookmakerSettings);
        }

        #region Copy bet to clipboard

        /// <summary>
        /// decimal.ToString() uses the current culture, and its output is rewritten to the system
        /// default separator. For example, with a current separator of "," and a system default of
        /// ".", 1,25 becomes 1.25. Only the decimal separator is replaced, because the default
        /// format has no group separators.
        /// </summary>
        private string FormatForClipboard(decimal value)
        {
            var s = value.ToString();
            if (Localization.SystemDefaultNumberDecimalSeparator != CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator) 
                s = s.Replace(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator,Localization.SystemDefaultNumberDecimalSeparator);
            return s;
        }

        /// <summary>
        /// Column order is date, sport, three bookmakers, three commissions, participants, then
        /// odds and lay-flag pairs, three stakes, outcomes, time, ID and surebet value. Every field
        /// except the last ends with a tab. A missing second or third outcome still yields an empty
        /// cell, so the columns keep their positions.
        /// </summary>
        private void CopyBetToClipboard(IBetEntityLight sourceBet, BetBase calculatedBet)
        {
            string t = "\t";
            string s = " - ";
            string id = sourceBet.ID + t;
            // The date column is today's local date in yyMMdd form. The time column comes from the
            // bet's LastBetDate.
            string date = DateTime.Now.ToString("yyMMdd").Replace("-", "") + t;
            string time = sourceBet.LastBetDate.ToString(Format.TIME_HM).Replace("-", "") + t;
            string sport = sourceBet.Match.Sport;

            BookmakerBase b1 = BookmakerFactory.Get(sourceBet.TopOutcomes[0].Bookie);
            BookmakerBase b2 = calculatedBet.NrOfBets > 1 ? BookmakerFactory.Get(sourceBet.TopOutcomes[1].Bookie) : null;
            BookmakerBase b3 = calculatedBet.NrOfBets > 2 ? BookmakerFactory.Get(sourceBet.TopOutcomes[2].Bookie) : null;
            string bookie1 = b1.DisplayName + t;
            string bookie2 = b2 != null ? b2.DisplayName + t : t;
            string bookie3 = b3 != null ? b3.DisplayName + t : t;
            // Commission is divided by 100, so 5 becomes 0.05. A bookmaker without commission gets
            // an empty cell.
            string bookie1commission = (b1.HasCommission ? FormatForClipboard(Settings.Current.BookmakerSettings.GetCommission(sourceBet.TopOutcomes[0].Bookie, SportUtil.Parse(sport), sourceBet.TopOutcomes[0].OddsType) / 100) : string.Empty) + t;
            string bookie2commission = ((b2 != null && b2.HasCommission) ? FormatForClipboard(Settings.Current.BookmakerSettings.GetCommission(sourceBet.TopOutcomes[1].Bookie, SportUtil.Parse(sport), sourceBet.TopOutcomes[1].OddsType) / 100) : string.Empty) + t;
            string bookie3commission = ((b3 != null && b3.HasCommission) ? FormatForClipboard(Settings.Current.BookmakerSettings.GetCommission(sourceBet.TopOutcomes[2].Bookie, SportUtil.Parse(sport), sourceBet.TopOutcomes[2].OddsType) / 100) : string.Empty) + t;

            string participant1 = sourceBet.TopOutcomes[0].Participant1Original;
            // Tennis shows only participant 1. Other sports show "participant1 - participant2".
            string participant2 = (sport != SportEnum.Tennis.ToString()) ? s + sourceBet.TopOutcomes[0].Participant2Original : string.Empty;
            string participants = participant1 + participant2 + t;

            string o1 = FormatForClipboard(calculatedBet.Odds[0]) + t;
            string o2 = calculatedBet.NrOfBets > 1 ? FormatForClipboard(calculatedBet.Odds[1]) + t : t;
            string o3 = calculatedBet.NrOfBets > 2 ? FormatForClipboard(calculatedBet.Odds[2]) + t : t;


            // The lay column holds "yes" for a lay outcome and is empty for a back outcome.
            string l1 = calculatedBet.OddsIsBack[0] ? t : "yes" + t;
            string l2 = calculatedBet.NrOfBets > 1 ? (calculatedBet.OddsIsBack[1] ? t : "yes" + t) : t;
            string l3 = calculatedBet.NrOfBets > 2 ? (calculatedBet.OddsIsBack[2] ? t : "yes" + t) : t;


            // Each stake is converted from its outcome's currency into the bet's base currency.
            string s1 = FormatForClipboard(CurrencyConverter.Convert(calculatedBet.DisplayStake[0], calculatedBet.GetCurrency(0), calculatedBet.BaseCurrency)) + t;
            string s2 = calculatedBet.NrOfBets > 1 ? FormatForClipboard(CurrencyConverter.Convert(calculatedBet.DisplayStake[1], calculatedBet.GetCurrency(1), calculatedBet.BaseCurrency)) + t : t;
            string s3 = calculatedBet.NrOfBets > 2 ? FormatForClipboard(CurrencyConverter.Convert(calculatedBet.DisplayStake[2], calculatedBet.GetCurrency(2), calculatedBet.BaseCurrency)) + t : t;

            sport = sport + t;
            // Value is divided by 100, so 2.5 becomes 0.025.
            string surebet = FormatForClipboard(calculatedBet.Value / 100);
            string outcome = string.Empty;
            // Outcome descriptions are joined with " | " in bet order.
            for (int i = 0; i < calculatedBet.NrOfBets; i++)
            {
                if (outcome != string.Empty) outcome += " | ";
                outcome += FormatHelper.FormatCompleteOutcome(sourceBet, sourceBet.TopOutcomes[i].OddsType, Outcomes.Parse(sourceBet.TopOutcomes[i].Outcome), i);
            }
            outcome += t;
            string betdata = date + sport + bookie1 + bookie2 + bookie3 + bookie1commission + bookie2commission + bookie3commission + participants + o1 + l1 + o2 + l2 + o3 + l3 + s1 + s2 + s3 + outcome + time + id + surebet;

            // Clipboard.SetText requires an STA thread, so this path must run on the UI thread.
            Clipboard.SetText(betdata);
        }
        
        #endregion
    }
}
