/*
 * Orders odds by raw Odds, descending when the first argument is a back and ascending otherwise,
 * with ties settled by bookmaker.
 */
using System;
using System.Collections.Generic;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.LightWeightModel.Utils.OddsComparers
{
    public class OddsComparer : IComparer<OddsEntityLight>
    {
        public int Compare(OddsEntityLight oe1, OddsEntityLight oe2)
        {
            int result;
            if (oe1.Back)
            {
                result = -oe1.Odds.CompareTo(oe2.Odds);
            }
            else
            {
                result = oe1.Odds.CompareTo(oe2.Odds);
            }
            if (result == 0)
            {
                result = oe1.Bookmaker.CompareTo(oe2.Bookmaker);
            }
            return result;

        }
    }
}
