/*
 * Abstract base for rules that report IsBinaryRule as true; all its checks pass by default and
 * Priority is 0, so a subclass overrides only the virtual checks it needs.
 */
using ValnoLor.Common.Constants;
using ValnoLor.Common;
using System.Collections.Generic;

namespace ValnoLor.Client.Common.ArbFilterRule
{
    public abstract class BinaryRule : IArbFilterRule
    {
        public bool IsBinaryRule { get { return true; } }

        public virtual bool ValidateBookmaker(BookmakerEnum bookie)
        {
            return true;
        }

        /// <summary>
        /// Not virtual, so a derived binary rule cannot change this check and it always passes.
        /// </summary>
        public bool ValidateBookmakers(IEnumerable<BookmakerEnum> bookie)
        {
            return true;
        }

        public virtual bool ValidateOdds(BookmakerEnum bookie, IOddsEntity odds)
        {
            return true;
        }

        public bool Validate(IEnumerable<string> values)
        {
            return true;
        }

        public virtual int Priority
        {
            get { return 0; }
        }
    }
}
