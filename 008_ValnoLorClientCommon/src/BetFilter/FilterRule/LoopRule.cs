/*
 * Base for filter rules that report IsBinaryRule false; every check accepts by default and
 * Priority is 0.
 */
namespace ValnoLor.Client.Common.BetFilter.FilterRule
{
    using System.Collections.Generic;
    using ValnoLor.Common ;
    using ValnoLor.Common.Constants;

    /// <summary>
    ///     A loop rule is a filter rule that are applied during selection of arb-bets
    /// </summary>
    public abstract class LoopRule : IBetFilterRule
    {
        public bool IsBinaryRule
        {
            get
            {
                return false;
            }
        }

        #region IBetfilterRule Members

        /// <summary>
        /// All four checks and Priority are virtual, so combination rules such as the sharp and
        /// bonus rules override only ValidateBookmakers, which sees the whole set of bookmakers at
        /// once.
        /// </summary>
        public virtual bool ValidateBookmaker(BookmakerEnum bookie)
        {
            return true;
        }

        public virtual bool ValidateBookmakers(IEnumerable<BookmakerEnum> bookies)
        {
            return true;
        }

        public virtual bool ValidateOdds(BookmakerEnum bookie, IOddsEntity odds)
        {
            return true;
        }

        public virtual bool Validate(IEnumerable<string> values)
        {
            return true;
        }

        public virtual int Priority
        {
            get
            {
                return 0;
            }
        }

        #endregion
    }
}
