/*
 * Holds a bankroll, a Kelly fraction and a stake cap, settable only through the constructor. The
 * simple Kelly calculator reads the last two as percentages.
 */
using System;

namespace ValnoLor.Calculate.Common.Bets
{
    [Serializable]
	public class BankrollSettings
	{
		public BankrollSettings(long bankroll, decimal kellyStakeSize, decimal maxStakePercentage)
		{
			Bankroll = bankroll;
			KellyStakeSize = kellyStakeSize;
            MaxStakePercentage = maxStakePercentage;
		}

		public long Bankroll { get; private set; }

		public decimal KellyStakeSize { get; private set; }

        public decimal MaxStakePercentage { get; private set; }

		public static BankrollSettings Default
		{
			// Each read builds a new instance, with both the Kelly fraction and the cap at 100
			// percent.
			get { return new BankrollSettings(100, 100, 100); }
		}
	}
}
