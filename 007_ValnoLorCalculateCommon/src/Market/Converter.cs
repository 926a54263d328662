/*
 * Rewrites an outcome into equivalent forms on other markets, using fixed limit shifts between
 * Asian handicap, European handicap, win, three-way, double chance and over/under. ConvertToAH
 * maps any outcome onto the Asian handicap scale. CreateAllCombinations expands one outcome into
 * its alternate forms plus their inverses, using CanInvert and Invert. Convert returns a single
 * alternate form. Results are built as copies, and the argument's own fields are never written to.
 */
using System;
using System.Collections.Generic;

using ValnoLor.Common.Constants;

namespace ValnoLor.Calculate.Common.Market
{
    public static class Converter
    {
        /// <summary>
        /// An argument that is already Asian handicap is returned itself, not copied. Otherwise the
        /// copy is relabelled Asian and its limit is set by market: European L becomes L − 0.5
        /// (European +1 gives +0.5), win becomes 0, three-way −0.5 and double chance +0.5. Any
        /// other market keeps its limit.
        /// </summary>
        public static Outcome ConvertToAH(Outcome outcome)
        {
            if (outcome.Market.Value == "AsianHandicap")
                return outcome;

            Outcome convert = new Outcome(outcome);
            convert.Market.Value = "AsianHandicap";

            if (outcome.Market.Value == "EuropeanHandicap")
            {
                convert.Limit.Value -= 0.5m;
            }
            else if (outcome.Market.Value == "Win")
            {
                convert.Limit.Value = 0m;
            }
            else if (outcome.Market.Value == "Threeway")
            {
                convert.Limit.Value = -0.5m;
            }
            else if (outcome.Market.Value == "DoubleChance")
            {
                convert.Limit.Value = 0.5m;
            }
            else if (outcome.Market.Value == "OverUnder")
            {
                // Over/under goes onto the handicap scale by sign. A side that reduces through
                // ToOldStyle to HomeWin has its limit negated, so a total of 2.5 becomes −2.5; any
                // other side keeps +2.5.
                if (Outcomes.ToOldStyle(outcome.Side.Value) == OutcomeEnum.HomeWin)
                {
                    convert.Limit.Value = - outcome.Limit.Value;
                }                
                else
                {
                    convert.Limit.Value = outcome.Limit.Value;
                }
            }

            return convert;
        }

        public static List<Outcome> CreateAllCombinations(Outcome outcome)
        {
            // With "Unknown" as the original odds type, the over/under branch of the overload is
            // never taken.
            return CreateAllCombinations(outcome, "Unknown");
        }

