/*
 * Holds constant column names for per-request statistics. As in the other schema classes, each
 * value repeats its member name, and the consts are compiled into calling code, so callers must be
 * rebuilt to see a changed value.
 */
using System.Diagnostics.CodeAnalysis;

namespace ValnoLor.Schema
{
    public static class WebRequestStatsColumns
    {
        /// <summary>
        /// RequestId uses Id casing, matching WebRequestId in the event keys but not ID there.
        /// </summary>
        public const string RequestId = "RequestId";
        public const string Bookmaker = "Bookmaker";
        public const string RequestType = "RequestType";
        public const string SlaveName = "SlaveName";
        public const string ProxyName = "ProxyName";
        public const string Succeeded = "Succeeded";
        public const string GetMilliseconds = "GetMilliseconds";
        public const string ParseMilliseconds = "ParseMilliseconds";
        public const string ExceptionType = "ExceptionType";
        public const string ExceptionDetail = "ExceptionDetail";
        public const string Timestamp = "Timestamp";
    }
}
