using System;
using System.Collections.Generic;
using System.Linq;

namespace ValnoLor.Common
{
    /// <summary>
    /// The feed's times are Central European Time; this converts them to the user's time zone
    /// (an Olson name such as Europe/London).
    /// </summary>
    public static class TimeZoneHelper
    {
        public const string CETName = "Europe/Stockholm";
        public const string CETAbbreviation = "CET";

        /// <summary>The time zone names of this machine (Olson names under Mono).</summary>
        public static List<string> TimeZones
        {
            get { return TimeZoneInfo.GetSystemTimeZones().Select(z => z.Id).ToList(); }
        }

        public static DateTime ConvertCETToLocal(DateTime cetTime, string localTimeZone)
        {
            TimeZoneInfo cet = Find(CETName) ?? Find(CETAbbreviation) ?? Find("Central European Standard Time");
            TimeZoneInfo local = string.IsNullOrEmpty(localTimeZone) ? TimeZoneInfo.Local : Find(localTimeZone) ?? TimeZoneInfo.Local;
            if (cet == null) return cetTime;
            return TimeZoneInfo.ConvertTime(DateTime.SpecifyKind(cetTime, DateTimeKind.Unspecified), cet, local);
        }

        private static TimeZoneInfo Find(string id)
        {
            try { return TimeZoneInfo.FindSystemTimeZoneById(id); }
            catch (Exception) { return null; }
        }
    }
}
