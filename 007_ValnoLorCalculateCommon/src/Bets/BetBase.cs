/*
 * Keeps the staking state shared by a group of up to five bets and turns each bet's stake into
 * rounded figures in that bet's currency. Calculate sizes the output arrays from the odds list and
 * calls the subclass's CalculateInternal. It then reads each entry's Stake and Liability and runs
 * display rounding, total stake, profit and ROI in that order, each step reading the arrays the
 * previous one wrote. Most setters rerun Calculate while AutoCalculate is on. The static FindNext
 * methods change a bet's stake again and again until the rounded figures move past a target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Calculate.Common.Currency;
using ValnoLor.Calculate.Common.Market;
using ValnoLor.Common.Constants;

namespace ValnoLor.Calculate.Common.Bets
{
    [Serializable]
	public abstract class BetBase
	{
        protected ValnoLor.Calculate.Common.Market.MarketRule m_MarketRule = new ValnoLor.Calculate.Common.Market.MarketRule();

        /// <summary>
        /// Starts on, so every setter recalculates at once. SetMaxStakeOnBet and
        /// SetMaxLiabilityOnBet switch it off and on to run a single recalculation for several
        /// changes.
        /// </summary>
        private bool m_AutoCalculate = true;

		protected decimal[] localOdds = null;
		/// <summary>
		/// Display arrays hold rounded figures in each bet's own currency. Calculate reallocates
		/// them with one slot per odds entry, so they are null until the first Calculate.
		/// </summary>
		protected decimal[] m_DisplayStake;
		protected decimal[] m_DisplayLiability;
		protected decimal[] m_DisplayProfit;
		/// <summary>
		/// Unrounded profit per outcome in base currency, written by CalculateProfitForGroup.
		/// </summary>
		protected decimal[] m_Profit;
        protected List<IOddsEntityInTheArb> _odds;

		/// <summary>
		/// Per-bet settings fixed at five slots and indexed by bet number. An array longer than
		/// five passed to SetRounding or SetCurrency throws IndexOutOfRangeException.
		/// </summary>
		protected decimal[] m_Rounding = new[] { 1m, 1m, 1m, 1m, 1m };
		protected bool[] m_OddsIsBack = new[] { true, true, true, true, true };
		protected string[] m_Currency = new[] { CurrencyCode.ReferenceCurrency, CurrencyCode.ReferenceCurrency, CurrencyCode.ReferenceCurrency, CurrencyCode.ReferenceCurrency, CurrencyCode.ReferenceCurrency };
		protected decimal m_MaxStake = 0;
		/// <summary>
		/// Defaults to 0, so with no cap set GetMaxStake(0) returns the zero m_MaxStake.
		/// </summary>
		protected int m_MaxStakeOnWhichBet = 0;
		// The cap as entered, in base currency, before any lay adjustment in Calculate.
		protected decimal m_MaxStakeSet = 0;
		protected decimal m_MaxLiability = 0;
		protected int m_MaxLiabilityOnWhichBet = 0;
		protected decimal[] m_Commissions = new decimal[5];
        protected decimal[] m_ProfitRounded;
        protected string m_BaseCurrency = CurrencyCode.ReferenceCurrency;
        protected ArbBetTypeEnum m_ArbBetType = ArbBetTypeEnum.Normal;
		/// <summary>
		/// Unrounded total in base currency. The total-stake step and CalculateForFixedStakes
		/// overwrite it, and ResetTotalStake sets it directly without recalculating.
		/// </summary>
		protected decimal m_TotalStake = 100;
		protected decimal m_DisplayTotalStake;

	    protected BetBase()
	    {
	        
	    }

		public abstract decimal Value{get;}
		public abstract decimal RetentionRate(BetNumberEnum side);

        public abstract decimal TotalStake { get; set; }

		protected abstract void CalculateProfitForGroup(decimal[] odds, decimal[] stake, decimal[] liability, decimal[] profit);

		protected abstract void CalculateInternal();

	    public MarketRule MarketRule
	    {
	        get { return m_MarketRule; }
	    }

	    public bool AutoCalculate
		{
			get { return m_AutoCalculate; }
			set
			{
				m_AutoCalculate = value;
				if (m_AutoCalculate)
					Calculate();
			}
		}

		public decimal[] DisplayStake
		{
			get { return m_DisplayStake; }
		}

        public decimal[] DisplayLiability
		{
			get { return m_DisplayLiability; }
		}

        public decimal[] DisplayProfit
		{
			get { return m_DisplayProfit; }
		}

        public decimal[] Profit
        {
            get { return m_Profit; }
        }

		public decimal[] Commissions
		{
			get { return m_Commissions; }
		}

		/// <summary>
		/// Returns zero for every bet except the one that holds the cap.
		/// </summary>
		public decimal GetMaxStake(int whichBet)
		{
			if (m_MaxStakeOnWhichBet == whichBet)
				return m_MaxStake;
			else
				return decimal.Zero;
		}

		public decimal GetRounding(int betNumber)
		{
			return m_Rounding[betNumber];
		}

		/// <summary>
		/// Only the first rounding.Length slots change; the rest keep their old values.
		/// </summary>
		public void SetRounding(decimal[] rounding)
		{
            for(int i=0; i<rounding.Length; i++)
			{
			    m_Rounding[i] = rounding[i];
            }
            if (AutoCalculate)
				Calculate();
		}

        public void SetRounding(decimal rounding)
        {
            for (int i = 0; i < m_Rounding.Length; i++)
            {
                m_Rounding[i] = rounding;
            }
            if (AutoCalculate)
                Calculate();
        }

		public string BaseCurrency
		{
			get { return m_BaseCurrency; }
		}

		public void SetCurrency(string baseCurrency, string[] currencyforOutcome)
		{
			// The base currency is assigned before the outcome currencies, so the single
			// recalculation at the end sees both.
			m_BaseCurrency = baseCurrency;
			for(int i=0; i<currencyforOutcome.Length; i++)
				m_Currency[i] = currencyforOutcome[i];

			if (AutoCalculate)
				Calculate();
		}

		public string GetCurrency(int nr)
		{
			return m_Currency[nr];
		}

		public void SetCurrency(int nr, string currency)
		{
			m_Currency[nr] = currency;
			if (AutoCalculate)
				Calculate();
		}

		public int NrOfBets
		{
			get { return _odds != null ? _odds.Count : 0; }
		}

		public bool[] OddsIsBack
		{
			get{return m_OddsIsBack;}
		}

		public decimal[] Odds
		{
			get { return _odds.Select(o => o.Odds).ToArray(); }
		}

        public decimal[] ProfitRounded
        {
            get
            {
                List<bool> hasBonusBol = new List<bool>(NrOfBets);
                for (int i = 0; i < NrOfBets ; i++)
                {
                    hasBonusBol.Add(_odds[i].Operations.Any(op => op.IsBonusOperation));
                }

                BetNumberEnum bonusSide = BonusHelper.GetBonusSide(hasBonusBol);
                decimal[] profit = new decimal[NrOfBets];
                decimal stakingBase;

                // With no bonus, the stored array itself is returned, not a copy. With every bet a
                // bonus, TotalStake is added to each outcome. With one bonus side, that bet's
                // stake is added; for example, a stake of 50 on the second bet and a rounded
                // profit of 3 give 53.
                switch(bonusSide)
                {
                    case BetNumberEnum.NA:
                        return m_ProfitRounded;
                    case BetNumberEnum.AllBonusBet:
                        for(int i=0; i<NrOfBets; i++)
                        {
                            profit[i] = TotalStake + m_ProfitRounded[i];
                        }
                        return profit;
                    case BetNumberEnum.FirstBet:
                        stakingBase = _odds[0].Stake;
                        break;
                    case BetNumberEnum.SecondBet:
                        stakingBase = _odds[1].Stake;
                        break;
                    case BetNumberEnum.ThirdBet:
                        stakingBase = _odds[2].Stake;
                        break;
                    default:
                        // Any side not handled above throws.
                        throw new ArgumentOutOfRangeException();
                }

                for (int i = 0; i < NrOfBets; i++)
                {
                    profit[i] = stakingBase + m_ProfitRounded[i];
                }
                return profit;
            }
        }

		public ArbBetTypeEnum BetType
		{
			get { return m_ArbBetType; }
			set
			{
				// Compared before assigning, so setting the same type again does not recalculate.
				bool needRecalc = m_ArbBetType != value;
				m_ArbBetType = value;
				if (AutoCalculate && needRecalc)
					Calculate();
			}
		}


		public decimal DisplayTotalStake
		{
			get { return m_DisplayTotalStake; }
		}

		/// <summary>
		/// Takes the bet with the coarsest rounding and pins its current display stake as the cap,
		/// then recalculates the other stakes from that rounded value. Does nothing when no bet
		/// rounds coarser than 0.01.
		/// </summary>
		public void RecalculateStakeForRounding()
		{
			int side = GetSideWithHighestRounding();
			if (side == -1)
				return;

			SetMaxStakeOnBet(DisplayStake[side], (BetNumberEnum)side);
		}

		private int GetSideWithHighestRounding()
		{
			// Starting at 0.01 means bets that round to a cent or finer are never chosen. Strict
			// comparison keeps the lowest index on a tie; for example, roundings {1, 5, 5} pick
			// bet 1.
			decimal p = 0.01m;
			int side = -1;
			for(int i=0; i<NrOfBets; i++)
			{
				if(m_Rounding[i] > p)
				{
					p = m_Rounding[i];
					side = i;
				}
			}
			return side;
		}


		public void SetMaxStakeOnBet(decimal maxStake, BetNumberEnum betNumberEnum)
		{
			// Turning auto-calculation off stops RemoveMaxStakes from recalculating before the new
			// cap is in place.
			AutoCalculate = false;
			RemoveMaxStakes();
			// The cap arrives in the bet's own currency and is kept in base currency.
			m_MaxStake = CurrencyConverter.Convert(maxStake, m_Currency[(int)betNumberEnum], m_BaseCurrency);
			m_MaxStakeSet = m_MaxStake;
			m_MaxStakeOnWhichBet = (int)betNumberEnum;
			// Turning it back on runs Calculate once with the new cap. It also leaves
			// AutoCalculate on even if the caller had turned it off.
			AutoCalculate = true;
		}

		public void RemoveMaxStakes()
		{
			m_MaxStake = 0;
			m_MaxStakeSet = 0;
			m_MaxStakeOnWhichBet = 0;
			m_MaxLiability = 0;
			m_MaxLiabilityOnWhichBet = 0;
			if (AutoCalculate)
				Calculate();
		}

		public void SetOdds(int oddsNr, decimal value)
		{
		    _odds[oddsNr].Odds = value;
            if (AutoCalculate)
                Calculate(); 
		}

        //set odds and back/lay from testing scripts
        public void SetOddsForTesting(int oddsNr, decimal value, bool isBack)
        {
            _odds[oddsNr].Back = isBack;
            SetOdds(oddsNr, value);
        }

        public void SetBookmakersForTesting(BookmakerEnum b1, BookmakerEnum b2, BookmakerEnum b3 = (BookmakerEnum)999)
        {
            //dangerous cast as only one MM entitites have Bookmaker set
            if (!(_odds[0] is OddsEntityInTheArb))
                return;

            var o1 = _odds[0] as OddsEntityInTheArb;
            var o2 = _odds[1] as OddsEntityInTheArb;

            o1.BookmakerEnum = b1;
            o1.Bookmaker = b1.ToString();
            o2.BookmakerEnum = b2;
            o2.Bookmaker = b2.ToString();

            if (b3 != (BookmakerEnum) 999 && _odds.Count > 2)
            {
                var o3 = _odds[2] as OddsEntityInTheArb;
                o3.BookmakerEnum = b3;
                o3.Bookmaker = b3.ToString();
            }
        }

        public decimal[] Stake
        {
            get { return _odds.Select(o => o.Stake).ToArray(); }
        }

        public decimal[] Liability
        {
            get { return _odds.Select(o => o.Liability).ToArray(); }
        }

		/// <summary>
		/// Uses the given stakes instead of calling CalculateInternal, and does not reallocate the
		/// display arrays. Calculate must therefore have run for the current number of bets first.
		/// </summary>
		public void CalculateForFixedStakes(decimal[] stake, decimal[] liability)
		{
			decimal[] tmpStake = new decimal[NrOfBets];
			decimal[] tmpLiability = new decimal[NrOfBets];
			decimal totStake;
			totStake = 0;
			for (int i = 0; i < NrOfBets; i++)
			{
				tmpStake[i] = CurrencyConverter.Convert(stake[i], m_Currency[i], m_BaseCurrency);
				tmpLiability[i] = CurrencyConverter.Convert(liability[i], m_Currency[i], m_BaseCurrency);
				// A back bet contributes its stake to the total and a lay bet its liability; the
				// same rule holds in CalculateTotalStakeFromDisplayStake.
				if(m_OddsIsBack[i])
					totStake += tmpStake[i];
				else
					totStake += tmpLiability[i];
			}
			m_TotalStake = totStake;
            CalculateDisplayStake(tmpStake, tmpLiability);

            CalculateTotalStakeFromDisplayStake();
            CalculateProfitsFromDisplayStake(localOdds);
            CalcROIRounded();
		}

		public void SetMaxLiabilityOnBet(decimal maxLiability, BetNumberEnum betNumberEnum)
		{
			AutoCalculate = false;
			RemoveMaxStakes();
			m_MaxLiability = CurrencyConverter.Convert(maxLiability, m_Currency[(int)betNumberEnum], m_BaseCurrency);
			m_MaxLiabilityOnWhichBet = (int)betNumberEnum;
			AutoCalculate = true;
		}

		protected void CalculateDisplayStake(decimal[] stake, decimal[] liability)
		{
			for (int i = 0; i < NrOfBets; i++)
			{
				decimal d = CurrencyConverter.Convert(stake[i], m_BaseCurrency, m_Currency[i]);
				m_DisplayStake[i] = StakeCalculator.Round(d, m_Rounding[i]);
				d = CurrencyConverter.Convert(liability[i], m_BaseCurrency, m_Currency[i]);
				m_DisplayLiability[i] = StakeCalculator.Round(d, 0.01m);
			}
		}

		/// <summary>
		/// The total-stake path never reads the bet number or the back flag, so FirstBet and true
		/// only fill the signature.
		/// </summary>
		public static bool FindNextTotalStake(decimal stake, bool increase, BetBase bet, decimal increment)
		{
		    return FindNextStake(stake, increase, true, BetNumberEnum.FirstBet, bet, true, increment);
		}

        public static bool FindNextStake(decimal stake, bool increase, BetNumberEnum betNumber, BetBase bet, bool isBack, decimal increment)
		{
			return FindNextStake(stake, increase, false, betNumber, bet, isBack, increment);
		}

		private static bool FindNextStake(decimal stake, bool increase, bool isTotalStake, BetNumberEnum betNumber, BetBase bet, bool isBack, decimal increment)
		{
			bool found = false;
			decimal prevStake = -1;
			int times = 1;
			// Since times starts at 1, at most 199 steps are tried before giving up with false.
			int maxTimes = 200;
			decimal orgStake = stake;
			while (!found && times < maxTimes)
			{
				if(increase)
					stake += increment;
				else
					stake -= increment;

				// When decreasing, the search stops as soon as the stake falls below 2.
				if(stake < 2 && !increase)
				{
					break;
				}
				if (prevStake == stake)
				{
					break;
				}
				if (isTotalStake)
				{
					bet.TotalStake = stake;
					if (NextTotalStakeFound(bet, increase, stake))
						found = true;
				}
				else
				{
					// These setters recalculate, so the check below reads display values for the
					// new stake.
					if (isBack)
						bet.SetMaxStakeOnBet(stake, betNumber);
					else
						bet.SetMaxLiabilityOnBet(stake, betNumber);
					// The rounded display value is compared with the starting stake. For example,
					// with orgStake 100 and increment 1, steps whose rounding still shows 100 are
					// passed over, and the first step that shows more than 100 ends the search.
					if (NextStakeFound(bet, increase, (int)betNumber, isBack, orgStake))
						found = true;
				}
				times++;
			}
			return found;
		}

		private static bool NextStakeFound(BetBase bet, bool increase, int betNumber, bool isBack, decimal orgStake)
		{
			if (isBack)
			{
				if (increase && bet.DisplayStake[betNumber] > orgStake || !increase && bet.DisplayStake[betNumber] < orgStake)
				{
					return true;
				}
			}
			else
			{
				if (increase && bet.DisplayLiability[betNumber] > orgStake || !increase && bet.DisplayLiability[betNumber] < orgStake)
				{
					return true;
				}
			}
			return false;
		}

		private static bool NextTotalStakeFound(BetBase bet, bool increase, decimal stake)
		{
			// Accepted when the bet's value is negative, or when every outcome's ROI is positive
			// for two or three bets. With any other bet count, only the negative-value case
			// applies. The rounded total must also reach the requested stake in the direction of
			// travel.
			if (bet.Value < decimal.Zero ||
				bet.DisplayROI[0] > decimal.Zero && bet.DisplayROI[1] > decimal.Zero && (bet.NrOfBets == 2 || bet.NrOfBets == 3 && bet.DisplayROI[2] > decimal.Zero))
			{
				if (increase && stake <= bet.DisplayTotalStake || !increase && stake >= bet.DisplayTotalStake)
					return true;
			}
			return false;
		}

		private decimal[] m_DisplayROI = new decimal[5];
		public decimal[] DisplayROI
		{
            get { return m_DisplayROI; }
		}

        /// <summary>
        /// ROI is profit converted to base currency over the rounded total, as a percentage to 2
        /// places. For example, a profit of 3 on a total of 100 gives 3.00. It is zero when the
        /// total is not positive.
        /// </summary>
        protected void CalcROIRounded()
        {
            for (int i = 0; i < NrOfBets; i++)
            {
                if (DisplayTotalStake > decimal.Zero)
                    m_DisplayROI[i] = Math.Round((CurrencyConverter.Convert(m_DisplayProfit[i], m_Currency[i], m_BaseCurrency) / DisplayTotalStake * 100), 2);
                else
                    m_DisplayROI[i] = decimal.Zero;
            }
        }

		/// <summary>
		/// Sums the rounded stakes back in base currency, so the total matches what is shown rather
		/// than the unrounded stakes.
		/// </summary>
		protected void CalculateTotalStakeFromDisplayStake()
		{
			m_TotalStake = decimal.Zero;
			m_DisplayTotalStake = decimal.Zero;
			for (int i = 0; i < NrOfBets; i++)
			{
				if (OddsIsBack[i])
				{
					m_DisplayTotalStake += CurrencyConverter.Convert(m_DisplayStake[i], m_Currency[i], m_BaseCurrency);
				}
				else
				{
					m_DisplayTotalStake += CurrencyConverter.Convert(m_DisplayLiability[i], m_Currency[i], m_BaseCurrency);
				}
			}
			m_TotalStake = m_DisplayTotalStake;
            // Uses the finest rounding across all five slots, unused ones included. For example,
            // roundings {5, 5, 1, 1, 1} on two bets round the total to 1.
            m_DisplayTotalStake = StakeCalculator.Round(m_DisplayTotalStake, GetSmallesRounding());
		}


        /// <summary>
        /// Profits are computed from the rounded stakes and liabilities, so they reflect what would
        /// actually be placed. They are then converted back to each bet's currency and rounded to
        /// 0.01.
        /// </summary>
        protected void CalculateProfitsFromDisplayStake(decimal[] odds)
		{
			decimal[] stake = new decimal[NrOfBets];
			decimal[] liability = new decimal[NrOfBets];
			for (int i = 0; i < NrOfBets; i++)
			{
				stake[i] = CurrencyConverter.Convert(m_DisplayStake[i], m_Currency[i], m_BaseCurrency);
                liability[i] = CurrencyConverter.Convert(m_DisplayLiability[i], m_Currency[i], m_BaseCurrency);
			}
            CalculateProfitForGroup(odds, stake, liability, m_Profit);

			for (int i = 0; i < NrOfBets; i++)
			{
				decimal d = CurrencyConverter.Convert(m_Profit[i], m_BaseCurrency, m_Currency[i]);
                m_DisplayProfit[i] = StakeCalculator.Round(d, 0.01m);
			}
		}

        public void ResetTotalStake(decimal value)
        {
            m_TotalStake = value;
        }


		/// <summary>
		/// Returns decimal.MaxValue only if the array is empty; with five slots it returns the
		/// smallest value.
		/// </summary>
		private decimal GetSmallesRounding()
		{
			decimal roundTo = decimal.MaxValue;
			for(int i=0; i<m_Rounding.Length; i++)
			{
				if (m_Rounding[i] < roundTo)
					roundTo = m_Rounding[i];
			}
			return roundTo;
		}

		
		/// <summary>
		/// Reallocating the arrays first keeps their length equal to the current number of odds
		/// entries, even when entries were added or removed.
		/// </summary>
		public void Calculate()
		{
			int len = NrOfBets;
			m_DisplayStake = new decimal[len];
			m_DisplayLiability = new decimal[len];
		    m_DisplayProfit = new decimal[len];
		    m_Profit = new decimal[len];
            m_ProfitRounded = new decimal[len];

			CalculateInternal();

			CalculateDisplayStake(_odds.Select(o => o.Stake).ToArray(), _odds.Select(o => o.Liability).ToArray());
			CalculateTotalStakeFromDisplayStake();
            CalculateProfitsFromDisplayStake(_odds.Select(o => o.OddsForCalculation).ToArray());
			CalcROIRounded();
		}

	}
}
