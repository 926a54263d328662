/*
 * Abstract base for rules that report IsBinaryRule as false and also serve as bet filter rules;
 * every check is virtual and passes by default, with Priority 0, so a subclass overrides only what
 * it needs.
 */
using ValnoLor.Common.Constants;
using ValnoLor.Common;
using System.Collections.Generic;

namespace ValnoLor.Client.Common.ArbFilterRule
{
    public abstract class LoopRule : IArbFilterRule, BetFilter.FilterRule.IBetFilterRule
    {
        public bool IsBinaryRule { get { return false; } }

        public virtual bool ValidateBookmaker(BookmakerEnum bookie)
        {
            return true;
        }

        public virtual bool ValidateBookmakers(IEnumerable<BookmakerEnum> bookies)
        {
            return true;
        }

        public virtual bool ValidateOdds(ValnoLor.Common.Constants.BookmakerEnum bookie, ValnoLor.Common.IOddsEntity odds)
        {
            return true;
        }

        /// <summary>
        /// Unlike in BinaryRule, this is virtual, which lets a loop rule such as NoMixedRules check
        /// the string values.
        /// </summary>
        public virtual bool Validate(IEnumerable<string> values)
        {
            return true;
        }

        public virtual int Priority
        {
            get { return 0; }
        }
    }
}
