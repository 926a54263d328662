/*
 * Binary rule that passes a bookmaker only if it was among those given at construction, with
 * priority 10.
 */
using System.Collections.Generic;
using ValnoLor.Common.Constants;

namespace ValnoLor.Client.Common.ArbFilterRule
{
    class BookmakersMustBeEnabled : BinaryRule
    {
        HashSet<BookmakerEnum> enabledBookies;

        public BookmakersMustBeEnabled(IEnumerable<BookmakerEnum> enabledBookies)
        {
            // Copying into a HashSet drops duplicates and gives fast lookups; an empty input makes
            // every bookmaker fail.
            this.enabledBookies = new HashSet<BookmakerEnum>(enabledBookies);
        }

        public override bool ValidateBookmaker(BookmakerEnum bookie)
        {
            return enabledBookies.Contains(bookie);
        }

        public override int Priority
        {
            get { return 10; }
        }
    }
}
