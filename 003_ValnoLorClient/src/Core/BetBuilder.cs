/*
 * Turns a lightweight bet entity into a calculator bet object and picks its kind by application
 * code. For each top outcome it fetches the odds operations for that outcome's bookmaker, sport
 * and odds type, keeping the list index-aligned with the outcomes. Arb-structured codes get an Arb
 * built from every outcome's odds and back/lay flag. VB codes get a Valuebet built from the first
 * outcome and the bet's reference odds, and any other code throws ArgumentOutOfRangeException.
 */
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Calculate.Common;
using ValnoLor.Calculate.Common.Bets;
using ValnoLor.Client.Common;
using ValnoLor.Client.Properties;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.Client.Core
{
    public class BetBuilder
    {
        private string _applicationCode;
        private OddsOperator _oddsOperator; 

        public BetBuilder(string applicationCode, OddsOperator oddsOperator)
        {
            _applicationCode = applicationCode;
            _oddsOperator = oddsOperator;
        }

        public BetBase Create(IBetEntityLight bet)
        {
            // bookies[i] belongs to TopOutcomes[i], so operations[i] lines up with the same
            // outcome.
            List<string> bookies = bet.TopOutcomes.Select(o => o.Bookmaker).ToList();
            List<List<IOddsOperation>> operations = new List<List<IOddsOperation>>();
            for (int i = 0; i < bet.TopOutcomes.Length; i++)
            {
                operations.Add(_oddsOperator.GetOperationsForBookmaker(bookies[i], bet.Match.Sport, bet.TopOutcomes[i].OddsType));
            }

            // This check runs first, so a code that also passed IsVB would still produce an Arb.
            if (ApplicationCode.IsArbDataStructure(_applicationCode))
            {
                decimal[] odds = bet.TopOutcomes.Select(o => o.Odds).ToArray();
                bool[] oddsIsBack = bet.TopOutcomes.Select(o => o.Back).ToArray();
                Calculate.Common.Bets.Arb arb = new Arb(odds, oddsIsBack, operations, MarketRuleHelper.CreateMarketRule(bet));
                return arb;
            }
            if (ApplicationCode.IsVB(_applicationCode))
            {
                // The cast throws InvalidCastException if a VB code arrives with an entity of
                // another type.
                ValueBetEntityLight vb = (ValueBetEntityLight)bet;
                var valueOdds = vb.TopOutcomes.First();
                // The first top outcome is the value odds. First throws InvalidOperationException
                // if no reference odds share its outcome, and the reference odds for the other
                // outcomes are passed as a separate list. Bankroll settings come from the global
                // settings.
                var valuebet = new ValnoLor.Calculate.Common.Bets.Valuebet(valueOdds.Odds, operations, vb.ReferenceOdds.First(r => r.Outcome == valueOdds.Outcome).OddsForCalculation, vb.ReferenceOdds.Where(r => r.Outcome != valueOdds.Outcome).Select(r => r.OddsForCalculation).ToList(), vb.Juice, vb.EqualJuice, vb.ProbabilitySuccess, MarketRuleHelper.CreateMarketRule(bet), Settings.Current.BankrollSettings);
                return valuebet;
            }

            throw new System.ArgumentOutOfRangeException("ApplicationCode: " + _applicationCode);
        }
    }
}
