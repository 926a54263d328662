/*
 * Binary rule that rejects odds below a per-bookmaker minimum, keeping the default priority of 0.
 */
using System.Collections.Generic;
using ValnoLor.Common.Constants;

namespace ValnoLor.Client.Common.ArbFilterRule
{
    class MinOddsOnBookmaker : BinaryRule
    {
        readonly Dictionary<BookmakerEnum, decimal> _minOddsForBookmaker;

        public MinOddsOnBookmaker(Dictionary<BookmakerEnum, decimal> minOddsForBookmaker)
        {
            // The dictionary is kept by reference, so later changes the caller makes to it affect
            // this rule.
            _minOddsForBookmaker = minOddsForBookmaker;
        }

        public override bool ValidateOdds(ValnoLor.Common.Constants.BookmakerEnum bookie, ValnoLor.Common.IOddsEntity odds)
        {
            // A bookmaker with no minimum set always passes.
            if (!_minOddsForBookmaker.ContainsKey(bookie)) return true;

            // The bound is inclusive: with a minimum of 1.5, odds of 1.5 pass and 1.49 fail.
            return odds.Odds >= _minOddsForBookmaker[bookie];
        }
    }
}
