/*
 * Loop rule with priority -2 that rejects a combination made up only of sharp bookmakers.
 */
namespace ValnoLor.Client.Common.BetFilter.FilterRule
{
    using System.Linq;
    using static ValnoLor.Bookmaker.Bookmakers;
    using ValnoLor.Common.Constants;

    internal class HideBetsBetweenSharpBookmakers : LoopRule
    {
        public override bool ValidateBookmakers(System.Collections.Generic.IEnumerable<BookmakerEnum> bookmakers)
        {
            // Counts distinct sharp bookmakers against the full count. Sharp A and B give 2 of 2
            // and are rejected; sharp A with non-sharp C gives 1 of 2 and passes; an empty
            // sequence gives 0 of 0 and is rejected.
            var sharpCount = bookmakers.Distinct().Where(b=>SharpBookmakers.Contains(b)).Count();
            bool filter = sharpCount == bookmakers.Count();
            return !filter;
        }

        public override int Priority
        {
            get
            {
                return -2;
            }
        }
    }
}
