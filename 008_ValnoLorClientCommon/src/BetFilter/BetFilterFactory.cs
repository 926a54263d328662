/*
 * Chooses the filter for an application code: value-bet codes get ValuebetFilter, arb-structure
 * codes get ArbFilter, and any other code throws ArgumentException. The value-bet test runs first,
 * so a code matching both gets ValuebetFilter.
 */
#region Using Directives

using ValnoLor.Client.Common.BetFilter.ArbFilter;
using ValnoLor.Client.Common.BetFilter.ValuebetFilter;
using ValnoLor.Common.Constants;

#endregion

namespace ValnoLor.Client.Common.BetFilter
{
    public static class BetFilterFactory
    {
        public static BetFilterBase Get(string applicationCode)
        {
            if (ApplicationCode.IsVB(applicationCode)) 
                return new ValuebetFilter.ValuebetFilter();

            if (ApplicationCode.IsArbDataStructure(applicationCode)) 
                return new ArbFilter.ArbFilter();

            throw new System.ArgumentException("applicationCode");
        }
    }
}
