/*
 * Computes the expected bankroll growth of a Kelly-style bet as a fraction. The decimal overload
 * wraps the double formula and turns NaN, overflow or exceptions into zero. A separate helper
 * compounds a fixed expected value over repeated bets.
 */
using System;
using ValnoLor.Logging;

namespace ValnoLor.Calculate.Common.Bets
{
    public class ExpectedGrowth
    {
        public static double CalculateExpectedGrowth(double odds, double probability, double stakeSizePercentage, int nrBets = 1)
        {
            // Growth is (1+(odds-1)f)^(n·p) × (1-f)^(n·(1-p)) - 1. For example, odds 2, p 0.6, f
            // 0.2 and n 1 give about 1.1156 × 0.9146 - 1 ≈ 0.0203.
            double x1 = Math.Pow((1.0 + (odds - 1.0)*stakeSizePercentage), nrBets*probability);
            double pow = Math.Pow((1.0 - stakeSizePercentage), nrBets*(1.0 - probability));
            double result = x1*pow - 1;
            return result;
        }

        public static decimal CalculateExpectedGrowth(decimal odds, decimal probability, decimal stakeSizePercentage, int nrBets = 1)
        {
            try
            {
                double oddsDouble = (double)odds;
                double probabilityDouble = (double)probability;
                double stakeSizePercentageDouble = (double)stakeSizePercentage;

                double resultDouble = CalculateExpectedGrowth(oddsDouble, probabilityDouble, stakeSizePercentageDouble, nrBets);

                // NaN arises, for example, when f exceeds 1, because a negative base is raised to
                // a fractional power.
                if (double.IsNaN(resultDouble))
                    return 0m;

                if (resultDouble > (double)decimal.MaxValue)
                    return 0m;

                return (decimal)resultDouble;
            }
            catch (Exception exception)
            {
                LogEngine.LogErrorException(string.Format("Not serious error in {0}: {1}", "CalculateExpectedGrowth", exception), exception);
                return 0m;
            }
        }
        /// <summary>
        /// Calculates the growth of the bankroll when placing consecutive bets with the same EV value
        /// </summary>
        public static decimal CalculateConsecutiveEVGrowth(decimal bankroll, decimal evPerBet, double stakeSize, int nrBets)
        {
            // Compounds each bet on the running bankroll. For example, 100 with evPerBet 0.1,
            // stakeSize 0.5 and two bets gives 105, then 110.25.
            for (int i = 0; i < nrBets; i++)
            {
                bankroll += bankroll * evPerBet * (decimal)stakeSize;
            }
            return bankroll;
        }
    }
}
