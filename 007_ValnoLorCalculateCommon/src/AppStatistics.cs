/*
 * Keeps a set of key/value Statistic entries for one application, together with its type, queue,
 * upper-cased name, order and a last-updated time. Callers add, replace, look up and remove
 * entries by key. Each of those steps takes one lock, and that lock is static, so every
 * AppStatistics instance shares it. Replacing an entry keeps its position in the collection. The
 * nested classes supply the key strings, so an entry written under a constant can be read back
 * with the same constant.
 */
namespace ValnoLor.Calculate.Common
{
    using System;
    using System.Collections.Generic;
    using ValnoLor.Common.Constants;

    /// <summary>
    /// Binary serialization covers the instance fields, including the statistics collection; the
    /// static lock belongs to no instance and is not part of it.
    /// </summary>
    [System.Serializable()]
    public class AppStatistics
    {
        #region Private variables
        ApplicationEnum _appType;
        string _queue;
        /// <summary>
        /// Created with the object and never reassigned. The Statistics property returns this same
        /// collection, so code that changes it through the property does so without taking
        /// lockStatistics.
        /// </summary>
        StatisticsCollection _statistics = new StatisticsCollection();
        string _name;
        /// <summary>
        /// Set when the object is created and changed only by SetUpdated; adding, replacing or
        /// removing statistics leaves it as it is.
        /// </summary>
        private DateTime _updated = DateTime.Now;
        /// <summary>
        /// Static, so every instance shares it: a thread working on one application's statistics
        /// blocks threads working on any other instance.
        /// </summary>
        private static readonly object lockStatistics = new object();
        private int _order = 0;

        #endregion

        #region Public properties
        public ApplicationEnum AppType
        {
            get { return _appType; }
            set
            {
                _appType = value;
                NotifyPropertyChanged("AppType");
            }
        }

        public string Queue
        {
            get { return _queue; }
            set { _queue = value; }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                // Stored upper-cased with the invariant culture, so "main" and "Main" both become
                // "MAIN"; a null value throws here.
                _name = value.ToUpperInvariant();
                NotifyPropertyChanged("Name");
            }
        }

        public DateTime Updated
        {
            get { return _updated; }
        }

        /// <summary>
        /// Private, and the constructor writes _order directly, so outside code can set the order
        /// only through the constructor.
        /// </summary>
        int Order
        {
            get { return _order; }
            set
            {
                _order = value;
                NotifyPropertyChanged("Order");
            }
        }

        /// <summary>
        /// Gets the statistics.
        /// </summary>
        /// <value>The statistics.</value>
        public StatisticsCollection Statistics
        {
            get { return _statistics; }
        }

        #endregion

        #region Ctor
        public AppStatistics()
        {
        }

        public AppStatistics(ApplicationEnum appType, string name, string queue, int order)
        {
            // name must not be null, since it is upper-cased the same way as in the Name setter.
            // The fields are assigned directly, so no setter logic runs.
            _name = name.ToUpperInvariant();
            _order = order;
            _appType = appType;
            _queue = queue;
        }

        /// <summary>
        /// Has an empty body, so the setters that call it raise nothing.
        /// </summary>
        private void NotifyPropertyChanged(string info)
        {
        }
        #endregion

        #region Public methods

