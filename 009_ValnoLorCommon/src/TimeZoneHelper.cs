using System;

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
