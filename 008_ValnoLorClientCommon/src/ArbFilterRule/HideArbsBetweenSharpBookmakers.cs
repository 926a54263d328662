/*
 * Loop rule that rejects a bookmaker group only when every bookmaker in it is listed as sharp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Common.Constants;

namespace ValnoLor.Client.Common.ArbFilterRule
{
    class HideArbsBetweenSharpBookmakers : LoopRule
    {
        public override bool ValidateBookmakers(IEnumerable<BookmakerEnum> bookmakers)
        {
            int sharpBookCount = bookmakers.Distinct().Where(b => ValnoLor.Bookmaker.Bookmakers.SharpBookmakers.Contains(b)).Count();
            // For example, one sharp and one other bookmaker gives 1 against 2 and passes, two
            // sharp ones give 2 against 2 and fail, and an empty group gives 0 against 0 and
            // fails.
            bool result = (sharpBookCount == bookmakers.Count()) == false;
            return result;
        }

        public override int Priority
        {
            get { return -2; }
        }
    }
}
