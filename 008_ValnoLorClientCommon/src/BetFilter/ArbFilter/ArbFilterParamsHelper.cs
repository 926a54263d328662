/*
 * Builds ready-made ArbFilterParams for a given bookmaker settings collection.
 * GetFilterParamsStandard passes fixed defaults through the long constructor, so its rule list is
 * built right away. GetFilterParamsNoFilter starts from those defaults and widens the profit
 * windows. It does not rebuild Rules, and none of the values it changes are read by
 * CreateFilterRules.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Bookmaker;
using ValnoLor.Calculate.Common;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Client.Common.BetFilter.ArbFilter
{
    public class ArbFilterParamsHelper
    {
        public static ArbFilterParams GetFilterParamsNoFilter(BookmakerSettingCollection bookmakerSettings)
        {
            ArbFilterParams result = GetFilterParamsStandard(bookmakerSettings);
            result.IsAdmin = true;
            // Widens the arb window from the standard 0 to 20 up to -100 to 999, and lowers the
            // middle threshold from -3 to -10.
            result.InterestingArb = -100M;
            result.InterestingArbMax = 999M;
            result.InterestingMiddle = -10M;
            return result;
        }

        public static ArbFilterParams GetFilterParamsStandard(BookmakerSettingCollection bookmakerSettings)
        {
            // Uses every SportEnum name rather than the client sport list used for empty input in
            // the constructor.
            string[] sportsNamesForClient = Enum.GetNames(typeof (SportEnum));

            // Standard values in order are: filters on, no reliability minimum, and all sports,
            // markets and default game lengths. The hide options are off and lay filtering is
            // inactive. The within-days limit is 99 but switched off. Middles and mixed rules are
            // shown, the arb range is 0 to 20, the odds range is 1 to 100 and the middle threshold
            // is -3. Required minimum odds, delay and confidence are 0, with CET as the time zone.
            return new ArbFilterParams(
                true, ReliabilityLevel.None.ToString(),
                new HashSet<string>(sportsNamesForClient),
                new HashSet<string>(OddsType.GetNames()),
                new HashSet<string>(GameLengthRuleEnum.GetDefaults()),
                new ExcludedDataCollection("Client", null),
                false,
                false,
                false,
                false,
                FilterLayEnum.Inactive,
                false,
                99,
                false,
                0,
                false,
                0,
                true,
                true,
                0,
                20,
                1,
                100,
                -3,
                bookmakerSettings,
                0,
                TimeZoneHelper.CETName,
                "RB",
                0,
                0
                );
        }
    }
}
