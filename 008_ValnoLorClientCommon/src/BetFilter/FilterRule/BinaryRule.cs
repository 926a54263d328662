/*
 * Base for filter rules that report IsBinaryRule true; every check accepts by default and Priority
 * is 0.
 */
namespace ValnoLor.Client.Common.BetFilter.FilterRule
{
    using System.Collections.Generic;
    using ValnoLor.Common ;
    using ValnoLor.Common.Constants;

    /// <summary>
    /// A binary rule is a filter rule that are applied during selection of arb-bets 
    /// </summary>
    public abstract class BinaryRule : IBetFilterRule
    {
        public bool IsBinaryRule
        {
            get
            {
                return true;
            }
        }

        #region IBetfilterRule Members
        /// <summary>
        /// Only ValidateBookmaker, ValidateOdds and Priority are virtual here. Subclasses can
        /// narrow the per-bookmaker and per-odds checks, while ValidateBookmakers and Validate
        /// always return true.
        /// </summary>
        public virtual bool ValidateBookmaker(BookmakerEnum bookie)
        {
            return true;
        }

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
            get
            {
                return 0;
            }
        }

        #endregion
    }
}
