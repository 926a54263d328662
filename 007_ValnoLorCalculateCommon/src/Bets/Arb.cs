/*
 * Computes the return on investment (ROI) of two- and three-bet arbitrage combinations, the stake
 * for each bet, and the profit for each outcome. The static CalculateROI can adjust odds for
 * commission, convert lay odds to back odds, and swap the first and third bets. It then sums one
 * inverse-odds term per bet for the given arb type and turns that sum into a percentage. A
 * constructor builds the odds entities and hands them to SetOdds. CalculateInternal then validates
 * and converts the odds, gets the ROI, sets the stakes, and swaps the bets back before deriving
 * lay stakes and liabilities. CalculateProfitForGroup relies on the localOdds and m_Commissions
 * that CalculateInternal leaves behind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Calculate.Common.Market;
using ValnoLor.Common;
using ValnoLor.Common.Constants;


namespace ValnoLor.Calculate.Common.Bets
{
    /// <summary>
    /// An arbitrage bet whose Value is its rounded ROI. m_ROI holds OddsUtil.NA before any
    /// calculation and the InvalidArb sentinel after odds that cannot form an arb.
    /// </summary>
    [Serializable]
    public class Arb : BetBase
    {
        /// <summary>
        /// Starts as OddsUtil.NA so the ROI getter can tell that no calculation has run yet.
        /// SetInvalidArb overwrites it with InvalidArb, and CalculateInternal overwrites it with a
        /// percentage such as 5 for a 5% return.
        /// </summary>
        private decimal m_ROI = OddsUtil.NA;

        /// <summary>
        /// Goes through the ROI property, so reading Value before any calculation throws, and the
        /// value comes back rounded to two decimals.
        /// </summary>
        public override decimal Value
        {
            get { return ROI; }
        }

        #region Calculate&Reverse Overloads

        #region static CalculateROI
        /// <summary>
        /// Runs the full preprocessing: commission is added and lay odds are inverted. Both
        /// commission and backBookieInfo must have at least as many entries as odds, because they
        /// are indexed per bet.
        /// </summary>
        public static decimal CalculateROI( decimal[] odds, ArbTypeID arbType, decimal[] commission, bool[] backBookieInfo )
        {
            // The arbPercent output is not needed by callers of this overload, so it is discarded.
            decimal arbPercent;
            return CalculateROI( odds, arbType, commission, backBookieInfo, false, false, out arbPercent );
        }
        /// <summary>
        /// Treats the odds as final: no commission is added, no lay conversion is done and no swap
        /// is made. Only the arb-type formula is applied.
        /// </summary>
        public static decimal CalculateROI( decimal[] orgOdds, ArbTypeID arbType, out decimal arbPercent )
        {
            // Passing null for commission and back info works only because, with both flags true,
            // the preprocessing loop never reads those arrays.
            return CalculateROI( orgOdds, arbType, null, null, true, true, out arbPercent );
        }
        /// <summary>
        /// Returns ((1 / arbPercent) - 1) * 100, where arbPercent is the part of the total stake
        /// needed per unit of guaranteed return. For example, two back odds of 2.1 give arbPercent
        /// 0.952381 and an ROI of 5. The flags let a caller skip commission or lay conversion, and
        /// skipping reversal also skips the first/third swap. An unknown arb type returns
        /// InvalidArb.
        /// </summary>
        public static decimal CalculateROI( decimal[] orgOdds, ArbTypeID arbType, decimal[] orgCommission, bool[] orgBackBookieInfo, bool alreadyCorrectlyReversed, bool commissionAlreadyAdded, out decimal arbPercent )
        {
            #region PreProcess
            //dont want to change their odds on the outside
            arbPercent = default(decimal);
            // Copies into new arrays so that commission, lay conversion and swaps never change the
            // caller's arrays.
            decimal[] odds = new decimal[orgOdds.Length];
            bool[] backBookieInfo = new bool[orgOdds.Length];

            for (int i = 0; i < orgOdds.Length; i++)
            {
                odds[i] = orgOdds[i];
                // The back flags are read only when commission or lay conversion still has to run.
                // That is why the 3-argument overload can pass null.
                if ( !commissionAlreadyAdded || !alreadyCorrectlyReversed )
                    backBookieInfo[i] = orgBackBookieInfo[i];

                if ( !commissionAlreadyAdded )
                {
                    // Commission is applied to the raw odds before the lay conversion below, so
                    // LayToBack sees odds that already include commission.
                    odds[i] = OddsUtil.AddCommission( odds[i], orgCommission[i], backBookieInfo[i] );
                }

                // not back bets: turn lay odds into back odds
                if ( !alreadyCorrectlyReversed )
                {
                    // After this step every entry is a back-equivalent price, which the arb
                    // formulas below assume.
                    if ( !backBookieInfo[i] )
                        odds[i] = OddsUtil.LayToBack( odds[i] );
                }
            }

            //Reverse first and third bets
            if ( !alreadyCorrectlyReversed )
            {
                // Uses the static IsReversed list rather than a MarketRule, and needs a third bet.
                // The odds and their back flags are swapped together so they stay paired by index.
                if ( IsReversed( arbType ) && odds.Length > 2 )
                {
                    Reverse( ref odds[0], ref odds[2] );
                    Reverse( ref backBookieInfo[0], ref backBookieInfo[2] );
                }
            }
            #endregion

            // Each case adds one term per bet, and each term is that bet's share of the total
            // stake per unit of payout. CalculateInternal divides TotalStake by arbPercent times
            // the same terms, so the case formulas here and the stake formulas there must be
            // changed together.
            switch ( arbType )
            {
                case ArbTypeID.A1:
                    // Plain two-way case: 1/2.1 + 1/2.1 = 0.952381.
                    arbPercent = Decimal.One / odds[0] + Decimal.One / odds[1];
                    break;
                case ArbTypeID.A2:
                    arbPercent = Decimal.One / odds[0] + Decimal.One / odds[1] + Decimal.One / odds[2];
                    break;
                case ArbTypeID.A3a:
                case ArbTypeID.A3b:
                    // The third term is the stake needed on bet 1 to cover bet 0's net win
                    // (odds[0] - 1). It matches the stake formula for bet 1 in the A3 block of
                    // CalculateInternal.
                    arbPercent = Decimal.One / odds[0] + Decimal.One / odds[2] + ( ( odds[0] - Decimal.One ) / ( odds[1] * odds[0] ) );
                    break;
                case ArbTypeID.A4a:
                case ArbTypeID.A4b:
                    // The second term chains odds[2] after odds[0] instead of standing alone,
                    // which matches the A4 stake of TotalStake / (arbPercent * odds[2] * odds[0]).
                    arbPercent = 1 / odds[0] + 1 / ( odds[2] * odds[0] ) + ( odds[0] - 1 ) / ( odds[1] * odds[0] );
                    break;
                case ArbTypeID.A6a:
                case ArbTypeID.A6b:
                    // The 0.5 means only half of bet 0's stake needs covering by bet 1, against
                    // the full (odds[0] - 1) in A3.
                    arbPercent = Decimal.One / odds[0] + Decimal.One / odds[2] + ( odds[0] - new Decimal( 0.5 ) ) / ( odds[1] * odds[0] );
                    break;
                case ArbTypeID.A8a:
                case ArbTypeID.A8b:
                    // Combines the half coverage of A6 with a third bet chained through bet 0 and
                    // halved.
                    arbPercent = Decimal.One / odds[0] + Decimal.One / ( new Decimal( 2 ) * odds[0] * odds[2] ) + ( odds[0] - new Decimal( 0.5 ) ) / ( odds[1] * odds[0] );
                    break;
                case ArbTypeID.A10a:
                case ArbTypeID.A10b:
                    // Bet 1 covers only half of bet 0's net win, hence the factor 2 in the
                    // denominator.
                    arbPercent = Decimal.One / odds[0] + Decimal.One / odds[2] + ( odds[0] - Decimal.One ) / ( new Decimal( 2 ) * odds[1] * odds[0] );
                    break;
                case ArbTypeID.A12a:
                case ArbTypeID.A12b:
                    // Bets 1 and 2 cover (odds[0] - 1) / 2 and (odds[0] + 1) / 2 of bet 0's stake
                    // respectively.
                    arbPercent = Decimal.One / odds[0] + ( odds[0] - Decimal.One ) / ( new Decimal( 2 ) * odds[0] * odds[1] ) + ( odds[0] + Decimal.One ) / ( new Decimal( 2 ) * odds[2] * odds[0] );
                    break;
                case ArbTypeID.A14a:
                case ArbTypeID.A14b:
                    // The bet 1 term is the hedge that CalculateInternal's A14 block computes,
                    // divided by odds[0].
                    arbPercent = Decimal.One / odds[0] + Decimal.One / odds[2] + ( new Decimal( 2 ) * odds[0] * odds[2] - 2 * odds[0] - odds[2] ) / ( 2 * odds[0] * odds[1] * odds[2] );
                    break;
                case ArbTypeID.A16a:
                case ArbTypeID.A16b:
                    // The three trailing terms together form the A16 hedge on bet 1. The bet 2
                    // term needs odds[2] above 1 to avoid division by zero, and the odds check in
                    // CalculateInternal ensures that.
                    arbPercent = Decimal.One / odds[0] + Decimal.One / ( new Decimal( 2 ) * odds[0] * ( odds[2] - Decimal.One ) ) + Decimal.One / odds[1] - Decimal.One / ( new Decimal( 2 ) * odds[0] * odds[1] ) - Decimal.One / ( new Decimal( 2 ) * ( odds[2] - Decimal.One ) * odds[0] * odds[1] );
                    break;
                case ArbTypeID.A18:
                case ArbTypeID.A19:
                    // Three inverse odds, less two half-overlap corrections shared between bet 1
                    // and its neighbours.
                    arbPercent = Decimal.One / odds[0] + Decimal.One / odds[1] + Decimal.One / odds[2] - Decimal.One / ( new Decimal( 2 ) * odds[0] * odds[1] ) - Decimal.One / ( new Decimal( 2 ) * odds[2] * odds[1] );
                    break;
                case ArbTypeID.A20:
                case ArbTypeID.A21:
                    // Like A18, but bet 2 enters as (2 * odds[2] - 1) * odds[0], matching the A20
                    // stake on bet 2.
                    arbPercent = Decimal.One / odds[0] + Decimal.One / odds[1] + Decimal.One / ( ( 2 * odds[2] - Decimal.One ) * odds[0] ) - Decimal.One / ( new Decimal( 2 ) * odds[1] * odds[0] ) - Decimal.One / ( new Decimal( 2 ) * ( new Decimal( 2 ) * odds[2] - Decimal.One ) * odds[1] * odds[0] );
                    break;
                case ArbTypeID.A22a:
                case ArbTypeID.A22b:
                    // Bet 1 is weighted by (odds[1] + 1) / 2. The last term reduces bet 2's share
                    // by what bet 1 already returns.
                    arbPercent = Decimal.One / odds[0] + ( 2 * ( odds[0] - Decimal.One ) ) / ( odds[0] * ( odds[1] + Decimal.One ) ) + Decimal.One / odds[2] - ( 2 * odds[1] * ( odds[0] - Decimal.One ) ) / ( odds[0] * odds[2] * ( odds[1] + Decimal.One ) );
                    break;
                case ArbTypeID.A24a:
                case ArbTypeID.A24b:
                    // Bet 2 enters through (odds[2] - 0.5). These terms match the lambda-based
                    // stakes in the A24 block.
                    arbPercent = Decimal.One / odds[0] + Decimal.One / odds[1] - Decimal.One / ( odds[0] * odds[1] ) - Decimal.One / ( 2 * odds[0] * odds[1] * ( odds[2] - new Decimal( 0.5 ) ) ) + Decimal.One / ( odds[0] * ( odds[2] - new Decimal( 0.5 ) ) );
                    break;
                case ArbTypeID.A26a:
                case ArbTypeID.A26b:
                    // The constant 0.5 is half the stake, which goes to bet 1 through its (odds[0]
                    // - 1) / (2 * odds[0]) share combined with bet 0's term.
                    arbPercent = new Decimal( 0.5 ) + Decimal.One / ( 2 * odds[0] ) + Decimal.One / odds[2] - ( odds[1] * ( odds[0] - Decimal.One ) ) / ( 2 * odds[2] * odds[0] );
                    break;
                case ArbTypeID.A28a:
                case ArbTypeID.A28b:
                    // The three steps reduce to sum / 2, since 1 / (1 + (2 - sum) / sum) = sum /
                    // 2. For example, odds 3, 3, 3 give sum 1, arbPercent 0.5 and an ROI of 100,
                    // because each outcome pays two of the three equal stakes.
                    decimal sum = 1 / odds[0] + 1 / odds[1] + 1 / odds[2];
                    arbPercent = sum - 1;
                    arbPercent = ( 1 - arbPercent ) / sum;
                    arbPercent = 1 / ( 1 + arbPercent );
                    break;
                case ArbTypeID.A30a:
                case ArbTypeID.A30b:
                    // The stakes are in the ratio 1 : x1 : x2. The first assignment below is the
                    // profit per unit of total stake when bets 0 and 1 both pay, and the second
                    // turns it back into an arbPercent. For example, odds 3, 2, 3 give x1 = x2 =
                    // 1, a profit of 2/3 and an ROI of 66.67.
                    decimal x2 = odds[0] / odds[2];
                    decimal x1 = ( odds[0] + Decimal.One ) / ( new Decimal( 2 ) * odds[1] );
                    arbPercent = ( ( odds[0] + odds[1] * x1 ) / ( Decimal.One + x1 + x2 ) ) - Decimal.One;
                    arbPercent = Decimal.One / ( 1 + arbPercent );
                    break;
                case ArbTypeID.A32:
                case ArbTypeID.A33:
                    arbPercent = 2;
                    break;
                case ArbTypeID.A34:
                case ArbTypeID.A35:
                    // Same layout as A30, but bet 1's weight is simply 1 / odds[1].
                    decimal x21 = odds[0] / odds[2];
                    decimal x11 = 1 / odds[1];
                    arbPercent = ( ( odds[0] + odds[1] * x11 ) / ( Decimal.One + x11 + x21 ) ) - Decimal.One;
                    arbPercent = Decimal.One / ( 1 + arbPercent );
                    break;
                case ArbTypeID.A36:
                case ArbTypeID.A37:
                    decimal x22 = odds[0] / odds[2];
                    // Bet 1's weight depends on all three odds; the A36 block uses the same x1
                    // expression for stakes.
                    decimal x12 = ( Decimal.One + ( ( odds[2] + Decimal.One ) * ( odds[0] / ( 2 * odds[2] ) ) ) - odds[0] ) / odds[1];
                    arbPercent = ( ( odds[0] + odds[1] * x12 ) / ( Decimal.One + x12 + x22 ) ) - Decimal.One;
                    arbPercent = Decimal.One / ( 1 + arbPercent );
                    break;
                default:
                    // Returns the sentinel directly, skipping the final percentage conversion.
                    return InvalidArb;
            }
            // Converts the stake share into a percentage return: arbPercent 0.952381 gives 1.05 -
            // 1 = 0.05, which is 5.
            return ( ( Decimal.One / arbPercent ) - Decimal.One ) * 100;
        }
        #endregion

        #region IsReversed
        /// <summary>
        /// Lists the arb types whose first and third bets are swapped before the formulas apply:
        /// the "b" variants plus A19, A21, A33, A35 and A37. Only the static CalculateROI uses this
        /// list; instance calculations use m_MarketRule.Reversed instead.
        /// </summary>
        public static bool IsReversed( ArbTypeID arbType )
        {
            bool isReversed;
            switch ( arbType )
            {
                case ArbTypeID.A3b:
                case ArbTypeID.A4b:
                case ArbTypeID.A6b:
                case ArbTypeID.A8b:
                case ArbTypeID.A10b:
                case ArbTypeID.A12b:
                case ArbTypeID.A14b:
                case ArbTypeID.A16b:
                case ArbTypeID.A19:
                case ArbTypeID.A21:
                case ArbTypeID.A22b:
                case ArbTypeID.A24b:
                case ArbTypeID.A26b:
                case ArbTypeID.A28b:
                case ArbTypeID.A30b:
                case ArbTypeID.A33:
                case ArbTypeID.A35:
                case ArbTypeID.A37:
                    isReversed = true;
                    break;
                default:
                    isReversed = false;
                    break;
            }
            return isReversed;
        }
        #endregion

        #endregion

        #region CalculateInternal
        /// <summary>
        /// Converts and validates each bet's odds, swaps bets 0 and 2 for reversed rules, stores
        /// the ROI, and sets stakes per arb type and betting mode. It then swaps back and turns
        /// back-equivalent stakes into lay stakes and liabilities, optionally scaled to a maximum
        /// liability. The arb-type blocks must leave _odds, localOdds and m_Commissions in the
        /// swapped order, because the swap-back near the end restores all of them together.
        /// </summary>
        protected override void CalculateInternal()
        {
            // Without odds nothing can be computed, so the result is marked invalid rather than
            // left at NA.
            if ( _odds == null )
            {
                SetInvalidArb();
                return;
            }

            // Restored from m_MaxStakeSet on every run, so the lay scaling below does not compound
            // across repeated calculations.
            m_MaxStake = m_MaxStakeSet;
            for ( int i = 0; i < _odds.Count; i++ )
            {
                IOddsEntityInTheArb odd = _odds[i];
                if ( !odd.Back )
                {
                    // A maximum stake given for a lay bet is turned into liability terms using the
                    // raw lay odds. For example, 20 at lay odds 4 becomes 60. This happens before
                    // the operations are applied.
                    if ( m_MaxStake != 0 && m_MaxStakeOnWhichBet == i )
                        m_MaxStake *= odd.Odds - 1;
                }

                // Operations run before the lay inversion, so OddsForCalculation already includes
                // adjustments such as commission when LayToBack is applied.
                odd.ApplyOperations();

                // From here on, every bet is handled as a back bet at its converted price.
                if ( !odd.Back )
                    odd.OddsForCalculation = OddsUtil.LayToBack( odd.OddsForCalculation );  // invert lay-bets

                // Odds of 1 or less cannot return a profit and would make the later (odds - 1)
                // divisors zero or negative, so the whole arb is rejected at the first such bet.
                if ( odd.OddsForCalculation <= Decimal.One )
                {
                    SetInvalidArb();
                    return;
                }
            }

            // The swap happens before localOdds and m_Commissions are built, so the formulas see
            // the reordered bets. The max-stake index is moved with them so it still points at the
            // same bet.
            if ( m_MarketRule.Reversed && NrOfBets > 2 )
            {
                ReverseOdds();
                ReverseMaxStake();
            }

            // A snapshot of the converted odds in working order. CalculateProfitForGroup later
            // reads its length to decide whether to swap.
            localOdds = ( from binding in _odds
                          select binding.OddsForCalculation ).ToArray();

            // Built after the swap so that commissions line up with localOdds by index.
            m_Commissions = GetCommissonFromOdds( _odds );

            // Each block checks the bet count, stores m_ROI from the already-converted localOdds,
            // and then assigns stakes for the current mode. Types without a block here are treated
            // as invalid.
            switch ( m_MarketRule.ID )
            {
                case ArbTypeID.A1:

                    #region BLOCK: A1 - Back back two-way
                    {
                        // A1 needs exactly two bets. A count other than two stops the calculation
                        // with an invalid result.
                        if ( NrOfBets != 2 )
                        {
                            SetInvalidArb();
                            return;
                        }

                        //where to store A percent output
                        decimal arbPercent;

                        //ROI calculation
                        m_ROI = CalculateROI( localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out arbPercent );

                        // A negative ROI flips the maximized side before stakes are set. The
                        // matching call after the stakes restores the mode, since toggling a
                        // two-bet mode twice returns it to where it started.
                        if ( m_ROI < 0 && m_ArbBetType != ArbBetTypeEnum.Balanced ) //close the minus arb with loss possibility
                            ToggleMaximation();

                        if ( m_ArbBetType == ArbBetTypeEnum.Balanced ) // If balancing is asked, do it
                        {
                            // Each stake is TotalStake / (arbPercent * odds), so the stakes add up
                            // to TotalStake and every outcome returns TotalStake / arbPercent.
                            // With 100 at odds 2.1 and 2.1, each stake is 50 and each outcome
                            // returns 105.
                            if ( m_MaxStake == 0 ) // If no maximization asked, balance bets right away
                            {
                                _odds[0].Stake = TotalStake / ( arbPercent * localOdds[0] );
                                _odds[1].Stake = TotalStake / ( arbPercent * localOdds[1] );
                            }
                            else
                            {
                                if ( m_MaxStakeOnWhichBet == 0 ) // Registered maximum stake on first bet
                                {
                                    // The stake is fixed at the maximum, and TotalStake is solved
                                    // back from that bet's balanced formula. For example, 60 at
                                    // odds 2.1 with arbPercent 0.952381 gives a total of 120 and
                                    // an equal 60 on the other bet.
                                    _odds[0].Stake = m_MaxStake;

                                    // Set balancing base by max stake
                                    m_TotalStake = arbPercent * localOdds[0] * _odds[0].Stake;

                                    // Calculate second stake by balancing accertainment
                                    _odds[1].Stake = TotalStake / ( arbPercent * localOdds[1] );
                                }
                                else if ( m_MaxStakeOnWhichBet == 1 ) // Registered maximum stake on second bet
                                {
                                    // Mirror of the first-bet case, solving TotalStake from bet
                                    // 1's fixed stake.
                                    _odds[1].Stake = m_MaxStake;

                                    // Set balancing base by max stake
                                    m_TotalStake = arbPercent * localOdds[1] * _odds[1].Stake;

                                    // Calculate first stake by balancing accertainment
                                    _odds[0].Stake = TotalStake / ( arbPercent * localOdds[0] );
                                }
                            }
                        }
                        else if ( m_ArbBetType == ArbBetTypeEnum.MaximizeFirst ) //max 1st bet
                        {
                            // Bet 1 only breaks even and bet 0 takes the rest. With 100 at odds
                            // 2.1, bet 1 gets 47.62 and bet 0 gets 52.38, which returns 110.00 if
                            // it wins.
                            if ( m_MaxStake == 0 ) // If no maximization asked, make maximized first bet
                            {
                                // Stake1 := TotalStake / Odd2
                                // Stake0 := TotalStake - Stake1
                                _odds[1].Stake = TotalStake / localOdds[1];
                                _odds[0].Stake = TotalStake - _odds[1].Stake;
                            }
                            else
                            {
                                if ( m_MaxStakeOnWhichBet == 0 )
                                {
                                    _odds[0].Stake = m_MaxStake;

                                    // Stake1 := Stake0 / ( Odd2 - 1 )
                                    _odds[1].Stake = _odds[0].Stake / ( localOdds[1] - 1 );

                                    // setting back TotalStake
                                    m_TotalStake = _odds[0].Stake + _odds[1].Stake;
                                }
                                else if ( m_MaxStakeOnWhichBet == 1 )
                                {
                                    _odds[1].Stake = m_MaxStake;

                                    // The same break-even relation solved the other way: bet 0 is
                                    // set so that bet 1's fixed stake times (odds - 1) covers it.
                                    _odds[0].Stake = _odds[1].Stake * ( localOdds[1] - 1 );

                                    // setting back TotalStake
                                    m_TotalStake = _odds[0].Stake + _odds[1].Stake;
                                }
                            }
                        }
                        else if ( m_ArbBetType == ArbBetTypeEnum.MaximizeSecond ) //max2nd bet
                        {
                            if ( m_MaxStake == 0 ) // If no maximization asked, make maximized second bet
                            {
                                // Stake0 := TotalStake / Odd1
                                // Stake1 := TotalStake - Stake0
                                _odds[0].Stake = TotalStake / localOdds[0];
                                _odds[1].Stake = TotalStake - _odds[0].Stake;
                            }
                            else
                            {
                                if ( m_MaxStakeOnWhichBet == 0 ) // Registered maximum stake on first bet
                                {
                                    _odds[0].Stake = m_MaxStake;
                                    // Bet 0 breaks even when bet 1 equals bet 0's net win at
                                    // odds[0].
                                    _odds[1].Stake = _odds[0].Stake * ( localOdds[0] - 1 );

                                    // setting back TotalStake
                                    m_TotalStake = _odds[0].Stake + _odds[1].Stake;
                                }
                                else if ( m_MaxStakeOnWhichBet == 1 ) // Registered maximum stake on second bet
                                {
                                    _odds[1].Stake = m_MaxStake;
                                    // Inverse of the relation above, used when the fixed stake
                                    // sits on bet 1.
                                    _odds[0].Stake = _odds[1].Stake / ( localOdds[0] - 1 );

                                    // setting back TotalStake
                                    m_TotalStake = _odds[0].Stake + _odds[1].Stake;
                                }
                            }
                        }

                        // Undoes the toggle made before the stakes were set, so the stored mode
                        // matches what the caller chose.
                        if ( m_ROI < 0 && m_ArbBetType != ArbBetTypeEnum.Balanced )
                            ToggleMaximation();
                    }
                    #endregion

                    break;
                case ArbTypeID.A2:

                    #region BLOCK: A2 - Back back back three-way
                    {
                        // A2 is the three-way form and rejects any other number of odds.
                        if ( localOdds.Length != 3 )
                        {
                            SetInvalidArb();
                            return;
                        }

                        //where to store A percent output
                        decimal arbPercent;

                        //ROI calculation
                        m_ROI = CalculateROI( localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out arbPercent );

                        // For three bets a single maximized side becomes the other two combined,
                        // and a second toggle restores it when the combined modes carry the
                        // expected flags.
                        if ( m_ROI < 0 && m_ArbBetType != ArbBetTypeEnum.Balanced ) //close the minus arb with loss possibility
                            ToggleMaximation();

                        if ( m_ArbBetType == ArbBetTypeEnum.Balanced ) //balanced
                        {
                            // The same balanced rule as A1 extended to three bets; the stakes add
                            // up to TotalStake.
                            if ( m_MaxStake == 0 )
                            {
                                _odds[0].Stake = TotalStake / ( arbPercent * localOdds[0] );
                                _odds[1].Stake = TotalStake / ( arbPercent * localOdds[1] );
                                _odds[2].Stake = TotalStake / ( arbPercent * localOdds[2] );
                            }
                            else
                            {
                                if ( m_MaxStakeOnWhichBet == 0 )
                                {
                                    _odds[0].Stake = m_MaxStake;
                                    // TotalStake is derived from the fixed bet, and the other two
                                    // stakes follow the balanced formula.
                                    m_TotalStake = arbPercent * localOdds[0] * _odds[0].Stake;
                                    _odds[1].Stake = TotalStake / ( arbPercent * localOdds[1] );
                                    _odds[2].Stake = TotalStake / ( arbPercent * localOdds[2] );
                                }
                                else if ( m_MaxStakeOnWhichBet == 1 )
                                {
                                    _odds[1].Stake = m_MaxStake;
                                    m_TotalStake = arbPercent * localOdds[1] * _odds[1].Stake;
                                    _odds[0].Stake = TotalStake / ( arbPercent * localOdds[0] );
                                    _odds[2].Stake = TotalStake / ( arbPercent * localOdds[2] );
                                }
                                else if ( m_MaxStakeOnWhichBet == 2 )
                                {
                                    _odds[2].Stake = m_MaxStake;
                                    m_TotalStake = arbPercent * localOdds[2] * _odds[2].Stake;
                                    _odds[0].Stake = TotalStake / ( arbPercent * localOdds[0] );
                                    _odds[1].Stake = TotalStake / ( arbPercent * localOdds[1] );
                                }
                            }
                        }
                        else if ( m_ArbBetType == ArbBetTypeEnum.MaximizeFirst )
                        {
                            // Single-side modes are matched by equality, so they must be tested
                            // before the flag tests for combined modes below.
                            CalcStakesThreewayOneSideMaxed( localOdds, m_ArbBetType, m_MaxStakeOnWhichBet );
                        }
                        else if ( m_ArbBetType == ArbBetTypeEnum.MaximizeSecond )
                        {
                            CalcStakesThreewayOneSideMaxed( localOdds, m_ArbBetType, m_MaxStakeOnWhichBet );
                        }
                        else if ( m_ArbBetType == ArbBetTypeEnum.MaximizeThird )
                        {
                            CalcStakesThreewayOneSideMaxed( localOdds, m_ArbBetType, m_MaxStakeOnWhichBet );
                        }
                        else if ( ( ( m_ArbBetType & ArbBetTypeEnum.MaximizeFirst ) == ArbBetTypeEnum.MaximizeFirst )
                            && ( ( m_ArbBetType & ArbBetTypeEnum.MaximizeSecond ) == ArbBetTypeEnum.MaximizeSecond ) )
                        {
                            // Bets 1 and 2 are maximized and bet 3 only breaks even. The BET_
                            // values are cast to int and used as indexes into _odds.
                            CalcStakesThreewayTwoSidesMaxed( localOdds, BetNumberEnum.BET_1, BetNumberEnum.BET_2, BetNumberEnum.BET_3 );
                        }
                        else if ( ( ( m_ArbBetType & ArbBetTypeEnum.MaximizeFirst ) == ArbBetTypeEnum.MaximizeFirst )
                            && ( ( m_ArbBetType & ArbBetTypeEnum.MaximizeThird ) == ArbBetTypeEnum.MaximizeThird ) )
                        {
                            CalcStakesThreewayTwoSidesMaxed( localOdds, BetNumberEnum.BET_1, BetNumberEnum.BET_3, BetNumberEnum.BET_2 );
                        }
                        else if ( ( ( m_ArbBetType & ArbBetTypeEnum.MaximizeSecond ) == ArbBetTypeEnum.MaximizeSecond )
                            && ( ( m_ArbBetType & ArbBetTypeEnum.MaximizeThird ) == ArbBetTypeEnum.MaximizeThird ) )
                        {
                            CalcStakesThreewayTwoSidesMaxed( localOdds, BetNumberEnum.BET_2, BetNumberEnum.BET_3, BetNumberEnum.BET_1 );
                        }


                        // Restores the mode after stakes for a negative ROI, mirroring the toggle
                        // above.
                        if ( m_ROI < 0 && m_ArbBetType != ArbBetTypeEnum.Balanced )
                            ToggleMaximation();
                    }
                    #endregion
                    break;
                case ArbTypeID.A3a:
                case ArbTypeID.A3b:

                    #region BLOCK: A3a-3b - Back lay lay
                    {
                        // From A3 onward, each block needs exactly three odds.
                        if ( localOdds.Length != 3 )
                        {
                            SetInvalidArb();
                            return;
                        }

                        decimal arbPercent;

                        // localOdds is already converted and swapped, so CalculateROI is told to
                        // skip all preprocessing.
                        m_ROI = CalculateROI( localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out arbPercent );

                        // In this block and in every later three-bet block, only the Balanced mode
                        // assigns stakes. Other modes keep whatever stakes the bets already held.
                        if ( m_ArbBetType == ArbBetTypeEnum.Balanced )
                        {
                            decimal localOdd0 = localOdds[0];
                            if ( m_MaxStake != decimal.Zero )
                            {
                                // no need for else since when maxstake == 0.00, this doesn't have any impact
                                if ( m_MaxStakeOnWhichBet == 0 )
                                {
                                    // Solves TotalStake from the bet 0 formula below: stake =
                                    // TotalStake / (arbPercent * odds[0]).
                                    m_TotalStake = m_MaxStake * arbPercent * localOdd0;
                                }
                                else if ( m_MaxStakeOnWhichBet == 1 )
                                {
                                    // Inverts bet 1's formula, which carries the extra (odds[0] -
                                    // 1) / odds[1] coverage factor.
                                    m_TotalStake = m_MaxStake * ( arbPercent * localOdds[0] * localOdds[1] ) / ( localOdds[0] - 1 );
                                }
                                else if ( m_MaxStakeOnWhichBet == 2 )
                                {
                                    m_TotalStake = m_MaxStake * arbPercent * localOdds[2];
                                }

                            }

                            // Each stake is TotalStake times its term from CalculateROI divided by
                            // arbPercent, so the three stakes add up to TotalStake.
                            _odds[0].Stake = TotalStake / ( arbPercent * localOdds[0] );
                            _odds[1].Stake = TotalStake * ( localOdds[0] - 1 ) / ( arbPercent * localOdds[0] * localOdds[1] );
                            _odds[2].Stake = TotalStake / ( arbPercent * localOdds[2] );
                        }
                    }
                    #endregion
                    break;
                case ArbTypeID.A4a:
                case ArbTypeID.A4b:

                    #region BLOCK: A4a-4b - Lay back back
                    {
                        if ( localOdds.Length != 3 )
                        {
                            SetInvalidArb();
                            return;
                        }

                        decimal arbPercent;

                        m_ROI = CalculateROI( localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out arbPercent );

                        if ( m_ArbBetType == ArbBetTypeEnum.Balanced )
                        {
                            if ( m_MaxStake != decimal.Zero )
                            {
                                // no need for else since when maxstake == 0.00, this doesn't have any impact
                                if ( m_MaxStakeOnWhichBet == 0 )
                                {
                                    // The fixed stake on bet 0 sets the total exactly as in A3.
                                    m_TotalStake = m_MaxStake * arbPercent * localOdds[0];
                                }
                                else if ( m_MaxStakeOnWhichBet == 1 )
                                {
                                    m_TotalStake = m_MaxStake * ( arbPercent * localOdds[0] * localOdds[1] ) / ( localOdds[0] - 1 );
                                }
                                else if ( m_MaxStakeOnWhichBet == 2 )
                                {
                                    // Bet 2's term is chained through odds[0], so its stake
                                    // formula gains a factor of odds[0].
                                    m_TotalStake = m_MaxStake * arbPercent * localOdds[2] * localOdds[0];
                                }
                            }

                            _odds[0].Stake = TotalStake / ( arbPercent * localOdds[0] );
                            _odds[1].Stake = TotalStake * ( localOdds[0] - 1 ) / ( arbPercent * localOdds[0] * localOdds[1] );
                            // Bet 2 is sized from the product of odds[2] and odds[0], matching its
                            // A4 term 1 / (odds[2] * odds[0]).
                            _odds[2].Stake = TotalStake / ( arbPercent * localOdds[2] * localOdds[0] );
                        }
                    }
                    #endregion
                    break;
                case ArbTypeID.A6a:
                case ArbTypeID.A6b:

                    #region BLOCK: A6a-6b - Back lay lay
                    {
                        if ( localOdds.Length != 3 )
                        {
                            SetInvalidArb();
                            return;
                        }

                        decimal arbPercent;

                        m_ROI = CalculateROI( localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out arbPercent );

                        if ( m_ArbBetType == ArbBetTypeEnum.Balanced )
                        {
                            if ( m_MaxStake != decimal.Zero )
                            {
                                // no need for else since when maxstake == 0.00, this doesn't have any impact
                                if ( m_MaxStakeOnWhichBet == 0 )
                                {
                                    m_TotalStake = m_MaxStake * arbPercent * localOdds[0];
                                }
                                else if ( m_MaxStakeOnWhichBet == 1 )
                                {
                                    // Same inversion as A3, with the coverage reduced to (odds[0]
                                    // - 0.5).
                                    m_TotalStake = m_MaxStake * ( arbPercent * localOdds[0] * localOdds[1] ) / ( localOdds[0] - new Decimal( 0.5 ) );
                                }
                                else if ( m_MaxStakeOnWhichBet == 2 )
                                {
                                    m_TotalStake = m_MaxStake * arbPercent * localOdds[2];
                                }

                            }

                            _odds[0].Stake = TotalStake / ( arbPercent * localOdds[0] );
                            // Bet 1 covers only the (odds[0] - 0.5) share of bet 0's stake.
                            _odds[1].Stake = TotalStake * ( localOdds[0] - new Decimal( 0.5 ) ) / ( arbPercent * localOdds[0] * localOdds[1] );
                            _odds[2].Stake = TotalStake / ( arbPercent * localOdds[2] );
                        }
                    }
                    #endregion
                    break;
                case ArbTypeID.A8a:
                case ArbTypeID.A8b:

                    #region BLOCK: A8a-8b - Back lay lay
                    {
                        if ( localOdds.Length != 3 )
                        {
                            SetInvalidArb();
                            return;
                        }

                        decimal arbPercent;

                        m_ROI = CalculateROI( localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out arbPercent );

                        if ( m_ArbBetType == ArbBetTypeEnum.Balanced )
                        {
                            if ( m_MaxStake != decimal.Zero )
                            {
                                // no need for else since when maxstake == 0.00, this doesn't have any impact
                                if ( m_MaxStakeOnWhichBet == 0 )
                                {
                                    m_TotalStake = m_MaxStake * arbPercent * localOdds[0];
                                }
                                else if ( m_MaxStakeOnWhichBet == 1 )
                                {
                                    m_TotalStake = m_MaxStake * ( arbPercent * localOdds[0] * localOdds[1] ) / ( localOdds[0] - new Decimal( 0.5 ) );
                                }
                                else if ( m_MaxStakeOnWhichBet == 2 )
                                {
                                    // Bet 2's term has a factor of 2 and is chained through
                                    // odds[0], so the inversion multiplies by both.
                                    m_TotalStake = m_MaxStake * new Decimal( 2 ) * arbPercent * localOdds[0] * localOdds[2];
                                }
                            }

                            _odds[0].Stake = TotalStake / ( arbPercent * localOdds[0] );
                            _odds[1].Stake = TotalStake * ( localOdds[0] - new Decimal( 0.5 ) ) / ( arbPercent * localOdds[0] * localOdds[1] );
                            // Matches the A8 term 1 / (2 * odds[0] * odds[2]).
                            _odds[2].Stake = TotalStake / ( new Decimal( 2 ) * arbPercent * localOdds[0] * localOdds[2] );
                        }
                    }
                    #endregion
                    break;
                case ArbTypeID.A10a:
                case ArbTypeID.A10b:

                    #region BLOCK: A10a-10b - Back lay lay
                    {
                        if ( localOdds.Length != 3 )
                        {
                            SetInvalidArb();
                            return;
                        }

                        decimal arbPercent;

                        m_ROI = CalculateROI( localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out arbPercent );

                        if ( m_ArbBetType == ArbBetTypeEnum.Balanced )
                        {
                            if ( m_MaxStake != decimal.Zero )
                            {
                                // no need for else since when maxstake == 0.00, this doesn't have any impact
                                if ( m_MaxStakeOnWhichBet == 0 )
                                {
                                    m_TotalStake = m_MaxStake * arbPercent * localOdds[0];
                                }
                                else if ( m_MaxStakeOnWhichBet == 1 )
                                {
                                    // Bet 1 covers half of bet 0's net win, so the inversion
                                    // multiplies by 2 and divides by (odds[0] - 1).
                                    m_TotalStake = m_MaxStake * ( new Decimal( 2 ) * arbPercent * localOdds[0] * localOdds[1] ) / ( localOdds[0] - Decimal.One );
                                }
                                else if ( m_MaxStakeOnWhichBet == 2 )
                                {
                                    m_TotalStake = m_MaxStake * arbPercent * localOdds[2];
                                }

                            }

                            _odds[0].Stake = TotalStake / ( arbPercent * localOdds[0] );
                            // The factor 2 in the denominator halves the coverage compared with
                            // A3.
                            _odds[1].Stake = TotalStake * ( localOdds[0] - Decimal.One ) / ( new Decimal( 2 ) * arbPercent * localOdds[0] * localOdds[1] );
                            _odds[2].Stake = TotalStake / ( arbPercent * localOdds[2] );
                        }
                    }
                    #endregion
                    break;
                case ArbTypeID.A12a:
                case ArbTypeID.A12b:

                    #region BLOCK: A12a-12b - Back lay lay
                    {
                        if ( localOdds.Length != 3 )
                        {
                            SetInvalidArb();
                            return;
                        }

                        decimal arbPercent;

                        m_ROI = CalculateROI( localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out arbPercent );

                        if ( m_ArbBetType == ArbBetTypeEnum.Balanced )
                        {
                            if ( m_MaxStake != decimal.Zero )
                            {
                                // no need for else since when maxstake == 0.00, this doesn't have any impact
                                if ( m_MaxStakeOnWhichBet == 0 )
                                {
                                    m_TotalStake = m_MaxStake * arbPercent * localOdds[0];
                                }
                                else if ( m_MaxStakeOnWhichBet == 1 )
                                {
                                    m_TotalStake = m_MaxStake * ( new Decimal( 2 ) * arbPercent * localOdds[0] * localOdds[1] ) / ( localOdds[0] - Decimal.One );
                                }
                                else if ( m_MaxStakeOnWhichBet == 2 )
                                {
                                    // Inverts bet 2's share of (odds[0] + 1) / 2 per unit of bet
                                    // 0.
                                    m_TotalStake = m_MaxStake * ( new Decimal( 2 ) * arbPercent * localOdds[0] * localOdds[2] ) / ( localOdds[0] + Decimal.One );
                                }
                            }

                            _odds[0].Stake = TotalStake / ( arbPercent * localOdds[0] );
                            _odds[1].Stake = TotalStake * ( localOdds[0] - Decimal.One ) / ( new Decimal( 2 ) * arbPercent * localOdds[0] * localOdds[1] );
                            // Bets 1 and 2 split the cover of bet 0 into (odds[0] - 1) / 2 and
                            // (odds[0] + 1) / 2 portions.
                            _odds[2].Stake = TotalStake * ( localOdds[0] + Decimal.One ) / ( new Decimal( 2 ) * arbPercent * localOdds[0] * localOdds[2] );
                        }
                    }
                    #endregion
                    break;
                case ArbTypeID.A14a:
                case ArbTypeID.A14b:

                    #region BLOCK: A14a-14b - Lay hedged lay
                    {
                        if ( localOdds.Length != 3 )
                        {
                            SetInvalidArb();
                            return;
                        }

                        decimal arbPercent;

                        m_ROI = CalculateROI( localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out arbPercent );

                        // Bet 1's stake relative to bet 0's stake. It is computed in every mode
                        // but only used by the Balanced stakes.
                        decimal hedge = ( new Decimal( 2 ) * localOdds[0] * localOdds[2] - new Decimal( 2 ) * localOdds[0] - localOdds[2] ) / ( new Decimal( 2 ) * localOdds[1] * localOdds[2] );


                        if ( m_ArbBetType == ArbBetTypeEnum.Balanced )
                        {
                            if ( m_MaxStake != decimal.Zero )
                            {
                                // no need for else since when maxstake == 0.00, this doesn't have any impact
                                if ( m_MaxStakeOnWhichBet == 0 )
                                {
                                    m_TotalStake = m_MaxStake * arbPercent * localOdds[0];
                                }
                                else if ( m_MaxStakeOnWhichBet == 1 )
                                {
                                    // Because bet 1 = TotalStake * hedge / (arbPercent * odds[0]),
                                    // the total is the fixed stake scaled by arbPercent * odds[0]
                                    // / hedge.
                                    m_TotalStake = m_MaxStake * arbPercent * localOdds[0] / hedge;
                                }
                                else if ( m_MaxStakeOnWhichBet == 2 )
                                {
                                    m_TotalStake = m_MaxStake * arbPercent * localOdds[2];
                                }
                            }

                            _odds[0].Stake = TotalStake / ( arbPercent * localOdds[0] );
                            _odds[1].Stake = TotalStake * hedge / ( arbPercent * localOdds[0] );
                            _odds[2].Stake = TotalStake / ( arbPercent * localOdds[2] );
                        }
                    }
                    #endregion
                    break;
                case ArbTypeID.A16a:
                case ArbTypeID.A16b:

                    #region BLOCK: A16a-16b - Lay lay/lay
                    {
                        if ( localOdds.Length != 3 )
                        {
                            SetInvalidArb();
                            return;
                        }

                        decimal arbPercent;

                        m_ROI = CalculateROI( localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out arbPercent );

                        if ( m_ArbBetType == ArbBetTypeEnum.Balanced )
                        {
                            // The hedge for bet 1: half of bet 0's cover less the part already
                            // returned by bet 2. It needs odds[2] above 1, which the validation
                            // loop ensures.
                            decimal hedge = ( localOdds[0] - new Decimal( 0.5 ) - Decimal.One / ( new Decimal( 2 ) * ( localOdds[2] - Decimal.One ) ) ) / localOdds[1];

                            if ( m_MaxStake != decimal.Zero )
                            {
                                // no need for else since when maxstake == 0.00, this doesn't have any impact
                                if ( m_MaxStakeOnWhichBet == 0 )
                                {
                                    m_TotalStake = m_MaxStake * arbPercent * localOdds[0];
                                }
                                else if ( m_MaxStakeOnWhichBet == 1 )
                                {
                                    m_TotalStake = m_MaxStake * arbPercent * localOdds[0] / hedge;
                                }
                                else if ( m_MaxStakeOnWhichBet == 2 )
                                {
                                    // Bet 2's term is 1 / (2 * odds[0] * (odds[2] - 1)), so the
                                    // inversion multiplies by that denominator.
                                    m_TotalStake = m_MaxStake * arbPercent * localOdds[0] * new Decimal( 2 ) * ( localOdds[2] - Decimal.One );
                                }
                            }

                            _odds[0].Stake = TotalStake / ( arbPercent * localOdds[0] );
                            _odds[1].Stake = TotalStake * hedge / ( arbPercent * localOdds[0] );
                            _odds[2].Stake = TotalStake / ( arbPercent * localOdds[0] * new Decimal( 2 ) * ( localOdds[2] - Decimal.One ) );
                        }
                    }
                    #endregion
                    break;
                case ArbTypeID.A18:
                case ArbTypeID.A19:

                    #region BLOCK: A18 - Lay lay/back
                    {
                        if ( localOdds.Length != 3 )
                        {
                            SetInvalidArb();
                            return;
                        }

                        decimal arbPercent;

                        m_ROI = CalculateROI( localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out arbPercent );

                        if ( m_ArbBetType == ArbBetTypeEnum.Balanced )
                        {
                            // Like A16, but bet 2's contribution is odds[0] / (2 * odds[2])
                            // instead of going through (odds[2] - 1).
                            decimal hedge = ( localOdds[0] - new Decimal( 0.5 ) - localOdds[0] / ( new Decimal( 2 ) * localOdds[2] ) ) / localOdds[1];

                            if ( m_MaxStake != decimal.Zero )
                            {
                                // no need for else since when maxstake == 0.00, this doesn't have any impact
                                if ( m_MaxStakeOnWhichBet == 0 )
                                {
                                    m_TotalStake = m_MaxStake * arbPercent * localOdds[0];
                                }
                                else if ( m_MaxStakeOnWhichBet == 1 )
                                {
                                    m_TotalStake = m_MaxStake * arbPercent * localOdds[0] / hedge;
                                }
                                else if ( m_MaxStakeOnWhichBet == 2 )
                                {
                                    m_TotalStake = m_MaxStake * arbPercent * localOdds[2];
                                }
                            }

                            _odds[0].Stake = TotalStake / ( arbPercent * localOdds[0] );
                            _odds[1].Stake = TotalStake * hedge / ( arbPercent * localOdds[0] );
                            _odds[2].Stake = TotalStake / ( arbPercent * localOdds[2] );
                        }
                    }
                    #endregion
                    break;
                case ArbTypeID.A20:
                case ArbTypeID.A21:

                    #region BLOCK: A20-21 - Lay back/hedged lay
                    {
                        if ( localOdds.Length != 3 )
                        {
                            SetInvalidArb();
                            return;
                        }

                        decimal arbPercent;

                        m_ROI = CalculateROI( localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out arbPercent );

                        // Like A18, with bet 2 entering through (2 * odds[2] - 1).
                        decimal hedge = ( localOdds[0] - new Decimal( 0.5 ) - ( Decimal.One / ( new Decimal( 2 ) * ( new Decimal( 2 ) * localOdds[2] - Decimal.One ) ) ) ) / localOdds[1];

                        if ( m_ArbBetType == ArbBetTypeEnum.Balanced )
                        {
                            if ( m_MaxStake != decimal.Zero )
                            {
                                // no need for else since when maxstake == 0.00, this doesn't have any impact
                                if ( m_MaxStakeOnWhichBet == 0 )
                                {
                                    m_TotalStake = m_MaxStake * arbPercent * localOdds[0];
                                }
                                else if ( m_MaxStakeOnWhichBet == 1 )
                                {
                                    m_TotalStake = m_MaxStake * ( arbPercent * localOdds[0] ) / hedge;
                                }
                                else if ( m_MaxStakeOnWhichBet == 2 )
                                {
                                    // Inverts bet 2's stake formula, which divides by arbPercent *
                                    // odds[0] * (2 * odds[2] - 1).
                                    m_TotalStake = m_MaxStake * ( arbPercent * localOdds[0] * ( new Decimal( 2 ) * localOdds[2] - Decimal.One ) );
                                }
                            }

                            _odds[0].Stake = TotalStake / ( arbPercent * localOdds[0] );
                            _odds[1].Stake = TotalStake * hedge / ( arbPercent * localOdds[0] );
                            _odds[2].Stake = TotalStake / ( arbPercent * localOdds[0] * ( new Decimal( 2 ) * localOdds[2] - Decimal.One ) );
                        }
                    }
                    #endregion
                    break;
                case ArbTypeID.A22a:
                case ArbTypeID.A22b:

                    #region BLOCK: A22a-22b - Back lay lay
                    {
                        if ( localOdds.Length != 3 )
                        {
                            SetInvalidArb();
                            return;
                        }

                        decimal arbPercent;

                        m_ROI = CalculateROI( localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out arbPercent );

                        if ( m_ArbBetType == ArbBetTypeEnum.Balanced )
                        {
                            if ( m_MaxStake != decimal.Zero )
                            {
                                // no need for else since when maxstake == 0.00, this doesn't have any impact
                                if ( m_MaxStakeOnWhichBet == 0 )
                                {
                                    m_TotalStake = m_MaxStake * arbPercent * localOdds[0];
                                }
                                else if ( m_MaxStakeOnWhichBet == 1 )
                                {
                                    // Inverts bet 1's share of 2 * (odds[0] - 1) / (odds[0] *
                                    // (odds[1] + 1)).
                                    m_TotalStake = m_MaxStake * ( arbPercent * localOdds[0] * ( localOdds[1] + Decimal.One ) ) / ( new Decimal( 2 ) * ( localOdds[0] - Decimal.One ) );
                                }
                                else if ( m_MaxStakeOnWhichBet == 2 )
                                {
                                    // Inverts bet 2's share. The bracketed numerator is the bet 2
                                    // term from CalculateROI multiplied back up to a common
                                    // denominator.
                                    m_TotalStake = m_MaxStake * ( arbPercent * localOdds[0] * ( localOdds[1] + Decimal.One ) * localOdds[2] ) / ( ( localOdds[1] + Decimal.One ) + ( ( localOdds[0] - Decimal.One ) * ( Decimal.One - localOdds[1] ) ) );
                                }
                            }

                            _odds[0].Stake = TotalStake / ( arbPercent * localOdds[0] );
                            _odds[1].Stake = TotalStake * new Decimal( 2 ) * ( localOdds[0] - Decimal.One ) / ( arbPercent * localOdds[0] * ( localOdds[1] + Decimal.One ) );
                            // Matches the CalculateROI terms 1 / odds[2] - 2 * odds[1] * (odds[0]
                            // - 1) / (odds[0] * odds[2] * (odds[1] + 1)) combined over one
                            // denominator.
                            _odds[2].Stake = TotalStake * ( ( localOdds[1] + Decimal.One ) + ( ( localOdds[0] - Decimal.One ) * ( Decimal.One - localOdds[1] ) ) ) / ( arbPercent * localOdds[0] * ( localOdds[1] + Decimal.One ) * localOdds[2] );
                        }
                    }
                    #endregion
                    break;
                case ArbTypeID.A24a:
                case ArbTypeID.A24b:

                    #region BLOCK: A24a-24b - Lay lay/lay
                    {
                        if ( localOdds.Length != 3 )
                        {
                            SetInvalidArb();
                            return;
                        }

                        decimal arbPercent;

                        m_ROI = CalculateROI( localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out arbPercent );

                        decimal lambda;

                        if ( m_ArbBetType == ArbBetTypeEnum.Balanced )
                        {
                            // lambda is bet 1's stake relative to bet 0. Dividing it by odds[0]
                            // gives the three bet 1 terms of the A24 formula.
                            lambda = ( localOdds[0] - Decimal.One - Decimal.One / ( new Decimal( 2 ) * ( localOdds[2] - new Decimal( 0.5 ) ) ) ) / localOdds[1];

                            if ( m_MaxStake != decimal.Zero )
                            {
                                // no need for else since when maxstake == 0.00, this doesn't have any impact
                                if ( m_MaxStakeOnWhichBet == 0 )
                                {
                                    m_TotalStake = m_MaxStake * arbPercent * localOdds[0];
                                }
                                else if ( m_MaxStakeOnWhichBet == 1 )
                                {
                                    m_TotalStake = m_MaxStake * ( arbPercent * localOdds[0] ) / lambda;
                                }
                                else if ( m_MaxStakeOnWhichBet == 2 )
                                {
                                    // Inverts bet 2's stake, which is sized by odds[0] * (odds[2]
                                    // - 0.5).
                                    m_TotalStake = m_MaxStake * ( arbPercent * localOdds[0] * ( localOdds[2] - new Decimal( 0.5 ) ) );
                                }
                            }

                            _odds[0].Stake = TotalStake / ( arbPercent * localOdds[0] );
                            _odds[1].Stake = TotalStake * lambda / ( arbPercent * localOdds[0] );
                            _odds[2].Stake = TotalStake / ( arbPercent * localOdds[0] * ( localOdds[2] - new Decimal( 0.5 ) ) );
                        }
                    }
                    #endregion
                    break;
                case ArbTypeID.A26a:
                case ArbTypeID.A26b:

                    #region BLOCK: A26a-26b - Lay back back
                    {
                        if ( localOdds.Length != 3 )
                        {
                            SetInvalidArb();
                            return;
                        }

                        decimal arbPercent;

                        m_ROI = CalculateROI( localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out arbPercent );

                        decimal hedge;

                        if ( m_ArbBetType == ArbBetTypeEnum.Balanced )
                        {
                            // Bet 2's stake relative to bet 0. It shrinks as bet 1's payout
                            // odds[1] * (odds[0] - 1) / 2 grows.
                            hedge = ( new Decimal( 2 ) * localOdds[0] - localOdds[1] * ( localOdds[0] - Decimal.One ) ) / ( new Decimal( 2 ) * localOdds[2] );

                            if ( m_MaxStake != decimal.Zero )
                            {
                                // no need for else since when maxstake == 0.00, this doesn't have any impact
                                if ( m_MaxStakeOnWhichBet == 0 )
                                {
                                    m_TotalStake = m_MaxStake * arbPercent * localOdds[0];
                                }
                                else if ( m_MaxStakeOnWhichBet == 1 )
                                {
                                    // Bet 1 takes the (odds[0] - 1) / 2 share per unit of bet 0,
                                    // so the inversion multiplies by 2 and divides by (odds[0] -
                                    // 1).
                                    m_TotalStake = m_MaxStake * new Decimal( 2 ) * arbPercent * localOdds[0] / ( localOdds[0] - Decimal.One );
                                }
                                else if ( m_MaxStakeOnWhichBet == 2 )
                                {
                                    m_TotalStake = m_MaxStake * arbPercent * localOdds[0] / hedge;
                                }
                            }

                            _odds[0].Stake = TotalStake / ( arbPercent * localOdds[0] );
                            _odds[1].Stake = TotalStake * ( localOdds[0] - Decimal.One ) / ( new Decimal( 2 ) * arbPercent * localOdds[0] );
                            _odds[2].Stake = TotalStake * hedge / ( arbPercent * localOdds[0] );
                        }
                    }
                    #endregion
                    break;
                case ArbTypeID.A28a:
                case ArbTypeID.A28b:

                    #region BLOCK: A28a-28b - Back back back
                    {
                        if ( localOdds.Length != 3 )
                        {
                            SetInvalidArb();
                            return;
                        }

                        decimal arbPercent;

                        m_ROI = CalculateROI( localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out arbPercent );

                        if ( m_ArbBetType == ArbBetTypeEnum.Balanced )
                        {
                            // Balanced A28 uses the plain inverse-odds sum rather than arbPercent
                            // (sum / 2), so the stakes add up to TotalStake. With odds 3, 3, 3 and
                            // a total of 90, each bet gets 30. No max-stake case is handled here.
                            decimal odd123 = 1 / localOdds[0] + 1 / localOdds[1] + 1 / localOdds[2];

                            _odds[0].Stake = TotalStake / ( odd123 * localOdds[0] );
                            _odds[1].Stake = TotalStake / ( odd123 * localOdds[1] );
                            _odds[2].Stake = TotalStake / ( odd123 * localOdds[2] );
                        }
                    }
                    #endregion
                    break;
                case ArbTypeID.A30a:
                case ArbTypeID.A30b:

                    #region BLOCK: A30a-30b - Back hedged back
                    {
                        if ( localOdds.Length != 3 )
                        {
                            SetInvalidArb();
                            return;
                        }

                        decimal arbPercent;

                        m_ROI = CalculateROI( localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out arbPercent );

                        if ( m_ArbBetType == ArbBetTypeEnum.Balanced )
                        {
                            decimal x2, x1;

                            // Stakes are split in the ratio 1 : x1 : x2, where x2 makes bet 2
                            // return what bet 0 returns, and x1 weights bet 1 by (odds[0] + 1) /
                            // (2 * odds[1]).
                            x2 = localOdds[0] / localOdds[2];
                            x1 = ( localOdds[0] + Decimal.One ) / ( new Decimal( 2 ) * localOdds[1] );

                            if ( m_MaxStake != decimal.Zero )
                            {
                                // no need for else since when maxstake == 0.00, this doesn't have any impact
                                if ( m_MaxStakeOnWhichBet == 0 )
                                {
                                    // The fixed stake is one part of the ratio, so the total is
                                    // that stake times the sum of all parts, or divided by x1 or
                                    // x2 when the fixed bet is 1 or 2.
                                    m_TotalStake = m_MaxStake * ( Decimal.One + x1 + x2 );
                                }
                                else if ( m_MaxStakeOnWhichBet == 1 )
                                {
                                    m_TotalStake = m_MaxStake * ( Decimal.One + x1 + x2 ) / x1;
                                }
                                else if ( m_MaxStakeOnWhichBet == 2 )
                                {
                                    m_TotalStake = m_MaxStake * ( Decimal.One + x1 + x2 ) / x2;
                                }
                            }

                            // Dividing by the sum of the parts makes the three stakes add up to
                            // TotalStake.
                            _odds[0].Stake = TotalStake / ( Decimal.One + x1 + x2 );
                            _odds[1].Stake = x1 * TotalStake / ( Decimal.One + x1 + x2 );
                            _odds[2].Stake = x2 * TotalStake / ( Decimal.One + x1 + x2 );

                        }
                    }
                    #endregion
                    break;
                case ArbTypeID.A32:
                case ArbTypeID.A33:

                    #region BLOCK: A32-33 - Back lay/back
                    {
                        // Only the ROI value is calculated for this type
                        if ( localOdds.Length != 3 )
                        {
                            // A32/A33 set only m_ROI. No stakes are assigned for these types.
                            SetInvalidArb();
                            return;
                        }

                        decimal arbPercent;

                        m_ROI = CalculateROI( localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out arbPercent );
                    }
                    #endregion
                    break;
                case ArbTypeID.A34:
                case ArbTypeID.A35:

                    #region BLOCK: A34-35 - Back back/hedged back
                    {
                        if ( localOdds.Length != 3 )
                        {
                            SetInvalidArb();
                            return;
                        }

                        decimal arbPercent;

                        m_ROI = CalculateROI( localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out arbPercent );

                        // Same ratio scheme as A30, with bet 1 weighted by 1 / odds[1].
                        decimal x2 = localOdds[0] / localOdds[2];
                        decimal x1 = Decimal.One / localOdds[1];

                        if ( m_ArbBetType == ArbBetTypeEnum.Balanced )
                        {
                            if ( m_MaxStake != decimal.Zero )
                            {
                                // no need for else since when maxstake == 0.00, this doesn't have any impact
                                if ( m_MaxStakeOnWhichBet == 0 )
                                {
                                    m_TotalStake = m_MaxStake * ( Decimal.One + x1 + x2 );
                                }
                                else if ( m_MaxStakeOnWhichBet == 1 )
                                {
                                    m_TotalStake = m_MaxStake * ( Decimal.One + x1 + x2 ) / x1;
                                }
                                else if ( m_MaxStakeOnWhichBet == 2 )
                                {
                                    m_TotalStake = m_MaxStake * ( Decimal.One + x1 + x2 ) / x2;
                                }
                            }

                            _odds[0].Stake = TotalStake / ( Decimal.One + x1 + x2 );
                            _odds[1].Stake = x1 * TotalStake / ( Decimal.One + x1 + x2 );
                            _odds[2].Stake = x2 * TotalStake / ( Decimal.One + x1 + x2 );

                        }
                    }
                    #endregion
                    break;
                case ArbTypeID.A36:
                case ArbTypeID.A37:

                    #region BLOCK: A36-37 - Back back/hedged back
                    {
                        if ( localOdds.Length != 3 )
                        {
                            SetInvalidArb();
                            return;
                        }

                        decimal arbPercent;

                        m_ROI = CalculateROI( localOdds, m_MarketRule.ID, null, m_OddsIsBack, true, true, out arbPercent );

                        decimal x2 = localOdds[0] / localOdds[2];
                        // Bet 1's weight combines all three odds. The formula is the same one used
                        // in CalculateROI for A36.
                        decimal x1 = ( Decimal.One + ( ( localOdds[2] + Decimal.One ) * ( localOdds[0] / ( new Decimal( 2 ) * localOdds[2] ) ) ) - localOdds[0] ) / localOdds[1];

                        if ( m_ArbBetType == ArbBetTypeEnum.Balanced )
                        {
                            if ( m_MaxStake != decimal.Zero )
                            {
                                // no need for else since when maxstake == 0.00, this doesn't have any impact
                                if ( m_MaxStakeOnWhichBet == 0 )
                                {
                                    m_TotalStake = m_MaxStake * ( Decimal.One + x1 + x2 );
                                }
                                else if ( m_MaxStakeOnWhichBet == 1 )
                                {
                                    m_TotalStake = m_MaxStake * ( Decimal.One + x1 + x2 ) / x1;
                                }
                                else if ( m_MaxStakeOnWhichBet == 2 )
                                {
                                    m_TotalStake = m_MaxStake * ( Decimal.One + x1 + x2 ) / x2;
                                }
                            }

                            _odds[0].Stake = TotalStake / ( Decimal.One + x1 + x2 );
                            _odds[1].Stake = x1 * TotalStake / ( Decimal.One + x1 + x2 );
                            _odds[2].Stake = x2 * TotalStake / ( Decimal.One + x1 + x2 );

                        }
                    }
                    #endregion
                    break;
                default:
                    // An ID with no block, including any the switch does not list, marks the arb
                    // invalid and skips the stake and liability steps.
                    SetInvalidArb();
                    return;
            }

            //Reverse first and third bets
            if ( m_MarketRule.Reversed && localOdds.Length > 2 )
            {
                // Puts the entities, commissions, local odds and max-stake index back in the
                // caller's order. The entities themselves are swapped, so each computed stake
                // stays with its own bet.
                ReverseOdds();
                Reverse( ref m_Commissions[0], ref m_Commissions[2] );
                Reverse( ref localOdds[0], ref localOdds[2] );
                ReverseMaxStake();
            }

            //Setting liabilities, customizing betting stake and liability
            for ( int betNr = 0; betNr < NrOfBets; betNr++ )
            {
                // The computed stake is a back-equivalent amount, which for a lay bet is what can
                // be lost, so it is kept as the liability.
                _odds[betNr].Liability = _odds[betNr].Stake;
                if ( !_odds[betNr].Back ) //if it's lay bet, discount liability
                {
                    // With commission the raw odds are converted again, because localOdds already
                    // has commission applied. Without commission, localOdds is used. For example,
                    // a liability of 50 at a converted price of 3 gives a lay stake of 100.
                    if ( m_Commissions[betNr] != 0 )
                        _odds[betNr].Stake = _odds[betNr].Stake * ( OddsUtil.LayToBack( _odds[betNr].Odds ) - 1 );
                    else
                        _odds[betNr].Stake = _odds[betNr].Stake * ( localOdds[betNr] - 1 );
                }
            }

            // Scales every stake and liability so that the chosen bet's liability equals the
            // maximum. For example, a maximum of 40 against a liability of 50 gives a ratio of
            // 0.8.
            if ( m_MaxLiability > 0 )
            {
                // find the ratio
                decimal ratio = m_MaxLiability / _odds[m_MaxLiabilityOnWhichBet].Liability;

                for ( int i = 0; i < NrOfBets; i++ )
                {
                    _odds[i].Stake = _odds[i].Stake * ratio;
                    _odds[i].Liability = _odds[i].Liability * ratio;
                }
            }
        }
        #endregion

        #region ToggleMaximation
        /// <summary>
        /// Swaps the maximized side to its complement. For two bets, first and second swap; for
        /// three bets, a single side becomes the other two combined and the reverse. Single-side
        /// values are tested by equality first, and combined values by their flags. Any other mode,
        /// including Balanced, is left unchanged.
        /// </summary>
        private void ToggleMaximation()
        {
            if ( m_ArbBetType == ArbBetTypeEnum.MaximizeFirst )
            {
                if ( NrOfBets == 2 )
                    m_ArbBetType = ArbBetTypeEnum.MaximizeSecond;
                else
                    m_ArbBetType = ArbBetTypeEnum.MaximizeSecondAndThird;
            }
            else if ( m_ArbBetType == ArbBetTypeEnum.MaximizeSecond )
            {
                if ( NrOfBets == 2 )
                    m_ArbBetType = ArbBetTypeEnum.MaximizeFirst;
                else
                    m_ArbBetType = ArbBetTypeEnum.MaximizeFirstAndThird;
            }
            else if ( m_ArbBetType == ArbBetTypeEnum.MaximizeThird )
            {
                m_ArbBetType = ArbBetTypeEnum.MaximizeFirstAndSecond;
            }
            else if ( ( ( m_ArbBetType & ArbBetTypeEnum.MaximizeFirst ) == ArbBetTypeEnum.MaximizeFirst )
                    && ( ( m_ArbBetType & ArbBetTypeEnum.MaximizeSecond ) == ArbBetTypeEnum.MaximizeSecond ) )
            {
                m_ArbBetType = ArbBetTypeEnum.MaximizeThird;
            }
            else if ( ( ( m_ArbBetType & ArbBetTypeEnum.MaximizeFirst ) == ArbBetTypeEnum.MaximizeFirst )
                && ( ( m_ArbBetType & ArbBetTypeEnum.MaximizeThird ) == ArbBetTypeEnum.MaximizeThird ) )
            {
                m_ArbBetType = ArbBetTypeEnum.MaximizeSecond;
            }
            else if ( ( ( m_ArbBetType & ArbBetTypeEnum.MaximizeSecond ) == ArbBetTypeEnum.MaximizeSecond )
                && ( ( m_ArbBetType & ArbBetTypeEnum.MaximizeThird ) == ArbBetTypeEnum.MaximizeThird ) )
            {
                m_ArbBetType = ArbBetTypeEnum.MaximizeFirst;
            }
        }
        #endregion

        #region RetentionRates
        /// <summary>
        /// One rate per bet: 1 plus the ROI divided by that bet's percentage share of TotalStake.
        /// For example, an ROI of 5 with a stake of 50 out of 100 gives 1 + 5 / 50 = 1.1.
        /// </summary>
        public decimal[] RetentionRates()
        {
            decimal[] retentionRates = new decimal[ NrOfBets ];
            for ( int i = 0; i < NrOfBets; i++ )
            {
                retentionRates[i] = Decimal.One + ( m_ROI / ( ( _odds[i].Stake / TotalStake ) * 100 ) );
            }
            return retentionRates;
        }
        /// <summary>
        /// An invalid arb gives 0. PESIMISTIC returns the smaller and OPTIMISTIC the larger rate of
        /// the first two bets.
        /// </summary>
        public override decimal RetentionRate( BetNumberEnum side )
        {
            // An invalid arb has no meaningful stakes, so it returns 0 before any division.
            if ( IsInvalid )
                return 0;
            switch ( side )
            {
                case BetNumberEnum.PESIMISTIC:
                    decimal[] pesimisticRates = RetentionRates();
                    // Only the first two bets are compared, even when a third bet exists.
                    return Math.Min( pesimisticRates[0], pesimisticRates[1] );
                case BetNumberEnum.OPTIMISTIC:
                    decimal[] retentionRates = RetentionRates();
                    return Math.Max( retentionRates[0], retentionRates[1] );
            }
            // Any other side value is cast to an int index into _odds and computed the same way as
            // in RetentionRates.
            return Decimal.One + ( m_ROI / ( ( _odds[((int)side)].Stake / TotalStake ) * 100 ) );
        }
        #endregion

        #region GetCommissonFromOdds

        /// <summary>
        /// Collects the commission rate from the first CommissionOperation on each bet, leaving 0
        /// for bets without one. The parameter hides the field of the same name, and the result is
        /// indexed in the order of the list passed in.
        /// </summary>
        private decimal[] GetCommissonFromOdds( List<IOddsEntityInTheArb> _odds )
        {
            decimal[] commissions = new decimal[ _odds.Count ];
            for ( int i = 0; i < _odds.Count; i++ )
            {
                IOddsEntityInTheArb odd = _odds[i];
                if ( odd.Operations.Any( o => o is CommissionOperation ) )
                {
                    IOddsOperation op = odd.Operations.Where( o => o is CommissionOperation ).FirstOrDefault();
                    // CommissionForCalculation is the figure that the profit code divides by 100,
                    // so 5 becomes a factor of 0.95.
                    commissions[i] = ( (CommissionOperation)op ).CommissionForCalculation;
                }
            }
            return commissions;
        }
        #endregion

        #region ReverseOdds
        //Reverse first and third bets
        private void ReverseOdds()
        {
            // Swaps whole entities, so stakes, liabilities and odds move together. Calling it
            // twice restores the original order.
            IOddsEntityInTheArb temp = _odds[0];
            _odds[0] = _odds[2];
            _odds[2] = temp;
        }
        #endregion

        #region SetInvalidArb
        /// <summary>
        /// Marks the arb as failed. IsInvalid and RetentionRate check for this value.
        /// </summary>
        private void SetInvalidArb()
        {
            m_ROI = InvalidArb;
        }

        /// <summary>
        /// decimal.MinValue serves as the failure marker, so any genuine ROI must differ from it.
        /// </summary>
        private const decimal InvalidArb = decimal.MinValue;

        /// <summary>
        /// True only after SetInvalidArb or a CalculateROI default, and false before any
        /// calculation.
        /// </summary>
        internal bool IsInvalid
        {
            get { return ( m_ROI == InvalidArb ); }
        }
        #endregion


        #region CalculateProfitForGroup

        /// <summary>
        /// Fills profit[i] with the net result if outcome i happens, and then writes the values
        /// rounded to 0.01 into m_ProfitRounded. The caller's arrays and the shared m_Currency,
        /// m_Commissions and m_OddsIsBack are swapped in place for reversed rules and swapped back
        /// at the end, so every array must have at least three entries in that case. localOdds must
        /// already exist from CalculateInternal.
        /// </summary>
        protected override void CalculateProfitForGroup( decimal[] odds, decimal[] stake, decimal[] liability, decimal[] profit )
        {
            //Reverse first and third bets
            if ( m_MarketRule.Reversed && localOdds.Length > 2 )
            {
                // Puts every per-bet array into the same working order used when the stakes were
                // computed.
                Reverse( ref odds[0], ref odds[2] );
                Reverse( ref stake[0], ref stake[2] );
                Reverse( ref liability[0], ref liability[2] );
                Reverse( ref m_Currency[0], ref m_Currency[2] );
                Reverse( ref m_Commissions[0], ref m_Commissions[2] );
                Reverse( ref m_OddsIsBack[0], ref m_OddsIsBack[2] );
            }

            switch ( m_MarketRule.ID )
            {
                // Each outcome pays its own bet. A back bet wins odds * stake minus everything
                // staked, while a lay win keeps its stake less commission and loses the other
                // bet's liability.
                case ArbTypeID.A1:

                    #region BLOCK: A1 - Back back/lay
                    {
                        for ( int bet = 0; bet < NrOfBets; bet++ )
                        {
                            if ( m_OddsIsBack[bet] ) //back odds
                                profit[bet] = odds[bet] * stake[bet] - m_TotalStake;
                            else // lay odds
                            {
                                if ( bet == 0 )
                                    profit[0] = ( stake[0] * ( Decimal.One - m_Commissions[0] / 100 ) ) - liability[1];
                                else
                                    profit[1] = ( stake[1] * ( Decimal.One - m_Commissions[1] / 100 ) ) - liability[0];
                            }
                        }
                    }
                    #endregion
                    break;
                case ArbTypeID.A2:

                    #region BLOCK: A2 - Three-way
                    {
                        for ( int bet = 0; bet < NrOfBets; bet++ )
                        {
                            // Lay profit is the stake net of commission minus what the other bets
                            // cost, where this bet's own liability is excluded from the total.
                            if ( m_OddsIsBack[bet] ) //back odds
                                profit[bet] = odds[bet] * stake[bet] - m_TotalStake;
                            else // lay odds
                                profit[bet] = ( stake[bet] * ( Decimal.One - m_Commissions[bet] / 100 ) ) - ( m_TotalStake - liability[bet] );
                        }
                    }
                    #endregion
                    break;
                case ArbTypeID.A3a:
                case ArbTypeID.A3b:

                    #region BLOCK: A3a-3b - Back lay/lay
                    {
                        for ( int bet = 0; bet < NrOfBets; bet++ )
                        {
                            if ( m_OddsIsBack[bet] ) //back odds
                                profit[bet] = odds[bet] * stake[bet] - m_TotalStake;
                            else // lay odds
                                profit[bet] = ( stake[bet] * ( Decimal.One - m_Commissions[bet] / 100 ) ) - ( m_TotalStake - liability[bet] );

                            // If outcome 1 happens, bet 0 is refunded in full: its stake if it is
                            // a back bet, or its liability if it is a lay bet.
                            if ( bet == 1 )
                            {
                                if ( m_OddsIsBack[0] )
                                    profit[bet] += stake[0];
                                else
                                    profit[bet] += liability[0];
                            }
                        }
                    }
                    #endregion
                    break;
                case ArbTypeID.A4a:
                case ArbTypeID.A4b:

                    #region BLOCK: A4a-4b - Lay lay/back
                    {
                        for ( int bet = 0; bet < NrOfBets; bet++ )
                        {
                            if ( m_OddsIsBack[bet] ) //back odds
                                profit[bet] = odds[bet] * stake[bet] - m_TotalStake;
                            else // lay odds
                                profit[bet] = ( stake[bet] * ( Decimal.One - m_Commissions[bet] / 100 ) ) - ( m_TotalStake - liability[bet] );

                            if ( bet == 1 )
                            {
                                if ( m_OddsIsBack[0] )
                                    profit[bet] += stake[0];
                                else
                                    profit[bet] += liability[0];
                            }
                            else if ( bet == 2 )
                            {
                                // Outcome 2 also pays bet 1: its full return if it is a back bet,
                                // or its net stake plus liability if it is a lay bet.
                                if ( m_OddsIsBack[1] )
                                    profit[bet] += ( odds[1] * stake[1] );
                                else
                                    profit[bet] += ( stake[1] * ( Decimal.One - m_Commissions[1] / 100 ) ) + liability[1];
                            }
                        }
                    }
                    #endregion
                    break;
                case ArbTypeID.A6a:
                case ArbTypeID.A6b:

                    #region BLOCK: A6a-6b - Back lay/lay
                    {
                        for ( int bet = 0; bet < NrOfBets; bet++ )
                        {
                            if ( m_OddsIsBack[bet] ) //back odds
                                profit[bet] = odds[bet] * stake[bet] - m_TotalStake;
                            else // lay odds
                                profit[bet] = ( stake[bet] * ( Decimal.One - m_Commissions[bet] / 100 ) ) - ( m_TotalStake - liability[bet] );

                            // Only half of bet 0 comes back when outcome 1 happens.
                            if ( bet == 1 )
                            {
                                if ( m_OddsIsBack[0] )
                                    profit[bet] += stake[0] / 2;
                                else
                                    profit[bet] += liability[0] / 2;
                            }
                        }
                    }
                    #endregion
                    break;
                case ArbTypeID.A8a:
                case ArbTypeID.A8b:

                    #region BLOCK: A8a-8b - Back lay/lay
                    {
                        for ( int bet = 0; bet < NrOfBets; bet++ )
                        {
                            if ( m_OddsIsBack[bet] ) //back odds
                                profit[bet] = odds[bet] * stake[bet] - m_TotalStake;
                            else // lay odds
                                profit[bet] = ( stake[bet] * ( Decimal.One - m_Commissions[bet] / 100 ) ) - ( m_TotalStake - liability[bet] );

                            if ( bet == 1 )
                            {
                                if ( m_OddsIsBack[0] )
                                    profit[bet] += stake[0] / 2;
                                else
                                    profit[bet] += liability[0] / 2;
                            }
                            else if ( bet == 2 )
                            {
                                // As in A4, bet 1 also wins when outcome 2 happens.
                                if ( m_OddsIsBack[1] )
                                    profit[bet] += stake[1] * odds[1];
                                else
                                    profit[bet] += ( stake[1] * ( Decimal.One - m_Commissions[1] / 100 ) ) + liability[1];
                            }
                        }
                    }
                    #endregion
                    break;
                case ArbTypeID.A10a:
                case ArbTypeID.A10b:

                    #region BLOCK: A10a-10b - Back lay/lay
                    {
                        for ( int bet = 0; bet < NrOfBets; bet++ )
                        {
                            if ( m_OddsIsBack[bet] ) //back odds
                                profit[bet] = odds[bet] * stake[bet] - m_TotalStake;
                            else // lay odds
                                profit[bet] = ( stake[bet] * ( Decimal.One - m_Commissions[bet] / 100 ) ) - ( m_TotalStake - liability[bet] );

                            if ( bet == 1 )
                            {
                                // Bet 0 half-wins on outcome 1: a back bet returns (odds + 1) / 2
                                // per unit of stake, and a lay bet returns its liability plus half
                                // its net stake.
                                if ( m_OddsIsBack[0] )
                                    profit[bet] += stake[0] * ( odds[0] + Decimal.One ) / 2;
                                else
                                    profit[bet] += liability[0] + stake[0] * ( Decimal.One - m_Commissions[0] / 100 ) / 2;
                            }
                        }
                    }
                    #endregion
                    break;
                case ArbTypeID.A12a:
                case ArbTypeID.A12b:

                    #region BLOCK: A12a-12b - Back lay/lay
                    {
                        for ( int bet = 0; bet < NrOfBets; bet++ )
                        {
                            if ( m_OddsIsBack[bet] ) //back odds
                                profit[bet] = odds[bet] * stake[bet] - m_TotalStake;
                            else // lay odds
                                profit[bet] = ( stake[bet] * ( Decimal.One - m_Commissions[bet] / 100 ) ) - ( m_TotalStake - liability[bet] );

                            if ( bet == 1 )
                            {
                                if ( m_OddsIsBack[0] )
                                    profit[bet] += stake[0] * ( odds[0] + Decimal.One ) / 2;
                                else
                                    profit[bet] += liability[0] + stake[0] * ( Decimal.One - m_Commissions[0] / 100 ) / 2;
                            }
                            else if ( bet == 2 )
                            {
                                // Bet 1 also pays out on outcome 2, as in A4.
                                if ( m_OddsIsBack[1] )
                                    profit[bet] += stake[1] * odds[1];
                                else
                                    profit[bet] += ( stake[1] * ( Decimal.One - m_Commissions[1] / 100 ) ) + liability[1];
                            }
                        }
                    }
                    #endregion
                    break;
                case ArbTypeID.A14a:
                case ArbTypeID.A14b:

                    #region BLOCK: A14a-14b - Lay hedged lay
                    {
                        for ( int bet = 0; bet < NrOfBets; bet++ )
                        {
                            if ( m_OddsIsBack[bet] ) //back odds
                                profit[bet] = odds[bet] * stake[bet] - m_TotalStake;
                            else // lay odds
                                profit[bet] = ( stake[bet] * ( Decimal.One - m_Commissions[bet] / 100 ) ) - ( m_TotalStake - liability[bet] );

                            if ( bet == 1 )
                            {
                                // Outcome 1 refunds half of bet 0 and all of bet 2 on top of bet
                                // 1's own result.
                                if ( m_OddsIsBack[0] )
                                    profit[bet] += stake[0] / 2;
                                else
                                    profit[bet] += liability[0] / 2;
                                if ( m_OddsIsBack[2] )
                                    profit[bet] += stake[2];
                                else
                                    profit[bet] += liability[2];
                            }
                        }
                    }
                    #endregion
                    break;
                case ArbTypeID.A16a:
                case ArbTypeID.A16b:

                    #region BLOCK: A16a-16b - Lay lay/lay
                    {
                        for ( int bet = 0; bet < NrOfBets; bet++ )
                        {
                            if ( m_OddsIsBack[bet] ) //back odds
                                profit[bet] = odds[bet] * stake[bet] - m_TotalStake;
                            else // lay odds
                                profit[bet] = ( stake[bet] * ( Decimal.One - m_Commissions[bet] / 100 ) ) - ( m_TotalStake - liability[bet] );

                            if ( bet == 1 )
                            {
                                if ( m_OddsIsBack[0] )
                                    profit[bet] += stake[0] / 2;
                                else
                                    profit[bet] += liability[0] / 2;
                                if ( m_OddsIsBack[2] )
                                    profit[bet] += stake[2];
                                else
                                    profit[bet] += liability[2];
                            }
                            else if ( bet == 2 )
                            {
                                // Outcome 2 adds bet 1's full return to bet 2's own result.
                                if ( m_OddsIsBack[1] )
                                    profit[bet] += stake[1] * odds[1];
                                else
                                    profit[bet] += ( stake[1] * ( Decimal.One - m_Commissions[1] / 100 ) ) + liability[1];
                            }
                        }
                    }

                    #endregion
                    break;
                case ArbTypeID.A18:
                case ArbTypeID.A19:

                    #region BLOCK: A18-19 - Lay lay/back
                    {
                        for ( int bet = 0; bet < NrOfBets; bet++ )
                        {
                            if ( m_OddsIsBack[bet] ) //back odds
                                profit[bet] = odds[bet] * stake[bet] - m_TotalStake;
                            else // lay odds
                                profit[bet] = ( stake[bet] * ( Decimal.One - m_Commissions[bet] / 100 ) ) - ( m_TotalStake - liability[bet] );

                            if ( bet == 1 )
                            {
                                if ( m_OddsIsBack[0] )
                                    profit[bet] += stake[0] / 2;
                                else
                                    profit[bet] += liability[0] / 2;
                                // For A18/A19, outcome 1 refunds half of both bet 0 and bet 2.
                                if ( m_OddsIsBack[2] )
                                    profit[bet] += stake[2] / 2;
                                else
                                    profit[bet] += liability[2] / 2;
                            }
                        }
                    }
                    #endregion
                    break;
                case ArbTypeID.A20:
                case ArbTypeID.A21:

                    #region BLOCK: A20-21 - Lay back/hedged lay
                    {
                        for ( int bet = 0; bet < NrOfBets; bet++ )
                        {
                            if ( m_OddsIsBack[bet] ) //back odds
                                profit[bet] = odds[bet] * stake[bet] - m_TotalStake;
                            else // lay odds
                                profit[bet] = ( stake[bet] * ( Decimal.One - m_Commissions[bet] / 100 ) ) - ( m_TotalStake - liability[bet] );

                            if ( bet == 1 )
                            {
                                if ( m_OddsIsBack[0] )
                                    profit[bet] += stake[0] / 2;
                                else
                                    profit[bet] += liability[0] / 2;
                                if ( m_OddsIsBack[2] )
                                    profit[bet] += stake[2] / 2;
                                else
                                    profit[bet] += liability[2] / 2;
                            }
                            else if ( bet == 2 )
                            {
                                // Bet 1 also pays on outcome 2 in the A20/A21 layout.
                                if ( m_OddsIsBack[1] )
                                    profit[bet] += stake[1] * odds[1];
                                else
                                    profit[bet] += ( stake[1] * ( Decimal.One - m_Commissions[1] / 100 ) ) + liability[1];
                            }
                        }
                    }
                    #endregion
                    break;
                case ArbTypeID.A22a:
                case ArbTypeID.A22b:

                    #region BLOCK: A22a-22b - Back lay/lay
                    {
                        for ( int bet = 0; bet < NrOfBets; bet++ )
                        {
                            if ( bet == 1 )
                            {
                                // Bet 1 pays only half on its own outcome: (odds + 1) / 2 per unit
                                // of stake as a back bet, or half the net stake as a lay bet.
                                if ( m_OddsIsBack[bet] )
                                    profit[bet] = ( stake[bet] * ( odds[bet] + Decimal.One ) ) / 2 - m_TotalStake;
                                else
                                    profit[bet] = ( stake[bet] * ( Decimal.One - m_Commissions[bet] / 100 ) ) / 2 - ( m_TotalStake - liability[bet] );
                            }
                            else
                            {
                                if ( m_OddsIsBack[bet] )
                                    profit[bet] = odds[bet] * stake[bet] - m_TotalStake;
                                else
                                    profit[bet] = ( stake[bet] * ( Decimal.One - m_Commissions[bet] / 100 ) ) - ( m_TotalStake - liability[bet] );
                            }
                            if ( bet == 1 )
                            {
                                // Outcome 1 also refunds bet 0 in full.
                                if ( m_OddsIsBack[0] )
                                    profit[bet] += stake[0];
                                else
                                    profit[bet] += liability[0];
                            }
                            else if ( bet == 2 )
                            {
                                if ( m_OddsIsBack[1] )
                                    profit[bet] += ( odds[1] * stake[1] );
                                else
                                    profit[bet] += ( stake[1] * ( Decimal.One - m_Commissions[1] / 100 ) ) + liability[1];
                            }
                        }
                    }
                    #endregion
                    break;
                case ArbTypeID.A24a:
                case ArbTypeID.A24b:

                    #region BLOCK: A24a-24b - Lay lay/lay
                    {
                        for ( int bet = 0; bet < NrOfBets; bet++ )
                        {
                            if ( m_OddsIsBack[bet] ) //back odds
                                profit[bet] = odds[bet] * stake[bet] - m_TotalStake;
                            else // lay odds
                                profit[bet] = ( stake[bet] * ( Decimal.One - m_Commissions[bet] / 100 ) ) - ( m_TotalStake - liability[bet] );

                            if ( bet == 1 )
                            {
                                // Outcome 1 refunds all of bet 0 and half of bet 2.
                                if ( m_OddsIsBack[0] )
                                    profit[bet] += stake[0];
                                else
                                    profit[bet] += liability[0];
                                if ( m_OddsIsBack[2] )
                                    profit[bet] += stake[2] / 2;
                                else
                                    profit[bet] += liability[2] / 2;
                            }
                            else if ( bet == 2 )
                            {
                                if ( m_OddsIsBack[1] )
                                    profit[bet] += stake[1] * odds[1];
                                else
                                    profit[bet] += ( stake[1] * ( Decimal.One - m_Commissions[1] / 100 ) ) + liability[1];
                            }
                        }
                    }
                    #endregion
                    break;
                case ArbTypeID.A26a:
                case ArbTypeID.A26b:

                    #region BLOCK: A26a-26b - Lay back back
                    {
                        for ( int bet = 0; bet < NrOfBets; bet++ )
                        {
                            if ( bet == 1 )
                            {
                                // On outcome 1, bet 1 counts only its stake as a back bet, or its
                                // liability net of commission as a lay bet, before bet 0's
                                // half-win is added below.
                                if ( m_OddsIsBack[bet] )
                                    profit[bet] = stake[1] - m_TotalStake;
                                else
                                    profit[bet] = liability[bet] * ( Decimal.One - m_Commissions[bet] / 100 ) - m_TotalStake;
                            }
                            else
                            {
                                if ( m_OddsIsBack[bet] ) //back odds
                                    profit[bet] = odds[bet] * stake[bet] - m_TotalStake;
                                else // lay odds
                                    profit[bet] = ( stake[bet] * ( Decimal.One - m_Commissions[bet] / 100 ) ) - ( m_TotalStake - liability[bet] );
                            }
                            if ( bet == 1 )
                            {
                                // Bet 0 half-wins on outcome 1, as in A10.
                                if ( m_OddsIsBack[0] )
                                    profit[bet] += stake[0] * ( odds[0] + Decimal.One ) / 2;
                                else
                                    profit[bet] += liability[0] + stake[0] * ( Decimal.One - m_Commissions[0] / 100 ) / 2;
                            }
                            else if ( bet == 2 )
                            {
                                if ( m_OddsIsBack[1] )
                                    profit[bet] += stake[1] * odds[1];
                                else
                                    profit[bet] += ( stake[1] * ( Decimal.One - m_Commissions[1] / 100 ) ) + liability[1];
                            }


                        }
                    }
                    #endregion
                    break;
                case ArbTypeID.A28a:
                case ArbTypeID.A28b:

                    #region BLOCK: A28a-28b - Back back/back
                    {
                        // Each outcome pays exactly two of the three bets: outcome 0 pays bets 0
                        // and 1, outcome 1 pays bets 0 and 2, and outcome 2 pays bets 1 and 2.
                        // With odds 3, 3, 3 and 30 on each bet, every profit is 90.
                        profit[0] = -m_TotalStake;
                        if ( m_OddsIsBack[0] )
                            profit[0] += stake[0] * odds[0];
                        else
                            profit[0] += ( stake[0] * ( Decimal.One - m_Commissions[0] / 100 ) ) + liability[0];
                        if ( m_OddsIsBack[1] )
                            profit[0] += stake[1] * odds[1];
                        else
                            profit[0] += ( stake[1] * ( Decimal.One - m_Commissions[1] / 100 ) ) + liability[1];


                        profit[1] = -m_TotalStake;
                        if ( m_OddsIsBack[0] )
                            profit[1] += stake[0] * odds[0];
                        else
                            profit[1] += ( stake[0] * ( Decimal.One - m_Commissions[0] / 100 ) ) + liability[0];
                        if ( m_OddsIsBack[2] )
                            profit[1] += stake[2] * odds[2];
                        else
                            profit[1] += ( stake[2] * ( Decimal.One - m_Commissions[2] / 100 ) ) + liability[2];


                        profit[2] = -m_TotalStake;
                        if ( m_OddsIsBack[1] )
                            profit[2] += stake[1] * odds[1];
                        else
                            profit[2] += ( stake[1] * ( Decimal.One - m_Commissions[1] / 100 ) ) + liability[1];
                        if ( m_OddsIsBack[2] )
                            profit[2] += stake[2] * odds[2];
                        else
                            profit[2] += ( stake[2] * ( Decimal.One - m_Commissions[2] / 100 ) ) + liability[2];
                    }
                    #endregion
                    break;
                case ArbTypeID.A30a:
                case ArbTypeID.A30b:

                    #region BLOCK: A30a-30b - Back back/back
                    {
                        profit[0] = -m_TotalStake;
                        if ( m_OddsIsBack[0] )
                            profit[0] += stake[0] * odds[0];
                        else
                            profit[0] += ( stake[0] * ( Decimal.One - m_Commissions[0] / 100 ) ) + liability[0];
                        if ( m_OddsIsBack[1] )
                            profit[0] += stake[1] * odds[1];
                        else
                            profit[0] += ( stake[1] * ( Decimal.One - m_Commissions[1] / 100 ) ) + liability[1];

                        // Outcome 1 pays bet 0 only as a half-win, (odds + 1) / 2, plus bet 2 in
                        // full.
                        profit[1] = -m_TotalStake;
                        if ( m_OddsIsBack[0] )
                            profit[1] += ( odds[0] + Decimal.One ) * stake[0] / 2;
                        else
                            profit[1] += ( stake[0] / 2 * ( Decimal.One - m_Commissions[0] / 100 ) ) + liability[0];

                        if ( m_OddsIsBack[2] )
                            profit[1] += stake[2] * odds[2];
                        else
                            profit[1] += ( stake[2] * ( Decimal.One - m_Commissions[2] / 100 ) ) + liability[2];

                        profit[2] = -m_TotalStake;
                        if ( m_OddsIsBack[1] )
                            profit[2] += stake[1] * odds[1];
                        else
                            profit[2] += ( stake[1] * ( Decimal.One - m_Commissions[1] / 100 ) ) + liability[1];
                        if ( m_OddsIsBack[2] )
                            profit[2] += stake[2] * odds[2];
                        else
                            profit[2] += ( stake[2] * ( Decimal.One - m_Commissions[2] / 100 ) ) + liability[2];
                    }
                    #endregion
                    break;
                case ArbTypeID.A32:
                // No profits are written for A32/A33, so these entries keep whatever the caller
                // passed in.
                case ArbTypeID.A33:

                    #region BLOCK: A32-33 - Back lay/back
                    {
                        // Only the ROI value is calculated for this type
                    }
                    #endregion
                    break;
                case ArbTypeID.A34:
                case ArbTypeID.A35:

                    #region BLOCK: A34-35 - Back back/hedged back
                    {
                        profit[0] = -m_TotalStake;
                        if ( m_OddsIsBack[0] )
                            profit[0] += stake[0] * odds[0];
                        else
                            profit[0] += ( stake[0] * ( Decimal.One - m_Commissions[0] / 100 ) ) + liability[0];
                        if ( m_OddsIsBack[1] )
                            profit[0] += stake[1] * odds[1];
                        else
                            profit[0] += ( stake[1] * ( Decimal.One - m_Commissions[1] / 100 ) ) + liability[1];

                        profit[1] = -m_TotalStake;
                        // Outcome 1 refunds bet 0's stake or liability and pays bet 2 in full.
                        if ( m_OddsIsBack[0] )
                            profit[1] += stake[0];
                        else
                            profit[1] += liability[0];
                        if ( m_OddsIsBack[2] )
                            profit[1] += stake[2] * odds[2];
                        else
                            profit[1] += ( stake[2] * ( Decimal.One - m_Commissions[2] / 100 ) ) + liability[2];

                        profit[2] = -m_TotalStake;
                        if ( m_OddsIsBack[1] )
                            profit[2] += stake[1] * odds[1];
                        else
                            profit[2] += ( stake[1] * ( Decimal.One - m_Commissions[1] / 100 ) ) + liability[1];
                        if ( m_OddsIsBack[2] )
                            profit[2] += stake[2] * odds[2];
                        else
                            profit[2] += ( stake[2] * ( Decimal.One - m_Commissions[2] / 100 ) ) + liability[2];

                    }
                    #endregion
                    break;
                case ArbTypeID.A36:
                case ArbTypeID.A37:

                    #region BLOCK: A36-37 - Back back/hedged back
                    {
                        // The loop body writes the same three profits on every pass. Outcome 1
                        // pays bet 2 as a half-win, (odds + 1) / 2.
                        for ( int bet = 0; bet < NrOfBets; bet++ )
                        {
                            profit[0] = -m_TotalStake;
                            if ( m_OddsIsBack[0] )
                                profit[0] += stake[0] * odds[0];
                            else
                                profit[0] += ( stake[0] * ( Decimal.One - m_Commissions[0] / 100 ) ) + liability[0];
                            if ( m_OddsIsBack[1] )
                                profit[0] += stake[1] * odds[1];
                            else
                                profit[0] += ( stake[1] * ( Decimal.One - m_Commissions[1] / 100 ) ) + liability[1];

                            profit[1] = -m_TotalStake;
                            if ( m_OddsIsBack[0] )
                                profit[1] += stake[0];
                            else
                                profit[1] += liability[0];
                            if ( m_OddsIsBack[2] )
                                profit[1] += stake[2] * ( odds[2] + Decimal.One ) / 2;
                            else
                                profit[1] += ( stake[2] / 2 * ( Decimal.One - m_Commissions[2] / 100 ) ) + liability[2];

                            profit[2] = -m_TotalStake;
                            if ( m_OddsIsBack[1] )
                                profit[2] += stake[1] * odds[1];
                            else
                                profit[2] += ( stake[1] * ( Decimal.One - m_Commissions[1] / 100 ) ) + liability[1];
                            if ( m_OddsIsBack[2] )
                                profit[2] += stake[2] * odds[2];
                            else
                                profit[2] += ( stake[2] * ( Decimal.One - m_Commissions[2] / 100 ) ) + liability[2];
                        }
                    }
                    #endregion
                    break;
                default:
                    // An unlisted type breaks into an attached debugger and returns without
                    // writing m_ProfitRounded.
                    if ( System.Diagnostics.Debugger.IsAttached )
                        System.Diagnostics.Debugger.Break();
                    return;
            }

            //Reverse first and third bets
            if ( m_MarketRule.Reversed && localOdds.Length > 2 )
            {
                // Restores the caller's order, and also swaps profit so each result lines up with
                // its original bet.
                Reverse( ref odds[0], ref odds[2] );
                Reverse( ref stake[0], ref stake[2] );
                Reverse( ref liability[0], ref liability[2] );
                Reverse( ref m_Currency[0], ref m_Currency[2] );
                Reverse( ref profit[0], ref profit[2] );
                Reverse( ref m_Commissions[0], ref m_Commissions[2] );
                Reverse( ref m_OddsIsBack[0], ref m_OddsIsBack[2] );
            }

            for ( int i = 0; i < profit.Length; i++ )
            {
                // Stores the result rounded by StakeCalculator.Round to a 0.01 step. The input
                // profit array keeps the unrounded values.
                m_ProfitRounded[i] = StakeCalculator.Round( profit[i], 0.01m );
            }
            return;
        }


        /// <summary>
        /// Generalizes a static reverse method.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="d1">First value input/output</param>
        /// <param name="d2">Second value input/output</param>
        private static void Reverse<T>( ref T d1, ref T d2 )
        {
            // Plain swap through a temporary, used for odds, flags, currencies, commissions and
            // profits alike.
            T temp = d1;
            d1 = d2;
            d2 = temp;
        }

        /// <summary>
        /// Reverses max stake values
        /// </summary>
        private void ReverseMaxStake()
        {
            // Mirrors the index when bets 0 and 2 swap. Index 1 stays put, and calling it twice
            // restores the original index.
            if ( m_MaxStakeOnWhichBet == 0 )
                m_MaxStakeOnWhichBet = 2;
            else if ( m_MaxStakeOnWhichBet == 2 )
                m_MaxStakeOnWhichBet = 0;
        }
        #endregion

        #region CalcStakesThreewayOneSideMaxed / CalcStakesThreewayTwoSidesMaxed
        /// <summary>
        /// Sets three-way stakes so that the maximized bet takes the surplus and the other two
        /// break even. Without a max stake it works from TotalStake. With one, the stakes are built
        /// around the fixed bet and TotalStake is not updated.
        /// </summary>
        private void CalcStakesThreewayOneSideMaxed( decimal[] localOdds, ArbBetTypeEnum maxed, int stakeFixed )
        {
            // Turns the mode value into a bet index by taking the integer base-2 log and
            // subtracting 1. For example, a mode value of 4 gives 2 - 1 = 1. Modes with values 2,
            // 4 or 8 give indexes 0 to 2.
            int stakeEv = (int)( Math.Log( (int)maxed, 2 ) ) - 1;

            if ( m_MaxStake == 0 )
            {
                int opt;
                int pes;

                // The two remaining bets are simply the other two indexes, named opt and pes.
                if ( stakeEv == 0 )
                { opt = 1; pes = 2; }
                else if ( stakeEv == 1 )
                { opt = 0; pes = 2; }
                else // 2
                { opt = 0; pes = 1; }

                // Each of these bets returns exactly TotalStake if it wins. With 100 at odds 3, 4
                // and 4 and the first bet maximized, bets 1 and 2 get 25 each and bet 0 gets 50,
                // which returns 150.
                _odds[opt].Stake = TotalStake / _odds[opt].OddsForCalculation;
                _odds[pes].Stake = TotalStake / _odds[pes].OddsForCalculation;
                _odds[stakeEv].Stake = TotalStake - _odds[opt].Stake - _odds[pes].Stake;
            }
            else
            {
                // The fixed stake is on the maximized bet itself. The other two are solved so that
                // each returns the whole amount staked.
                if ( stakeEv == stakeFixed )
                {
                    int a, b;
                    if ( stakeEv == 0 )
                    { a = 1; b = 2; }
                    else if ( stakeEv == 1 )
                    { a = 0; b = 2; }
                    else // 2
                    { a = 0; b = 1; }

                    _odds[stakeEv].Stake = m_MaxStake;
                    // Comes from solving Oa * Sa = Ob * Sb = M + Sa + Sb. For example, M = 50 with
                    // Oa = Ob = 4 gives Sa = 50 * 4 / (16 - 8) = 25, and then Sb = 3 * 25 - 50 =
                    // 25.
                    _odds[a].Stake = _odds[stakeEv].Stake * _odds[b].OddsForCalculation / ( _odds[a].OddsForCalculation * _odds[b].OddsForCalculation - _odds[b].OddsForCalculation - _odds[a].OddsForCalculation );
                    _odds[b].Stake = ( ( _odds[a].OddsForCalculation - Decimal.One ) * _odds[a].Stake ) - _odds[stakeEv].Stake;

                }
                else
                {
                    int ev;
                    // ev is the one index that is neither the maximized bet nor the fixed bet.
                    if ( stakeEv != 0 && stakeFixed != 0 )
                        ev = 0;
                    else if ( stakeEv != 1 && stakeFixed != 1 )
                        ev = 1;
                    else
                        ev = 2;
                    _odds[stakeFixed].Stake = m_MaxStake;
                    // Sets the maximized stake so that the fixed and ev bets both break even,
                    // giving M * (Oev * Of - Oev - Of) / Oev. With 25 fixed at odds 4 and ev at
                    // odds 4, the maximized stake is 50.
                    _odds[stakeEv].Stake = _odds[stakeFixed].Stake * ( _odds[ev].OddsForCalculation + _odds[stakeFixed].OddsForCalculation - _odds[ev].OddsForCalculation * _odds[stakeFixed].OddsForCalculation ) / -_odds[ev].OddsForCalculation;
                    // The ev stake then makes the fixed bet return exactly the total: (Of - 1) * M
                    // - maximized stake.
                    _odds[ev].Stake = ( _odds[stakeFixed].OddsForCalculation - Decimal.One ) * _odds[stakeFixed].Stake - _odds[stakeEv].Stake;
                }
            }
        }

        /// <summary>
        /// Sets three-way stakes so that bets a and b return the same amount and bet c breaks even.
        /// A fixed stake on a or b, or on c, decides which stake is solved first. The local swap of
        /// a and b does not affect the caller.
        /// </summary>
        private void CalcStakesThreewayTwoSidesMaxed( decimal[] odds, BetNumberEnum maxA, BetNumberEnum maxB, BetNumberEnum ev )
        {
            int a = (int)maxA;
            int b = (int)maxB;
            int c = (int)ev;

            if ( m_MaxStake == 0 )
            {
                // Bet c returns exactly TotalStake. The remainder is split in inverse proportion
                // to the odds, so that Sa * Oa = Sb * Ob. For example, 100 with Oc = 4 leaves 75,
                // and odds of 3 and 3 split it 37.5 each.
                _odds[c].Stake = TotalStake / odds[c];
                decimal stevapotstake = TotalStake - _odds[c].Stake;
                _odds[b].Stake = stevapotstake * odds[a] / ( odds[a] + odds[b] );
                _odds[a].Stake = stevapotstake * odds[b] / ( odds[a] + odds[b] );
            }
            else
            {
                // When the fixed stake is on b, a and b are swapped so that the fixed stake always
                // ends up in index a.
                if ( m_MaxStakeOnWhichBet == a || m_MaxStakeOnWhichBet == b )
                {
                    if ( m_MaxStakeOnWhichBet == b )
                    {
                        int flip = a; a = b; b = flip;
                    }
                    _odds[a].Stake = m_MaxStake;
                    // Keeps Sa * Oa = Sb * Ob, so that both maximized bets return the same.
                    _odds[b].Stake = _odds[a].Stake * odds[a] / odds[b];
                    // Bet c is sized so that Oc * Sc = Sa + Sb + Sc, meaning it breaks even if it
                    // wins.
                    _odds[c].Stake = ( _odds[a].Stake + ( _odds[a].Stake * odds[a] / odds[b] ) ) / ( odds[c] - Decimal.One );
                }
                else
                {
                    _odds[c].Stake = m_MaxStake;
                    // With Sc fixed, a and b must together equal Sc * (Oc - 1) while keeping equal
                    // returns, which gives Sb = Oa * Sc * (Oc - 1) / (Oa + Ob).
                    _odds[b].Stake = odds[a] * ( -_odds[c].Stake * ( odds[c] - Decimal.One ) ) / ( ( -odds[b] ) - odds[a] );
                    _odds[a].Stake = odds[b] * _odds[b].Stake / odds[a];
                }
            }
        }

        #endregion

        #region Constructs

        /// <summary>
        /// Builds an empty arb with no odds. CalculateInternal treats null odds as invalid.
        /// </summary>
        public Arb()
        {
        }

        /// <summary>
        /// Every bet is treated as a back bet with no operations. With no market rule, three odds
        /// default to A2.
        /// </summary>
        public Arb( decimal[] oddsInput )
            : this( oddsInput, oddsInput.Select( o => true ).ToArray(), oddsInput.Select( o => new List<IOddsOperation>() ).ToList(), null )
        { }
        /// <summary>
        /// Passes a null rule, so the rule defaults the same way as in the odds-only constructor.
        /// </summary>
        public Arb( decimal[] oddsInput, decimal[] commission, bool[] backOddsInfo )
            : this( oddsInput, commission, backOddsInfo, (MarketRule)null )
        { }

        /// <summary>
        /// Each bet gets its own empty operation list, so later changes to one list do not affect
        /// the others.
        /// </summary>
        public Arb( decimal[] oddsInput, bool[] backOddsInfo, MarketRule marketRule )
            : this( oddsInput, backOddsInfo, oddsInput.Select( o => new List<IOddsOperation>() ).ToList(), marketRule )
        { }

        /// <summary>
        /// All bets are back bets, so the rule's outcome flags are never consulted.
        /// </summary>
        public Arb( decimal[] odds, ArbTypeID arbTypeID )
            : this( odds, odds.Select( o => true ).ToArray(), odds.Select( o => new List<IOddsOperation>() ).ToList(), new MarketRule( arbTypeID ) )
        { }

        /// <summary>
        /// A non-zero commission becomes a single CommissionOperation on that bet. Zero gives an
        /// empty list, which GetCommissonFromOdds later reads as 0 commission.
        /// </summary>
        public Arb( decimal[] oddsInput, decimal[] commission, bool[] backOddsInfo, MarketRule marketRule )
            : this( oddsInput, backOddsInfo, commission.Select( c =>
                c != decimal.Zero ?
                    new List<IOddsOperation>() { new CommissionOperation( c ) } as List<IOddsOperation>
                    :
                    new List<IOddsOperation>() ).ToList(), marketRule )
        {
        }


        /// <summary>
        /// Builds one odds entity per input odd and then hands the list to SetOdds. oddsOperations
        /// must have an entry for every odd, and backOddsInfo, when given, must as well.
        /// </summary>
        public Arb( decimal[] oddsInput, bool[] backOddsInfo, List<List<IOddsOperation>> oddsOperations, MarketRule marketRule )
        {
            // A missing rule becomes A2 for three odds, or a default MarketRule for any other
            // count.
            if ( marketRule == null )
            {
                if ( oddsInput.Length == 3 )
                    marketRule = new MarketRule( ArbTypeID.A2 );
                else
                    marketRule = new MarketRule();
            }

            List<IOddsEntityInTheArb> bindingList = new List<IOddsEntityInTheArb>();
            for ( int i = 0; i < oddsInput.Length; i++ )
            {
                OddsEntityInTheArb oddsEntity = new OddsEntityInTheArb()
                {
                    Back = true,
                    Odds = oddsInput[i],
                };
                // The list is assigned as is, so the entity and the caller hold the same list
                // object.
                oddsEntity.Operations = oddsOperations[i];

                // Explicit back flags take priority over the default true.
                if ( backOddsInfo != null )
                    oddsEntity.Back = backOddsInfo[i];

                // Only without explicit flags are the rule's outcome IsBack values used. The rule
                // must then list at least as many outcomes as there are odds.
                if ( backOddsInfo == null && marketRule != null && marketRule.Outcomes != null && marketRule.Outcomes.Count > 0 )
                    oddsEntity.Back = marketRule.Outcomes[i].IsBack;

                bindingList.Add( oddsEntity );
            }

            SetOdds( bindingList, marketRule );
        }

        /// <summary>
        /// Stores the rule and odds, and captures the back flags as an array for CalculateInternal
        /// and the profit code. It calculates immediately when AutoCalculate is set.
        /// </summary>
        private void SetOdds( IEnumerable<IOddsEntityInTheArb> odds, MarketRule marketRule )
        {
            m_MarketRule = marketRule;

            _odds = odds.ToList();
            // A separate snapshot of the flags. CalculateProfitForGroup swaps this array in place,
            // independently of the entities.
            m_OddsIsBack = odds.Select( o => o.Back ).ToArray();

            if ( AutoCalculate )
                Calculate();
        }
        #endregion

        #region Accessors

        /// <summary>
        /// Safe access to the ROI value after an execution of Calculate
        /// </summary>
        /// <exception cref="Exception">If accessed before calling Calculate.</exception>
        public decimal ROI
        {
            get
            {
                // NA means no calculation has run. An invalid arb does not throw here and comes
                // back as the rounded sentinel.
                if ( m_ROI == OddsUtil.NA )
                    throw new Exception( "Calculate first" );
                // decimal.Round with two digits uses banker's rounding, so a midpoint such as
                // 5.125 becomes 5.12.
                return decimal.Round( m_ROI, 2 );
            }
        }

        /// <summary>
        /// Gets or sets the total stake. Removes max stake info for repetitive calculation stability
        /// </summary>
        public override decimal TotalStake
        {
            get
            {
                return m_TotalStake;
            }
            set
            {
                // Clears any fixed stakes first, so the new total is not replaced by a total
                // solved from an old maximum during the recalculation that follows.
                RemoveMaxStakes();
                m_TotalStake = value;
                if ( AutoCalculate )
                {
                    Calculate();
                }
            }
        }
        #endregion

    }
}
