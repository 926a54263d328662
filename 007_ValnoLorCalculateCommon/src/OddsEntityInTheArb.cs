/*
 * Serializable odds record for one bookmaker's outcome in an arb, carrying raw odds, the adjusted
 * OddsForCalculation, stake and rule details, and a list of odds operations. ApplyOperations
 * rebuilds OddsForCalculation from Odds through that list. Clone makes a copy labelled for another
 * bookmaker.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Calculate.Common
{
    [Serializable]
    public class OddsEntityInTheArb : IOddsEntityInTheArb
    {

        public bool Back { get; set; }
        public decimal Odds { get; set; }
        public decimal OddsForCalculation { get; set; }
        public string CloneInfo { get; set; }

        public decimal Commission { get; set; }
        public string Currency { get; set; }
        public decimal Rounding { get; set; }
        public decimal Liability { get; set; }
        public decimal Stake { get; set; }


        public List<IOddsOperation> Operations { get; set; }

        /// <summary>
        /// Starting again from Odds on each call means repeated calls don't stack adjustments.
        /// Operations run in list order, each seeing the value the previous one left.
        /// </summary>
        public void ApplyOperations()
        {
            OddsForCalculation = Odds;
            if (Operations == null)
                return;
                
            foreach (var o in Operations)
                o.Operate(this);
        }

        public OddsEntityInTheArb()
        {
            // An empty list lets callers add operations without a null check; if Operations is
            // later set to null, ApplyOperations only resets the odds.
            Operations = new List<IOddsOperation>();
        }

        public string EventName { get; set; }
        public string Bookmaker { get; set; }
        public BookmakerEnum BookmakerEnum { get; set; }
        public DomainInformation Domain { get; set; }

        public OutcomeEnum Outcome { get; set; }
        public string OddsType { get; set; }
        public decimal Limit1 { get; set; }
        public string Limit1Original { get; set; }
        /// <summary>
        /// Copies through DeepCopy and then overwrites Bookmaker and Url; omitting url sets the
        /// copy's Url to null rather than keeping the source's.
        /// </summary>
        public IOddsEntity Clone(string bookmaker, string url = null)
        {
            var newOdds =  this.DeepCopy<OddsEntityInTheArb>();
            newOdds.Bookmaker = bookmaker;
            newOdds.Url = url;
            return newOdds;
        }


        public string OddsInfo { get; set; }
        public string GameInterruptionRule { get; set; }
        public string GameLengthRule { get; set; }
        public string GameCountRule { get; set; }
        public DateTime LastBetDate { get; set; }
        public string Url { get; set; }

        public string Participant1Original { get; set; }
        public string Participant2Original { get; set; }
        public bool Reversed { get; set; }
        public bool Maximized { get; set; }

        public bool CurrencyForcedToBase { get; set; }

        public string Sport { get; set; }
    }


}
