/*
 * Checks the candidate outcome's Market.Value against the OddsTypes list: And needs every entry to
 * equal it, Or needs at least one to, and Not needs none to.
 */
using System;
using ValnoLor.Common.Constants;
using System.Diagnostics;
using System.Collections.Generic;

namespace ValnoLor.Calculate.Common.Market
{
	[Serializable]
    public class OddsTypeRule : OutcomeRule
    {
        public override RuleType Type { get { return RuleType.OddsType; } }

        public override bool IsFollowedBy(List<Outcome> outcomes, Outcome outcome)
        {
            switch (Comparison)
            {
                case RuleComparisonEnum.And:
					// With two different entries this can never pass; an empty list passes.
					foreach (var oddsType in OddsTypes)
						if (oddsType != outcome.Market.Value) return false;
					return true; 
                case RuleComparisonEnum.Or:
					// An empty list fails.
					foreach (var oddsType in OddsTypes)
						if (oddsType == outcome.Market.Value) return true;
                    return false;
                case RuleComparisonEnum.Not:
					foreach (var oddsType in OddsTypes)
						if (outcome.Market.Value == oddsType) return false;
					return true; 
            }

            // Unhandled comparisons pause an attached debugger and reject the outcome.
            if (Debugger.IsAttached) Debugger.Break();
            return false;
        }

        public List<string> OddsTypes { get; set; }
    }
}
