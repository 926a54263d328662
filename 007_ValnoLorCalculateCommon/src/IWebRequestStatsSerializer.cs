/*
 * Converts WebRequestStats to a byte array and back again.
 */
using System;

namespace ValnoLor.Calculate.Common
{
    public interface IWebRequestStatsSerializer
    {
        Byte[] SerializeStats(WebRequestStats wrStats);
        WebRequestStats DeserializeStats(Byte[] bytes);
    }
}
