/*
 * Collects test outcomes into a four-level tree of bookmaker, sport, odds type and outcome side.
 * AddResult at each level looks up the child for its key by linear search, creates and appends the
 * child when none exists, then passes the remaining arguments down. Only the side level stores
 * status, phase and message, and it overwrites earlier values for the same outcome. Counts go one
 * test per side and one pass per side with status BetPlaced, summed upward through each level.
 * ToString(true) joins the children's detailed text with no separator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Common.Constants;
using ValnoLor.AutoSurf;
using ValnoLor.Common;

namespace ValnoLor.Client.Test
{
    public class BookieTestResult
    {
        public BookieTestResult()
        {
            Bookmaker = BookmakerEnum.Unknown;
            Sports = new List<SportTestResult>();
        }

        public BookmakerEnum Bookmaker { get; set; }
        /// <summary>
        /// Private, so sports are added only through AddResult and read back through Get and the
        /// counters.
        /// </summary>
        private List<SportTestResult> Sports { get; set; }

        /// <summary>
        /// Example: two calls with the same sport but different odds types give one SportTestResult
        /// holding two OddsTypeTestResult entries.
        /// </summary>
        public void AddResult(SportEnum sport, string oddsType, OutcomeEnum outcome, AutoSurfStatus.SurfStatus status, AutoSurfType phase, string message)
        {
            SportTestResult sportResult = null;
            // Get returns null when nothing matches, and the new entry is appended so that later
            // calls with the same sport reuse it.
            if ((sportResult = Get(sport)) == null)
            {
                sportResult = new SportTestResult() { Sport = sport };
                Sports.Add(sportResult);
            }
            sportResult.AddResult(oddsType, outcome, status, phase, message);
        }

        /// <summary>
        /// The scan returns the first match, and AddResult adds a sport only when none matches, so
        /// at most one entry exists per sport.
        /// </summary>
        public SportTestResult Get(SportEnum sport)
        {
            foreach (SportTestResult testResult in Sports)
            {
                if (testResult.Sport.Equals(sport)) return testResult;
            }
            return null;
        }

        /// <summary>
        /// Sum of the side counts of every sport, so a bookmaker with no recorded results reports
        /// 0.
        /// </summary>
        public int NumberTotalTests
        {
            get
            {
                int count = 0;
                foreach (SportTestResult testResult in Sports)
                {
                    count += testResult.NumberTotalTests;
                }
                return count;
            }
        }

        /// <summary>
        /// Summed the same way, and never above NumberTotalTests because each side counts once in
        /// both totals.
        /// </summary>
        public int NumberPassedTests
        {
            get
            {
                int count = 0;
                foreach (SportTestResult testResult in Sports)
                {
                    count += testResult.NumberPassedTests;
                }
                return count;
            }
        }

        public override string ToString()
        {
            // The short form shows only how many sports were recorded, not the test counts.
            return string.Format("{0}. Sports: {1}", Bookmaker.ToString(), Sports.Count);
        }

        public string ToString(bool detailed)
        {
            if (detailed)
            {
                string detailedResult = string.Empty;
                foreach (SportTestResult result in Sports)
                {
                    // Sport entries are appended back to back with no newline between them.
                    detailedResult += string.Format("{0}: {1}", result.Sport, result.ToString(true));
                }
                return detailedResult;
            }
            else return ToString();
        }
    }

    public class SportTestResult
    {
        public SportTestResult()
        {
            Sport = SportEnum.Unknown;
            OddsTypes = new List<OddsTypeTestResult>();
        }

        public SportEnum Sport { get; set; }
        private List<OddsTypeTestResult> OddsTypes { get; set; }

        public void AddResult(string oddsType, OutcomeEnum outcome, AutoSurfStatus.SurfStatus status, AutoSurfType phase, string message)
        {
            OddsTypeTestResult oddsResult = null;
            if ((oddsResult = Get(oddsType)) == null)
            {
                oddsResult = new OddsTypeTestResult() { OddsType = oddsType };
                OddsTypes.Add(oddsResult);
            }
            oddsResult.AddResult(outcome, status, phase, message);
        }

        public OddsTypeTestResult Get(string oddsType)
        {
            foreach (OddsTypeTestResult testResult in OddsTypes)
            {
                // string.Equals is ordinal and case-sensitive, so odds type keys that differ only
                // in letter case become separate entries.
                if (testResult.OddsType.Equals(oddsType)) return testResult;
            }
            return null;
        }

        public int NumberTotalTests
        {
            get
            {
                int count = 0;
                foreach (OddsTypeTestResult testResult in OddsTypes)
                {
                    count += testResult.NumberTotalTests;
                }
                return count;
            }
        }

        public int NumberPassedTests
        {
            get
            {
                int count = 0;
                foreach (OddsTypeTestResult testResult in OddsTypes)
                {
                    count += testResult.NumberPassedTests;
                }
                return count;
            }
        }

        public override string ToString()
        {
            return string.Format("{0}. OddsTypes: {1}", Sport.ToString(), OddsTypes.Count);
        }

        public string ToString(bool detailed)
        {
            if (detailed)
            {
                string detailedResult = string.Empty;
                foreach (OddsTypeTestResult result in OddsTypes)
                {
                    detailedResult += string.Format("{0}: {1}", result.OddsType, result.ToString(true));
                }
                return detailedResult;
            }
            else return ToString();
        }
    }

    public class OddsTypeTestResult
    {
        public OddsTypeTestResult()
        {
            OddsType = "Unknown";
            Sides = new List<SideTestResult>();
        }

        public string OddsType { get; set; }
        /// <summary>
        /// Public, unlike the parent lists, so callers can read or change the sides directly.
        /// </summary>
        public List<SideTestResult> Sides { get; set; }

        /// <summary>
        /// Recording the same outcome again replaces its status, phase and message, so each outcome
        /// is counted once and shows only its last result.
        /// </summary>
        public void AddResult(OutcomeEnum outcome, AutoSurfStatus.SurfStatus status, AutoSurfType phase, string message)
        {
            SideTestResult sideResult = null;
            if ((sideResult = Get(outcome)) == null)
            {
                sideResult = new SideTestResult() { Outcome = outcome };
                Sides.Add(sideResult);
            }
            sideResult.Status = status;
            sideResult.Phase = phase;
            sideResult.Message = message;
        }

        public SideTestResult Get(OutcomeEnum outcome)
        {
            foreach (SideTestResult side in Sides)
            {
                if (side.Outcome.Equals(outcome)) return side;
            }
            return null;
        }

        public int NumberTotalTests
        {
            get
            {
                // One test per distinct outcome recorded under this odds type.
                return Sides.Count;
            }
        }

        public int NumberPassedTests
        {
            get
            {
                int count = 0;
                foreach (SideTestResult side in Sides)
                {
                    // Only BetPlaced counts as a pass, and every other status, including Unknown
                    // and Error, counts as not passed.
                    if (side.Status == AutoSurfStatus.SurfStatus.BetPlaced) count++;
                }
                return count;
            }
        }

        public override string ToString()
        {
            return string.Format("{0}. Sides: {1}", OddsType, Sides.Count);
        }

        public string ToString(bool detailed)
        {
            if (detailed)
            {
                string detailedResult = string.Empty;
                foreach (SideTestResult side in Sides)
                {
                    // Each side's text ends with a space, which is the only separator between
                    // sides.
                    detailedResult += side.ToString();
                }
                return detailedResult;
            }
            else return ToString();
        }
    }

    public class SideTestResult
    {
        public SideTestResult()
        {
            // AddResult always sets Outcome through the initializer, so this default applies only
            // to instances built elsewhere.
            Outcome = OutcomeEnum.Standard;
            Status = AutoSurfStatus.SurfStatus.Unknown;
            Phase = AutoSurfType.None;
            Message = string.Empty;
        }

        public OutcomeEnum Outcome { get; set; }
        public AutoSurfStatus.SurfStatus Status { get; set; }
        public AutoSurfType Phase { get; set; }
        public string Message { get; set; }

        public override string ToString()
        {
            string message = string.Format("{0}: {1} ", Outcome, Status);
            // Only an Error side adds its phase and message; sides with any other status print
            // just the outcome and the status.
            if (Status == AutoSurfStatus.SurfStatus.Error) message += string.Format("at {0}. Message: {1} ", Phase, Message);
            return message;
        }
    }
}
