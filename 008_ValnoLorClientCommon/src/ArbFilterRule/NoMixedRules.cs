/*
 * Loop rule that passes only when all given strings are the same; an empty input has no distinct
 * value and fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Common.Constants;
using ValnoLor.Bookmaker;

namespace ValnoLor.Client.Common.ArbFilterRule
{
    class NoMixedRules : LoopRule
    {
        public override bool Validate(IEnumerable<string> rules)
        {
            return rules.Distinct().Count() == 1;
        }

        public override int Priority
        {
            get { return 0; }
        }
    }
}
