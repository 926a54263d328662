/*
 * Orders odds by OddsForCalculation, putting the best price first for the side of the first
 * argument, and breaks ties by bookmaker.
 */
using System;
using System.Collections.Generic;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.LightWeightModel.Utils.OddsComparers
{
    public class OddsAdjustedCommissionComparer : IComparer<OddsEntityLight>
    {
        public int Compare(OddsEntityLight oe1, OddsEntityLight oe2)
        {
            int result;

            if (oe1.Back)
            {
                // Negation puts higher odds first when backing. For example, 3.0 against 2.5 gives
                // CompareTo 1, negated to -1, so 3.0 sorts earlier.
                result = -oe1.OddsForCalculation.CompareTo(oe2.OddsForCalculation);
            }
            else
            {
                result = oe1.OddsForCalculation.CompareTo(oe2.OddsForCalculation);
            }

            if (result == 0)
            {
                result = oe1.Bookmaker.CompareTo(oe2.Bookmaker);
            }
            return result;

        }
    }
}
