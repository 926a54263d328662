using System;
using ValnoLor.Common;

namespace ValnoLor.Calculate.Common
{
    /// <summary>
    /// A tax of TaxPercent on the winnings, taken like a commission: back 3.0 with 10% tax counts
    /// as 1 + 2.0 * 0.9 = 2.8. TaxTypeEnum names no kind of tax besides none, so every tax type
    /// the caller passes (it leaves out NoTax) is taken from the winnings.
    /// </summary>
    [Serializable]
    public class TaxOperation : IOddsOperation
    {
        private readonly decimal _taxPercent;

        public TaxOperation(string taxType, decimal taxPercent)
        {
            _taxPercent = taxPercent;
        }

        public void Operate(IOddsEntity odds)
        {
            odds.OddsForCalculation = OddsUtil.AddCommission(odds.OddsForCalculation, _taxPercent, odds.Back);
        }

        public bool IsBonusOperation
        {
            get { return false; }
        }
    }
}
