using System;

namespace ValnoLor.Calculate.Common
{
    /// <summary>
    /// Web request statistics, turned into bytes and back by an IWebRequestStatsSerializer.
    /// </summary>
    [Serializable]
    public class WebRequestStats
    {
    }
}
