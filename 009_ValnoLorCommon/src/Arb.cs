/*
 * Computes arbitrage allocations for two or three bets: from odds, back/lay flags, commissions and
 * a market rule it derives the ROI, how to split a total stake or a cap on one bet, and the profit
 * per outcome. Calculate turns each bet into back-equivalent odds, swaps bets 0 and 2 for reversed
 * rules, applies the rule's stake formula, swaps back, splits lay amounts into stake and
 * liability, then rounds into each bet's currency and rebuilds totals, profits and display ROI
 * from the rounded figures. Input setters rerun Calculate while AutoCalculate is on, so
 * m_TotalStake is rewritten on every run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ValnoLor.Common.Constants;
using System.Diagnostics;
using ValnoLor.Calculate.Common;
using ValnoLor.Calculate.Common.Market;
using ValnoLor.Logging;

namespace ValnoLor.Common
{
    /// <summary>
    /// Holds one arbitrage: the bets, the market rule, per-bet rounding units and currencies, an
    /// optional cap on one bet's stake or liability, and the computed results. The per-bet
    /// configuration arrays (rounding, currency, display ROI) have five slots, so at most five bets
    /// fit, while the stake, liability and profit result arrays are reallocated to the bet count on
    /// each Calculate. Amounts kept in plain m_ fields are in the base currency; the display stake,
    /// liability and profit arrays are in each bet's own currency.
    /// </summary>
    [Serializable]
    public class Arb
    {
        /// <summary>
        /// Defaults to true, so a constructor that receives odds already runs Calculate before it
        /// returns.
        /// </summary>
        private bool m_AutoCalculate = true;
        public bool AutoCalculate
        {
            get
            {
                return m_AutoCalculate;
            }
            set
            {
                m_AutoCalculate = value;
                // Switching it on triggers exactly one Calculate. SetMaxStakeOnBet and
                // SetMaxLiabilityOnBet rely on this: they switch it off, change several fields
                // without recalculating, then switch it back on to recalculate once.
                if (m_AutoCalculate)
                    Calculate();
            }
        }

        /// <summary>
        /// Back-equivalent odds from the last Calculate, back in the caller's bet order once
        /// Calculate returns. CalculateForFixedStakes reuses them, so it needs a prior Calculate;
        /// CalculateProfitForGroup also reads its length to decide whether to swap.
        /// </summary>
        private decimal[] localOdds = null;

        /// <summary>
        /// Chooses both the ROI formula and the stake formula; when its Reversed flag is set and
        /// there are more than two bets, bets 0 and 2 are swapped before the formulas run.
        /// </summary>
        private MarketRule m_MarketRule = new MarketRule();

        /// <summary>
        /// Rounding unit per bet for the displayed stake, in that bet's currency; the default 1
        /// means whole units, and a unit below 1 such as 0.01 means decimal places, as worked out
        /// in Round.
        /// </summary>
        private decimal[] m_Rounding = new decimal[] { 1, 1, 1, 1, 1 };

        /// <summary>
        /// Currency every internal amount is kept in: stakes on the bets, m_TotalStake, caps and
        /// m_Profit are all in this currency.
        /// </summary>
        private string m_BaseCurrency = Currency.ReferenceCurrency;
        /// <summary>
        /// Currency of each bet; displayed stakes, liabilities and profits are converted into
        /// these, and caps are converted out of them.
        /// </summary>
        private string[] m_Currency = new string[] { Currency.ReferenceCurrency, Currency.ReferenceCurrency, Currency.ReferenceCurrency, Currency.ReferenceCurrency, Currency.ReferenceCurrency };

        /// <summary>
        /// Stays OddsUtil.NA until the first Calculate, during which the ROI getter throws;
        /// SetInvalidArb stores decimal.MinValue instead, which does not throw.
        /// </summary>
        private decimal m_ROI = OddsUtil.NA;
        /// <summary>
        /// Per-outcome profit as a percentage of the displayed total stake, rounded to two places
        /// by CalcROIRounded; five fixed slots.
        /// </summary>
        private decimal[] m_DisplayROI = new decimal[5];

        /// <summary>
        /// Sum of the amounts really put at risk (back stakes, lay liabilities) in base currency,
        /// rounded to the finest unit found in m_Rounding.
        /// </summary>
        private decimal m_DisplayTotalStake;
        /// <summary>
        /// Reallocated at the start of every Calculate with one zero-filled slot per bet; the same
        /// holds for the liability and profit arrays below.
        /// </summary>
        private decimal[] m_DisplayStake;
        /// <summary>
        /// Rounded to cents whatever the bet's rounding unit.
        /// </summary>
        private decimal[] m_DisplayLiability;
        /// <summary>
        /// Profit if that outcome happens, converted into the bet's currency and rounded to cents.
        /// </summary>
        private decimal[] m_DisplayProfit;

        /// <summary>
        /// Normal splits stakes so every outcome returns the same. The Max flags send all profit to
        /// the flagged outcome while the other outcomes exactly break even; three-way two-flag
        /// combinations are stored as bitwise ORs and tested with masks.
        /// </summary>
        private ArbBetTypeEnum m_ArbBetType = ArbBetTypeEnum.Normal;

        /// <summary>
        /// Working cap used by Calculate, in base currency; zero means no cap. It is reset from
        /// m_MaxStakeSet at the start of each run and then multiplied by (odds - 1) when the capped
        /// bet is a lay.
        /// </summary>
        private decimal m_MaxStake = 0;
        /// <summary>
        /// Index of the capped bet; it is swapped between 0 and 2 while a reversed rule is computed
        /// and swapped back afterwards.
        /// </summary>
        private int m_MaxStakeOnWhichBet = 0;
        // The cap as entered, in base currency, before any lay adjustment in Calculate.
        private decimal m_MaxStakeSet = 0;
        /// <summary>
        /// Cap on one bet's liability in base currency; when positive, all stakes and liabilities
        /// are scaled after the rule formulas so that bet's liability equals it.
        /// </summary>
        private decimal m_MaxLiability = 0;
        /// <summary>
        /// Index of the bet whose liability is capped; only read when m_MaxLiability is positive.
        /// </summary>
        private int m_MaxLiabilityOnWhichBet = 0;

        //TotalStake in base currency
        private decimal m_TotalStake = 100;
        private decimal[] m_StakePercent = new decimal[5];
        /// <summary>
        /// Commission per bet taken from its CommissionOperation, zero when it has none; refreshed
        /// by every Calculate and treated as a percentage by the profit formulas.
        /// </summary>
        private decimal[] m_Commissions = new decimal[5];

        /// <summary>
        /// The bets. Calculate writes Stake, Liability and OddsForCalculation into these entries
        /// and temporarily swaps entries 0 and 2 for reversed rules, so any outside reference to an
        /// entry sees those writes.
        /// </summary>
        private List<IOddsEntityInTheArb> _odds;

        /// <summary>
        /// Back (true) or lay per bet; starts as five true slots and is replaced by SetOdds with
        /// exactly one flag per bet.
        /// </summary>
        private bool[] m_OddsIsBack = new bool[5] { true, true, true, true, true };

        /// <summary>
        /// Convenience overload for raw quoted odds: commission is applied, lay odds converted and
        /// reversed positions swapped inside the full overload, and the arb percentage is
        /// discarded.
        /// </summary>
        public static decimal CalculateROI(decimal[] odds, ArbTypeID arbType, decimal[] commission, bool[] backBookieInfo)
        {
            decimal arbPercent;
            return CalculateROI(odds, arbType, commission, backBookieInfo, false, false, out arbPercent);
        }
        /// <summary>
        /// Returns the ROI in percent as (1 / arbPercent - 1) * 100, where arbPercent is the total
        /// stake needed per unit of guaranteed return, and hands arbPercent back through the out
        /// parameter. Odds and back flags are copied first, so the caller's arrays are not changed.
        /// For ArbTypeID.One with back odds 2.1 and 2.1, arbPercent = 2 / 2.1 ≈ 0.952381, 1 /
        /// 0.952381 = 1.05, giving an ROI of 5. An unknown type returns decimal.MinValue with
        /// arbPercent left at 0.
        /// </summary>
        public static decimal CalculateROI(decimal[] orgOdds, ArbTypeID arbType, decimal[] orgCommission, bool[] orgBackBookieInfo, bool alreadyCorrectlyReversed, bool commissionAlreadyAdded, out decimal arbPercent)
        {
            arbPercent = 0;
            decimal[] odds = new decimal[orgOdds.Length];
            bool[] backBookieInfo = new bool[orgOdds.Length];
            //Nya oddsen, commissionsberäknade
            for (int i = 0; i < orgOdds.Length; i++)
            {
                odds[i] = orgOdds[i];
                backBookieInfo[i] = orgBackBookieInfo[i];

                // Calculate passes true for this flag and for alreadyCorrectlyReversed, because
                // its odds have already had the bet operations applied, lays converted and
                // positions swapped; its null commission array is then never read.
                if (!commissionAlreadyAdded)
                {
                    odds[i] = OddsUtil.AddCommission(odds[i], orgCommission[i], backBookieInfo[i]);
                }
                // Lay odds are converted after commission is added, so every formula below works
                // with back-equivalent prices only.
                if (!alreadyCorrectlyReversed)
                {
                    if (!backBookieInfo[i])
                        odds[i] = OddsUtil.LayToBack(odds[i]);
                }
            }
            //Vänd position 1 och 3 om det behövs
            if (!alreadyCorrectlyReversed)
            {
                // Reversed types swap bets 0 and 2, together with their back flags, so each
                // formula always sees its canonical order; with two odds nothing is swapped.
                if (IsReversed(arbType) && odds.Length > 2)
                {
                    Reverse(ref odds[0], ref odds[2]);
                    Reverse(ref backBookieInfo[0], ref backBookieInfo[2]);
                }
            }
            decimal roundExpr, roundExpr2;

            // Each case sets arbPercent to the sum of the per-bet stake fractions its rule needs.
            // For One through Fifteen, Calculate's matching case splits stakes with the very same
            // fractions, which is why those stakes add up to the total stake.
            switch (arbType)
            {
                case ArbTypeID.One:
                    // Two-way market: the sum of inverse odds. Odds 2.1 and 2.1 give about
                    // 0.952381, an ROI of 5.
                    arbPercent = 1 / odds[0] + 1 / odds[1];
                    break;
                case ArbTypeID.Two:
                    // Three-way market: the sum of inverse odds. Odds 3, 3 and 3 give exactly 1,
                    // so the ROI is 0; anything below 1 is a profit.
                    arbPercent = 1 / odds[0] + 1 / odds[1] + 1 / odds[2];
                    break;
                case ArbTypeID.Three:
                case ArbTypeID.ThreeR:
                    // The third term is bet 1's fraction: in outcome 1 bet 0 is returned in full,
                    // so bet 1 only has to cover (o0 - 1). Odds 2, 3 and 4 give 1/2 + 1/4 + 1/6 ≈
                    // 0.916667 and an ROI of about 9.09.
                    arbPercent = 1 / odds[0] + 1 / odds[2] + (odds[0] - 1) / (odds[1] * odds[0]);
                    break;
                case ArbTypeID.Four:
                case ArbTypeID.FourR:
                    // As Three, but bet 2's fraction is also divided by o0, because in outcome 2
                    // bet 1's full payout is counted alongside bet 2.
                    arbPercent = 1 / odds[0] + 1 / (odds[2] * odds[0]) + (odds[0] - 1) / (odds[1] * odds[0]);
                    break;
                case ArbTypeID.Five:
                case ArbTypeID.FiveR:
                    // Half of bet 0 comes back in outcome 1, so bet 1 only needs to cover (o0 -
                    // 0.5) instead of (o0 - 1).
                    arbPercent = 1 / odds[0] + 1 / odds[2] + (odds[0] - (new decimal(0.5))) / (odds[1] * odds[0]);
                    break;
                case ArbTypeID.Six:
                case ArbTypeID.SixR:
                    // Bet 1 as in Five; bet 2's fraction is halved and divided by o0, the same
                    // coefficient Calculate uses for its stake.
                    arbPercent = 1 / odds[0] + 1 / (2 * odds[0] * odds[2]) + (odds[0] - (new decimal(0.5))) / (odds[1] * odds[0]);
                    break;
                case ArbTypeID.Seven:
                case ArbTypeID.SevenR:
                    // Outcome 1 pays bet 0 as half won and half returned, so bet 1's fraction is
                    // halved compared with Three.
                    arbPercent = 1 / odds[0] + 1 / odds[2] + (odds[0] - 1) / (2 * odds[1] * odds[0]);
                    break;
                case ArbTypeID.Eight:
                case ArbTypeID.EightR:
                    // Bet 1 as in Seven; bet 2's fraction (o0 + 1) / (2 * o2 * o0) is the same
                    // coefficient Calculate uses for bet 2's stake.
                    arbPercent = 1 / odds[0] + (odds[0] - 1) / (2 * odds[0] * odds[1]) + (odds[0] + 1) / (2 * odds[2] * odds[0]);
                    break;
                case ArbTypeID.Nine:
                case ArbTypeID.NineR:
                    // The last term divided by 1/o0 is the betRatio Calculate uses for bet 1's
                    // stake in Nine.
                    arbPercent = 1 / odds[0] + 1 / odds[2] + (2 * odds[0] * odds[2] - 2 * odds[0] - odds[2]) / (2 * odds[0] * odds[1] * odds[2]);
                    break;
                case ArbTypeID.Ten:
                case ArbTypeID.TenR:
                    // The last three terms together equal betRatio / o0 from Calculate's Ten case,
                    // so bet 1's stake carries all three corrections.
                    arbPercent = 1 / odds[0] + 1 / (2 * odds[0] * (odds[2] - 1)) + 1 / odds[1] - 1 / (2 * odds[0] * odds[1]) - 1 / (2 * (odds[2] - 1) * odds[0] * odds[1]);
                    break;
                case ArbTypeID.Eleven:
                case ArbTypeID.ElevenR:
                    // 1/o1 and the two subtracted halves form Calculate's Eleven betRatio / o0;
                    // bets 0 and 2 keep their plain inverse odds.
                    arbPercent = 1 / odds[0] + 1 / odds[1] + 1 / odds[2] - 1 / (2 * odds[0] * odds[1]) - 1 / (2 * odds[2] * odds[1]);
                    break;
                case ArbTypeID.Twelve:
                case ArbTypeID.TwelveR:
                    arbPercent = 1 / odds[0] + 1 / odds[1] + 1 / ((2 * odds[2] - 1) * odds[0]) - 1 / (2 * odds[1] * odds[0]) - 1 / (2 * (2 * odds[2] - 1) * odds[1] * odds[0]);
                    break;
                case ArbTypeID.Thirteen:
                case ArbTypeID.ThirteenR:
                    // The last two terms combine to bet 2's coefficient in Calculate's Thirteen
                    // case: multiplied by o0 * o2 * (o1 + 1), both sides reduce to o0 - o0 * o1 +
                    // 2 * o1.
                    arbPercent = 1 / odds[0] + 2 * (odds[0] - 1) / (odds[0] * (odds[1] + 1)) + 1 / odds[2] - 2 * odds[1] * (odds[0] - 1) / (odds[0] * odds[2] * (odds[1] + 1));
                    break;
                case ArbTypeID.Fourteen:
                case ArbTypeID.FourteenR:
                    arbPercent = 1 / odds[0] + 1 / odds[1] - 1 / (odds[0] * odds[1]) - 1 / (2 * odds[0] * odds[1] * (odds[2] - new decimal(0.5))) + 1 / (odds[0] * (odds[2] - new decimal(0.5)));
                    break;
                case ArbTypeID.Fifteen:
                case ArbTypeID.FifteenR:
                    // Starts from a fixed 0.5 because bet 1's fraction (o0 - 1) / (2 * o0) plus
                    // bet 0's 1/o0 equals 0.5 + 1 / (2 * o0).
                    arbPercent = new decimal(0.5) + 1 / (2 * odds[0]) + 1 / odds[2] - odds[1] * (odds[0] - 1) / (2 * odds[2] * odds[0]);
                    break;

                //For 16, 17, 18, 19 and 20 we need to use mens sana
                case ArbTypeID.Sixteen:
                case ArbTypeID.SixteenR:
                    // The three steps reduce to arbPercent = S / 2, with S the sum of inverse
                    // odds: S - 1, then (2 - S) / S, then 1 / (2 / S). Odds 4, 4 and 4 give S =
                    // 0.75, arbPercent = 0.375 and an ROI of about 166.67.
                    roundExpr = 1 / odds[0] + 1 / odds[1] + 1 / odds[2];
                    arbPercent = roundExpr - (1);
                    arbPercent = (1 - arbPercent) / roundExpr;
                    arbPercent = 1 / (1 + arbPercent);
                    break;
                case ArbTypeID.Seventeen:
                case ArbTypeID.SeventeenR:
                    // Stakes here are in the ratio 1 : roundExpr : roundExpr2, the same ratios
                    // Calculate uses, and the two steps reduce to arbPercent = (1 + roundExpr +
                    // roundExpr2) / (o0 + o1 * roundExpr), the total over what is returned.
                    roundExpr2 = odds[0] / odds[2];
                    roundExpr = (1 + odds[0]) / (2 * odds[1]);
                    arbPercent = ((odds[0] + odds[1] * roundExpr) / ((1 + roundExpr) + roundExpr2)) - 1;
                    arbPercent = 1 / (1 + arbPercent);
                    break;
                case ArbTypeID.Eighteeen:
                case ArbTypeID.EighteeenR:
                    // A fixed value of 2 regardless of the odds, so the ROI for these types always
                    // comes out as -50.
                    arbPercent = 2;
                    break;
                case ArbTypeID.Nineteen:
                case ArbTypeID.NineteenR:
                    // roundExpr = 1 / o1 makes o1 * roundExpr exactly 1, so arbPercent reduces to
                    // (1 + 1/o1 + o0/o2) / (o0 + 1).
                    roundExpr2 = odds[0] / odds[2];
                    roundExpr = 1 / odds[1];
                    arbPercent = (odds[0] + odds[1] * roundExpr) / ((1 + roundExpr) + roundExpr2) - 1;
                    arbPercent = 1 / (1 + arbPercent);
                    break;
                case ArbTypeID.Twenty:
                case ArbTypeID.TwentyR:
                    // Same ratio form as Seventeen and Nineteen; only bet 1's ratio differs, built
                    // from o0 and o2.
                    roundExpr2 = odds[0] / odds[2];
                    roundExpr = ((1 + odds[2]) * odds[0] / (2 * odds[2]) - odds[0]) / odds[1];
                    arbPercent = (odds[0] + odds[1] * roundExpr) / ((1 + roundExpr) + roundExpr2) - 1;
                    arbPercent = 1 / (1 + arbPercent);
                    break;
                default:
                    // Unsupported types stop before the conversion to percent; arbPercent stays at
                    // the 0 it was given.
                    return decimal.MinValue;
            }
            // arbPercent 0.8 gives 25, 1 gives 0, and any value above 1 gives a negative ROI.
            return ((1 / arbPercent) - 1) * 100;
        }
        /// <summary>
        /// True only for the R variants from Three to Twenty; One and Two have no reversed form.
        /// </summary>
        public static bool IsReversed(ArbTypeID arbType)
        {
            return (arbType == ArbTypeID.ThreeR ||
                   arbType == ArbTypeID.FourR ||
                   arbType == ArbTypeID.FiveR ||
                   arbType == ArbTypeID.SixR ||
                   arbType == ArbTypeID.SevenR ||
                   arbType == ArbTypeID.EightR ||
                   arbType == ArbTypeID.NineR ||
                   arbType == ArbTypeID.TenR ||
                   arbType == ArbTypeID.ElevenR ||
                   arbType == ArbTypeID.TwelveR ||
                   arbType == ArbTypeID.ThirteenR ||
                   arbType == ArbTypeID.FourteenR ||
                   arbType == ArbTypeID.FifteenR ||
                   arbType == ArbTypeID.SixteenR ||
                   arbType == ArbTypeID.SeventeenR ||
                   arbType == ArbTypeID.EighteeenR ||
                   arbType == ArbTypeID.NineteenR ||
                   arbType == ArbTypeID.TwentyR);
        }

        /// <summary>
        /// Recomputes every result from _odds, the market rule, the caps and m_TotalStake. The
        /// order matters: operations and lay conversion, the reversal swap, the rule's stake split
        /// on back-equivalent odds, the swap back, the lay stake/liability split, liability-cap
        /// scaling, then rounding; totals, profits and display ROI come from the rounded amounts,
        /// so m_TotalStake ends as the sum of rounded outlays rather than the value set. Invalid
        /// paths only set m_ROI to MinValue, leaving the bets' stakes untouched and the result
        /// arrays zero-filled.
        /// </summary>
        private void Calculate()
        {
            // Result arrays are allocated before any check, so even an invalid arb exposes
            // zero-filled arrays, zero-length when _odds is null.
            int nrOfBets = NrOfBets;
            m_DisplayStake = new decimal[nrOfBets];
            m_DisplayLiability = new decimal[nrOfBets];
            m_DisplayProfit = new decimal[nrOfBets];
            m_Profit = new decimal[nrOfBets];
            m_ProfitRounded = new decimal[nrOfBets];

            if (_odds == null)
            {
                SetInvalidArb();
                return;
            }

            // Restarts from the cap as entered so the lay conversion below is applied once per run
            // instead of compounding on every recalculation.
            m_MaxStake = m_MaxStakeSet;
            for (int i = 0; i < _odds.Count; i++)
            {
                IOddsEntityInTheArb odds = _odds[i];
                if (!odds.Back)
                {
                    // A capped lay bet's cap is read as its lay stake and turned into the
                    // liability it implies from the quoted odds: a cap of 20 on a lay at 3.0
                    // becomes 40.
                    if (m_MaxStake != 0 && m_MaxStakeOnWhichBet == i)
                        m_MaxStake *= (odds.Odds - 1);
                }
                // The lay conversion on the next line reads OddsForCalculation, so it must come
                // after ApplyOperations has run on this bet.
                odds.ApplyOperations();
                if (!odds.Back)
                    odds.OddsForCalculation = OddsUtil.LayToBack(odds.OddsForCalculation);
            }

            // Moves bet 2 into slot 0, and the cap index with it; both are swapped back after the
            // switch, before anything is rounded.
            if (m_MarketRule.Reversed && NrOfBets > 2)
            {
                ReverseOdds();
                ReverseMaxStake();
            }
            // Built after the swap, so localOdds and m_Commissions are in formula order until the
            // swap back below.
            localOdds = _odds.Select(o => o.OddsForCalculation).ToArray();
            m_Commissions = GetCommissonFromOdds(_odds);


            // Each case checks the bet count, stores m_ROI and receives arbPercent
            // (roundedToTenThousand) from CalculateROI, then sets stakes. Dividing the total by
            // arbPercent times each odds-based coefficient makes the stakes sum to m_TotalStake.
            // From Three onwards only the Normal bet type assigns stakes.
            switch (m_MarketRule.ID)
            {
                case ArbTypeID.One:
                    if (this.NrOfBets != 2)
                    {
                        SetInvalidArb();
                        return;
                    }
                    // localOdds already includes commission and lay conversion, so the null
                    // commission array is never read.
                    m_ROI = Arb.CalculateROI(localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out decimal roundedToTenThousand);
                    // A losing arb with a Max type is computed with the opposite side maximised
                    // for this run; the second toggle after the stake code restores the stored
                    // type. With two bets, Max1 becomes Max2 here and Max1 again afterwards.
                    if (m_ROI < 0 && m_ArbBetType != ArbBetTypeEnum.Normal)
                        ToggleMaximation();
                    if (m_ArbBetType == ArbBetTypeEnum.Normal)
                    {
                        if (m_MaxStake == 0)
                        {
                            // Equal-return split: odds 2.1 and 2.1 with a total of 100 give
                            // arbPercent ≈ 0.952381, so each stake is 100 / 2 = 50 and either
                            // outcome returns 105.
                            _odds[0].Stake = m_TotalStake / (roundedToTenThousand * localOdds[0]);
                            _odds[1].Stake = m_TotalStake / (roundedToTenThousand * localOdds[1]);
                        }
                        else
                        {
                            if (m_MaxStakeOnWhichBet == 0)
                            {
                                _odds[0].Stake = m_MaxStake;
                                // The cap fixes the total: a cap of 40 on bet 0 at odds 2.1 gives
                                // 0.952381 * 2.1 * 40 = 80, and bet 1 then gets 40. An index other
                                // than 0 or 1 leaves the stakes unchanged.
                                m_TotalStake = roundedToTenThousand * localOdds[0] * _odds[0].Stake;
                                _odds[1].Stake = m_TotalStake / (roundedToTenThousand * localOdds[1]);
                            }
                            else if (m_MaxStakeOnWhichBet == 1)
                            {
                                _odds[1].Stake = m_MaxStake;
                                m_TotalStake = roundedToTenThousand * localOdds[1] * _odds[1].Stake;
                                _odds[0].Stake = m_TotalStake / (roundedToTenThousand * localOdds[0]);
                            }
                        }
                    }
                    else if (m_ArbBetType == ArbBetTypeEnum.Max1)
                    {
                        if (m_MaxStake == 0)
                        {
                            // Bet 1 gets just enough to return the total, so outcome 1 breaks even
                            // and all profit lands on bet 0: a total of 100 with bet 1 at odds 2.5
                            // gives 40 on bet 1 and 60 on bet 0.
                            _odds[1].Stake = m_TotalStake / localOdds[1];
                            _odds[0].Stake = m_TotalStake - _odds[1].Stake;
                        }
                        else
                        {
                            if (m_MaxStakeOnWhichBet == 0)
                            {
                                _odds[0].Stake = m_MaxStake;
                                // Bet 1 is sized so its winnings cover bet 0, keeping outcome 1 at
                                // break-even: 60 on bet 0 with bet 1 at odds 2.5 gives 40.
                                _odds[1].Stake = _odds[0].Stake / (localOdds[1] - 1);
                                m_TotalStake = _odds[0].Stake + _odds[1].Stake;
                            }
                            else if (m_MaxStakeOnWhichBet == 1)
                            {
                                _odds[1].Stake = m_MaxStake;
                                // The inverse of the branch above: 40 on bet 1 at odds 2.5
                                // requires 60 on bet 0.
                                _odds[0].Stake = _odds[1].Stake * (localOdds[1] - 1);
                                m_TotalStake = _odds[0].Stake + _odds[1].Stake;
                            }
                        }
                    }
                    else if (m_ArbBetType == ArbBetTypeEnum.Max2)
                    {
                        if (m_MaxStake == 0)
                        {
                            // Mirror of Max1: bet 0 returns exactly the total and the remainder
                            // goes on bet 1.
                            _odds[0].Stake = m_TotalStake / localOdds[0];
                            _odds[1].Stake = m_TotalStake - _odds[0].Stake;
                        }
                        else
                        {
                            if (m_MaxStakeOnWhichBet == 0)
                            {
                                _odds[0].Stake = m_MaxStake;
                                // Bet 1 equals bet 0's net winnings, so outcome 0 returns exactly
                                // what was staked in total.
                                _odds[1].Stake = _odds[0].Stake * (localOdds[0] - 1);
                                m_TotalStake = _odds[0].Stake + _odds[1].Stake;
                            }
                            else if (m_MaxStakeOnWhichBet == 1)
                            {
                                _odds[1].Stake = m_MaxStake;
                                // Inverse of the branch above: bet 0 is bet 1 divided by bet 0's
                                // net odds.
                                _odds[0].Stake = _odds[1].Stake / (localOdds[0] - 1);
                                m_TotalStake = _odds[0].Stake + _odds[1].Stake;
                            }
                        }
                    }
                    // Second toggle, undoing the first, so m_ArbBetType ends as the caller set it
                    // even though this run used the complement.
                    if (m_ROI < 0)
                    {
                        if (m_ArbBetType != ArbBetTypeEnum.Normal)
                            ToggleMaximation();
                    }
                    break;
                case ArbTypeID.Two:
                    // Two is a three-way market; any other bet count is invalid.
                    if (localOdds.Length != 3)
                    {
                        SetInvalidArb();
                        return;
                    }
                    m_ROI = Arb.CalculateROI(localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out roundedToTenThousand);
                    if (m_ROI < 0 && m_ArbBetType != ArbBetTypeEnum.Normal)
                        ToggleMaximation();
                    if (m_ArbBetType == ArbBetTypeEnum.Normal)
                    {
                        if (m_MaxStake == 0)
                        {
                            // The same equal-return split as One, over three outcomes.
                            _odds[0].Stake = m_TotalStake / (roundedToTenThousand * localOdds[0]);
                            _odds[1].Stake = m_TotalStake / (roundedToTenThousand * localOdds[1]);
                            _odds[2].Stake = m_TotalStake / (roundedToTenThousand * localOdds[2]);
                        }
                        else
                        {
                            if (m_MaxStakeOnWhichBet == 0)
                            {
                                _odds[0].Stake = m_MaxStake;
                                m_TotalStake = roundedToTenThousand * localOdds[0] * _odds[0].Stake;
                                _odds[1].Stake = m_TotalStake / (roundedToTenThousand * localOdds[1]);
                                _odds[2].Stake = m_TotalStake / (roundedToTenThousand * localOdds[2]);
                            }
                            else if (m_MaxStakeOnWhichBet == 1)
                            {
                                _odds[1].Stake = m_MaxStake;
                                m_TotalStake = roundedToTenThousand * localOdds[1] * _odds[1].Stake;
                                _odds[0].Stake = m_TotalStake / (roundedToTenThousand * localOdds[0]);
                                _odds[2].Stake = m_TotalStake / (roundedToTenThousand * localOdds[2]);
                            }
                            else if (m_MaxStakeOnWhichBet == 2)
                            {
                                _odds[2].Stake = m_MaxStake;
                                m_TotalStake = roundedToTenThousand * localOdds[2] * _odds[2].Stake;
                                _odds[0].Stake = m_TotalStake / (roundedToTenThousand * localOdds[0]);
                                _odds[1].Stake = m_TotalStake / (roundedToTenThousand * localOdds[1]);
                            }
                        }
                    }
                    else if (m_ArbBetType == ArbBetTypeEnum.Max1 || m_ArbBetType == ArbBetTypeEnum.Max2 || m_ArbBetType == ArbBetTypeEnum.Max3)
                    {
                        // A single Max flag: the two other outcomes break even and the flagged one
                        // takes the rest of the total.
                        CalcStakesThreewayOneSideMaxed(localOdds, m_ArbBetType, m_MaxStakeOnWhichBet);
                    }
                    else if ((m_ArbBetType & ArbBetTypeEnum.Max1) == ArbBetTypeEnum.Max1 && (m_ArbBetType & ArbBetTypeEnum.Max2) == ArbBetTypeEnum.Max2)
                    {
                        // The third argument names the bet that only breaks even; the first two
                        // are the maxed pair.
                        CalcStakesThreewayTwoSidesMaxed(localOdds, BetNumberEnum.One, BetNumberEnum.Two, BetNumberEnum.Three);
                    }
                    else if ((m_ArbBetType & ArbBetTypeEnum.Max1) == ArbBetTypeEnum.Max1 && (m_ArbBetType & ArbBetTypeEnum.Max3) == ArbBetTypeEnum.Max3)
                    {
                        CalcStakesThreewayTwoSidesMaxed(localOdds, BetNumberEnum.One, BetNumberEnum.Three, BetNumberEnum.Two);
                    }
                    else if ((m_ArbBetType & ArbBetTypeEnum.Max2) == ArbBetTypeEnum.Max2 && (m_ArbBetType & ArbBetTypeEnum.Max3) == ArbBetTypeEnum.Max3)
                    {
                        CalcStakesThreewayTwoSidesMaxed(localOdds, BetNumberEnum.Two, BetNumberEnum.Three, BetNumberEnum.One);
                    }
                    // Second toggle, undoing the first; for three bets a pair maps to the single
                    // remaining flag and back again.
                    if (m_ROI < 0)
                    {
                        if (m_ArbBetType != ArbBetTypeEnum.Normal)
                            ToggleMaximation();
                    }
                    break;
                case ArbTypeID.Three:
                case ArbTypeID.ThreeR:
                    if (localOdds.Length != 3)
                    {
                        SetInvalidArb();
                        return;
                    }

                    // m_ROI is stored whatever the bet type, but only Normal assigns stakes in
                    // this and the following rules; for other types the stakes already on the bets
                    // stay as they are.
                    m_ROI = Arb.CalculateROI(localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out roundedToTenThousand);

                    if (m_ArbBetType == ArbBetTypeEnum.Normal)
                    {
                        // Each cap branch solves the matching stake formula below for the total,
                        // so the capped bet comes out at exactly the cap. A cap index other than
                        // 0, 1 or 2 leaves the total unchanged.
                        if (m_MaxStake != 0)
                        {
                            if (m_MaxStakeOnWhichBet == 0)
                            {
                                m_TotalStake = m_MaxStake * roundedToTenThousand * localOdds[0];
                            }
                            else if (m_MaxStakeOnWhichBet == 1)
                            {
                                // Bet 1's formula divides by (o0 - 1), so this branch needs
                                // odds[0] above 1.
                                m_TotalStake = m_MaxStake * (roundedToTenThousand * localOdds[0] * localOdds[1]) / (localOdds[0] - 1);
                            }
                            else if (m_MaxStakeOnWhichBet == 2)
                            {
                                m_TotalStake = m_MaxStake * roundedToTenThousand * localOdds[2];
                            }
                        }
                        // With odds 2, 3 and 4 and a total of 100: arbPercent ≈ 0.916667 and the
                        // stakes are about 54.55, 18.18 and 27.27, summing to 100. Outcome 1
                        // returns 3 * 18.18 plus bet 0 given back, about 109.09, the same as 2 *
                        // 54.55 and 4 * 27.27.
                        _odds[0].Stake = m_TotalStake / (roundedToTenThousand * localOdds[0]);
                        _odds[1].Stake = m_TotalStake * (localOdds[0] - 1) / (roundedToTenThousand * localOdds[0] * localOdds[1]);
                        _odds[2].Stake = m_TotalStake / (roundedToTenThousand * localOdds[2]);
                    }

                    break;
                case ArbTypeID.Four:
                case ArbTypeID.FourR:
                    if (localOdds.Length != 3)
                    {
                        SetInvalidArb();
                        return;
                    }

                    m_ROI = Arb.CalculateROI(localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out roundedToTenThousand);

                    if (m_ArbBetType == ArbBetTypeEnum.Normal)
                    {
                        if (m_MaxStake != 0)
                        {
                            if (m_MaxStakeOnWhichBet == 0)
                            {
                                m_TotalStake = m_MaxStake * roundedToTenThousand * localOdds[0];
                            }
                            else if (m_MaxStakeOnWhichBet == 1)
                            {
                                m_TotalStake = m_MaxStake * (roundedToTenThousand * localOdds[0] * localOdds[1]) / (localOdds[0] - 1);
                            }
                            else if (m_MaxStakeOnWhichBet == 2)
                            {
                                // Bet 2's stake carries the extra factor odds[0], so the cap is
                                // multiplied by it as well.
                                m_TotalStake = m_MaxStake * (roundedToTenThousand * localOdds[2] * localOdds[0]);
                            }
                        }
                        _odds[0].Stake = m_TotalStake / (roundedToTenThousand * localOdds[0]);
                        _odds[1].Stake = m_TotalStake * (localOdds[0] - 1) / (roundedToTenThousand * localOdds[0] * localOdds[1]);
                        // Divided by odds[0] too, matching the arbPercent term 1 / (odds[2] *
                        // odds[0]); in outcome 2 bet 1's payout makes up the rest.
                        _odds[2].Stake = m_TotalStake / (roundedToTenThousand * localOdds[2] * localOdds[0]);
                    }

                    break;
                case ArbTypeID.Five:
                case ArbTypeID.FiveR:
                    if (localOdds.Length != 3)
                    {
                        SetInvalidArb();
                        return;
                    }

                    m_ROI = Arb.CalculateROI(localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out roundedToTenThousand);

                    if (m_ArbBetType == ArbBetTypeEnum.Normal)
                    {
                        if (m_MaxStake != 0)
                        {
                            if (m_MaxStakeOnWhichBet == 0)
                            {
                                m_TotalStake = m_MaxStake * roundedToTenThousand * localOdds[0];
                            }
                            else if (m_MaxStakeOnWhichBet == 1)
                            {
                                // Bet 1's coefficient uses (o0 - 0.5) because half of bet 0 is
                                // returned in outcome 1.
                                m_TotalStake = m_MaxStake * (roundedToTenThousand * localOdds[0] * localOdds[1]) / (localOdds[0] - new decimal(0.5));
                            }
                            else if (m_MaxStakeOnWhichBet == 2)
                            {
                                m_TotalStake = m_MaxStake * roundedToTenThousand * localOdds[2];
                            }
                        }
                        _odds[0].Stake = m_TotalStake / (roundedToTenThousand * localOdds[0]);
                        // With odds 2, 3 and 4: arbPercent = 0.5 + 0.25 + 1.5 / 6 = 1, so there is
                        // no profit and a total of 100 splits as 50, 25 and 25.
                        _odds[1].Stake = m_TotalStake * (localOdds[0] - new decimal(0.5)) / (roundedToTenThousand * localOdds[0] * localOdds[1]);
                        _odds[2].Stake = m_TotalStake / (roundedToTenThousand * localOdds[2]);
                    }
                    break;
                case ArbTypeID.Six:
                case ArbTypeID.SixR:
                    if (localOdds.Length != 3)
                    {
                        SetInvalidArb();
                        return;
                    }

                    m_ROI = Arb.CalculateROI(localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out roundedToTenThousand);

                    if (m_ArbBetType == ArbBetTypeEnum.Normal)
                    {
                        if (m_MaxStake != 0)
                        {
                            if (m_MaxStakeOnWhichBet == 0)
                            {
                                m_TotalStake = m_MaxStake * roundedToTenThousand * localOdds[0];
                            }
                            else if (m_MaxStakeOnWhichBet == 1)
                            {
                                m_TotalStake = m_MaxStake * (roundedToTenThousand * localOdds[0] * localOdds[1]) / (localOdds[0] - new decimal(0.5));
                            }
                            else if (m_MaxStakeOnWhichBet == 2)
                            {
                                // Bet 2's coefficient is 1 / (2 * o0 * o2), so the cap is
                                // multiplied by its inverse.
                                m_TotalStake = m_MaxStake * 2 * roundedToTenThousand * localOdds[0] * localOdds[2];
                            }
                        }
                        _odds[0].Stake = m_TotalStake / (roundedToTenThousand * localOdds[0]);
                        _odds[1].Stake = m_TotalStake * (localOdds[0] - new decimal(0.5)) / (roundedToTenThousand * localOdds[0] * localOdds[1]);
                        // Bet 2 is halved and divided by odds[0], matching its term in
                        // CalculateROI's Six case.
                        _odds[2].Stake = m_TotalStake / (2 * roundedToTenThousand * localOdds[0] * localOdds[2]);
                    }
                    break;
                case ArbTypeID.Seven:
                case ArbTypeID.SevenR:
                    if (localOdds.Length != 3)
                    {
                        SetInvalidArb();
                        return;
                    }

                    m_ROI = Arb.CalculateROI(localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out roundedToTenThousand);

                    if (m_ArbBetType == ArbBetTypeEnum.Normal)
                    {
                        if (m_MaxStake != 0)
                        {
                            if (m_MaxStakeOnWhichBet == 0)
                            {
                                m_TotalStake = m_MaxStake * roundedToTenThousand * localOdds[0];
                            }
                            else if (m_MaxStakeOnWhichBet == 1)
                            {
                                // The factor 2 mirrors the halved coefficient of bet 1 in this
                                // rule.
                                m_TotalStake = m_MaxStake * (2 * roundedToTenThousand * localOdds[0] * localOdds[1]) / (localOdds[0] - 1);
                            }
                            else if (m_MaxStakeOnWhichBet == 2)
                            {
                                m_TotalStake = m_MaxStake * roundedToTenThousand * localOdds[2];
                            }
                        }
                        _odds[0].Stake = m_TotalStake / (roundedToTenThousand * localOdds[0]);
                        // Bet 1 is half the Three stake because outcome 1 also pays bet 0 as half
                        // won, half returned.
                        _odds[1].Stake = m_TotalStake * (localOdds[0] - 1) / (2 * roundedToTenThousand * localOdds[0] * localOdds[1]);
                        _odds[2].Stake = m_TotalStake / (roundedToTenThousand * localOdds[2]);
                    }
                    break;
                case ArbTypeID.Eight:
                case ArbTypeID.EightR:
                    if (localOdds.Length != 3)
                    {
                        SetInvalidArb();
                        return;
                    }

                    m_ROI = Arb.CalculateROI(localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out roundedToTenThousand);

                    if (m_ArbBetType == ArbBetTypeEnum.Normal)
                    {
                        if (m_MaxStake != 0)
                        {
                            if (m_MaxStakeOnWhichBet == 0)
                            {
                                m_TotalStake = m_MaxStake * roundedToTenThousand * localOdds[0];
                            }
                            else if (m_MaxStakeOnWhichBet == 1)
                            {
                                m_TotalStake = m_MaxStake * (2 * roundedToTenThousand * localOdds[0] * localOdds[1]) / (localOdds[0] - 1);
                            }
                            else if (m_MaxStakeOnWhichBet == 2)
                            {
                                // Solves bet 2's coefficient (o0 + 1) / (2 * arbPercent * o0 * o2)
                                // for the total.
                                m_TotalStake = m_MaxStake * (2 * roundedToTenThousand * localOdds[0] * localOdds[2]) / (localOdds[0] + 1);
                            }
                        }
                        _odds[0].Stake = m_TotalStake / (roundedToTenThousand * localOdds[0]);
                        _odds[1].Stake = m_TotalStake * (localOdds[0] - 1) / (2 * roundedToTenThousand * localOdds[0] * localOdds[1]);
                        // Bet 2's stake uses the same (o0 + 1) / (2 * o0 * o2) coefficient as
                        // CalculateROI's Eight case.
                        _odds[2].Stake = m_TotalStake * (localOdds[0] + 1) / (2 * roundedToTenThousand * localOdds[0] * localOdds[2]);
                    }
                    break;
                case ArbTypeID.Nine:
                case ArbTypeID.NineR:
                    if (localOdds.Length != 3)
                    {
                        SetInvalidArb();
                        return;
                    }

                    m_ROI = Arb.CalculateROI(localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out roundedToTenThousand);
                    // betRatio is o0 times the third arbPercent term for Nine, so bet 1's stake T
                    // * betRatio / (arbPercent * o0) together with bets 0 and 2 sums to T. It is
                    // computed before the bet-type check but only read in the Normal branch.
                    decimal betRatio = (2 * localOdds[0] * localOdds[2] - 2 * localOdds[0] - localOdds[2]) / (2 * localOdds[1] * localOdds[2]);

                    if (m_ArbBetType == ArbBetTypeEnum.Normal)
                    {
                        if (m_MaxStake != 0)
                        {
                            if (m_MaxStakeOnWhichBet == 0)
                            {
                                m_TotalStake = m_MaxStake * roundedToTenThousand * localOdds[0];
                            }
                            else if (m_MaxStakeOnWhichBet == 1)
                            {
                                // Dividing by betRatio inverts bet 1's stake formula; a betRatio
                                // of zero cannot be capped this way.
                                m_TotalStake = m_MaxStake * roundedToTenThousand * localOdds[0] / betRatio;
                            }
                            else if (m_MaxStakeOnWhichBet == 2)
                            {
                                m_TotalStake = m_MaxStake * roundedToTenThousand * localOdds[2];
                            }
                        }
                        _odds[0].Stake = m_TotalStake / (roundedToTenThousand * localOdds[0]);
                        _odds[1].Stake = m_TotalStake * betRatio / (roundedToTenThousand * localOdds[0]);
                        _odds[2].Stake = m_TotalStake / (roundedToTenThousand * localOdds[2]);
                    }
                    break;
                case ArbTypeID.Ten:
                case ArbTypeID.TenR:
                    if (localOdds.Length != 3)
                    {
                        SetInvalidArb();
                        return;
                    }

                    m_ROI = Arb.CalculateROI(localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out roundedToTenThousand);

                    if (m_ArbBetType == ArbBetTypeEnum.Normal)
                    {
                        // betRatio / o0 equals the last three arbPercent terms for Ten together,
                        // so the three stakes still add up to the total.
                        betRatio = (localOdds[0] - new decimal(0.5) - 1 / (2 * (localOdds[2] - 1))) / localOdds[1];

                        if (m_MaxStake != 0)
                        {
                            if (m_MaxStakeOnWhichBet == 0)
                            {
                                m_TotalStake = m_MaxStake * roundedToTenThousand * localOdds[0];
                            }
                            else if (m_MaxStakeOnWhichBet == 1)
                            {
                                m_TotalStake = m_MaxStake * roundedToTenThousand * localOdds[0] / betRatio;
                            }
                            else if (m_MaxStakeOnWhichBet == 2)
                            {
                                m_TotalStake = m_MaxStake * roundedToTenThousand * localOdds[0] * 2 * (localOdds[2] - 1);
                            }
                        }
                        _odds[0].Stake = m_TotalStake / (roundedToTenThousand * localOdds[0]);
                        _odds[1].Stake = m_TotalStake * betRatio / (roundedToTenThousand * localOdds[0]);
                        _odds[2].Stake = m_TotalStake / (roundedToTenThousand * localOdds[0] * 2 * (localOdds[2] - 1)); ;
                    }
                    break;
                case ArbTypeID.Eleven:
                case ArbTypeID.ElevenR:
                    if (localOdds.Length != 3)
                    {
                        SetInvalidArb();
                        return;
                    }

                    m_ROI = Arb.CalculateROI(localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out roundedToTenThousand);

                    if (m_ArbBetType == ArbBetTypeEnum.Normal)
                    {
                        // betRatio / o0 here is 1/o1 - 1/(2 * o0 * o1) - 1/(2 * o1 * o2), the part
                        // of Eleven's arbPercent that belongs to bet 1.
                        betRatio = (localOdds[0] - new decimal(0.5) - localOdds[0] / (2 * localOdds[2])) / localOdds[1];

                        if (m_MaxStake != 0)
                        {
                            if (m_MaxStakeOnWhichBet == 0)
                            {
                                m_TotalStake = m_MaxStake * roundedToTenThousand * localOdds[0];
                            }
                            else if (m_MaxStakeOnWhichBet == 1)
                            {
                                m_TotalStake = m_MaxStake * roundedToTenThousand * localOdds[0] / betRatio;
                            }
                            else if (m_MaxStakeOnWhichBet == 2)
                            {
                                m_TotalStake = m_MaxStake * roundedToTenThousand * localOdds[2];
                            }
                        }
                        _odds[0].Stake = m_TotalStake / (roundedToTenThousand * localOdds[0]);
                        _odds[1].Stake = m_TotalStake * betRatio / (roundedToTenThousand * localOdds[0]);
                        _odds[2].Stake = m_TotalStake / (roundedToTenThousand * localOdds[2]);
                    }
                    break;
                case ArbTypeID.Twelve:
                case ArbTypeID.TwelveR:
                    if (localOdds.Length != 3)
                    {
                        SetInvalidArb();
                        return;
                    }
                    m_ROI = Arb.CalculateROI(localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out roundedToTenThousand);

                    if (m_ArbBetType == ArbBetTypeEnum.Normal)
                    {
                        // betRatio / o0 matches the three Twelve arbPercent terms that involve
                        // odds[1]; bet 2 keeps the coefficient 1 / (o0 * (2 * o2 - 1)).
                        betRatio = (localOdds[0] - new decimal(0.5) - 1 / (2 * (2 * localOdds[2] - 1))) / localOdds[1];

                        if (m_MaxStake != 0)
                        {
                            if (m_MaxStakeOnWhichBet == 0)
                            {
                                m_TotalStake = m_MaxStake * roundedToTenThousand * localOdds[0];
                            }
                            else if (m_MaxStakeOnWhichBet == 1)
                            {
                                m_TotalStake = m_MaxStake * (roundedToTenThousand * localOdds[0]) / betRatio;
                            }
                            else if (m_MaxStakeOnWhichBet == 2)
                            {
                                m_TotalStake = m_MaxStake * (roundedToTenThousand * localOdds[0] * (2 * localOdds[2] - 1));
                            }
                        }
                        _odds[0].Stake = m_TotalStake / (roundedToTenThousand * localOdds[0]);
                        _odds[1].Stake = m_TotalStake * betRatio / (roundedToTenThousand * localOdds[0]);
                        _odds[2].Stake = m_TotalStake / (roundedToTenThousand * localOdds[0] * (2 * localOdds[2] - 1));
                    }
                    break;
                case ArbTypeID.Thirteen:
                case ArbTypeID.ThirteenR:
                    if (localOdds.Length != 3)
                    {
                        SetInvalidArb();
                        return;
                    }

                    m_ROI = Arb.CalculateROI(localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out roundedToTenThousand);

                    if (m_ArbBetType == ArbBetTypeEnum.Normal)
                    {
                        if (m_MaxStake != 0)
                        {
                            if (m_MaxStakeOnWhichBet == 0)
                            {
                                m_TotalStake = m_MaxStake * roundedToTenThousand * localOdds[0];
                            }
                            else if (m_MaxStakeOnWhichBet == 1)
                            {
                                // Solves bet 1's coefficient 2 * (o0 - 1) / (o0 * (o1 + 1)) for
                                // the total.
                                m_TotalStake = m_MaxStake * (roundedToTenThousand * localOdds[0] * (localOdds[1] + 1)) / (2 * (localOdds[0] - 1));
                            }
                            else if (m_MaxStakeOnWhichBet == 2)
                            {
                                m_TotalStake = m_MaxStake * (roundedToTenThousand * localOdds[0] * (localOdds[1] + 1) * localOdds[2]) / ((localOdds[1] + 1) + (localOdds[0] - 1) * (1 - localOdds[1]));
                            }
                        }
                        _odds[0].Stake = m_TotalStake / (roundedToTenThousand * localOdds[0]);
                        _odds[1].Stake = m_TotalStake * 2 * (localOdds[0] - 1) / (roundedToTenThousand * localOdds[0] * (localOdds[1] + 1));
                        // Bet 2's coefficient equals the last two Thirteen arbPercent terms:
                        // multiplied by o0 * o2 * (o1 + 1), both reduce to o0 - o0 * o1 + 2 * o1.
                        _odds[2].Stake = m_TotalStake * ((localOdds[1] + 1) + (localOdds[0] - 1) * (1 - localOdds[1])) / (roundedToTenThousand * localOdds[0] * (localOdds[1] + 1) * localOdds[2]);
                    }
                    break;
                case ArbTypeID.Fourteen:
                case ArbTypeID.FourteenR:
                    if (localOdds.Length != 3)
                    {
                        SetInvalidArb();
                        return;
                    }

                    m_ROI = Arb.CalculateROI(localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out roundedToTenThousand);

                    if (m_ArbBetType == ArbBetTypeEnum.Normal)
                    {
                        // betRatio / o0 equals 1/o1 - 1/(o0 * o1) - 1/(2 * o0 * o1 * (o2 - 0.5)),
                        // the Fourteen arbPercent terms belonging to bet 1.
                        betRatio = (localOdds[0] - 1 - 1 / (2 * (localOdds[2] - new decimal(0.5)))) / localOdds[1];

                        if (m_MaxStake != 0)
                        {
                            if (m_MaxStakeOnWhichBet == 0)
                            {
                                m_TotalStake = m_MaxStake * roundedToTenThousand * localOdds[0];
                            }
                            else if (m_MaxStakeOnWhichBet == 1)
                            {
                                m_TotalStake = m_MaxStake * (roundedToTenThousand * localOdds[0]) / betRatio;
                            }
                            else if (m_MaxStakeOnWhichBet == 2)
                            {
                                m_TotalStake = m_MaxStake * (roundedToTenThousand * localOdds[0] * (localOdds[2] - new decimal(0.5)));
                            }
                        }
                        _odds[0].Stake = m_TotalStake / (roundedToTenThousand * localOdds[0]);
                        _odds[1].Stake = m_TotalStake * betRatio / (roundedToTenThousand * localOdds[0]);
                        _odds[2].Stake = m_TotalStake / (roundedToTenThousand * localOdds[0] * (localOdds[2] - new decimal(0.5)));
                    }
                    break;
                case ArbTypeID.Fifteen:
                case ArbTypeID.FifteenR:
                    if (localOdds.Length != 3)
                    {
                        SetInvalidArb();
                        return;
                    }

                    m_ROI = Arb.CalculateROI(localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out roundedToTenThousand);

                    if (m_ArbBetType == ArbBetTypeEnum.Normal)
                    {
                        // Here betRatio belongs to bet 2, not bet 1; betRatio / o0 equals the last
                        // two Fifteen arbPercent terms, while bet 1's coefficient is (o0 - 1) / (2
                        // * o0).
                        betRatio = (2 * localOdds[0] - localOdds[1] * (localOdds[0] - 1)) / (2 * localOdds[2]);
                        if (m_MaxStake != 0)
                        {
                            if (m_MaxStakeOnWhichBet == 0)
                            {
                                m_TotalStake = m_MaxStake * roundedToTenThousand * localOdds[0];
                            }
                            else if (m_MaxStakeOnWhichBet == 1)
                            {
                                m_TotalStake = m_MaxStake * 2 * roundedToTenThousand * localOdds[0] / (localOdds[0] - 1);
                            }
                            else if (m_MaxStakeOnWhichBet == 2)
                            {
                                m_TotalStake = m_MaxStake * roundedToTenThousand * localOdds[0] / betRatio;
                            }
                        }
                        _odds[0].Stake = m_TotalStake / (roundedToTenThousand * localOdds[0]);
                        _odds[1].Stake = m_TotalStake * (localOdds[0] - 1) / (2 * roundedToTenThousand * localOdds[0]);
                        _odds[2].Stake = m_TotalStake * betRatio / (roundedToTenThousand * localOdds[0]);
                    }
                    break;
                case ArbTypeID.Sixteen:
                case ArbTypeID.SixteenR:
                    if (localOdds.Length != 3)
                    {
                        SetInvalidArb();
                        return;
                    }

                    m_ROI = Arb.CalculateROI(localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out roundedToTenThousand);

                    if (m_ArbBetType == ArbBetTypeEnum.Normal)
                    {
                        // A plain sum of inverse odds rather than arbPercent, so this rule splits
                        // the total for equal returns and ignores any cap.
                        decimal tta = 1 / localOdds[0] + 1 / localOdds[1] + 1 / localOdds[2];
                        _odds[0].Stake = m_TotalStake / (tta * localOdds[0]);
                        _odds[1].Stake = m_TotalStake / (tta * localOdds[1]);
                        _odds[2].Stake = m_TotalStake / (tta * localOdds[2]);
                    }
                    break;
                case ArbTypeID.Seventeen:
                case ArbTypeID.SeventeenR:
                    if (localOdds.Length != 3)
                    {
                        SetInvalidArb();
                        return;
                    }

                    m_ROI = Arb.CalculateROI(localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out roundedToTenThousand);

                    if (m_ArbBetType == ArbBetTypeEnum.Normal)
                    {
                        // Stakes are in the ratio 1 : betRatio : betRatio2 relative to bet 0 and
                        // are scaled to sum to the total. Odds 2, 3 and 4 give betRatio = 3 / 6 =
                        // 0.5 and betRatio2 = 0.5, so a total of 100 splits as 50, 25 and 25.
                        betRatio = (1 + localOdds[0]) / (2 * localOdds[1]);
                        decimal betRatio2 = localOdds[0] / localOdds[2];
                        if (m_MaxStake != 0)
                        {
                            if (m_MaxStakeOnWhichBet == 0)
                            {
                                m_TotalStake = m_MaxStake * (1 + betRatio + betRatio2);
                            }
                            else if (m_MaxStakeOnWhichBet == 1)
                            {
                                m_TotalStake = m_MaxStake * (1 + betRatio + betRatio2) / betRatio;
                            }
                            else if (m_MaxStakeOnWhichBet == 2)
                            {
                                m_TotalStake = m_MaxStake * (1 + betRatio + betRatio2) / betRatio2;
                            }
                        }
                        // A cap on bet i sets the total to the cap times the ratio sum divided by
                        // bet i's ratio, so these lines reproduce the cap exactly.
                        _odds[0].Stake = m_TotalStake / (1 + betRatio + betRatio2);
                        _odds[1].Stake = betRatio * m_TotalStake / (1 + betRatio + betRatio2);
                        _odds[2].Stake = betRatio2 * m_TotalStake / (1 + betRatio + betRatio2);
                    }
                    break;
                case ArbTypeID.Eighteeen:
                case ArbTypeID.EighteeenR:
                    if (localOdds.Length != 3)
                    {
                        SetInvalidArb();
                        return;
                    }

                    // Only the ROI is stored for this rule; no stakes are assigned.
                    m_ROI = Arb.CalculateROI(localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out roundedToTenThousand);

                    break;
                case ArbTypeID.Nineteen:
                case ArbTypeID.NineteenR:
                    if (localOdds.Length != 3)
                    {
                        SetInvalidArb();
                        return;
                    }

                    m_ROI = Arb.CalculateROI(localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out roundedToTenThousand);

                    if (m_ArbBetType == ArbBetTypeEnum.Normal)
                    {
                        // betRatio = 1 / odds[1], so bet 1 always returns exactly bet 0's stake
                        // when it wins.
                        decimal betRatio2 = (localOdds[0]) / (localOdds[2]);
                        betRatio = 1 / (localOdds[1]);
                        if (m_MaxStake != 0)
                        {
                            if (m_MaxStakeOnWhichBet == 0)
                            {
                                m_TotalStake = m_MaxStake * (1 + betRatio + betRatio2);
                            }
                            else if (m_MaxStakeOnWhichBet == 1)
                            {
                                m_TotalStake = m_MaxStake * (1 + betRatio + betRatio2) / betRatio;
                            }
                            else if (m_MaxStakeOnWhichBet == 2)
                            {
                                m_TotalStake = m_MaxStake * (1 + betRatio + betRatio2) / betRatio2;
                            }
                        }
                        _odds[0].Stake = m_TotalStake / (1 + betRatio + betRatio2);
                        _odds[1].Stake = betRatio * m_TotalStake / (1 + betRatio + betRatio2);
                        _odds[2].Stake = betRatio2 * m_TotalStake / (1 + betRatio + betRatio2);
                    }
                    break;
                case ArbTypeID.Twenty:
                case ArbTypeID.TwentyR:
                    if (localOdds.Length != 3)
                    {
                        SetInvalidArb();
                        return;
                    }
                    m_ROI = Arb.CalculateROI(localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out roundedToTenThousand);

                    if (m_ArbBetType == ArbBetTypeEnum.Normal)
                    {
                        decimal betRatio2 = (localOdds[0]) / (localOdds[2]);
                        // Same ratio scheme as Seventeen; bet 1's ratio is built from odds[0] and
                        // odds[2] before dividing by odds[1].
                        betRatio = (((1 + localOdds[2]) * localOdds[0]) / (2 * localOdds[2]) - localOdds[0]) / localOdds[1];
                        if (m_MaxStake != 0)
                        {
                            if (m_MaxStakeOnWhichBet == 0)
                            {
                                m_TotalStake = m_MaxStake * (1 + betRatio + betRatio2);
                            }
                            else if (m_MaxStakeOnWhichBet == 1)
                            {
                                m_TotalStake = m_MaxStake * (1 + betRatio + betRatio2) / betRatio;
                            }
                            else if (m_MaxStakeOnWhichBet == 2)
                            {
                                m_TotalStake = m_MaxStake * (1 + betRatio + betRatio2) / betRatio2;
                            }
                        }
                        _odds[0].Stake = m_TotalStake / (1 + betRatio + betRatio2);
                        _odds[1].Stake = betRatio * m_TotalStake / (1 + betRatio + betRatio2);
                        _odds[2].Stake = betRatio2 * m_TotalStake / (1 + betRatio + betRatio2);
                    }
                    break;
                default:
                    // Unsupported rule id: m_ROI becomes MinValue and nothing further is rebuilt.
                    SetInvalidArb();
                    return;
            }

            // Undoes the earlier swap for bets, commissions, odds and cap index, so every later
            // step and every public array is in the caller's order.
            if (m_MarketRule.Reversed && localOdds.Length > 2)
            {
                ReverseOdds();
                Reverse(ref m_Commissions[0], ref m_Commissions[2]);
                Reverse(ref localOdds[0], ref localOdds[2]);
                ReverseMaxStake();
            }



            for (int i = 0; i < NrOfBets; i++)
            {
                // The formulas produced back-equivalent amounts; for a lay bet that amount is the
                // liability, and the lay stake is derived from it. A back bet's liability is
                // simply its stake.
                _odds[i].Liability = _odds[i].Stake;
                // With commission the raw quoted odds are converted, so the lay stake is not
                // reduced by commission; without it localOdds already holds the converted price. A
                // liability of 30 at a back-equivalent 1.5 gives a lay stake of 15.
                if (!_odds[i].Back)
                {
                    //Has been Turned around
                    if (m_Commissions[i] != 0)
                        _odds[i].Stake = _odds[i].Stake * (OddsUtil.LayToBack(_odds[i].Odds) - 1);
                    else
                        _odds[i].Stake = _odds[i].Stake * (localOdds[i] - 1);
                }
            }

            #region MaxOnLiability
            // Runs after the lay split, so it caps the real liability. Every stake and liability
            // is scaled by the same ratio: a liability of 40 with a cap of 50 gives 1.25. A zero
            // liability on the chosen bet makes the division throw DivideByZeroException.
            if (m_MaxLiability > 0)
            {
                decimal mayRatio = m_MaxLiability / _odds[m_MaxLiabilityOnWhichBet].Liability;
                for (int i = 0; i < NrOfBets; i++)
                {
                    _odds[i].Stake = _odds[i].Stake * mayRatio;
                    _odds[i].Liability = _odds[i].Liability * mayRatio;
                }
            }
            #endregion

            // Must come before the total and profit steps, which read only the rounded display
            // arrays.
            CalculateDisplayStake(_odds.Select(o => o.Stake).ToArray(), _odds.Select(o => o.Liability).ToArray());

            // m_TotalStake becomes the sum of rounded outlays, so the profits below are measured
            // against money actually placed.
            CalculateTotalStakeFromDisplayStake();
            // Back-equivalent odds in the caller's order; CalculateProfitForGroup does its own
            // swap for reversed rules.
            CalculateProfitsFromDisplayStake(_odds.Select(o=>o.OddsForCalculation).ToArray());
            CalcROIRounded();
        }

        /// <summary>
        /// Replaces the Max flags with their complement: with two bets Max1 and Max2 swap; with
        /// three bets a single flag becomes the other two combined and a pair becomes the remaining
        /// one. Applying it twice restores the original value; Normal and any other value stay
        /// unchanged.
        /// </summary>
        private void ToggleMaximation()
        {
            if (m_ArbBetType == ArbBetTypeEnum.Max1)
            {
                if (NrOfBets == 2)
                    m_ArbBetType = ArbBetTypeEnum.Max2;
                else
                    m_ArbBetType = (ArbBetTypeEnum.Max2 | ArbBetTypeEnum.Max3);
            }
            else if (m_ArbBetType == ArbBetTypeEnum.Max2)
            {
                if (NrOfBets == 2)
                    m_ArbBetType = ArbBetTypeEnum.Max1;
                else
                    m_ArbBetType = (ArbBetTypeEnum.Max1 | ArbBetTypeEnum.Max3);
            }
            else if (m_ArbBetType == ArbBetTypeEnum.Max3)
            {
                m_ArbBetType = (ArbBetTypeEnum.Max1 | ArbBetTypeEnum.Max2);
            }
            else if ((m_ArbBetType & ArbBetTypeEnum.Max1) == ArbBetTypeEnum.Max1 && (m_ArbBetType & ArbBetTypeEnum.Max2) == ArbBetTypeEnum.Max2)
            {
                m_ArbBetType = ArbBetTypeEnum.Max3;
            }
            else if ((m_ArbBetType & ArbBetTypeEnum.Max1) == ArbBetTypeEnum.Max1 && (m_ArbBetType & ArbBetTypeEnum.Max3) == ArbBetTypeEnum.Max3)
            {
                m_ArbBetType = ArbBetTypeEnum.Max2;
            }
            else if ((m_ArbBetType & ArbBetTypeEnum.Max2) == ArbBetTypeEnum.Max2 && (m_ArbBetType & ArbBetTypeEnum.Max3) == ArbBetTypeEnum.Max3)
            {
                m_ArbBetType = ArbBetTypeEnum.Max1;
            }
        }

        /// <summary>
        /// For each bet, 1 + ROI divided by that bet's share of the total stake in percent: an ROI
        /// of 5 with a stake of 50 out of 100 gives 1 + 5 / 50 = 1.1. Uses the unrounded
        /// base-currency stakes; a zero stake throws DivideByZeroException.
        /// </summary>
        public decimal[] RetentionRates()
        {
            decimal[] f = new decimal[NrOfBets];
            for (int i = 0; i < NrOfBets; i++)
            {
                f[i] = ((1 + m_ROI / (_odds[i].Stake / TotalStake * 100)));
            }
            return f;
        }

        /// <summary>
        /// None and All take the larger rate of the first two bets only; any other side is cast to
        /// a bet index and computed the same way as RetentionRates.
        /// </summary>
        public decimal RetentionRate(BonusSideEnum side)
        {
            switch (side)
            {
                case BonusSideEnum.None:
                case BonusSideEnum.All:
                    decimal[] f = RetentionRates();
                    // Only indices 0 and 1 are compared, even when there are three bets.
                    return Math.Max(f[0], f[1]);
                default:
                    return ((1 + m_ROI / (_odds[(int)side].Stake / TotalStake * 100)));
            }
        }

        /// <summary>
        /// Reads the first CommissionOperation of each bet; bets without one keep 0. The parameter
        /// hides the _odds field, and Calculate passes the field after any reversal swap, so the
        /// result is in formula order.
        /// </summary>
        private decimal[] GetCommissonFromOdds(List<IOddsEntityInTheArb> _odds)
        {
            decimal[] comm = new decimal[_odds.Count];
            for (int i = 0; i < _odds.Count; i++)
            {
                IOddsEntityInTheArb o = _odds[i];
                if (o.Operations.Any(o1 => o1 is CommissionOperation))
                {
                    IOddsOperation o2 = o.Operations.Where(o1 => o1 is CommissionOperation).FirstOrDefault();
                    comm[i] = ((CommissionOperation)o2).CommissionForCalculation;
                }
            }
            return comm;
        }
        /// <summary>
        /// Swaps list entries 0 and 2, so each entry's stake, flag and operations move with it.
        /// Needs at least three bets, which every caller checks first.
        /// </summary>
        private void ReverseOdds()
        {
            IOddsEntityInTheArb firstOdds = _odds[0];
            _odds[0] = _odds[2];
            _odds[2] = firstOdds;
        }
        /// <summary>
        /// Converts base-currency amounts into each bet's currency; stakes use that bet's rounding
        /// unit, liabilities always cents.
        /// </summary>
        private void CalculateDisplayStake(decimal[] stake, decimal[] liability)
        {
            for (int i = 0; i < NrOfBets; i++)
            {
                decimal tempDecimal = Currency.Convert(stake[i], m_BaseCurrency, m_Currency[i]);
                m_DisplayStake[i] = Round(tempDecimal, m_Rounding[i]);
                //liability
                tempDecimal = Currency.Convert(liability[i], m_BaseCurrency, m_Currency[i]);
                // A lay liability is shown to the cent while its stake follows the bet's rounding
                // unit.
                m_DisplayLiability[i] = Round(tempDecimal,0.01m);
            }
        }
        /// <summary>
        /// Adds up what is really at risk, the back stake or the lay liability, converting each
        /// rounded amount back to base currency. m_TotalStake keeps this unrounded sum while the
        /// displayed total is rounded again.
        /// </summary>
        private void CalculateTotalStakeFromDisplayStake()
        {
            m_TotalStake = 0;
            m_DisplayTotalStake = 0;
            for (int i = 0; i < NrOfBets; i++)
            {
                // m_OddsIsBack is never swapped by Calculate, so it lines up with the display
                // arrays here.
                if (OddsIsBack[i])
                {
                    //Stake
                    m_DisplayTotalStake += Currency.Convert(m_DisplayStake[i], m_Currency[i], m_BaseCurrency);
                }
                else
                {
                    //Liability
                    m_DisplayTotalStake += Currency.Convert(m_DisplayLiability[i], m_Currency[i], m_BaseCurrency);
                }
            }
            m_TotalStake = m_DisplayTotalStake;
            // GetSmallesRounding scans all five slots, so an unused slot left at its default of 1
            // limits the displayed total to whole units.
            m_DisplayTotalStake = Round(m_DisplayTotalStake, GetSmallesRounding());            
        }
        /// <summary>
        /// Evaluates stakes typed in by the caller, each in its bet's currency, without running the
        /// rule formulas: they are converted to base currency, rounded for display, totalled and
        /// fed to the profit calculation with localOdds from the last Calculate. Stakes stored on
        /// the bets and m_ROI are not changed, so Stake and ROI still describe the last Calculate.
        /// </summary>
        public void CalculateForFixedStakes(decimal[] stake, decimal[] liability)
        {
            decimal[] localStake = new decimal[NrOfBets];
            decimal[] localLiability = new decimal[NrOfBets];
            decimal tempTotalStake = 0;
            for (int i = 0; i < NrOfBets; i++)
            {
                localStake[i] = Currency.Convert(stake[i], m_Currency[i], m_BaseCurrency);
                localLiability[i] = Currency.Convert(liability[i], m_Currency[i], m_BaseCurrency);
                if (m_OddsIsBack[i])
                    tempTotalStake += localStake[i];
                else
                    tempTotalStake += localLiability[i];
            }
            // Overwritten again two lines below by the sum of the rounded amounts.
            m_TotalStake = tempTotalStake;

            CalculateDisplayStake(localStake, localLiability);
            CalculateTotalStakeFromDisplayStake();
            // localOdds is only set by Calculate, so at least one Calculate must have run.
            CalculateProfitsFromDisplayStake(localOdds);

            CalcROIRounded();
        }


        /// <summary>
        /// Profits are computed in base currency from the rounded display amounts, so they show
        /// what the rounded bets would really pay; each is then converted to its bet's currency and
        /// rounded to cents.
        /// </summary>
        private void CalculateProfitsFromDisplayStake(decimal[] odds)
        {
            decimal[] tempStake = new decimal[NrOfBets];
            decimal[] tempLiability = new decimal[NrOfBets];
            for (int i = 0; i < NrOfBets; i++)
            {
                tempStake[i] = Currency.Convert(m_DisplayStake[i], m_Currency[i], m_BaseCurrency);
                tempLiability[i] = Currency.Convert(m_DisplayLiability[i], m_Currency[i], m_BaseCurrency);
            }
            // m_Profit is filled in place and ends in the caller's bet order.
            CalculateProfitForGroup(odds, tempStake, tempLiability, m_Profit);
            for (int i = 0; i < NrOfBets; i++)
            {
                decimal tempDecimal = Currency.Convert(m_Profit[i], m_BaseCurrency, m_Currency[i]);
                m_DisplayProfit[i] = Arb.Round(tempDecimal, 0.01m);
            }
        }

        /// <summary>
        /// MinValue makes IsArb false and the ROI getter return decimal.MinValue instead of
        /// throwing.
        /// </summary>
        private void SetInvalidArb()
        {
            m_ROI = decimal.MinValue;
        }

        /// <summary>
        /// Fills profit[i] with the net result in base currency if outcome i happens, measured
        /// against m_TotalStake. A winning back bet pays odds * stake; a winning lay pays its stake
        /// less commission and keeps its own liability, so the money lost is m_TotalStake minus
        /// that liability. Per rule, other bets add refunds, half refunds or carried winnings to
        /// particular outcomes.
        /// </summary>
        private void CalculateProfitForGroup(decimal[] odds, decimal[] stake, decimal[] liability, decimal[] profit)
        {
            #region Reversera om det behövs
            // Swaps every per-bet input, including the shared fields m_Currency, m_Commissions and
            // m_OddsIsBack, into formula order; the block after the switch swaps them and profit
            // back, so both blocks must list the same arrays.
            if (m_MarketRule.Reversed && localOdds.Length > 2)
            {
                Reverse(ref odds[0], ref odds[2]);
                Reverse(ref stake[0], ref stake[2]);
                Reverse(ref liability[0], ref liability[2]);
                Reverse(ref m_Currency[0], ref m_Currency[2]);
                Reverse(ref m_Commissions[0], ref m_Commissions[2]);
                Reverse(ref m_OddsIsBack[0], ref m_OddsIsBack[2]);
            }
            #endregion
            switch (m_MarketRule.ID)
            {
                case ArbTypeID.One:
                    /*
                    l1,   i1 och s2,   i2
                    s1,   i1 och l2,   i2
                    */
                    for (int i = 0; i < NrOfBets; i++)
                    {
                        // A winning back bet returns odds * stake out of the whole total placed.
                        if (m_OddsIsBack[i])
                            profit[i] = odds[i] * stake[i] - m_TotalStake;
                        else
                        {
                            // A winning lay in a two-way market loses only the other bet's outlay,
                            // taken from its liability, which equals the stake for a back bet.
                            if (i == 0)
                                profit[0] = stake[0] * (1 - m_Commissions[0] / 100) - liability[1];
                            else
                                profit[1] = stake[1] * (1 - m_Commissions[1] / 100) - liability[0];
                        }
                    }
                    break;
                case ArbTypeID.Two:
                    /*
                    l1, i1 och s2, i2
                    s1, i1 och l2, i2
                    s1, i1 och s3, i3
                    */
                    for (int i = 0; i < NrOfBets; i++)
                    {
                        // Each outcome is paid by one bet alone; all other outlays are lost.
                        if (m_OddsIsBack[i])
                            profit[i] = odds[i] * stake[i] - m_TotalStake;
                        else
                            profit[i] = stake[i] * (1 - m_Commissions[i] / 100) - (m_TotalStake - liability[i]);
                    }
                    break;
                case ArbTypeID.Three:
                case ArbTypeID.ThreeR:
                    //Senaste måste vara lay
                    /*
                    l1,  i1  och s2,  i2 och s3, i1 + i2
                    s1,  i1  och l2,  i2 och s3, i1 + i2
                    s1,  i1  och s2,  i2 och l3, i1 + i2
                    */
                    for (int i = 0; i < NrOfBets; i++)
                    {
                        if (m_OddsIsBack[i])
                            profit[i] = odds[i] * stake[i] - m_TotalStake;
                        else
                            profit[i] = stake[i] * (1 - m_Commissions[i] / 100) - (m_TotalStake - liability[i]);
                        // Outcome 1 also gives back bet 0 in full, its stake for back or its
                        // liability for lay, which is why bet 1's stake formula uses (o0 - 1).
                        if (i == 1)
                        {
                            if (m_OddsIsBack[0])
                                profit[i] += stake[0];
                            else
                                profit[i] += liability[0];
                        }
                    }
                    break;
                case ArbTypeID.Four:
                case ArbTypeID.FourR:
                    //Senaste måste vara back
                    /*
                    l1,  i1  och s2,  i2          och s3,   i1 * i3
                    s1,  i1  och l2,  i2          och s3,   i1 * i3
                    s1,  i1  och s2,  i2          och l3,  (i1 * i2 + i2) / 2
                    */
                    for (int i = 0; i < NrOfBets; i++)
                    {
                        if (m_OddsIsBack[i])
                            profit[i] = odds[i] * stake[i] - m_TotalStake;
                        else
                            profit[i] = stake[i] * (1 - m_Commissions[i] / 100) - (m_TotalStake - liability[i]);
                        if (i == 1)
                        {
                            if (m_OddsIsBack[0])
                                profit[i] += stake[0];
                            else
                                profit[i] += liability[0];
                        }
                        else if (i == 2)
                        {
                            // Outcome 2 also pays bet 1 in full on top of bet 2.
                            if (m_OddsIsBack[1])
                                profit[i] += odds[1] * stake[1];
                            else
                                profit[i] += stake[1] * (1 - m_Commissions[1] / 100) + liability[1];
                        }
                    }
                    break;
                case ArbTypeID.Five:
                case ArbTypeID.FiveR:
                    //Senaste måste vara lay
                    /*
                    l1,  i1  och s2,  i2          och s3, (i1 + 1) / 4) 
                    s1,  i1  och l2,  i2          och s3, (i1 + 1) / 4) 
                    s1,  i1  och s2,  i2          och l3, (i1 + 1) / 4) 
                    */
                    for (int i = 0; i < NrOfBets; i++)
                    {
                        if (m_OddsIsBack[i])
                            profit[i] = odds[i] * stake[i] - m_TotalStake;
                        else
                            profit[i] = stake[i] * (1 - m_Commissions[i] / 100) - (m_TotalStake - liability[i]);
                        // Only half of bet 0 comes back in outcome 1.
                        if (i == 1)
                        {
                            if (m_OddsIsBack[0])
                                profit[i] += stake[0] / 2;
                            else
                                profit[i] += liability[0] / 2;
                        }
                    }
                    break;
                case ArbTypeID.Six:
                case ArbTypeID.SixR:
                    //Senaste måste vara lay
                    /*
                    l1,  i1  och s2,  i2          och s3,   (i1 + 1) / (4 * i3) 
                    s1,  i1  och l2,  i2          och s3,   (i1 + 1) / (4 * i3) 
                    s1,  i1  och s2,  i2          och l3,  ((i1 + 1) * i1 / 4 + i1) / 2
                    */
                    for (int i = 0; i < NrOfBets; i++)
                    {
                        if (m_OddsIsBack[i])
                            profit[i] = odds[i] * stake[i] - m_TotalStake;
                        else
                            profit[i] = stake[i] * (1 - m_Commissions[i] / 100) - (m_TotalStake - liability[i]);
                        if (i == 1)
                        {
                            if (m_OddsIsBack[0])
                                profit[i] += stake[0] / 2;
                            else
                                profit[i] += liability[0] / 2;
                        }
                        else if (i == 2)
                        {
                            if (m_OddsIsBack[1])
                                profit[i] += stake[1] * odds[1];
                            else
                                profit[i] += stake[1] * (1 - m_Commissions[1] / 100) + liability[1];
                        }
                    }
                    break;
                case ArbTypeID.Seven:
                case ArbTypeID.SevenR:
                    //Senaste måste vara lay
                    /*
                    l1,  i1  och s2,  i2          och s3,   (i1 * 2 + 1) / (2 * i3) 
                    s1,  i1  och l2,  i2          och s3,   (i1 * 2 + 1) / (2 * i3) 
                    s1,  i1  och s2,  i2          och l3,   (((i1 * 2 - 1) * i1 / 2) + i1) / 2
                    */
                    for (int i = 0; i < NrOfBets; i++)
                    {
                        if (m_OddsIsBack[i])
                            profit[i] = odds[i] * stake[i] - m_TotalStake;
                        else
                            profit[i] = stake[i] * (1 - m_Commissions[i] / 100) - (m_TotalStake - liability[i]);
                        if (i == 1)
                        {
                            // Bet 0 pays stake * (odds + 1) / 2 in outcome 1: half at its odds and
                            // half returned; a lay returns its liability plus half its net stake.
                            if (m_OddsIsBack[0])
                                profit[i] += stake[0] * (odds[0] + 1) / 2;
                            else
                                profit[i] += liability[0] + stake[0] * (1 - m_Commissions[0] / 100) / 2;
                        }
                    }
                    break;
                case ArbTypeID.Eight:
                case ArbTypeID.EightR:
                    //Senaste måste vara lay
                    /*
                    l1,  i1  och s2,  i2          och s3, (i1 * 2 + 1) / (2 * i3) 
                    s1,  i1  och l2,  i2          och s3, (i1 * 2 + 1) / (2 * i3) 
                    s1,  i1  och s2,  i2          och l3,    (i1 * 2 + 1) * i1 / 4 + i1) / 2
                    */
                    for (int i = 0; i < NrOfBets; i++)
                    {
                        if (m_OddsIsBack[i])
                            profit[i] = odds[i] * stake[i] - m_TotalStake;
                        else
                            profit[i] = stake[i] * (1 - m_Commissions[i] / 100) - (m_TotalStake - liability[i]);
                        if (i == 1)
                        {
                            // Same half-win of bet 0 as Seven; outcome 2 also adds bet 1's full
                            // payout.
                            if (m_OddsIsBack[0])
                                profit[i] += stake[0] * (odds[0] + 1) / 2;
                            else
                                profit[i] += liability[0] + stake[0] * (1 - m_Commissions[0] / 100) / 2;
                        }
                        else if (i == 2)
                        {
                            if (m_OddsIsBack[1])
                                profit[i] += stake[1] * odds[1];
                            else
                                profit[i] += stake[1] * (1 - m_Commissions[1] / 100) + liability[1];
                        }
                    }
                    break;
                case ArbTypeID.Nine:
                case ArbTypeID.NineR:
                    //Senaste måste vara lay
                    /*
                    l1,  i1  och s2,  i2          och s3,    (2*i1*i3-2*i1-i3) / (2 * i1 * i2  * i3) 
                    s1,  i1  och l2,  i2          och s3,    (2*i1*i3-2*i1-i3) / (2 * i1 * i2  * i3) 
                    s1,  i1  och s2,  i2          och l3,  ((2*i1*i3-2*i1-i3) / (2 * i1 * i2  * i3)  + i1 / 2 + i1) / 2
                    */
                    for (int i = 0; i < NrOfBets; i++)
                    {
                        if (m_OddsIsBack[i])
                            profit[i] = odds[i] * stake[i] - m_TotalStake;
                        else
                            profit[i] = stake[i] * (1 - m_Commissions[i] / 100) - (m_TotalStake - liability[i]);
                        if (i == 1)
                        {
                            if (m_OddsIsBack[0])
                                profit[i] += stake[0] / 2;
                            else
                                profit[i] += liability[0] / 2;
                            // Outcome 1 gets half of bet 0 and all of bet 2 back besides bet 1's
                            // own win.
                            if (m_OddsIsBack[2])
                                profit[i] += stake[2];
                            else
                                profit[i] += liability[2];
                        }
                    }
                    break;
                case ArbTypeID.Ten:
                case ArbTypeID.TenR:
                    //Senaste måste vara back
                    /*
                    l1,  i1  och s2,  i2          och s3,         1 / (2 * (i3 - 1)) 
                    s1,  i1  och l2,  i2          och s3,         1 / (2 * (i3 - 1)) 
                    s1,  i1  och s2,  i2          och l3,  (1 / (2 * (i3 - 1)) + i1 / 2 + i1) / 2
                    */
                    for (int i = 0; i < NrOfBets; i++)
                    {
                        if (m_OddsIsBack[i])
                            profit[i] = odds[i] * stake[i] - m_TotalStake;
                        else
                            profit[i] = stake[i] * (1 - m_Commissions[i] / 100) - (m_TotalStake - liability[i]);
                        if (i == 1)
                        {
                            if (m_OddsIsBack[0])
                                profit[i] += stake[0] / 2;
                            else
                                profit[i] += liability[0] / 2;
                            if (m_OddsIsBack[2])
                                profit[i] += stake[2];
                            else
                                profit[i] += liability[2];
                        }
                        else if (i == 2)
                        {
                            // Outcome 2 adds bet 1's full payout, as in Four.
                            if (m_OddsIsBack[1])
                                profit[i] += stake[1] * odds[1];
                            else
                                profit[i] += stake[1] * (1 - m_Commissions[1] / 100) + liability[1];
                        }
                    }
                    break;
                case ArbTypeID.Eleven:
                case ArbTypeID.ElevenR:
                    //Senaste måste vara lay
                    /*
                    l1,  i1  och s2,  i2          och s3,        (2*i1*i3-i1) / (2 * i1 * i2  * i3) 
                    s1,  i1  och l2,  i2          och s3,        (2*i1*i3-i1) / (2 * i1 * i2  * i3) 
                    s1,  i1  och s2,  i2          och l3,  ((2*i1*i3-i1) / (2 * i1 * i2  * i3) + i3 / 2 + i3) / 2
                    */
                    for (int i = 0; i < NrOfBets; i++)
                    {
                        if (m_OddsIsBack[i])
                            profit[i] = odds[i] * stake[i] - m_TotalStake;
                        else
                            profit[i] = stake[i] * (1 - m_Commissions[i] / 100) - (m_TotalStake - liability[i]);
                        if (i == 1)
                        {
                            if (m_OddsIsBack[0])
                                profit[i] += stake[0] / 2;
                            else
                                profit[i] += liability[0] / 2;
                            // In this rule outcome 1 gets half of bet 0 and half of bet 2 back.
                            if (m_OddsIsBack[2])
                                profit[i] += stake[2] / 2;
                            else
                                profit[i] += liability[2] / 2;
                        }
                    }
                    break;
                case ArbTypeID.Twelve:
                case ArbTypeID.TwelveR:
                    /*
                    l1,  i1  och s2,  i2          och s3,        (2*i1*i3-2) / (2 * i1 * i2  * (i3-1)) 
                    s1,  i1  och l2,  i2          och s3,        (2*i1*i3-2) / (2 * i1 * i2  * (i3-1)) 
                    s1,  i1  och s2,  i2          och l3,  ((2*i1*i3-2) / (2 * i1 * i2  * (i3-1)) + (i3-1) / 2 + (i3-1)) / 2
                    */
                    for (int i = 0; i < NrOfBets; i++)
                    {
                        if (m_OddsIsBack[i])
                            profit[i] = odds[i] * stake[i] - m_TotalStake;
                        else
                            profit[i] = stake[i] * (1 - m_Commissions[i] / 100) - (m_TotalStake - liability[i]);
                        if (i == 1)
                        {
                            if (m_OddsIsBack[0])
                                profit[i] += stake[0] / 2;
                            else
                                profit[i] += liability[0] / 2;
                            if (m_OddsIsBack[2])
                                profit[i] += stake[2] / 2;
                            else
                                profit[i] += liability[2] / 2;
                        }
                        else if (i == 2)
                        {
                            if (m_OddsIsBack[1])
                                profit[i] += stake[1] * odds[1];
                            else
                                profit[i] += stake[1] * (1 - m_Commissions[1] / 100) + liability[1];
                        }
                    }
                    break;
                case ArbTypeID.Thirteen:
                case ArbTypeID.ThirteenR:
                    /*
                    l1,  i1  och s2,  i2          och s3, (2*(i1 - 1)) / (i1 * (i2+1)) 
                    s1,  i1  och l2,  i2          och s3, (2*(i1 - 1)) / (i1 * (i2+1)) 
                    s1,  i1  och s2,  i2          och l3,  (i1+1)*(i2+1)/2 / (i2+1)+(i1-1) * (1-i2)
                    */
                    for (int i = 0; i < NrOfBets; i++)
                    {
                        // Bet 1 itself pays only (odds + 1) / 2 per unit in its own outcome, or
                        // half its lay stake net of commission.
                        if (i == 1)
                        {
                            if (m_OddsIsBack[i])
                                profit[i] = stake[i] * (odds[i] + 1) / 2 - m_TotalStake;
                            else
                                profit[i] = stake[i] * (1 - m_Commissions[i] / 100) / 2 - (m_TotalStake - liability[i]);
                        }
                        else
                        {
                            if (m_OddsIsBack[i])
                                profit[i] = odds[i] * stake[i] - m_TotalStake;
                            else
                                profit[i] = stake[i] * (1 - m_Commissions[i] / 100) - (m_TotalStake - liability[i]);
                        }
                        if (i == 1)
                        {
                            if (m_OddsIsBack[0])
                                profit[i] += stake[0];
                            else
                                profit[i] += liability[0];
                        }
                        else if (i == 2)
                        {
                            if (m_OddsIsBack[1])
                                profit[i] += stake[1] * odds[1];
                            else
                                profit[i] += stake[1] * (1 - m_Commissions[1] / 100) + liability[1];
                        }
                    }
                    break;
                case ArbTypeID.Fourteen:
                case ArbTypeID.FourteenR:
                    //Senaste måste vara lay
                    /*
                    l1,  i1  och s2,  i2          och s3,     (i1-1) / (2 * i3 - 1))
                    s1,  i1  och l2,  i2          och s3,     (i1-1) / (2 * i3 - 1))
                    s1,  i1  och s2,  i2          och l3,  ((i1-1) / (2 * i3 - 1) + i2 / 2 + i2 / 2) / 2
                    */
                    for (int i = 0; i < NrOfBets; i++)
                    {
                        if (m_OddsIsBack[i])
                            profit[i] = odds[i] * stake[i] - m_TotalStake;
                        else
                            profit[i] = stake[i] * (1 - m_Commissions[i] / 100) - (m_TotalStake - liability[i]);
                        if (i == 1)
                        {
                            if (m_OddsIsBack[0])
                                profit[i] += stake[0];
                            else
                                profit[i] += liability[0];
                            if (m_OddsIsBack[2])
                                profit[i] += stake[2] / 2;
                            else
                                profit[i] += liability[2] / 2;
                        }
                        else if (i == 2)
                        {
                            if (m_OddsIsBack[1])
                                profit[i] += stake[1] * odds[1];
                            else
                                profit[i] += stake[1] * (1 - m_Commissions[1] / 100) + liability[1];
                        }
                    }
                    break;
                case ArbTypeID.Fifteen:
                case ArbTypeID.FifteenR:
                    //Senaste måste vara back
                    /*
                        l1,  i1  och s2,  i2          och s3,          1
                        s1,  i1  och l2,  i2          och s3,         (2*i1 / (i1 - 1))
                        s1,  i1  och s2,  i2          och l3,  ((1 + (2*i1 / (i1 - 1))) + i1 / 2 + i1) / 2	
                    */
                    for (int i = 0; i < NrOfBets; i++)
                    {
                        // In outcome 1 a back bet 1 is only returned, and a winning lay counts its
                        // liability net of commission; bet 0 then adds a half win.
                        if (i == 1)
                        {
                            //l1
                            if (!m_OddsIsBack[i])
                                profit[i] = liability[i] * (1 - m_Commissions[i] / 100) - m_TotalStake;
                            else
                                //s1
                                profit[i] = stake[1] - m_TotalStake;
                        }
                        else
                        {
                            if (m_OddsIsBack[i])
                                profit[i] = odds[i] * stake[i] - m_TotalStake;
                            else
                                profit[i] = stake[i] * (1 - m_Commissions[i] / 100) - (m_TotalStake - liability[i]);
                        }
                        if (i == 1)
                        {
                            if (m_OddsIsBack[0])
                                profit[i] += (stake[0] * (odds[0] + 1)) / 2;
                            else
                                profit[i] += liability[0] + stake[0] * (1 - m_Commissions[0] / 100) / 2;
                        }
                        else if (i == 2)
                        {
                            if (m_OddsIsBack[1])
                                profit[i] += stake[1] * odds[1];
                            else
                                profit[i] += stake[1] * (1 - m_Commissions[1] / 100) + liability[1];
                        }
                    }
                    break;
                case ArbTypeID.Sixteen:
                case ArbTypeID.SixteenR:
                    /*           och s3,   (i1 * 2 + 1) / (2 * i3) 
                    l1,  i1  och s2,  i2          och s3,   (i1 + 1) / (4 * i3) 
                    s1,  i1  och l2,  i2          och s3,   (i1 + 1) / (4 * i3) 
                    s1,  i1  och s2,  i2          och l3,  ((i1 + 1) * i1 / 4 + i1) / 2
                    */
                    profit[0] = -m_TotalStake;
                    // Every outcome of this rule is paid by two bets together: outcome 0 by bets 0
                    // and 1, outcome 1 by bets 0 and 2, outcome 2 by bets 1 and 2, each against
                    // the whole total.
                    if (m_OddsIsBack[0])
                        profit[0] += stake[0] * odds[0];
                    else
                        profit[0] += stake[0] * (1 - m_Commissions[0] / 100) + liability[0];
                    if (m_OddsIsBack[1])
                        profit[0] += stake[1] * odds[1];
                    else
                        profit[0] += stake[1] * (1 - m_Commissions[1] / 100) + liability[1];

                    // Outcome 1 combines bets 0 and 2.
                    profit[1] = -m_TotalStake;
                    if (m_OddsIsBack[0])
                        profit[1] += stake[0] * odds[0];
                    else
                        profit[1] += stake[0] * (1 - m_Commissions[0] / 100) + liability[0];
                    if (m_OddsIsBack[2])
                        profit[1] += stake[2] * odds[2];
                    else
                        profit[1] += stake[2] * (1 - m_Commissions[2] / 100) + liability[2];

                    profit[2] = -m_TotalStake;
                    if (m_OddsIsBack[1])
                        profit[2] += stake[1] * odds[1];
                    else
                        profit[2] += stake[1] * (1 - m_Commissions[1] / 100) + liability[1];
                    if (m_OddsIsBack[2])
                        profit[2] += stake[2] * odds[2];
                    else
                        profit[2] += stake[2] * (1 - m_Commissions[2] / 100) + liability[2];
                    break;
                case ArbTypeID.Seventeen:
                case ArbTypeID.SeventeenR:
                    /*
                        l1,  i1  och s2,  i2          och s3,  (i1 + 1) / (2 * i2)
                        s1,  i1  och l2,  i2          och s3,  (i1 + 1) / (2 * i2)
                        s1,  i1  och s2,  i2          och l3,   i1 / i3
                    */
                    profit[0] = -m_TotalStake;
                    if (m_OddsIsBack[0])
                        profit[0] += stake[0] * odds[0];
                    else
                        profit[0] += stake[0] * (1 - m_Commissions[0] / 100) + liability[0];
                    if (m_OddsIsBack[1])
                        profit[0] += stake[1] * odds[1];
                    else
                        profit[0] += stake[1] * (1 - m_Commissions[1] / 100) + liability[1];

                    // Bet 0 pays as half won and half returned in outcome 1, while bet 2 pays in
                    // full.
                    profit[1] = -m_TotalStake;
                    if (m_OddsIsBack[0])
                        profit[1] += ((odds[0] + 1) * stake[0] / 2);
                    else
                        profit[1] += (stake[0]/2 * (1 - m_Commissions[0] / 100) + liability[0]);
                    if (m_OddsIsBack[2])
                        profit[1] += stake[2] * odds[2];
                    else
                        profit[1] += stake[2] * (1 - m_Commissions[2] / 100) + liability[2];

                    profit[2] = -m_TotalStake;
                    if (m_OddsIsBack[1])
                        profit[2] += stake[1] * odds[1];
                    else
                        profit[2] += stake[1] * (1 - m_Commissions[1] / 100) + liability[1];
                    if (m_OddsIsBack[2])
                        profit[2] += stake[2] * odds[2];
                    else
                        profit[2] += stake[2] * (1 - m_Commissions[2] / 100) + liability[2];
                    break;
                case ArbTypeID.Eighteeen:
                case ArbTypeID.EighteeenR:
                    // Nothing is computed; profit keeps what the array held, which is zeros
                    // straight after Calculate.
                    break;
                case ArbTypeID.Nineteen:
                case ArbTypeID.NineteenR:
                    /*
                        l1,  i1  och s2,  i2          och s3,  i1 / i3
                        s1,  i1  och l2,  i2          och s3,  i1 / i3
                        s1,  i1  och s2,  i2          och l3,   1 / i2
                    */
                    profit[0] = -m_TotalStake;
                    if (m_OddsIsBack[0])
                        profit[0] += stake[0] * odds[0];
                    else
                        profit[0] += stake[0] * (1 - m_Commissions[0] / 100) + liability[0];
                    if (m_OddsIsBack[1])
                        profit[0] += stake[1] * odds[1];
                    else
                        profit[0] += stake[1] * (1 - m_Commissions[1] / 100) + liability[1];

                    profit[1] = -m_TotalStake;
                    // Outcome 1 only returns bet 0, while bet 2 pays at its odds.
                    if (m_OddsIsBack[0])
                        profit[1] += stake[0];
                    else
                        profit[1] += liability[0];
                    if (m_OddsIsBack[2])
                        profit[1] += stake[2] * odds[2];
                    else
                        profit[1] += stake[2] * (1 - m_Commissions[2] / 100) + liability[2];

                    profit[2] = -m_TotalStake;
                    if (m_OddsIsBack[1])
                        profit[2] += stake[1] * odds[1];
                    else
                        profit[2] += stake[1] * (1 - m_Commissions[1] / 100) + liability[1];
                    if (m_OddsIsBack[2])
                        profit[2] += stake[2] * odds[2];
                    else
                        profit[2] += stake[2] * (1 - m_Commissions[2] / 100) + liability[2];
                    break;
                case ArbTypeID.Twenty:
                case ArbTypeID.TwentyR:
                    // The loop body does not use i, so each pass writes the same three profits;
                    // outcome 1 returns bet 0 and pays bet 2 at (1 + odds) / 2 per unit.
                    for (int i = 0; i < NrOfBets; i++)
                    {
                        /*
                        l1,  i1  och s2,  i2          och s3,  i1 / i3
                        s1,  i1  och l2,  i2          och s3,  i1 / i3
                        s1,  i1  och s2,  i2          och l3,  (1 + i3)*i1/(2*i3) / i2 - i1
                        */
                        profit[0] = -m_TotalStake;
                        if (m_OddsIsBack[0])
                            profit[0] += stake[0] * odds[0];
                        else
                            profit[0] += stake[0] * (1 - m_Commissions[0] / 100) + liability[0];
                        if (m_OddsIsBack[1])
                            profit[0] += stake[1] * odds[1];
                        else
                            profit[0] += stake[1] * (1 - m_Commissions[1] / 100) + liability[1];

                        profit[1] = -m_TotalStake;
                        if (m_OddsIsBack[0])
                            profit[1] += stake[0];
                        else
                            profit[1] += liability[0];
                        if (m_OddsIsBack[2])
                            profit[1] += stake[2] * (1 + odds[2]) / 2;
                        else
                            profit[1] += stake[2] / 2 * (1 - m_Commissions[2] / 100) + liability[2];

                        profit[2] = -m_TotalStake;
                        if (m_OddsIsBack[1])
                            profit[2] += stake[1] * odds[1];
                        else
                            profit[2] += stake[1] * (1 - m_Commissions[1] / 100) + liability[1];
                        if (m_OddsIsBack[2])
                            profit[2] += stake[2] * odds[2];
                        else
                            profit[2] += stake[2] * (1 - m_Commissions[2] / 100) + liability[2];
                    }
                    break;
                default:
                    // Calculate rejects unknown ids before reaching this method; this path returns
                    // before the swap back and before m_ProfitRounded is written.
                    if (Debugger.IsAttached)
                        Debugger.Break();
                    return;
            }

            #region Vänd tillbaka först
            // Swaps inputs back and moves profit into the caller's order, so profit[i] belongs to
            // the caller's bet i.
            if (m_MarketRule.Reversed && localOdds.Length > 2)
            {
                Reverse(ref odds[0], ref odds[2]);
                Reverse(ref stake[0], ref stake[2]);
                Reverse(ref liability[0], ref liability[2]);
                Reverse(ref m_Currency[0], ref m_Currency[2]);
                Reverse(ref profit[0], ref profit[2]);
                Reverse(ref m_Commissions[0], ref m_Commissions[2]);
                Reverse(ref m_OddsIsBack[0], ref m_OddsIsBack[2]);
            }
            #endregion

            // Rounded to cents in base currency; ProfitRounded builds its results from these.
            for (int i = 0; i < profit.Length; i++)
            {
                m_ProfitRounded[i] = Round(profit[i], 0.01m);
            }
        }
        /// <summary>
        /// Swaps two storage locations passed by ref, usable on array elements of any type.
        /// </summary>
        private static void Reverse<T>(ref T d1, ref T d2)
        {
            T temporary = d1;
            d1 = d2;
            d2 = temporary;
        }
        /// <summary>
        /// Mirrors the bet swap for the cap index: 0 and 2 trade places and 1 stays; calling it
        /// twice restores the index.
        /// </summary>
        private void ReverseMaxStake()
        {
            if (m_MaxStakeOnWhichBet == 0)
                m_MaxStakeOnWhichBet = 2;
            else if (m_MaxStakeOnWhichBet == 2)
                m_MaxStakeOnWhichBet = 0;
        }
        /// <summary>
        /// Three-way stakes where the flagged outcome io takes all the profit and the other two
        /// exactly break even. io is the base-2 logarithm of the flag's integer value minus one, so
        /// 2 gives 0, 4 gives 1 and 8 gives 2. Odds are read from the bets' OddsForCalculation
        /// rather than the localOdds parameter.
        /// </summary>
        private void CalcStakesThreewayOneSideMaxed(decimal[] localOdds, ArbBetTypeEnum maxed, int stakeFixed)
        {
            var io = (int)Math.Log((int)maxed, 2) - 1;

            // No cap: each other bet gets total / odds, returning exactly the total, and the
            // flagged bet takes the remainder. A total of 100 with the other odds 4 and 5 gives 25
            // and 20, leaving 55.
            if (m_MaxStake == 0)
            {
                int io1, io2;
                if (io == 0)
                {
                    io1 = 1;
                    io2 = 2;
                }
                else if (io == 1)
                {
                    io1 = 0;
                    io2 = 2;
                }
                else
                {
                    io1 = 0;
                    io2 = 1;
                }
                _odds[io1].Stake = m_TotalStake / _odds[io1].OddsForCalculation;
                _odds[io2].Stake = m_TotalStake / _odds[io2].OddsForCalculation;
                _odds[io].Stake = m_TotalStake - _odds[io1].Stake - _odds[io2].Stake;
                return;
            }

            //Fixera den sidan man satsar på
            else if (io == stakeFixed)
            {
                int io1, io2;
                if (io == 0)
                {
                    io1 = 1;
                    io2 = 2;
                }
                else if (io == 1)
                {
                    io1 = 0;
                    io2 = 2;
                }
                else
                {
                    io1 = 0;
                    io2 = 1;
                }
                // Cap M on the flagged bet: both other bets must break even, o1 * s1 = M + s1 + s2
                // and o2 * s2 = M + s1 + s2, giving s1 = M * o2 / (o1 * o2 - o1 - o2) and s2 = (o1
                // - 1) * s1 - M. With M = 55 and odds 4 and 5: s1 = 275 / 11 = 25 and s2 = 20.
                _odds[io].Stake = m_MaxStake;
                _odds[io1].Stake = _odds[io].Stake * _odds[io2].OddsForCalculation / ((_odds[io1].OddsForCalculation * _odds[io2].OddsForCalculation) - (_odds[io2].OddsForCalculation) - (_odds[io1].OddsForCalculation));
                _odds[io2].Stake = (_odds[io1].OddsForCalculation - 1) * _odds[io1].Stake - _odds[io].Stake;
            }
            else
            {
                // Cap on a break-even bet: t1 is the remaining break-even bet. The flagged stake
                // is M * (ot * of - ot - of) / ot and t1 gets what keeps the capped bet at
                // break-even. A cap of 25 at odds 4 with t1 at odds 5 gives 25 * 11 / 5 = 55 on
                // the flagged bet and 25 * 3 - 55 = 20 on t1.
                int t1;
                if (io != 0 && stakeFixed != 0)
                    t1 = 0;
                else if (io != 1 && stakeFixed != 1)
                    t1 = 1;
                else
                    t1 = 2;
                _odds[stakeFixed].Stake = m_MaxStake;
                _odds[io].Stake = _odds[stakeFixed].Stake * (_odds[t1].OddsForCalculation + _odds[stakeFixed].OddsForCalculation - _odds[t1].OddsForCalculation * _odds[stakeFixed].OddsForCalculation) / -_odds[t1].OddsForCalculation;
                _odds[t1].Stake = _odds[stakeFixed].Stake * (_odds[stakeFixed].OddsForCalculation - 1) - _odds[io].Stake;
            }
        }
        /// <summary>
        /// Three-way stakes where bet ev exactly breaks even and the two maxed bets return the same
        /// amount as each other. The enum values are cast straight to bet indices.
        /// </summary>
        private void CalcStakesThreewayTwoSidesMaxed(decimal[] odds, BetNumberEnum maxA, BetNumberEnum maxB, BetNumberEnum ev)
        {
            int maxA_Number = (int)maxA;
            int maxB_Number = (int)maxB;
            int ev_Number = (int)ev;
            if (m_MaxStake == 0)
            {
                // Without a cap ev returns exactly the total and the rest is split inversely to
                // the odds: a total of 100, ev at odds 4 and maxed odds 2 and 3 give 25 on ev,
                // then 45 and 30, each returning 90.
                _odds[ev_Number].Stake = m_TotalStake / odds[ev_Number];
                decimal loss = m_TotalStake - _odds[ev_Number].Stake;
                _odds[maxB_Number].Stake = loss * odds[maxA_Number] / (odds[maxA_Number] + odds[maxB_Number]);
                _odds[maxA_Number].Stake = loss * odds[maxB_Number] / (odds[maxA_Number] + odds[maxB_Number]);
            }
            else if (m_MaxStakeOnWhichBet == maxA_Number || m_MaxStakeOnWhichBet == maxB_Number)
            {
                //Reverse if needed
                if (m_MaxStakeOnWhichBet == maxB_Number)
                {
                    // Only the local indices swap, so the capped bet is always handled as maxA.
                    int tempBet = maxA_Number;
                    maxA_Number = maxB_Number;
                    maxB_Number = tempBet;
                }
                // maxB matches maxA's return, and ev is sized so its winnings cover both: (s_A +
                // s_B) / (o_ev - 1).
                _odds[maxA_Number].Stake = m_MaxStake;
                _odds[maxB_Number].Stake = _odds[maxA_Number].Stake * odds[maxA_Number] / odds[maxB_Number];
                _odds[ev_Number].Stake = (_odds[maxA_Number].Stake + (_odds[maxA_Number].Stake * odds[maxA_Number]) / odds[maxB_Number]) / (odds[ev_Number] - 1);
            }
            else
            {
                // Cap on ev: the maxed pair shares ev's net winnings M * (o_ev - 1), split
                // inversely to their odds so both return the same.
                _odds[ev_Number].Stake = m_MaxStake;
                _odds[maxB_Number].Stake = odds[maxA_Number] * (-_odds[ev_Number].Stake * (odds[ev_Number] - 1)) / (-odds[maxB_Number] - odds[maxA_Number]);
                _odds[maxA_Number].Stake = (odds[maxB_Number] * _odds[maxB_Number].Stake) / odds[maxA_Number];
            }
        }
        public MarketRule MarketRule
        {
            get
            {
                return m_MarketRule;
            }
        }
        /// <summary>
        /// Copies as many units as given, starting at bet 0; more than five throws
        /// IndexOutOfRangeException, and slots not given keep their old value, which still counts
        /// in GetSmallesRounding.
        /// </summary>
        public void SetRounding(decimal[] rounding)
        {
            for (int i = 0; i < rounding.Length; i++)
            {
                m_Rounding[i] = rounding[i];
            }
            if (AutoCalculate)
                this.Calculate();
        }
        /// <summary>
        /// Sets all five slots, used or not, then recalculates when AutoCalculate is on.
        /// </summary>
        public void SetRounding(decimal rounding)
        {
            for (int i = 0; i < m_Rounding.Length; i++)
            {
                m_Rounding[i] = rounding;
            }
            if (AutoCalculate)
                this.Calculate();
        }
        /// <summary>
        /// Caps already set keep the base amount they were converted to at the time; later values
        /// are converted with the new currencies on the next Calculate.
        /// </summary>
        public void SetCurrency(string baseCurrency, string[] currencyforOutcome)
        {
            m_BaseCurrency = baseCurrency;
            for (int i = 0; i < currencyforOutcome.Length; i++)
            {
                m_Currency[i] = currencyforOutcome[i];
            }
            if (AutoCalculate)
                this.Calculate();
        }
        /// <summary>
        /// No bounds check beyond the array's own: nr must be 0 to 4.
        /// </summary>
        public void SetCurrency(int nr, string currency)
        {
            m_Currency[nr] = currency;
            if (AutoCalculate)
                this.Calculate();
        }
        public decimal GetRounding(int betNumber)
        {
            return m_Rounding[betNumber];
        }

        /// <summary>
        /// Keeps the given rule object itself and takes back/lay flags from the bets; with
        /// AutoCalculate on, SetOdds runs Calculate straight away.
        /// </summary>
        public Arb(IEnumerable<IOddsEntityInTheArb> odds, MarketRule marketRule)
        {
            m_MarketRule = marketRule;
            SetOdds(odds);
        }
        /// <summary>
        /// Leaves _odds null, so NrOfBets is 0 and no result arrays exist until odds are set.
        /// </summary>
        public Arb() { }
        public Arb(decimal[] oddsInput) : this(oddsInput, null, null, null) { }
        public Arb(decimal[] oddsInput, MarketRule marketRule)
            : this(oddsInput, null, null, marketRule)
        { }
        public Arb(decimal[] oddsInput, decimal[] commission) : this(oddsInput, commission, null, null) { }
        public Arb(decimal[] oddsInput, decimal[] commission, MarketRule marketRule)
            : this(oddsInput, commission, null, marketRule)
        { }
        public Arb(decimal[] oddsInput, decimal[] commission, bool[] backOddsInfo)
            : this(oddsInput, commission, backOddsInfo, null)
        { }
        public Arb(decimal[] oddsInput, bool[] backOddsInfo, MarketRule marketRule)
            : this(oddsInput, null, backOddsInfo, marketRule)
        {
        }
        /// <summary>
        /// Builds one OddsEntityInTheArb per price. Without a rule, three prices select
        /// ArbTypeID.Two and any other count keeps the field's default MarketRule. Back flags come
        /// from backOddsInfo when given, otherwise from the rule's outcomes when it has any,
        /// otherwise every bet is back; a commission operation is added only for a non-zero
        /// commission.
        /// </summary>
        public Arb(decimal[] oddsInput, decimal[] commission, bool[] backOddsInfo, MarketRule marketRule)
        {
            if (marketRule != null)
                m_MarketRule = marketRule;
            else
            {
                // Two prices keep the default rule created with the field.
                if (oddsInput.Length == 3)
                    m_MarketRule = new MarketRule(ArbTypeID.Two);
            }

            List<IOddsEntityInTheArb> list = new List<IOddsEntityInTheArb>();
            for (int i = 0; i < oddsInput.Length; i++)
            {
                OddsEntityInTheArb o = new OddsEntityInTheArb();
                o.Back = true;
                o.Odds = oddsInput[i];
                if (commission != null && commission[i] != 0)
                    o.Operations.Add(new CommissionOperation(commission[i]));
                if (backOddsInfo != null)
                    o.Back = backOddsInfo[i];
                // Uses the marketRule argument, not m_MarketRule, so the Two rule picked above
                // never supplies flags; the rule's Outcomes must cover every price.
                if (backOddsInfo == null && marketRule != null && marketRule.Outcomes != null && marketRule.Outcomes.Count > 0)
                    o.Back = marketRule.Outcomes[i].IsBack;
                list.Add(o);
            }
            // SetOdds runs Calculate, so construction already yields stakes for the default total
            // of 100.
            SetOdds(list);
        }

        public Arb(decimal odds1, decimal odds2) : this(new decimal[] { odds1, odds2 }, null, null, null) { }
        /// <summary>
        /// The chained constructor has already calculated with its own rule; the ID is then changed
        /// on that same MarketRule object and Calculate runs again.
        /// </summary>
        public Arb(decimal[] odds, ArbTypeID arbTypeID) : this(odds)
        {
            m_MarketRule.ID = arbTypeID;
            Calculate();
        }
        public decimal ROI
        {
            get
            {
                // Throws until a Calculate has stored an ROI; an invalid arb returns
                // decimal.MinValue instead. The value is rounded to two places.
                if (m_ROI == OddsUtil.NA)
                    throw new Exception("Calculate first");
                return Decimal.Round(m_ROI, 2);
            }
        }
        public decimal[] DisplayROI
        {
            get
            {
                return m_DisplayROI;
            }
        }
        /// <summary>
        /// Converts each display profit back to base currency and divides by the rounded total: a
        /// profit of 5 on a displayed total of 100 gives 5.00. A zero total gives 0 instead of
        /// dividing; more than five bets overrun the five-slot array.
        /// </summary>
        private void CalcROIRounded()
        {
            for (int i = 0; i < NrOfBets; i++)
            {
                if (DisplayTotalStake > 0)
                    m_DisplayROI[i] = Math.Round(Currency.Convert(m_DisplayProfit[i], m_Currency[i], m_BaseCurrency) / DisplayTotalStake * 100, 2);
                else
                    m_DisplayROI[i] = 0;
            }
        }
        public ArbBetTypeEnum BetType
        {
            get
            {
                return m_ArbBetType;
            }
            set
            {
                // Recalculates only when the value actually changes.
                bool doCalc = (m_ArbBetType != value);
                m_ArbBetType = value;

                if (this.AutoCalculate && doCalc == true)
                    this.Calculate();
            }
        }

        /// <summary>
        /// Caps one bet's stake in that bet's own currency. AutoCalculate is switched off so
        /// RemoveMaxStakes does not recalculate midway, the cap is stored in base currency as both
        /// working and entered value, and switching AutoCalculate back on runs a single Calculate.
        /// Any liability cap is cleared, and AutoCalculate ends true even if it was false before.
        /// </summary>
        public void SetMaxStakeOnBet(decimal maxStake, BetNumberEnum betNumberEnum)
        {
            AutoCalculate = false;
            RemoveMaxStakes();
            m_MaxStake = Currency.Convert(maxStake, m_Currency[(int)betNumberEnum], m_BaseCurrency);
            m_MaxStakeSet = m_MaxStake;
            m_MaxStakeOnWhichBet = (int)betNumberEnum;
            AutoCalculate = true;
        }

        /// <summary>
        /// Same sequence for a liability cap; any stake cap is cleared first, and AutoCalculate
        /// ends true.
        /// </summary>
        public void SetMaxLiabilityOnBet(decimal maxLiability, BetNumberEnum betNumberEnum)
        {
            AutoCalculate = false;
            RemoveMaxStakes();
            m_MaxLiability = Currency.Convert(maxLiability, m_Currency[(int)betNumberEnum], m_BaseCurrency);
            m_MaxLiabilityOnWhichBet = (int)betNumberEnum;
            AutoCalculate = true;
        }

        /// <summary>
        /// Returns the working cap, which after Calculate is already turned into a liability when
        /// the capped bet is a lay; 0 for any other bet.
        /// </summary>
        public decimal GetMaxStake(int whichBet)
        {
            if (m_MaxStakeOnWhichBet == whichBet)
                return m_MaxStake;
            return 0;
        }

        /// <summary>
        /// Clears both caps and points the cap indices back at bet 0, then recalculates when
        /// AutoCalculate is on.
        /// </summary>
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

        public decimal TotalStake
        {
            get
            {
                // After a Calculate this is the sum of the rounded outlays, not necessarily the
                // value last set.
                return m_TotalStake;
            }
            set
            {
                // With AutoCalculate on, RemoveMaxStakes already runs one Calculate with the old
                // total, and the new total then triggers a second.
                RemoveMaxStakes();
                m_TotalStake = value;
                if (AutoCalculate)
                {
                    Calculate();
                }
            }
        }
        /// <summary>
        /// Sets the total without clearing caps or recalculating; the next Calculate uses it unless
        /// a stake cap replaces it.
        /// </summary>
        public void ResetTotalStake(decimal value)
        {
            m_TotalStake = value;
        }
        public decimal DisplayTotalStake
        {
            get
            {
                return m_DisplayTotalStake;
            }
        }
        
        /// <summary>
        /// Smallest unit across all five slots, including ones no bet uses, which default to 1.
        /// </summary>
        private decimal GetSmallesRounding()
        {
            decimal smallestRounding = decimal.MaxValue;
            for (int i = 0; i < m_Rounding.Length; i++)
            {
                if (m_Rounding[i] < smallestRounding)
                    smallestRounding = m_Rounding[i];
            }
            return smallestRounding;
        }
        
        /// <summary>
        /// False for an invalid arb because SetInvalidArb stores MinValue.
        /// </summary>
        public bool IsArb
        {
            get
            {
                return m_ROI > 0;
            }
        }

        //In bettable currency
        public decimal[] Stake
        {
            get
            {
                // Base-currency stakes from the last Calculate, unrounded; for a lay bet this is
                // the lay stake. A new array is built on each call.
                return _odds.Select(o => o.Stake).ToArray();
            }
        }
        public decimal[] Liability
        {
            get
            {
                // Base-currency liabilities from the last Calculate; for a back bet this equals
                // the stake.
                return _odds.Select(o => o.Liability).ToArray();
            }
        }

        //In roundedsum
        public decimal[] DisplayStake
        {
            get
            {
                // Returns the internal array itself, so writes into it change the totals and
                // profits computed later.
                return m_DisplayStake;
            }
        }
        public decimal[] DisplayLiability
        {
            get
            {
                return m_DisplayLiability;
            }
        }
        #region Display
        public decimal[] DisplayProfit
        {
            get
            {
                // Returns the internal array itself, in each bet's currency.
                return m_DisplayProfit;
            }
        }
        #endregion


        #region Help Methods
        /// <summary>
        /// Rounds value to the unit roundTo; a unit of zero or less returns value unchanged.
        /// </summary>
        public static decimal Round(decimal value, decimal roundTo)
        {
            if (roundTo <= 0)
            {
                return value;
            }
            else if (roundTo < 1)
            {
                // The unit becomes a number of decimals via -(int)log10: 0.01 gives 2 and 0.1
                // gives 1, while 0.05 (log10 ≈ -1.3) is truncated to 1 decimal.
                int numberOfDecimals = -(int)Math.Log10((double)roundTo);
                return NumericHelper.RoundToDecimal(value, numberOfDecimals);
            }
            else
            {
                // The unit is cast to int before rounding, so 2.5 acts as 2.
                return (decimal)NumericHelper.RoundToInteger(value, (int)roundTo);
            }
        }
        #endregion Help Methods

        public decimal[] StakePercent
        {
            get
            {
                return m_StakePercent;
            }
        }

        //In base currency
        private decimal[] m_Profit;
        /// <summary>
        /// Unrounded base-currency profit per outcome from the last profit calculation, in the
        /// caller's bet order.
        /// </summary>
        public decimal[] Profit
        {
            get
            {
                return m_Profit;
            }
        }

        private decimal[] m_ProfitRounded;
        public decimal[] ProfitRounded
        {
            get
            {
                // Each bet with a bonus operation is flagged, and BonusHelper turns the flags into
                // a bonus side. With no bonus the rounded profits are returned as the internal
                // array itself.
                List<bool> hasBonus = new List<bool>(NrOfBets);
                for (int i = 0; i < NrOfBets; i++)
                {
                    hasBonus.Add(_odds[i].Operations.Any(op => op.IsBonusOperation));
                }
                BonusSideEnum bs = (BonusSideEnum)BonusHelper.GetBonusSide(hasBonus);

                decimal[] retv = new decimal[NrOfBets];
                decimal stake;
                switch (bs)
                {
                    case BonusSideEnum.None:
                        return m_ProfitRounded;
                    // Every profit gets the total stake added.
                    case BonusSideEnum.All:
                        for (int i = 0; i < NrOfBets; i++)
                        {
                            retv[i] = TotalStake + m_ProfitRounded[i];
                        }
                        return retv;
                    // With one bonus side every profit gets that bet's unrounded base-currency
                    // stake added; any side other than those listed throws
                    // ArgumentOutOfRangeException.
                    case BonusSideEnum.First:
                        stake = this._odds[0].Stake;
                        break;
                    case BonusSideEnum.Second:
                        stake = this._odds[1].Stake;
                        break;
                    case BonusSideEnum.Third:
                        stake = this._odds[2].Stake;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                for (int i = 0; i < NrOfBets; i++)
                {
                    retv[i] = stake + m_ProfitRounded[i];
                }
                return retv;
            }
        }
        public decimal[] Odds
        {
            get
            {
                // Quoted odds as entered, before operations or lay conversion.
                return _odds.Select(o => o.Odds).ToArray();
            }
        }
        public decimal[] Commissions
        {
            get
            {
                // Percentages from the last Calculate, in the caller's order; the profit formulas
                // divide them by 100.
                return m_Commissions;
            }
        }
        /// <summary>
        /// Copies the sequence into a new list and reads the back flags from the same sequence,
        /// which is enumerated twice; the five-slot default flags are replaced with one per bet.
        /// </summary>
        private void SetOdds(IEnumerable<IOddsEntityInTheArb> odds)
        {
            _odds = odds.ToList();
            m_OddsIsBack = odds.Select(o => o.Back).ToArray();
            if (AutoCalculate)
                Calculate();
        }
        /// <summary>
        /// Changes only a bet's quoted odds; its back/lay flag and operations stay as they were.
        /// </summary>
        public void SetOdds(int oddsNr, decimal value)
        {
            _odds[oddsNr].Odds = value;
            if (AutoCalculate)
                Calculate();
        }

        /// <summary>
        /// 0 while no bets are set, which makes the result arrays zero-length.
        /// </summary>
        public int NrOfBets
        {
            get
            {
                return this._odds != null ? this._odds.Count : 0;
            }
        }

        public bool[] OddsIsBack
        {
            get
            {
                return m_OddsIsBack;
            }
        }

        /// <summary>
        /// Pins the bet with the coarsest rounding at its current displayed stake as a stake cap,
        /// so the other bets are recomputed around an amount that is already a round figure.
        /// DisplayStake is in the bet's currency, which is what SetMaxStakeOnBet converts from.
        /// Does nothing when no unit exceeds 0.01.
        /// </summary>
        public void RecalculateStakeForRounding()
        {
            int betToChange = GetSideWithHighestRounding();
            if (betToChange == -1)
                return;
            this.SetMaxStakeOnBet(DisplayStake[betToChange], (BetNumberEnum)betToChange);
        }

        /// <summary>
        /// Strictly greater, so among equal units the earlier bet wins; units of 0.01 or finer
        /// never qualify and -1 means none.
        /// </summary>
        private int GetSideWithHighestRounding()
        {
            decimal highestRounding = new decimal(0.01);
            int sideWithHighestRounding = -1;
            for (int i = 0; i < NrOfBets; i++)
            {
                if (m_Rounding[i] > highestRounding)
                {
                    highestRounding = m_Rounding[i];
                    sideWithHighestRounding = i;
                }
            }
            return sideWithHighestRounding;
        }

        /// <summary>
        /// Steps the total stake by increment until the arb is losing or every outcome shows a
        /// positive display ROI, with the rounded total at or beyond the requested stake; the arb
        /// is left at the last tried total.
        /// </summary>
        public static bool FindNextTotalStake(decimal stake, bool increase, Arb arb, decimal increment)
        {
            return FindNextStake(stake, increase, true, BetNumberEnum.One, arb, true, increment);
        }

        /// <summary>
        /// Steps one bet's stake cap (isBack) or liability cap until its rounded display value
        /// moves past the starting amount.
        /// </summary>
        public static bool FindNextStake(decimal stake, bool increase, BetNumberEnum betNumber,
            Arb arb, bool isBack, decimal increment)
        {
            return FindNextStake(stake, increase, false, betNumber, arb, isBack, increment);

        }
        /// <summary>
        /// Tries at most 199 steps, count running from 1 while below 200. Each step changes arb
        /// itself and reruns Calculate, so on failure the arb keeps the last tried amount.
        /// </summary>
        private static bool FindNextStake(decimal stake, bool increase, bool isTotalStake,
            BetNumberEnum betNumber, Arb arb, bool isBack, decimal increment)
        {
            bool found = false;
            decimal lastStake = -1;
            int count = 1;
            int maxCount = 200;
            decimal orgStake = stake;
            while (!found && count < maxCount)
            {
                if (increase)
                    stake += increment;
                else
                    stake -= increment;
                // Stepping down below 2 ends the search without a result.
                if ((stake < 2 && increase == false) || lastStake == stake)
                {
                    Debug.WriteLine(String.Format("Can't find odd for {0},{1}={2}", arb.Odds[0], arb.Odds[1], increase));
                    break;
                }
                if (isTotalStake)
                {
                    // Setting TotalStake clears caps and recalculates.
                    arb.TotalStake = stake;
                    if (NextTotalStakeFound(arb, increase, stake))
                        found = true;
                }
                else
                {
                    // Each setter clears any earlier cap and recalculates before the check.
                    if (isBack)
                        arb.SetMaxStakeOnBet(stake, betNumber);
                    else
                        arb.SetMaxLiabilityOnBet(stake, betNumber);
                    if (NextStakeFound(arb, increase, (int)betNumber, isBack, orgStake))
                        found = true;
                }
                count++;
            }
            return found;
            
        }
        /// <summary>
        /// Accepts when the arb is losing at all, or every outcome's display ROI is positive (first
        /// two for two bets, all three for three), and the rounded total has reached the requested
        /// stake in the search direction: stepping up to 105, a displayed total of 110 counts and
        /// 100 does not. With any other bet count only the losing case can pass.
        /// </summary>
        private static bool NextTotalStakeFound(Arb arb, bool increase, decimal stake)
        {
            if (arb.ROI < 0 || (arb.DisplayROI[0] > 0 && arb.DisplayROI[1] > 0 && (arb.NrOfBets == 2 || (arb.NrOfBets == 3 && arb.DisplayROI[2] > 0))))
            {
                if (increase && stake <= arb.DisplayTotalStake)
                {
                    return true;
                }
                if (increase == false && stake >= arb.DisplayTotalStake)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Compares the chosen bet's rounded display value with the starting amount; only a strict
        /// move in the search direction counts, so a step that rounds back to the start keeps the
        /// loop going. Starting at 50, a displayed 50 continues the search and 55 ends it.
        /// </summary>
        private static bool NextStakeFound(Arb arb, bool increase, int betNumber,
            bool isBack, decimal orgStake)
        {
            if (isBack)
            {
                if ((increase && arb.DisplayStake[betNumber] > orgStake) ||
                    (!increase && arb.DisplayStake[betNumber] < orgStake))
                {
                    return true;
                }
            }
            else
            {
                if ((increase && arb.DisplayLiability[betNumber] > orgStake) ||
                    (!increase && arb.DisplayLiability[betNumber] < orgStake))
                {
                    return true;
                }
            }
            return false;
        }

    }
}
