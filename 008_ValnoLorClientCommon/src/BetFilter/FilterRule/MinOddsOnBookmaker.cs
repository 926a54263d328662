/*
 * Binary rule that enforces a minimum odds value for each listed bookmaker.
 */
namespace ValnoLor.Client.Common.BetFilter.FilterRule
{
    using System.Collections.Generic;
    using ValnoLor.Common ;
    using ValnoLor.Common.Constants ;

    internal class MinOddsOnBookmaker : BinaryRule
    {
        private readonly Dictionary<BookmakerEnum, decimal> _minOddsForBookmaker;

        public MinOddsOnBookmaker(Dictionary<BookmakerEnum, decimal> minOddsForBookmaker)
        {
            this._minOddsForBookmaker = minOddsForBookmaker;
        }

        #region IBetfilterRule Members

        /// <summary>
        /// Bookmakers with no entry pass; the others pass when the odds are at least the minimum,
        /// so with 1.50 set, 1.50 passes and 1.49 fails. The dictionary is held by reference, so
        /// changes the caller makes to it apply here.
        /// </summary>
        public override bool ValidateOdds(BookmakerEnum bookie, IOddsEntity odds)
        {
            if (!this._minOddsForBookmaker.ContainsKey(bookie))
                return true;

            return odds.Odds >= this._minOddsForBookmaker[bookie];
        }

        #endregion
    }
}
