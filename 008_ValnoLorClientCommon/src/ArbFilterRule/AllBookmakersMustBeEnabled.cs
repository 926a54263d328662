/*
 * Implements an arbitrage filter rule that accepts a bookmaker only when it is in the set of
 * enabled bookmakers given at construction.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Bookmaker;
using ValnoLor.Common.Constants;

namespace ValnoLor.Client.Common.ArbFilterRule
{
    class AllBookmakersMustBeEnabled : IArbFilterRule
    {
        private HashSet<BookmakerEnum> enabledBookies;

        public AllBookmakersMustBeEnabled(IEnumerable<BookmakerEnum> enabledBookies)
            : base()
        {
            // The sequence is copied into a set, so lookups are fast, duplicates collapse, and
            // later changes to the caller's sequence have no effect.
            this.enabledBookies = new HashSet<BookmakerEnum>(enabledBookies);
        }

        public bool IsBinaryRule
        {
            get { return true; }
        }

        /// <summary>
        /// Returns false for any bookmaker not passed to the constructor.
        /// </summary>
        public bool ValidateBookmaker(BookmakerEnum bookie1)
        {
            return enabledBookies.Contains(bookie1);
        }

        public int Priority
        {
            get { return 10; }
        }
    }
}
