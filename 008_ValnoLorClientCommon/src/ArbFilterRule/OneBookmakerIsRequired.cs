/*
 * Loop rule that passes odds only from listed bookmakers, and only when they reach that
 * bookmaker's minimum, at priority 9.
 */
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Common.Constants;

namespace ValnoLor.Client.Common.ArbFilterRule
{
    class OneBookmakerIsRequired : LoopRule
    {
        private Dictionary<BookmakerEnum, decimal> requiredBookies = new Dictionary<BookmakerEnum, decimal>();
        string[] requiredBookiesArray = new string[] { };

        public OneBookmakerIsRequired()
        {
            // With no bookmakers listed, every ValidateOdds call fails.
            requiredBookies = new Dictionary<BookmakerEnum, decimal>();
        }

        public string[] RequiredBookmakers
        {
            get
            {
                return requiredBookiesArray;
            }
        }

        public OneBookmakerIsRequired(IEnumerable<KeyValuePair<BookmakerEnum, decimal>> r)
        {
            // ToDictionary throws if the same bookmaker appears twice in the input.
            requiredBookies = r.ToDictionary(key => key.Key, value => value.Value);
        }

        public override bool ValidateOdds(BookmakerEnum bookie, ValnoLor.Common.IOddsEntity odds)
        {
            // For example, with {A: 2.0}, A at 2.1 or 2.0 passes, A at 1.9 fails, and any other
            // bookmaker falls through to false.
            if (requiredBookies.ContainsKey(bookie))
                return odds.Odds >= requiredBookies[bookie];

            return false;
        }

        public override int Priority
        {
            get { return 9; }
        }
    }
}
