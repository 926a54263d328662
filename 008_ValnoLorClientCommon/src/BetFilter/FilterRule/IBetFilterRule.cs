/*
 * Contract for a single bet filter rule, which can check a single bookmaker, a group of
 * bookmakers, one bookmaker's odds or a list of string values.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Client.Common.BetFilter.FilterRule
{
    public interface IBetFilterRule
    {
        bool IsBinaryRule { get; }

        bool ValidateBookmaker(BookmakerEnum bookie);

        bool ValidateBookmakers(IEnumerable<BookmakerEnum> bookies);

        bool ValidateOdds(BookmakerEnum bookie, IOddsEntity odds);

        bool Validate(IEnumerable<string> values1);

        int Priority { get; }
    }
}
