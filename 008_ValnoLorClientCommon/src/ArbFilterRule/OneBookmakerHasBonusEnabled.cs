/*
 * Loop rule that passes a bookmaker group only when at least one bookmaker in it has a bonus
 * enabled, at priority 9.
 */
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Common.Constants;

namespace ValnoLor.Client.Common.ArbFilterRule
{
    class OneBookmakerHasBonusEnabled : LoopRule
    {
        private HashSet<BookmakerEnum> _bookiesWithEnabledBonus = new HashSet<BookmakerEnum>();

        public OneBookmakerHasBonusEnabled()
        {
            // This copies the empty set from the field initializer, so a rule built this way fails
            // every group.
            _bookiesWithEnabledBonus = new HashSet<BookmakerEnum>(_bookiesWithEnabledBonus);
        }

        public OneBookmakerHasBonusEnabled(IEnumerable<BookmakerEnum> bookiesWithEnabledBonus)
        {
            _bookiesWithEnabledBonus = new HashSet<BookmakerEnum>(bookiesWithEnabledBonus);
        }

        public override bool ValidateBookmakers(IEnumerable<BookmakerEnum> bookies)
        {
            // Distinct drops repeated bookmakers before the intersection, which does not change
            // whether any match exists.
            return bookies.Distinct().Intersect(_bookiesWithEnabledBonus).Any();
        }

        public override int Priority
        {
            get { return 9; }
        }
    }
}
