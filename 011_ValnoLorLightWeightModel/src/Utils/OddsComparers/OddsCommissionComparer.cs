/*
 * Orders odds by OddsWithCommission, highest first when the first argument is a back and lowest
 * first otherwise, with bookmaker as the tie-breaker.
 */
using System;
using System.Collections.Generic;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.LightWeightModel.Utils.OddsComparers
{
    public class OddsCommissionComparer : IComparer<OddsEntityLight>
    {
        public int Compare(OddsEntityLight oe1, OddsEntityLight oe2)
        {
            int result;
            if (oe1.Back)
            {
                result = -oe1.OddsWithCommission.CompareTo(oe2.OddsWithCommission);
            }
            else
            {
                // Without negation the order is ascending, so for lay odds 2.5 sorts before 3.0.
                result = oe1.OddsWithCommission.CompareTo(oe2.OddsWithCommission);
            }
            if (result == 0)
            {
                result = oe1.Bookmaker.CompareTo(oe2.Bookmaker);
            }
            return result;

        }
    }
}
