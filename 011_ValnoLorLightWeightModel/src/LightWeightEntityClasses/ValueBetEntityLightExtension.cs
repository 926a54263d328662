/*
 * Extension helpers for ValueBetEntityLight: one turns its Juice into a 0–100 confidence score,
 * the other returns the reference odds sorted by a fixed outcome order through the nested
 * comparer.
 */
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Common.Constants;

namespace ValnoLor.LightWeightModel.LightWeightEntityClasses
{
    public static class ValueBetEntityLightExtension
    {
        public static int GetConfidencePercentage(this ValueBetEntityLight valueBet)
        {
            decimal max = 9;
            var min = (decimal)2;

            max = max - min;

            // Juice is scaled to a percentage and measured from the 2% floor, then clamped to the
            // 0–7 span; e.g. Juice 0.05 gives 3, so 100 - (int)(3/7*100) = 100 - 42 = 58.
            var markupPerc = valueBet.Juice * 100 - min;

            if (markupPerc < 0)
                markupPerc = 0;
            if (markupPerc > max)
                markupPerc = max;

            // A markup of 2% or less yields 100, and 9% or more yields 0.
            return 100 - (int)(markupPerc / max * 100);
        }

        public static decimal[] GetReferenceOddsOrdered(this ValueBetEntityLight vb)
        {
            return vb.ReferenceOdds.OrderBy(o => o.Outcome, new OutcomeOldStyleOrderComparer()).Select(o => o.Odds).ToArray();
        }

        class OutcomeOldStyleOrderComparer : IComparer<string>
        {
            /// <summary>
            /// The position in this list is the sort rank: Home, Over, Under, Draw, Away.
            /// </summary>
            private static List<string> _order = new List<string>()
            {
                OutcomeEnum.Home.ToString(),
                OutcomeEnum.Over.ToString(),
                OutcomeEnum.Under.ToString(),
                OutcomeEnum.Draw.ToString(),
                OutcomeEnum.Away.ToString()
                 };
            public int Compare(string x, string y)
            {
                // If either outcome is not in the list, plain string comparison decides instead of
                // the fixed rank.
                if (!_order.Contains(x) || !_order.Contains(y))
                    return x.CompareTo(y);

                return _order.IndexOf(x).CompareTo(_order.IndexOf(y));
            }
        }
    }
}
