/*
 * Converts times to Unix seconds.
 */
using System;

namespace ValnoLor.Common
{
    public static class DateTimeHelper
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Whole seconds since 1970-01-01 UTC.
        /// </summary>
        public static long UnixTimeSeconds(DateTime utcTime)
        {
            // Unspecified kinds count as local time; the cast drops fractions toward zero, so 90.9
            // s gives 90.
            return (long)(utcTime.ToUniversalTime() - Epoch).TotalSeconds;
        }
    }
}