        public class ServerStatNames
        {
            /// <summary>
            /// Entries are matched by key text, so constants with equal text in different classes,
            /// such as State here and in FeedStatNames and SlaveStatNames, name the same entry
            /// within one collection.
            /// </summary>
            public const string State = "State";
            public const string RunningSince = "Running Since";
            public const string LastTick = "Last Tick";
            public const string Version = "Version";
            public const string Slaves = "Slaves";
            public const string Bookies = "Bookies";
            public const string Sports = "Sports";
            public const string OddsTypes = "OddsTypes";
            public const string BookieStats = "BookieStats";
            public const string BookieStatsPrevious = "BookieStats Previous";
            public const string MemoryUsage = "Memory Usage";
            public const string MatchingTime = "Matching Time";
            public const string WholeRunTime = "Whole Run Time";
            public const string OddsFetchTime = "Odds Fetch Time";
            public const string StartedRun = "Started Run";
            public const string ArbsCurrent = "Arbs Current";
            public const string UnmatchedEvents = "Unmatched Events";
            public const string UnmatchedRows = "Unmatched Rows";
            public const string ParticipantFilter = "Participant Filter";
            public const string EventIDFilter = "EventID Filter";
            public const string MatchedPercentage = "Matched Percentage";
            public const string TotalCombinations = "Total Combinations";
            public const string MatchingCombinations = "Matching Combinations";
            public const string TotalBookies = "Total Bookies";
            public const string TotalMatches = "Total Matches";
            public const string UpdatedMatches = "Updated Matches";
            public const string BetsFound = "BetsFound";
            public const string BetsFoundCalculated = "BetsFoundCalculated";
            public const string ArbsFound = "ArbsFound";
            public const string MiddlesFound = "MiddlesFound";
            public const string ArbsSentToFeed = "ArbsSentToFeed";
            public const string ArbsSkippedFromExclusionList = "ArbsSkippedFromExclusionList";
            public const string ArbsSkippedInvertedMiddles = "ArbsSkippedInvertedMiddles";
            public const string ArbsSkippedMiddles = "ArbsSkippedMiddles";
            public const string ArbsSkippedReliability = "ArbsSkippedReliability";
            public const string ArbsSkippedOther = "ArbsSkippedOther";
            public const string RowsWithNoMatchId = "RowsWithNoMatchId";
            public const string RowsWithNoEventId = "RowsWithNoEventId";
            public const string TotalRowsCreated = "TotalRowsCreated";
            public const string TotalStringDiffCalculations = "TotalStringDiffCalculations";
            public const string BetsSkippedFromContradiction = "BetsSkippedFromContradiction";
            public const string PossiblePalpable = "PossiblePalpable";
            public const string ArbsSkippedSameBookie = "ArbsSkippedSameBookie";

            // time diagnostic
            public const string GetDataFromDb = "Get data from db";
            public const string GetOddsForMatchesSP = "Get odds for matches SP";
            public const string ConvertFromDataTableToModel = "Convert from datatable to model";
            public const string UpdateMatcherLookup = "Update matcher lookup";
            public const string AliasMatching = "Alias matching";
            public const string MatchingGrouping = "Matching grouping";
            public const string MatchingPostProcessing = "Matching post processing";
            public const string SendMatchedData = "Send matcheddata";
            public const string DeleteOldMatches = "Delete old matches";

            public const string CalculateTime = "Calculate time";
            public const string DispatchWorkTime = "Dispatch work time";
            public const string ArbCalculatingTime = "Arb calculating time";
            public const string ArbUpdatingTime = "Arb updating time";

            // ComputeMatches time diagnostic
            public static string PalpDetectTime = "Palp\tdetect time";
            public static string ReliabilityCalculateTime = "Reliability calculate time";
            public const string SplitData = "Split data";
            public const string BindData = "Bind data";

            public const string SaveXmlData = "Save xml data";

            // filtering
            public const string FilterIncomingData = "FilterIncomingData";
        }

        public class FeedStatNames
        {
            public const string State = "State";
        }

        public class SlaveStatNames
        {
            public const string State = "State";

            public const string Status = "Status";
            public const string RunningSince = "Running Since";
            public const string Version = "Version";
            public const string PagesLastRun = "Pages";
            public const string CompleteLastRun = "Complete";
            public const string GettingFailedLastRun = "Getting FAILED";
            public const string ParsingFailedLastRun = "Parsing FAILED";
            public const string UnknownLastRun = "UNKNOWN Status";
            public const string StatusOnPages = "Status on Pages";
            public const string TimeoutFailsLastRun = "Timeout Fails Last Run";
            public const string PercentageFetchedOddsChanged = "Percentage Fetched Odds Changed";
        }

        public class CommonStatsNames
        {
            public class Prefix
            {
                /// <summary>
                /// Unlike the other names these end in an underscore, so they lead a longer key
                /// rather than forming one on their own.
                /// </summary>
                public const string OddsCountAverage = "OddsCountAverage_";
                public const string OddsStandardDeviation = "OddsStandardDeviation_";
            }

