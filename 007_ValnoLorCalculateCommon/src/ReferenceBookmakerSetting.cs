/*
 * Per-bookmaker settings for use as a reference, with filters on market depth, amount matched,
 * juice and odds range, and a one-line summary from ToString.
 */
using System;

namespace ValnoLor.Calculate.Common
{
    [Serializable]
    public class ReferenceBookmakerSetting
    {
        public string Bookmaker { get; set; }
        public bool UseAsReference { get; set; }
        public decimal MinMarketDept { get; set; }
        public decimal MinAmountMatched { get; set; }
        public bool UseProportionalJuice { get; set;}
        public decimal MaxJuice { get; set; } = new decimal(100);
        /// <summary>
        /// All three 32-bit parts set to -1 with scale zero give the largest decimal value, so by
        /// default there is no upper odds limit.
        /// </summary>
        public decimal MaxOdds { get; set; } =  new decimal(-1,-1,-1,false,0);
        public decimal MinOdds { get; set; } = 1;
     
        public override string ToString()
        {
            return $"{Bookmaker} [{(UseAsReference ? "Enabled" : "Disabled")} " +
                $"{(UseProportionalJuice ? "PropMargin" : "EqualMargin")} MaxJuice {MaxJuice:0.##} MinMarketDept {MinMarketDept:0.##} " +
                $"MinAmountMatched {MinAmountMatched:0.##} MaxOdds {MaxOdds:0.##} MinOdds {MinOdds:0.##}]";
        }
    }
}
