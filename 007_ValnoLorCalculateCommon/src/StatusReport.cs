/*
 * Reports successful runs of background jobs to an external monitoring service by requesting its
 * base address plus a check identifier. The enum overload maps a job to its identifier and
 * delegates to the string overload. The string overload logs any request failure and swallows it,
 * so a failed request does not propagate to the caller.
 */
using ValnoLor.Common;
using ValnoLor.Logging;
using System;
using System.Collections.Generic;

namespace ValnoLor.Calculate.Common
{
    public class StatusReport
    {
        public enum StatusReportEndpointEnum
        {
            OddsHistory = 0,
            ClosingLine = 1,
            BetTrackerSettler = 2,
            StatsOdds = 3,
            CurrentOddsCache =4
        }

        private string _baseUrl = "https://hc-ping.com/";

        /// <summary>
        /// Static map shared by all instances, with one entry per enum member, so only an undefined
        /// cast value reaches the exception below.
        /// </summary>
        private static Dictionary<StatusReportEndpointEnum, string> _endPointMap = new Dictionary<StatusReportEndpointEnum, string>
        {
            { StatusReportEndpointEnum.OddsHistory, "YOUR_ODDS_HISTORY_CHECK_ID"},
            { StatusReportEndpointEnum.ClosingLine, "YOUR_CLOSING_LINE_CHECK_ID" },
            { StatusReportEndpointEnum.BetTrackerSettler,"YOUR_BET_TRACKER_SETTLER_CHECK_ID"},
            { StatusReportEndpointEnum.StatsOdds,"YOUR_STATS_ODDS_CHECK_ID"},
            { StatusReportEndpointEnum.CurrentOddsCache,"YOUR_CURRENT_ODDS_CACHE_CHECK_ID"},
        };

        public void NotifySuccess(StatusReportEndpointEnum endpoint)
        {
            if (!_endPointMap.ContainsKey(endpoint))
            {
                throw new ArgumentException(endpoint.ToString());
            }
            LogEngine.Log($"Notifying monitoring service at endpoint {endpoint} ({_endPointMap[endpoint]}).");
            NotifySuccess(_endPointMap[endpoint]);
        }

        /// <summary>
        /// The argument is appended to the base address as is, so it must be a check identifier,
        /// not a job name; the response body is not used.
        /// </summary>
        public void NotifySuccess(string endpoint)
        {
            LogEngine.Log($"Notifying monitoring service at endpoint {endpoint}.", LogLevel.Info);
            try
            {
                WebHelper client = new WebHelper();
                var response = client.DownloadString(_baseUrl + endpoint);
            }
            catch (Exception ex)
            {
                LogEngine.Log($"Failed to notify monitoring service at endpoint {endpoint}. {ex}",LogLevel.Error);
            } 
        }
    }
}