            public const string OddsPerTickAvg = "OddsPerTick Avg";
            public const string OddsPerTickMin = "OddsPerTick Min";
            public const string OddsPerTickMax = "OddsPerTick Max";

            public const string BookiesPerTickAvg = "BookiesPerTick Avg";
            public const string BookiesPerTickMin = "BookiesPerTick Min";
            public const string BookiesPerTickMax = "BookiesPerTick Max";

        }


        /// <summary>
        /// Removes the statistic.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public Statistic RemoveStatistic(string key)
        {
            // The probe carries only the key, so the value plays no part; what counts as a match
            // is decided by the collection's IndexOf.
            var statistic = new Statistic(key, null);
            lock (lockStatistics)
            {
                // The lookup and the removal happen under one lock, so no other method of this
                // class can shift the entry between them.
                var indexOfStatistic = _statistics.IndexOf(statistic);

                if (indexOfStatistic != -1)
                {
                    var removedStatistic = _statistics[indexOfStatistic];
                    _statistics.RemoveAt(indexOfStatistic);
                    return removedStatistic;
                }
            }

            // null means nothing matched; otherwise the caller gets the entry that was taken out.
            return null;
        }

        /// <summary>
        /// Adds the statistic.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public void AddStatistic(string key, object value)
        {
            // Wraps the pair and goes through the replacing overload, so an existing entry with
            // the same key is replaced in place.
            Statistic s = new Statistic(key, value);
            AddStatistic(s);
        }

        /// <summary>
        /// Adds the statistic.
        /// </summary>
        /// <param name="s">The statistic.</param>
        public void AddStatistic(Statistic s)
        {
            // Overwrite defaults to true.
            AddStatistic(s, true);
        }

        /// <summary>
        /// Adds the statistic.
        /// </summary>
        /// <param name="s">The statistic.</param>
        /// <param name="overwrite">If set to <c>true</c> [overwrite].</param>
        public void AddStatistic(Statistic s, bool overwrite)
        {
            bool exists = false;
            if (!overwrite)
            {
                // With overwrite false, a plain Add is tried first. The catch treats any exception
                // from Add as meaning the entry already exists.
                try
                {
                    lock (lockStatistics)
                    {
                        Statistics.Add(s);
                    }
                }
                catch
                {
                    // key already exists
                    exists = true;
                }
            }

            // Runs both when overwrite is asked for and when the Add threw, so a failed Add with
            // overwrite false still ends in a replace. The lock is released and taken again
            // between the two steps.
            if (overwrite || exists)
            {
                lock (lockStatistics)
                {
                    int indexOfS = _statistics.IndexOf(s);
                    if (indexOfS != -1)
                    {
                        // Inserting before removing keeps the slot. With [A, B, C] and s matching
                        // B at index 1, Insert gives [A, s, B, C] and RemoveAt(2) leaves [A, s,
                        // C].
                        _statistics.Insert(indexOfS, s);
                        _statistics.RemoveAt(indexOfS + 1);
                    }
                    else
                        _statistics.Add(s);
                }
            }
        }

        /// <summary>
        /// Gets the statistic.
        /// </summary>
        /// <param name="key">The key.</param>
        public Statistic GetStatistic(string key)
        {
            // A linear scan under the lock that returns the first entry whose key matches.
            // string.Equals is ordinal and case-sensitive, so "State" does not find "STATE". An
            // entry with a null key throws here.
            lock (lockStatistics)
            {
                foreach (Statistic s in Statistics)
                {
                    if (s.Key.Equals(key))
                        return s;
                }
            }
            // null when no key matched.
            return null;
        }

        /// <summary>
        /// Sets the updated.
        /// </summary>
        /// <param name="updated">The updated.</param>
        public void SetUpdated(DateTime updated)
        {
            // Takes the caller's time as given; nothing here compares it with the current time or
            // with the previous value.
            _updated = updated;
        }
        #endregion
    }
}