        /// <summary>
        /// Collects the alternate forms first, then their inverses, then the inverse of the outcome
        /// itself; the outcome itself is not included. For example, Asian −1.5 yields European −1,
        /// which is never invertible, followed by the inverse of the Asian −1.5.
        /// </summary>
        public static List<Outcome> CreateAllCombinations(Outcome outcome, string orgOddsType)
        {
            List<Outcome> outcomes = new List<Outcome>();

            // When the original odds were over/under, a handicap-scale outcome is turned back into
            // a total, mirroring ConvertToAH. A negative limit such as −2.5 becomes Over 2.5;
            // anything else becomes Under with its limit unchanged.
            if (orgOddsType == "OverUnder" && outcome.Market.Value != "OverUnder")
            {
                Outcome newOu = new Outcome(outcome)
                {
                    Market = { Value = "OverUnder" }                    
                };

                if (outcome.Limit.Value < 0)
                {
                    newOu.Side.Value = OutcomeEnum.Over;
                    newOu.Limit.Value = -outcome.Limit.Value;
                }
                else                
                    newOu.Side.Value = OutcomeEnum.Under;
                
                outcomes.Add(newOu);
            }
            else if (outcome.Market.Value == "AsianHandicap")
            {
                if (outcome.Limit.Value == 0m)
                {
                    Outcome convert = new Outcome(outcome);
                    convert.Market.Value = "Win";
                    convert.Limit.Value = 0m;
                    outcomes.Add(convert);
                }
                else
                {
                    // Limits that are multiples of 0.5 get a European form at limit + 0.5, so
                    // Asian −1.5 gives European −1. Quarter lines such as 0.25 fail the test and
                    // add nothing.
                    if (outcome.Limit.Value % 0.5m == 0m)
                    {
                        Outcome convert = new Outcome(outcome);
                        convert.Market.Value = "EuropeanHandicap";
                        convert.Limit.Value += 0.5m;
                        outcomes.Add(convert);

                        // Asian +0.5 also yields a double chance copy, which keeps limit 0.5;
                        // Asian −0.5 yields a three-way copy at limit 0.
                        if (outcome.Limit.Value == 0.5m)
                        {
                            Outcome dc = new Outcome(outcome);
                            dc.Market.Value = "DoubleChance";
                            outcomes.Add(dc);
                        }
                        else if (outcome.Limit.Value == -0.5m)
                        {
                            Outcome t = new Outcome(outcome);
                            t.Market.Value = "Threeway";
                            t.Limit.Value = 0m;
                            outcomes.Add(t);
                        }
                    }                    
                }
            }
            else if (outcome.Market.Value == "EuropeanHandicap")
            {
                Outcome convert = new Outcome(outcome);
                convert.Market.Value = "AsianHandicap";
                convert.Limit.Value -= 0.5m;
                outcomes.Add(convert);

                // European +1 on a side other than Same also yields a double chance copy, which
                // keeps limit 1. European 0 yields a three-way copy.
                if (outcome.Limit.Value == 1m && outcome.Side.Value != OutcomeEnum.Same)
                {
                    Outcome dc = new Outcome(outcome);
                    dc.Market.Value = "DoubleChance";                    
                    outcomes.Add(dc);
                }

                if (outcome.Limit.Value == 0m)
                {
                    Outcome t = new Outcome(outcome);
                    t.Market.Value = "Threeway";
                    t.Limit.Value = 0m;
                    outcomes.Add(t);
                }
            }
            else if (outcome.Market.Value == "Threeway")
            {
                Outcome convert1 = new Outcome(outcome);
                convert1.Market.Value = "AsianHandicap";
                convert1.Limit.Value = -0.5m;
                outcomes.Add(convert1);

                Outcome convert2 = new Outcome(outcome);
                convert2.Market.Value = "EuropeanHandicap";                
                convert2.Limit.Value = 0m;
                outcomes.Add(convert2);
            }
            else if (outcome.Market.Value == "Win")
            {
                Outcome convert = new Outcome(outcome);
                convert.Market.Value = "AsianHandicap";
                convert.Limit.Value = 0m;
                outcomes.Add(convert);
            }
            else if (outcome.Market.Value == "DoubleChance")
            {
                // A double chance naming a team yields Asian +0.5 and European +1. The no-draw side (Same)
                // yields nothing besides its inverse.
                if (outcome.Side.Value != OutcomeEnum.Same)
                {
                    Outcome convert1 = new Outcome(outcome);
                    convert1.Market.Value = "AsianHandicap";
                    convert1.Limit.Value = 0.5m;
                    outcomes.Add(convert1);

                    Outcome convert2 = new Outcome(outcome);
                    convert2.Market.Value = "EuropeanHandicap";
                    convert2.Limit.Value = 1m;
                    outcomes.Add(convert2);
                }
            }
            else
            {
                // Unlisted markets add no alternate forms. Any of them other than over/under also
                // halts an attached debugger.
                if (outcome.Market.Value != "OverUnder")
                    if (System.Diagnostics.Debugger.IsAttached)
                        System.Diagnostics.Debugger.Break();
            }

            // Inverses are gathered in a separate list so the loop does not grow the list it
            // walks. An inverse equal to the original outcome is skipped.
            List<Outcome> invertedOutcomes = new List<Outcome>();
            for (int i = 0; i < outcomes.Count; i++)
            {
                if (CanInvert(outcomes[i]))
                {
                    Outcome inverted = Invert(outcomes[i]);
                    if (!inverted.Equals(outcome))
                        invertedOutcomes.Add(Invert(outcomes[i]));
                }
            }
            outcomes.AddRange(invertedOutcomes);

            // The original's inverse goes last. When nothing else was produced, the result holds
            // only this item, or is empty when CanInvert is false.
            if (CanInvert(outcome))
                outcomes.Add(Invert(outcome));

            return outcomes;
        }

