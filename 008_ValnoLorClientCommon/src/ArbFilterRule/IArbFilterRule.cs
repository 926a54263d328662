/*
 * Contract for a rule that accepts or rejects arbitrage data by bookmaker, by a set of bookmakers,
 * by a bookmaker's odds, or by a list of string values, and reports its own priority.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.Client.Common.ArbFilterRule
{
    public interface IArbFilterRule
    {
        bool IsBinaryRule { get; }

        bool ValidateBookmaker(Constants.BookmakerEnum bookie);

        bool ValidateBookmakers(IEnumerable<Constants.BookmakerEnum> bookies);

        bool ValidateOdds(Constants.BookmakerEnum bookie, IOddsEntity odds);

        bool Validate(IEnumerable<string> values1);

        int Priority { get; }
    }
}
