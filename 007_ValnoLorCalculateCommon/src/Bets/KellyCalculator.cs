using System;
using System.Collections.Generic;

namespace ValnoLor.Calculate.Common.Bets
{
    public class KellyCalculator
    {
        //---------------------------------------------------------------
        //Given a collection of independent events, the Kelly vector
        //returns the appropriate fraction to wager on each possible
        //outcome for each event.
        //---------------------------------------------------------------

        public const ushort ODDS_ARE_DECIMAL = 0;
        /// <summary>
        /// Any negative odds are read as US odds whatever the type. In mixed mode, positive values
        /// of 100 or more are also read as US.
        /// </summary>
        public const ushort ODDS_ARE_US = 1;
        public const ushort ODDS_ARE_MIXED = 2;



        /// <summary>
        /// Returns 2^n - 1 entries, one per outcome with at least one win, grouped by win count and
        /// built from per-event fractions. US odds are converted in place in the caller's odds
        /// list. nrEvents must stay below 31 for the int shift.
        /// </summary>
        public List<Double> KellyVector(
            List<Double> probabilities,
            List<Double> odds,
            int nrEvents,
            Double kellyMultiplier = 1,
            ushort oddsType = ODDS_ARE_DECIMAL)
        {
            long i, j, k=0, l=0, m=0;
            int o;

            List<Double> kVec = new List<Double>();

            // For 3 events, k is 8 and there are 7 outcomes with a win.
            k = 1 << nrEvents; //=2^Events, total number of choices =(2^Events)-1, excluding 0
            // bFac[i] counts outcomes with 1 to i wins. For 3 events it is 0, 3, 6, 7, and
            // permSizes is 0, 3, 3, 1.
            var bFac = new long[nrEvents + 1]; //binomial coefficients, ordered by sum of wins
            var permSizes = new long[nrEvents + 1]; //number of permutations with the same sum of wins
            var options = new long[k]; //integer values containing wins as bits
            var effDecOdds = new Double[nrEvents]; //effective decimal odds

            for (o = 0; o < nrEvents; o++)
            {
                if (o > 0)
                {
                    permSizes[o] = combin(nrEvents, o); //How many ways it can be picked. 3 on 1 = 3, 3 on 2, 3, 3 on 3 = 1.
                    bFac[o] = bFac[o - 1] + permSizes[o];
                }
                else
                {
                    bFac[0] = 0;
                    permSizes[0] = 0;
                }

                // Event o's bit mask, with event 0 in the high bit; for 3 events the masks are 4,
                // 2, 1.
                options[o] = 1 << (nrEvents - o - 1);
                if(odds[o] < 0)
                {
                    odds[o] = USToDecimal(odds[o]);
				}else 
                {
                    switch (oddsType)
					{
                        case ODDS_ARE_DECIMAL:
                            break;
                        case ODDS_ARE_US:
                            odds[o] = USToDecimal(odds[o]);
                            break;
                        default:
                            //guess on Mixed
                            if (odds[o] >= 100)
                                odds[o] = USToDecimal(odds[o]);
                            break;
					}
				}

                // Despite its name, effDecOdds holds each event's Kelly fraction.
                effDecOdds[o] = SingleBetKelly(probabilities[o], odds[o], kellyMultiplier);

            }

            //All events result in loss
            options[k - 1] = 0;
            // The last slot stands for every event losing and gets no entry. These values finish
            // the tables for the all-win group.
            permSizes[nrEvents] = 1;
            bFac[nrEvents] = k - 1;

            //now do the arrangement
            for (long choice = 1; choice < k; choice++)
            {
                // Single-win outcomes land in slots 0 to n-1 and write back the same mask already
                // stored there, so reading options[o] as masks stays correct. All other outcomes
                // land in slot n or later.
                i = j = 0;
                for (o = 0; o < nrEvents; o++)
                {
                    l = (choice & options[o]);
                    j += l;
                    i += (l > 0 ? 1 : 0);
                }
				//i = wins of choice
				//j = output of choice

                m = bFac[i - 1] + permSizes[i] - 1; //m=Loc(choice)
				// Each win-count group fills from its end backwards; for 3 events, one win takes
				// slots 0-2, two wins 3-5 and all wins slot 6.
				options[m] = j;
				permSizes[i]--;
				kVec.Add(1);

			}

            // Multiplies f for winning events and 1-f for losing ones. With f of 0.2 and 0.1, both
            // winning gives 0.02 and only the first winning gives 0.18.
            for (m = 0; m < k - 1; m++) //skip last: no action
			{
                for (o = 0; o < nrEvents; o++)
				{
                    i = 1 << (nrEvents - o - 1);

                    if ((options[m] & i) > 0)
					{
                        kVec[(int)m] = kVec[(int)m] * effDecOdds[o];
					} else 
					{
                        kVec[(int)m] = kVec[(int)m] * (1 - effDecOdds[o]);
				    }
			    }
			}

            return kVec;
		}