        /// <summary>
        /// European handicap, and any market outside the five listed, is never invertible. A fixed
        /// Same side cannot be inverted either, except in double chance, where Invert turns it into
        /// a three-way outcome.
        /// </summary>
        public static bool CanInvert(Outcome outcome)
        {
            if (outcome.Market.Value != "AsianHandicap" &&
                outcome.Market.Value != "OverUnder" && 
                outcome.Market.Value != "Win" &&
                outcome.Market.Value != "DoubleChance" &&
                outcome.Market.Value != "Threeway")
                return false;

            if (outcome.Side.Sign == SignEnum.Fixed && 
                outcome.Side.Value == OutcomeEnum.Same 
                && outcome.Market.Value != "DoubleChance")
                return false;

            return true;
        }

        /// <summary>
        /// Flips back and lay, and sends the side through Outcomes.Invert unless it is Same. An
        /// Asian limit changes sign, so a −0.5 back becomes a +0.5 lay, and when the result is a
        /// lay its range is toggled too. Three-way and double chance swap into each other.
        /// </summary>
        public static Outcome Invert(Outcome outcome)
        {
            Outcome inverted = new Outcome(outcome);
            inverted.IsBack = !outcome.IsBack;
            if (outcome.Side.Value != OutcomeEnum.Same)
                inverted.Side.Value = Outcomes.Invert(outcome.Side.Value);

            if (outcome.Market.Value == "AsianHandicap")
                inverted.Limit.Value *= -1;

            if (outcome.Market.Value == "AsianHandicap" && inverted.IsBack == false)
                inverted.Limit.Range = LimitOutcome.Toggle(inverted.Limit.Range);            

            if (outcome.Market.Value == "Threeway")
                inverted.Market.Value = "DoubleChance";
            else if (outcome.Market.Value == "DoubleChance")
                inverted.Market.Value = "Threeway";

            return inverted;
        }

        /// <summary>
        /// Asian 0 becomes win. Asian −0.5 becomes three-way at 0, and any other Asian L becomes
        /// European L + 0.5. European 0 becomes three-way, and any other European L becomes Asian L
        /// − 0.5. Win becomes Asian 0 and three-way becomes Asian −0.5. The interruption and length
        /// rules are assigned by reference and so are shared with the argument, while the count
        /// rule keeps its default.
        /// </summary>
        public static Outcome Convert(Outcome outcome)
        {
            Outcome unchanged = new Outcome();
            unchanged.InterruptionRule = outcome.InterruptionRule;
            unchanged.IsBack = outcome.IsBack;
            unchanged.LengthRule = outcome.LengthRule;
            unchanged.Side = new ParticipantOutcome(outcome.Side);
            unchanged.Limit = new LimitOutcome(outcome.Limit);
            
            if (outcome.Market.Value == "AsianHandicap")
            {
                if (outcome.Limit.Value == 0m)
                {
                    unchanged.Market.Value = "Win";
                    unchanged.Limit.Value = 0m;
                }
                else if (outcome.Limit.Value == -0.5m)
                {
                    unchanged.Market.Value = "Threeway";
                    unchanged.Limit.Value = 0m;
                }
                else
                {
                    unchanged.Market.Value = "EuropeanHandicap";
                    unchanged.Limit.Value = outcome.Limit.Value + 0.5m;
                }
            }
            else if (outcome.Market.Value == "EuropeanHandicap")
            {
                if (outcome.Limit.Value == 0m)
                {
                    unchanged.Market.Value = "Threeway";
                }
                else
                {
                    unchanged.Market.Value = "AsianHandicap";
                    unchanged.Limit.Value = outcome.Limit.Value - 0.5m;
                }
            }
            else if (outcome.Market.Value == "Win")
            {
                unchanged.Market.Value = "AsianHandicap";
                unchanged.Limit.Value = 0m;
            }
            else if (outcome.Market.Value == "Threeway")
            {
                unchanged.Market.Value = "AsianHandicap";
                unchanged.Limit.Value = -0.5m;
            }            

            return unchanged;
        }
    }
}
