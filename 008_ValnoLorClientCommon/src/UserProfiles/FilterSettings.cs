/*
 * Serializable bag of user filter choices with no logic: value and odds ranges, a reliability
 * name, middle, sharp, lay, half and mixed-rule switches, and time windows. Several options pair a
 * bool switch with a value that matters only while the switch is on.
 */
using System;
using ValnoLor.Bookmaker;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;
using ValnoLor.Common;
using ValnoLor.Calculate.Common;
using ValnoLor.Common.Utils;
using static ValnoLor.Bookmaker.Bookmakers;
using System.Xml.Serialization;
using ValnoLor.Common.Properties;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.Client.Common.UserProfiles
{
    [Serializable]
    public class FilterSettings
    {
        public decimal MinValue { get; set; }
        public decimal MaxValue { get; set; }
        public decimal MinOdds { get; set; }
        public decimal MaxOdds { get; set; }
        public string Reliability { get; set; }

        public bool ShowMiddles { get; set; }
        public int InterestingMiddle { get; set; }

        public bool HideArbsOnSameBookmaker { get; set; }
        public bool HideArbsBetweenSharpBookmakers { get; set; }

        public bool HideThreeOutcomes { get; set; }

        /// <summary>
        /// The days window is a decimal, so fractional days can be stored, while the start and age
        /// thresholds are whole numbers.
        /// </summary>
        public bool ShowArbsWithinDays { get; set; }
        public decimal ShowArbsWithinDaysValue { get; set; }

        public bool HideArbsStartingBefore { get; set; }
        public int HideArbsStartingBeforeValue { get; set; }

        public bool HideOldArbs { get; set; }
        public int HideOldArbsMinutes { get; set; }

        public bool HideLayArbs { get; set; }
        public bool HideNonLayArbs { get; set; }
        public bool HideFirstHalfOdds { get; set; }
        public bool ShowMixedRules { get; set; }
        public int MinConfidence { get; set; }
    }
}
