/*
 * Holds one bet's per-outcome settings and rebuilds the calculator bet from them. The constructor
 * copies each top outcome into a ClientOddsEntityInTheArb, giving it the bookmaker's rounding,
 * currency, domain and odds operations from Settings.Current. It then calls CreateBet, which
 * builds Arb through BetBuilder and applies the total stake, roundings and currencies.
 * AddCalculatorData later overwrites the stake settings from calculator data and rebuilds Arb,
 * replacing the earlier object. A null bet or an empty ID makes a FreeArb placeholder that skips
 * all setup and leaves Bet, Outcomes and Arb null.
 */
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Bookmaker;
using ValnoLor.Calculate.Common;
using ValnoLor.Calculate.Common.Bets;
using ValnoLor.Calculate.Common.Currency;
using ValnoLor.Calculate.Common.Market;
using ValnoLor.Client.Common;
using ValnoLor.Client.Controls.Calculator;
using ValnoLor.Client.Properties;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.Client.Core
{
    public class BetWrapper
    {
        private string _applicationCode;
        public List<OddsEntityInTheArb> Outcomes;
        /// <summary>
        /// The settings instance is captured when the wrapper is created and is used for every
        /// lookup below.
        /// </summary>
        private Settings settings = Settings.Current;
        private OddsOperator _oddsOperator;

        #region Constructor(s)

        public BetWrapper(IBetEntityLight bet, OddsOperator oddsOperator, string applicationCode)
        {
            _applicationCode = applicationCode;
            _oddsOperator = oddsOperator;

            #region NextArb/Sportbet today fake bet

            // After this early return, BetId and Sport throw NullReferenceException because Bet is
            // null, and Outcomes is also null.
            if (bet == null || string.IsNullOrEmpty(bet.ID))
            {
                FreeArb = true;
                return;
            }

            #endregion

            Bet = bet;

            CrossMarket = bet.MarketType == "CrossMarket";

            // Defaults are set before CreateBet, so the first Arb uses the settings' total stake
            // with MaxMode Maximized.
            AddDefaultCalculatorData();

            BaseCurreny = settings.Currency;
            NrOutcomes = bet.TopOutcomes.Length;
            Outcomes = new List<OddsEntityInTheArb>(NrOutcomes);
            for (int i = 0; i < NrOutcomes; i++)
            {
                ClientOddsEntityInTheArb coe = new ClientOddsEntityInTheArb(bet, i);
                BookmakerEnum bookie = Bookmakers.ParseToEnum(coe.Bookmaker);
                coe.BookmakerEnum = bookie;
                coe.Rounding = settings.BookmakerSettings.GetRounding(bookie);
                coe.Maximized = false;
                // Sport.ToString() is the parsed enum name of the match's sport string.
                coe.Operations = oddsOperator.GetOperationsForBookmaker(coe.Bookmaker, Sport.ToString(), coe.OddsType);
                coe.Sport = Sport.ToString();
                string currency = settings.BookmakerSettings.GetCurrency(bookie);
                // When the bookmaker's currency has no rate, or rates are missing and the currency
                // is not the base currency, the outcome falls back to the base currency and
                // CurrencyForcedToBase marks the fallback.
                if (!CurrencyConverter.RateExists(currency) || (CurrencyHandler.MissingRates && currency != settings.Currency))
                {
                    currency = settings.Currency;
                    coe.CurrencyForcedToBase = true;
                }
                coe.Currency = currency;
                coe.Domain = settings.BookmakerSettings.GetDomain(bookie); 
                Outcomes.Add(coe);
            }
            MarketRule = MarketRuleHelper.CreateMarketRule(bet);

            CreateBet();
        }

        #endregion

        /// <summary>
        /// Each calculatorData array is read by outcome index and needs at least Outcomes.Count
        /// entries, otherwise IndexOutOfRangeException is thrown.
        /// </summary>
        public void AddCalculatorData(CalculatorData calculatorData)
        {
            AddDataFromCalculator(calculatorData);

            for (int i = 0; i < Outcomes.Count; i++)
            {
                Outcomes[i].Rounding = calculatorData.Rounding[i];
                Outcomes[i].Stake = calculatorData.Stake[i];
                Outcomes[i].Liability = calculatorData.Liability[i];
                Outcomes[i].Maximized = calculatorData.Maximized[i];
            }

            // The rebuild replaces Arb. CreateBet passes only the roundings, currencies and
            // rounded total stake into it, not the per-outcome stakes, liabilities or Maximized
            // flags.
            CreateBet();
        }

        private void AddDataFromCalculator(CalculatorData calculatorData)
        {
            TotalStake = calculatorData.TotalStake;
            TotalStakeRounded = calculatorData.TotalStakeRounded;
            AutoAdjustStakes = calculatorData.AutoAdjustStakes;
            MaxMode = calculatorData.MaxMode;
        }

        private void AddDefaultCalculatorData()
        {
            TotalStake = (decimal)settings.TotalStake;
            TotalStakeRounded = (decimal)settings.TotalStake;
            AutoAdjustStakes = true;
            MaxMode = ArbBetTypeEnum.Maximized;
        }

        /// <summary>
        /// A new BetBuilder is created on each call. Its settings are applied while AutoCalculate
        /// is off, and AutoCalculate is turned back on only at the end. The rounded total stake is
        /// used, not TotalStake.
        /// </summary>
        private void CreateBet()
        {
            Arb = new BetBuilder(_applicationCode,_oddsOperator).Create(Bet);
            Arb.AutoCalculate = false;
            Arb.TotalStake = TotalStakeRounded;
            Arb.SetRounding(Outcomes.Select(o => o.Rounding).ToArray());
            string[] currences = Outcomes.Select(o => o.Currency).ToArray();
            Arb.SetCurrency(BaseCurreny, currences);
            Arb.AutoCalculate = true;
        }

        #region Properties

        public bool FreeArb { get; private set; }
        public bool CrossMarket { get; private set; }

        public IBetEntityLight Bet { get; private set; }

        public string BetId
        {
            get { return Bet.ID; }
        }

        public SportEnum Sport
        {
            get { return SportUtil.Parse(Bet.Match.Sport); }
        }

        public decimal TotalStake { get; private set; }
        public decimal TotalStakeRounded { get; private set; }
        public bool AutoAdjustStakes { get; private set; }
        public string BaseCurreny { get; private set; }
        public ArbBetTypeEnum MaxMode { get; set; }
        public int NrOutcomes { get; private set; }

        public MarketRule MarketRule { get; private set; }
        public BetBase Arb { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// These helpers return values in Outcomes order, which matches the bet's TopOutcomes
        /// order.
        /// </summary>
        public decimal[] GetStakes()
        {
            return Outcomes.Select(o => o.Stake).ToArray();
        }

        public decimal[] GetLiabilities()
        {
            return Outcomes.Select(o => o.Liability).ToArray();
        }

        public List<BookmakerEnum> GetBookies()
        {
            return Outcomes.Select(o => o.BookmakerEnum).ToList();
        }

        #endregion
    }
}
