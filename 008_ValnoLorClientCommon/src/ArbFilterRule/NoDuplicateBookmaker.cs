/*
 * Loop rule that rejects a bookmaker group where a bookmaker appears more than once, unless the
 * repeated ones are all non-limiting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Common.Constants;
using ValnoLor.Bookmaker;
using ValnoLor.Common;

namespace ValnoLor.Client.Common.ArbFilterRule
{
    class NoDuplicateBookmaker : LoopRule
    {
        public override bool ValidateBookmakers(IEnumerable<BookmakerEnum> bookmakers)
        {
            // Fast path: a group with no repeats passes without building a list.
            bool arb = bookmakers.Count() == bookmakers.Distinct().Count();
            
            if (arb) return true;

            var bookmakerWithBets = bookmakers.ToList();
            // For example, [X, X, Y] with X non-limiting leaves [Y] and passes, while a repeated Y
            // that is not non-limiting fails.
            bookmakerWithBets.RemoveAll(b => Bookmakers.NonLimitingBookies.Contains(b));

            arb = (bookmakerWithBets.Distinct().Count() == bookmakerWithBets.Count);
            
            return arb;
        }

        public override int Priority
        {
            get {return -2; }
        }
    }
}
