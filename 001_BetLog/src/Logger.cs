/*
 * Appends one CSV row to a file for each placed bet. Each call to Logger.Log opens the file in
 * append mode and writes a header from LogRow's properties only when the file starts empty. It
 * then builds a LogRow from the source bet and the calculated bet and writes it. LogRow turns
 * every value into text when it is constructed. It fills per-outcome columns for as many top
 * outcomes as the bet has, up to three, and fills the value-bet columns only when the application
 * code is "VB". Decimal points in numbers are replaced with commas.
 */
using CsvHelper;
using ValnoLor.Bookmaker;
using ValnoLor.Calculate.Common.Bets;
using ValnoLor.Calculate.Common.Currency;
using ValnoLor.Client.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace BetLog
{
    public class Logger
    {
        private string _fileName;
        private string _applicationCode;

        public Logger(string fileName, string applicationCode)
        {
            _fileName = fileName;
            _applicationCode = applicationCode;
        }

        public void Log(IBetEntityLight sourceBet, BetBase calculatedBet, BookmakerSettingCollection bookmakerSettings)
        {
            // The true argument opens the file in append mode, creating it if it does not exist;
            // the writer is disposed and the file closed at the end of every call.
            using (var sw = new StreamWriter(_fileName, true))
            {
                var writer = new CsvWriter(sw);
                // Position 0 means the file was empty when opened, so the header is written only
                // once per file.
                if (sw.BaseStream.Position == 0)
                {
                    // Header names are taken from LogRow's public properties.
                    writer.WriteHeader(typeof(LogRow));
                    writer.NextRecord();
                }

                var row = new LogRow(sourceBet, calculatedBet, _applicationCode, bookmakerSettings);
                writer.WriteRecord(row);
                writer.NextRecord();
            }
        }
    }

    public class LogRow
    {
        public LogRow() { }

        public LogRow(IBetEntityLight sourceBet, BetBase calculatedBet, string applicationCode, BookmakerSettingCollection bookmakerSettings)
        {
            // The clock is read once here for DatePlaced; MinutesToStart reads the clock again.
            DateTime placedTime = DateTime.Now;
            this.BetId = sourceBet.ID;
            this.DatePlaced = placedTime.ToString(Format.DATE_YMDHMS);
            this.Sport = sourceBet.Match.Sport;
            this.EventId = sourceBet.Match.EventID.ToString();            
            this.Participant1 = sourceBet.TopOutcomes[0].Participant1Original;
            this.Participant2 = sourceBet.TopOutcomes[0].Participant2Original;
            // Outcome and both participants are taken from the first top outcome.
            this.Outcome = FormatHelper.FormatCompleteMarket(sourceBet, sourceBet.TopOutcomes[0].OddsType, Outcomes.Parse(sourceBet.TopOutcomes[0].Outcome), 0);
            this.StartingTime = sourceBet.LastBetDate.ToString(Format.TIME_HM).Replace("-", "");
            // The cast truncates toward zero, so 90.7 minutes gives "90", and a start time that
            // has already passed gives a negative value.
            this.MinutesToStart = ((int)sourceBet.LastBetDate.Subtract(DateTime.Now).TotalMinutes).ToString();
            // For example, 0.8567 formats to "0.857" and is then written as "0,857".
            this.Reliablity = sourceBet.Reliability.ToString("0.000").Replace(".", ",");
            this.FId = sourceBet.Match.FixtureId;

            // Each block fills the columns with suffix n only when the bet has at least n top
            // outcomes; otherwise those columns are left unset.
            if (sourceBet.TopOutcomes.Length > 0)
            {
                var bm1 = BookmakerFactory.Get(sourceBet.TopOutcomes[0].Bookie);
                this.Bookmaker1 = bm1.DisplayName;
                this.EventName1 = sourceBet.TopOutcomes[0].EventNameOriginal;
                // For bookmakers with commission, the configured value is divided by 100, so 5
                // gives 0.05 and is written as "0,05"; other bookmakers get an empty string.
                this.Commission1 = (bm1.HasCommission) ? 
                    ((bookmakerSettings.GetCommission(bm1.NameEnum, SportUtil.Parse(sourceBet.Match.Sport), sourceBet.TopOutcomes[0].OddsType) / 100)).ToString("0.00").Replace(".", ",") :
                    string.Empty;
                this.Odds1 = calculatedBet.Odds[0].ToString(Format.ODDSFORMAT_3DECIMALS).Replace(".", ",");
                // The stake is converted from the outcome's currency into the bet's base currency
                // before it is formatted.
                this.Stake1 = CurrencyConverter.Convert(calculatedBet.DisplayStake[0], calculatedBet.GetCurrency(0), calculatedBet.BaseCurrency).ToString().Replace(".", ",");

                // For "VB", sourceBet must be a ValueBetEntityLight, because the cast throws
                // otherwise.
                if (applicationCode == "VB")
                {
                    var vb = (ValueBetEntityLight)sourceBet;
                    var staking = new ValnoLor.Calculate.Common.Bets.SimpleKellyCriterionStakeCalculator(BankrollSettings.Default);
                    // Computes a stake fraction from the first outcome's odds and the bet's
                    // ProbabilitySuccess, using the default bankroll settings.
                    var factor = staking.CalculateStakePercentage(calculatedBet.Odds[0], vb.ProbabilitySuccess);

                    // Value is divided by 100, so 4.5 is written as "0,045".
                    this.Value = (calculatedBet.Value / 100).ToString().Replace(".", ",");
                    this.StakePercent = factor.ToString().Replace(".", ",");
                    // SuggestedStake keeps the first outcome's display stake without currency
                    // conversion, formatted to four decimals.
                    this.SuggestedStake = calculatedBet.DisplayStake[0].ToString("0.0000").Replace(".", ",");
                    this.Juice = vb.Juice.ToString().Replace(".", ",");

                    // Reference odds are ordered by the numeric value of the OutcomeEnum member
                    // named by each outcome. X, Y and Z take the first three and are left empty
                    // when fewer exist.
                    var reference = vb.ReferenceOdds.OrderBy(o => (int)Enum.Parse(typeof(OutcomeEnum), o.Outcome)).ToList();
                    this.X = (reference.Count > 0) ? reference[0].Odds.ToString(Format.ODDSFORMAT_3DECIMALS).Replace(".", ",") : string.Empty;
                    this.Y = (reference.Count > 1) ? reference[1].Odds.ToString(Format.ODDSFORMAT_3DECIMALS).Replace(".", ",") : string.Empty;
                    this.Z = (reference.Count > 2) ? reference[2].Odds.ToString(Format.ODDSFORMAT_3DECIMALS).Replace(".", ",") : string.Empty;                    
                }
            }
            if (sourceBet.TopOutcomes.Length > 1)
            {
                var bm2 = BookmakerFactory.Get(sourceBet.TopOutcomes[1].Bookie);
                this.Bookmaker2 = bm2.DisplayName;
                this.EventName2 = sourceBet.TopOutcomes[1].EventNameOriginal;
                this.Commission2 = (bm2.HasCommission) ?
                    ((bookmakerSettings.GetCommission(bm2.NameEnum, SportUtil.Parse(sourceBet.Match.Sport), sourceBet.TopOutcomes[1].OddsType) / 100)).ToString("0.00").Replace(".", ",") :
                    string.Empty;
                this.Odds2 = calculatedBet.Odds[1].ToString(Format.ODDSFORMAT_3DECIMALS).Replace(".", ",");
                // Odds and stake are read from index 1 of calculatedBet, so its arrays must be at
                // least as long as the number of top outcomes used.
                this.Stake2 = CurrencyConverter.Convert(calculatedBet.DisplayStake[1], calculatedBet.GetCurrency(1), calculatedBet.BaseCurrency).ToString(Format.ODDSFORMAT_3DECIMALS).Replace(".", ",");
            }
            if (sourceBet.TopOutcomes.Length > 2)
            {
                var bm3 = BookmakerFactory.Get(sourceBet.TopOutcomes[2].Bookie);
                this.Bookmaker3 = bm3.DisplayName;
                this.EventName3 = sourceBet.TopOutcomes[2].EventNameOriginal;
                this.Commission3 = (bm3.HasCommission) ?
                    ((bookmakerSettings.GetCommission(bm3.NameEnum, SportUtil.Parse(sourceBet.Match.Sport), sourceBet.TopOutcomes[2].OddsType) / 100)).ToString("0.00").Replace(".", ",") :
                    string.Empty;
                this.Odds3 = calculatedBet.Odds[2].ToString(Format.ODDSFORMAT_3DECIMALS).Replace(".", ",");
                this.Stake3 = CurrencyConverter.Convert(calculatedBet.DisplayStake[2], calculatedBet.GetCurrency(2), calculatedBet.BaseCurrency).ToString(Format.ODDSFORMAT_3DECIMALS).Replace(".", ",");
            }
        }

        public string BetId { get; set; }
        public string DatePlaced { get; set; }
        public string Sport { get; set; }
        public string EventId { get; set; }
        public string EventName1 { get; set; }
        public string EventName2 { get; set; }
        public string EventName3 { get; set; }
        public string Bookmaker1 { get; set; }
        public string Bookmaker2 { get; set; }
        public string Bookmaker3 { get; set; }
        public string Commission1 { get; set; }
        public string Commission2 { get; set; }
        public string Commission3 { get; set; }
        public string Participant1 { get; set; }
        public string Participant2 { get; set; }
        public string Odds1 { get; set; }
        public string Odds2 { get; set; }
        public string Odds3 { get; set; }
        public string Stake1 { get; set; }
        public string Stake2 { get; set; }
        public string Stake3 { get; set; }
        public string Outcome { get; set; }
        public string StartingTime { get; set; }
        public string MinutesToStart { get; set; }
        public string Reliablity { get; set; }
        public string Value { get; set; }
        public string StakePercent { get; set; }
        public string SuggestedStake { get; set; }
        public string Juice { get; set; }
        public string X { get; set; }
        public string Y { get; set; }
        public string Z { get; set; }
        public string FId { get; set; }
        
    }
}
