// Stand-in for TZ4Net's OlsonTimeZone: Olson (IANA) zones by name or abbreviation, read from the
// machine's own zone data through TimeZoneInfo (Mono reads /usr/share/zoneinfo).
using System;
using System.Collections.Concurrent;

namespace TZ4Net
{
    public class OlsonTimeZone
    {
        private static readonly ConcurrentDictionary<string, OlsonTimeZone> instances = new ConcurrentDictionary<string, OlsonTimeZone>();
        private readonly TimeZoneInfo info;

        private OlsonTimeZone(string name, TimeZoneInfo info)
        {
            Name = name;
            this.info = info;
        }

        public string Name { get; }

        /// <summary>Returned by CurrentTimeZone when the machine's zone has no Olson name.</summary>
        public static OlsonTimeZone DefaultUtcTimeZone { get; } = new OlsonTimeZone("UTC", TimeZoneInfo.Utc);

        public static OlsonTimeZone CurrentTimeZone
        {
            get
            {
                string name = LookupName(TimeZoneInfo.Local.Id);
                return name == null ? DefaultUtcTimeZone : GetInstanceFromOlsonName(name);
            }
        }

        /// <summary>The zone's Olson name, or null when the machine has no such zone.</summary>
        public static string LookupName(string name)
        {
            try
            {
                return TimeZoneInfo.FindSystemTimeZoneById(name).Id;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>One shared instance per name; throws TimeZoneNotFoundException for an unknown name.</summary>
        public static OlsonTimeZone GetInstanceFromOlsonName(string name)
        {
            return instances.GetOrAdd(name, n => new OlsonTimeZone(n, TimeZoneInfo.FindSystemTimeZoneById(n)));
        }

        /// <summary>The abbreviations the zone data names as zones of their own (UTC, GMT, CET, EET, WET, EST, MST, HST…).</summary>
        public static OlsonTimeZone GetInstanceFromAbbreviation(string abbreviation)
        {
            return GetInstanceFromOlsonName(abbreviation.ToUpperInvariant());
        }

        public static OlsonTimeZone GetInstance(string nameOrAbbreviation)
        {
            return LookupName(nameOrAbbreviation) != null ? GetInstanceFromOlsonName(nameOrAbbreviation) : GetInstanceFromAbbreviation(nameOrAbbreviation);
        }

        /// <summary>Offset from UTC at the given time: a UTC or machine-local time is converted,
        /// an unspecified one is read as this zone's local time. Skipped or repeated local times
        /// give the standard offset instead of an error.</summary>
        public TimeSpan GetUtcOffsetSafe(DateTime time)
        {
            return info.GetUtcOffset(time);
        }

        /// <summary>Checks a local time of this zone against its clock changes.</summary>
        public TimeCheckResult CheckLocalTime(DateTime localTime)
        {
            DateTime t = DateTime.SpecifyKind(localTime, DateTimeKind.Unspecified);
            if (info.IsInvalidTime(t))
                return TimeCheckResult.InvalidTime;
            return info.IsAmbiguousTime(t) ? TimeCheckResult.Ambiguous : TimeCheckResult.Valid;
        }
    }
}