        /// <summary>
        /// With a multiplier of 1 this equals (p·odds - 1)/(odds - 1); with odds 2.5 and p 0.5 that
        /// is 0.1667. Other multipliers raise q/(p·b) to that power. The check odds·p ≤ 1 also
        /// returns 0 for p = 0 before 1/p is taken.
        /// </summary>
        public double SingleBetKelly(Double winProbability, Double odds, Double kellyMultiplier = 1d)
        {
            if (odds <= 1 || winProbability > 1 || winProbability < 0 || kellyMultiplier <= 0)
                return 0;

            if (odds*winProbability <= 1)
                return 0;

            double num = odds - 1;
            double loseProbability = 1/winProbability - 1;

            double denom = Math.Pow(( loseProbability/ num), kellyMultiplier);
            return (1 - denom)/(1 + num * denom);
        }

        /// <summary>
        /// For example, -150 gives 1.6667, +150 gives 2.5, and 0 gives 1.
        /// </summary>
        double USToDecimal(double dUSOdds)
        {
            if (dUSOdds < 0)
                return 1 - (100/dUSOdds);
            
            if (dUSOdds > 0)
                return 1 + dUSOdds / 100;

            return 1;
        }

		//This function calculates and returns the combination of k out of n
        int combin(int n, int k)
        {
            // When k is at most n the count is n!/(n-k)! over k!; combin(3,2) is 6/2, which gives
            // 3.
            if (k > n)
            {
				return 0;
			}
            long num = 1;
            long den = 1;
            int i = n - k;
            for (int j = i + 1; j <= n; j++)
            {
                num = num * j;
            }
            den = factorial(k);
            return (int)(num / den);
        }

        long factorial(int n)
        {
            long result = 1;
            if (n > 1)
            {
                for (int i = 2; i <= n; i++)
                    result = result * i;
            }
            return result;
        }

        /// <summary>
        /// Follows KellyVector's steps, but builds permSizes by a recurrence in int arithmetic.
        /// Converted odds are written back into dOdds.
        /// </summary>
        public List<double> KellyVectorSecondPortBuggy(List<double> dProbs,
            List<double> dOdds,
            int lEvents,
            double dKellyMult,
            ushort lOddsType)
        {
            int i, j, k, l, m, o;

            k = 1 << lEvents; //=2^Events, total number of choices =(2^Events)-1, excluding 0
            int[] bFac = new int[lEvents+1];  //binomial coefficients, ordered by sum of wins
            int[] permSizes = new int[lEvents+1];   //number of permutations with the same sum of wins
            int [] options = new int[k]; //integer values containing wins as bits
            double[] effDecOdds = new double[lEvents]; //effective decimal odds

            for(o = 0; o < lEvents; o++) 
            {
                if (o == 0) 
                {
                    bFac[0] = 0;
                    permSizes[0] = 0;
                } 
                else if (o == 1) 
                {
                    permSizes[o] = (lEvents  - o + 1) / o; //How many ways it can be picked. 3 on 1 = 3, 3 on 2, 3, 3 on 3 = 1.
                    bFac[o] = bFac[o- 1] + permSizes[o];
                } 
                else 
                {
                    permSizes[o] = (lEvents  - o + 1) * permSizes[o - 1] / o;
                    bFac[o] = bFac[o- 1] + permSizes[o];
                }

                options[o] = 1 << (lEvents  - o - 1);
                if (dOdds[o] < 0)
                {
                    dOdds[o] = USToDecimal(dOdds[o]);
                }else 
                {
                    switch (lOddsType)
                    {
                        case ODDS_ARE_DECIMAL:
                            break;
                        case ODDS_ARE_US:
                            dOdds[o] = USToDecimal(dOdds[o]);
                            break;
                        default: 
                            //guess on Mixed
                            if (dOdds[o] >= 100) 
                                dOdds[o] = USToDecimal(dOdds[o]);
                            break;
                    }
                }
                effDecOdds[o] = SingleBetKelly(dProbs[o], dOdds[o], dKellyMult);
            }

            //All events result in loss
            options[k - 1] = 0; 
            permSizes[lEvents ] = 1; 
            bFac[lEvents ] = k - 1; 

            List<double> kVec = new List<double>();
            //now do the arrangement
            for(int choice = 1; choice < k; choice++) 
            {
                i = j = 0;
                for(o = 0; o < lEvents; o++) 
                {
                    l = (choice & options[o]);
                    j = j + l;
                    i = i + (l > 0 ? 1 : 0);
                }
                //i = wins of choice
                //j = output of choice

                m = bFac[i - 1] + permSizes[i] - 1; //m=Loc(choice)
                options[m] = j;
                permSizes[i]--;
                kVec.Add(1);

            }

            for(m =  0; m < k - 1; m++) //skip last: no action
            {
                for(o = 0; o < lEvents; o++)
                {
                    i = 1 << (lEvents- o - 1);

                    if ((options[m] & i) > 0)
                    {
                        kVec[m] = kVec[m]*effDecOdds[o];
                    } else 
                    {
                        kVec[m] = kVec[m]*(1 - effDecOdds[o]);
                    }
                }
            }
            return kVec;
        }
	}
}
