/*
 * Turns one arbitrage DataRow into two or three per-outcome odds entries and an Arb object built
 * from them. The constructor reads the row and fills each outcome with bookmaker rounding,
 * operations, currency and domain from the current settings. It then builds the market rule and
 * calls CreateArb. AddCalculatorData later copies stakes, liabilities, rounding and max flags from
 * a calculator into the outcomes and rebuilds Arb from them. GetStakes, GetLiabilities and
 * GetBookies read back from Outcomes in outcome order.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ValnoLor.Bookmaker;
using ValnoLor.Client.Common;
using ValnoLor.Client.Controls;
using ValnoLor.Client.Properties;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Common.Market;

namespace ValnoLor.Client.Core
{
    public class ArbWrapper
    {
        Settings settings = Settings.Current;

        public ArbWrapper(DataRow row)
        {
            // A null row, or one with an empty Bookie1 or ArbId, only sets FreeArb, so Outcomes,
            // Arb and MarketRule stay null. The null check comes first, so the row indexers are
            // never reached on null.
            if(row == null || string.IsNullOrEmpty(row["Bookie1"].ToString()) || string.IsNullOrEmpty(row["ArbId"].ToString()))
            {
                FreeArb = true;
            }
            else
            {
                OddsOperator oddsOperator = new OddsOperator(settings.BookmakerSettings);
                
                ArbRow = row;
                ArbId = row["ArbId"].ToString();
                Sport = SportUtil.Parse(row["Sport"].ToString());

                // This is a case-insensitive match against "true": "True" or "TRUE" gives true,
                // while "1" or an empty value gives false.
                Reversed = row["ReverseParticipants"].ToString().ToLower() == true.ToString().ToLower();
                CrossMarket = row["OddsType"].ToString() == "CrossMarket";

                // Defaults are set before CreateArb runs, because CreateArb reads
                // TotalStakeRounded for the stake.
                AddDefaultCalculatorData();

                BaseCurreny = settings.Currency;
                Threeway = ArbHelper.IsThreeWay(row);
                
                // Indices 0 to count-1 are passed to ClientOddsEntityInTheArb, so a three-way row
                // yields entries 0, 1 and 2; NrOutcomes repeats the same 3-or-2 rule.
                int count = Threeway ? 3 : 2;

                Outcomes = new List<OddsEntityInTheArb>(count);

                for (int i = 0; i < count; i++)
                {
                    ClientOddsEntityInTheArb oddsEntityInTheArb = new ClientOddsEntityInTheArb(row, i);
                    BookmakerEnum bookmakerEnum = Bookmakers.ParseToEnum(oddsEntityInTheArb.Bookmaker);
                    oddsEntityInTheArb.BookmakerEnum = bookmakerEnum;
                    oddsEntityInTheArb.Rounding = settings.BookmakerSettings.GetRounding(bookmakerEnum);
                    oddsEntityInTheArb.Maximized = false;
                    oddsEntityInTheArb.Operations = oddsOperator.GetOperationsForBookmaker(oddsEntityInTheArb.Bookmaker);
                    oddsEntityInTheArb.Sport = Sport.ToString();
                    
                    string currency = settings.BookmakerSettings.GetCurrency(bookmakerEnum);
                    // The bookmaker's currency is kept only when a rate exists for it and either
                    // rates are not flagged missing or it already equals the base. Otherwise the
                    // outcome falls back to settings.Currency and is marked with
                    // CurrencyForcedToBase; for example, a currency with no rate becomes the base.
                    if (!Currency.RateExists(currency) || (CurrencyHandler.MissingRates && currency != settings.Currency))
                    {
                        currency = settings.Currency;
                        oddsEntityInTheArb.CurrencyForcedToBase = true;
                    }
                    oddsEntityInTheArb.Currency = currency;

                    oddsEntityInTheArb.Domain = settings.BookmakerSettings.GetDomain(bookmakerEnum);
                    
                    Outcomes.Add(oddsEntityInTheArb);
                }
                
                // Built from the same row after the loop, and needed before CreateArb, which
                // passes it to the Arb constructor.
                MarketRule = MarketRuleHelper.CreateMarketRule(ArbRow);

                CreateArb();
            }            
        }

        public List<OddsEntityInTheArb> Outcomes;

        /// <summary>
        /// Each calculator array must hold at least Outcomes.Count entries in outcome order. The
        /// totals are copied first, then each outcome's values, and only then is Arb replaced by a
        /// new one built from them.
        /// </summary>
        public void AddCalculatorData(Calculator.CalculatorData calculatorData)
        {
            AddDataFromCalculator(calculatorData);
            for (int i = 0; i < Outcomes.Count; i++)
            {
                Outcomes[i].Rounding = calculatorData.Rounding[i];
                Outcomes[i].Stake = calculatorData.Stake[i];
                Outcomes[i].Liability = calculatorData.Liability[i];
                Outcomes[i].Maximized = calculatorData.Maximized[i];
            }
            
            CreateArb();
        }

        void AddDataFromCalculator(Calculator.CalculatorData calculatorData)
        {
            TotalStake = calculatorData.TotalStake;
            TotalStakeRounded = calculatorData.TotalStakeRounded;
            AutoAdjustStakes = calculatorData.AutoAdjustStakes;
            MaxMode = calculatorData.MaxMode;
        }

        void AddDefaultCalculatorData()
        {
            // Both totals start at the configured stake; the rounded value is the one CreateArb
            // hands to Arb.
            TotalStake = (decimal)settings.TotalStake;
            TotalStakeRounded = (decimal)settings.TotalStake;
            AutoAdjustStakes = true;
            MaxMode = ArbBetTypeEnum.BetfairOnly;
        }

        #region Part of Arb

        bool freeArb;public bool FreeArb { get { return freeArb; } private set { freeArb = value; } }

        bool crossMarket;public bool CrossMarket { get { return crossMarket; } private set { crossMarket = value; } }

        System.Data.DataRow arbRow;public System.Data.DataRow ArbRow { get { return arbRow; } private set { arbRow = value; } }

        string arbId;public string ArbId { get { return arbId; } private set { arbId = value; } }

        ValnoLor.Common.Constants.SportEnum sport;public ValnoLor.Common.Constants.SportEnum Sport { get { return sport; } private set { sport = value; } }

        bool reversed;public bool Reversed { get { return reversed; } private set { reversed = value; } }

        decimal totalStake;public decimal TotalStake { get { return totalStake; } private set { totalStake = value; } }

        decimal totalStakeRounded;public decimal TotalStakeRounded { get { return totalStakeRounded; } private set { totalStakeRounded = value; } }

        bool autoAdjustStakes;public bool AutoAdjustStakes { get { return autoAdjustStakes; } private set { autoAdjustStakes = value; } }

        string baseCurrency;public string BaseCurreny { get { return baseCurrency; } private set { baseCurrency = value; } }

        ValnoLor.Common.Constants.ArbBetTypeEnum maxMode;public ValnoLor.Common.Constants.ArbBetTypeEnum MaxMode { get { return maxMode; } set { maxMode = value; } }

        bool threeway;public bool Threeway { get { return threeway; } private set { threeway = value; } }

        public int NrOutcomes
        {
            get { return Threeway ? 3 : 2; }
        }

        ValnoLor.Common.Market.MarketRule marketRule;public ValnoLor.Common.Market.MarketRule MarketRule { get { return marketRule; } private set { marketRule = value; } }

        ValnoLor.Common.Arb arb;public ValnoLor.Common.Arb Arb { get { return arb; } set { arb = value; } }
        #endregion

        #region Arb util methods

        /// <summary>
        /// Always constructs a new Arb instead of updating the existing one. AutoCalculate is off
        /// while the total stake, rounding and currencies are set, and is switched on at the end.
        /// Rounding and currency values are taken in index order, three or two depending on
        /// Threeway.
        /// </summary>
        private void CreateArb()
        {
            Arb = new Arb(Outcomes, MarketRule);
            Arb.AutoCalculate = false;
            Arb.TotalStake = this.TotalStakeRounded;

            string[] currencyList;

            if (Threeway)
            {
                Arb.SetRounding(Outcomes[0].Rounding, Outcomes[1].Rounding, Outcomes[2].Rounding);
                currencyList = new[] { Outcomes[0].Currency, Outcomes[1].Currency, Outcomes[2].Currency };
            }
            else
            {
                Arb.SetRounding(Outcomes[0].Rounding, Outcomes[1].Rounding);
                currencyList = new[] { Outcomes[0].Currency, Outcomes[1].Currency };
            }
            Arb.SetCurrency(BaseCurreny, currencyList);

            Arb.AutoCalculate = true;
        }

        /// <summary>
        /// Returns a new array in outcome order whose length matches NrOutcomes. Like
        /// GetLiabilities and GetBookies, it needs a wrapper built from a non-free row, since
        /// Outcomes is null otherwise.
        /// </summary>
        public decimal[] GetStakes()
        {
            if (Threeway)
                return new decimal[] { Outcomes[0].Stake, Outcomes[1].Stake, Outcomes[2].Stake };
            return new decimal[] { Outcomes[0].Stake, Outcomes[1].Stake };
        }

        public decimal[] GetLiabilities()
        {
            if(Threeway)
                return new[] {Outcomes[0].Liability, Outcomes[1].Liability, Outcomes[2].Liability};
            return new[] {Outcomes[0].Liability, Outcomes[1].Liability};
        }

        public List<BookmakerEnum> GetBookies()
        {
            return Outcomes.Select(o => o.BookmakerEnum).ToList();
        }

        #endregion
    }
}
