/*
 * Adjusts an odds entity's calculation odds by a commission. The rate is either one fixed value or
 * is looked up by sport and then odds type in a nested dictionary. Operate writes the chosen rate
 * to the entity's Commission and passes OddsForCalculation, the rate and the back flag to
 * OddsUtil.AddCommission. UseOnlySportAndMarket supplies fallback keys for entities whose Sport or
 * OddsType is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Common;

namespace ValnoLor.Calculate.Common
{
    [Serializable]
    public class CommissionOperation : IOddsOperation
    {
        private readonly Dictionary<string, Dictionary<string, decimal>> _commissionsForOddsType;
        public decimal CommissionForCalculation
        {
            get
            {
                return _commission;
            }
        }
        /// <summary>
        /// Holds the fixed rate, or in lookup mode the most recently found rate, which carries over
        /// to later calls and is what CommissionForCalculation returns.
        /// </summary>
        private decimal _commission;
        private string _sportToUse;
        private string _oddsTypeToUse;
        public CommissionOperation(decimal commission)
        {
            _commissionsForOddsType = null;
            _commission = commission;
        }
        public CommissionOperation(Dictionary<string, Dictionary<string, decimal>> commissions)
        {
            _commissionsForOddsType = commissions;
        }

        public void Operate(IOddsEntity odds)
        {
            if (_commissionsForOddsType == null)
            {
                odds.Commission = _commission;
                odds.OddsForCalculation = OddsUtil.AddCommission(odds.OddsForCalculation, _commission, odds.Back);
            }
            else
            {
                string sportToUse = string.IsNullOrEmpty(odds.Sport) ? _sportToUse : odds.Sport ;
                string oddsTypeToUse = string.IsNullOrEmpty(odds.OddsType) ? _oddsTypeToUse : odds.OddsType;
                // A null odds type makes ContainsKey throw, so the catch applies the first rate of
                // the first sport instead.
                try
                {
                    // A missing sport or odds type, or a zero rate, returns without touching the
                    // entity, leaving its odds as earlier operations set them.
                    if (sportToUse == null || !_commissionsForOddsType.ContainsKey(sportToUse)) return;
                    if (!_commissionsForOddsType[sportToUse].ContainsKey(oddsTypeToUse)) return;

                    if (_commissionsForOddsType[sportToUse][oddsTypeToUse] == decimal.Zero) return;
                    _commission = _commissionsForOddsType[sportToUse][oddsTypeToUse];
                }
                catch
                {
                    // Use the first commission we can find
                    _commission = _commissionsForOddsType.FirstOrDefault().Value.FirstOrDefault().Value;
                }
                
                
                odds.Commission = _commission;
                odds.OddsForCalculation = OddsUtil.AddCommission(odds.OddsForCalculation, _commission, odds.Back);
            }
            
        }


        public void UseOnlySportAndMarket(string sport, string oddsType)
        {
            _sportToUse = sport;
            _oddsTypeToUse = oddsType;
        }

        public bool IsBonusOperation
        {
            get { return false; }
        }
    }
}
