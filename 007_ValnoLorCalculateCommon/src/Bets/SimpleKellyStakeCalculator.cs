/*
 * Turns odds and a win probability into a stake. The abstract base holds the bankroll settings and
 * a shared rounding helper. The simple Kelly calculator finds the Kelly percentage, scales it by
 * bankroll and Kelly fraction, caps it, converts it to the bet's currency and rounds it. The
 * generalized calculator returns -1 from every method. PendingBet derives an edge from its odds
 * and probability.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Calculate.Common.Currency;
using ValnoLor.Common;
using ValnoLor.Logging;

namespace ValnoLor.Calculate.Common.Bets
{
    public abstract class StakeCalculator
    {
        protected BankrollSettings _bankrollSettings;

        protected StakeCalculator(BankrollSettings bankrollSettings)
        {
            _bankrollSettings = bankrollSettings;
        }

        /// <summary>
        /// Calculates the stake percentage based on the odds and probability
        /// </summary>
        public abstract decimal CalculateStakePercentage(decimal odds, decimal probabilitySuccess);

        /// <summary>
        /// Calculates the stake for the bankroll based on the odds and probability
        /// </summary>
        public abstract decimal CalculateStakeForBankroll(decimal odds, decimal probabilitySuccess);

        public abstract decimal CalculateStakeInBookmakerCurrencyWithMaxStake(decimal odds, decimal probabilitySuccess, string baseCurrency, string betCurrency, decimal betRounding);

        public static decimal Round(decimal value, decimal roundTo)
        {
            if (roundTo <= decimal.Zero)
            {
                return value;
            }

            if (roundTo < decimal.One)
            {
                // The number of decimals comes from the truncated log10 of the step. For example,
                // 0.01 gives 2 places, while 0.05 gives -1.30, which truncates to 1 place.
                int decimals = -(int)Math.Log10((double)roundTo);
                return NumericHelper.RoundToDecimal(value, decimals);
            }

            // Steps of 1 or more are truncated to an integer, so 2.5 rounds to a step of 2.
            return NumericHelper.RoundToInteger(value, (int)roundTo);
        }

    }

    public class SimpleKellyCriterionStakeCalculator : StakeCalculator
    {
        public SimpleKellyCriterionStakeCalculator(BankrollSettings bankrollSettings)
            : base(bankrollSettings)
        {

        }
 
        public override decimal CalculateStakePercentage(decimal odds, decimal probabilitySuccess)
        {
            decimal b = odds - 1;
            decimal p = probabilitySuccess;
            decimal q = 1 - probabilitySuccess;

            if (b <= decimal.Zero)
                return decimal.Zero;

            // This is the Kelly fraction (b·p − q)/b. For example, odds 3 and p 0.4 give (0.8 −
            // 0.6)/2 = 0.1, which is 10 percent. A negative edge gives a negative percentage,
            // which is not clamped.
            decimal fStakePercentage = (b * p - q)/b;
            return fStakePercentage * 100;
          
        }

        public override decimal CalculateStakeForBankroll(decimal odds, decimal probabilitySuccess)
        {
            decimal stakeInPercent = CalculateStakePercentage(odds, probabilitySuccess);
            // For example, 10 percent of a bankroll of 1000 at a Kelly fraction of 50 gives 50.
            // With a cap of 4 percent, the result is 40. A negative stake passes through the
            // Math.Min unchanged.
            decimal stake = (stakeInPercent/100)*_bankrollSettings.Bankroll*_bankrollSettings.KellyStakeSize/100;
            decimal maxStake = _bankrollSettings.Bankroll*(_bankrollSettings.MaxStakePercentage / 100);
            decimal minStake = Math.Min(stake, maxStake);
            return minStake;
        }

        public override decimal CalculateStakeInBookmakerCurrencyWithMaxStake(decimal odds, decimal probabilitySuccess, string baseCurrency, string betCurrency, decimal betRounding)
        {
            decimal stakeInBaseCurrency = CalculateStakeForBankroll(odds, probabilitySuccess);
            decimal stakeInBetCurrency = CurrencyConverter.Convert(stakeInBaseCurrency, baseCurrency, betCurrency);
            // Rounding happens after conversion, so the step applies in the bet's own currency.
            decimal stakeInBetCurrencyRounded = Round(stakeInBetCurrency, betRounding);
            return stakeInBetCurrencyRounded;
        }
    }

    public class GeneralizedKellyCriterionStakeCalculator : StakeCalculator
    {
        private List<PendingBet> pendingBets = null;
        public GeneralizedKellyCriterionStakeCalculator(BankrollSettings bankrollSettings, List<PendingBet> pendingBets)
            : base(bankrollSettings)
        {
            this.pendingBets = pendingBets;
        }

        public override decimal CalculateStakePercentage(decimal odds, decimal probabilitySuccess)
        {
            return decimal.MinusOne;
        }

        public override decimal CalculateStakeForBankroll(decimal odds, decimal probabilitySuccess)
        {
            return decimal.MinusOne;
        }

        public override decimal CalculateStakeInBookmakerCurrencyWithMaxStake(decimal odds, decimal probabilitySuccess, string baseCurrency, string betCurrency, decimal betRounding)
        {
            return decimal.MinusOne;
        }
    }


    public class PendingBet
    {
        public decimal Odds { get; set; }

        public decimal Probability { get; set; }

        public decimal Stake { get; set; }
    
        public decimal Edge
        {
            // This equals Probability × Odds − 1. For example, odds 2.5 and probability 0.5 give
            // 0.1/0.4 = 0.25. Odds of zero throw DivideByZeroException.
            get { return (Probability - decimal.One/Odds)/(decimal.One/Odds); }
        }

    }
}
