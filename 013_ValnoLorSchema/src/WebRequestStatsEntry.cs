namespace ValnoLor.Schema
{
    /// <summary>
    /// One web request to a bookmaker: who made it, how long getting and parsing took, and how it
    /// failed; a row of WebRequestStatsTable.
    /// </summary>
    public class WebRequestStatsEntry
    {
        public string RequestId { get; set; }
        public string Bookmaker { get; set; }
        public string RequestType { get; set; }
        public string SlaveName { get; set; }
        public string ProxyName { get; set; }
        public bool Succeeded { get; set; }
        public long GetMilliseconds { get; set; }
        public long ParseMilliseconds { get; set; }
        public string ExceptionType { get; set; }
        public string ExceptionDetail { get; set; }
    }
}
