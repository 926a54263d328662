/*
 * Loop rule with priority 9 that keeps a bookmaker combination only when at least one member has a
 * bonus enabled.
 */
namespace ValnoLor.Client.Common.BetFilter.FilterRule
{
    using System.Collections.Generic;
    using System.Linq;
    using ValnoLor.Common;
    using ValnoLor.Common.Constants;

    internal class OneBookmakerHasBonusEnabled : LoopRule
    {
        private HashSet<BookmakerEnum> _bookiesWithEnabledBonus = new HashSet<BookmakerEnum>();

        /// <summary>
        /// Leaves the bonus set empty, so ValidateBookmakers then rejects every combination.
        /// </summary>
        public OneBookmakerHasBonusEnabled()
        {
            this._bookiesWithEnabledBonus = new HashSet<BookmakerEnum>(_bookiesWithEnabledBonus);
        }

        public OneBookmakerHasBonusEnabled(IEnumerable<BookmakerEnum> bookiesWithEnabledBonus)
        {
            this._bookiesWithEnabledBonus = new HashSet<BookmakerEnum>(bookiesWithEnabledBonus);
        }
        #region IBetfilterRule Members
        /// <summary>
        /// With bonus set {B}, the combination A,B passes; with {C} it fails; an empty combination
        /// always fails.
        /// </summary>
        public override bool ValidateBookmakers(IEnumerable<BookmakerEnum> bookies)
        {
            return bookies.Distinct().Intersect(_bookiesWithEnabledBonus).Any();
        }

        public override int Priority
        {
            get
            {
                return 9;
            }
        }

        #endregion
    }
}
