/*
 * Rule with priority 10 that accepts a bookmaker only when it is in the enabled set given at
 * construction.
 */
namespace ValnoLor.Client.Common.BetFilter.FilterRule
{
    using System.Collections.Generic;
    using ValnoLor.Common ;
    using ValnoLor.Common.Constants ;

    internal class BookmakersMustBeEnabled : BinaryRule
    {
        private HashSet<BookmakerEnum> enabledBookies;

        public BookmakersMustBeEnabled(IEnumerable<BookmakerEnum> enabledBookies)
        {
            // Copied into a HashSet, so later changes to the caller's collection have no effect
            // and lookups stay fast; an empty input rejects every bookmaker.
            this.enabledBookies = new HashSet<BookmakerEnum>(enabledBookies);
        }

        #region IBetfilterRule Members

        public override bool ValidateBookmaker(BookmakerEnum bookie)
        {
            return enabledBookies.Contains(bookie);
        }

        public override int Priority
        {
            get
            {
                return 10;
            }
        }

        #endregion
    }
}
