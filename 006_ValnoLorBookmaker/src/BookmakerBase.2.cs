/*
 * BookmakerBase implements a base of all bookmakers
 */

using System;
using System.Collections.Generic;
using System.Text;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;
using TZ4Net;
using LightWeightEntityClasses = ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.Bookmaker
{
    /// <summary>
    /// Abstract base that each bookmaker subclass fills in. It supplies defaults (no commission,
    /// rounding 1, limiting true, medium importance, UTF-8) and computes TZOffsetCET from the
    /// subclass's TimeZone. The static caches are shared by all subclasses and keyed by NameEnum,
    /// so two subclasses returning the same NameEnum share one cached offset.
    /// </summary>
    public abstract class BookmakerBase
    {
        /// <summary>
        /// Filled on first use by IsInvalidDate, without a lock, and stays null if neither time
        /// zone ID can be found on the host.
        /// </summary>
        private static TimeZoneInfo cetInfo;
        private static TimeZoneInfo utcInfo;
        /// <summary>
        /// The CET zone that every bookmaker's offset is measured against.
        /// </summary>
        private static readonly OlsonTimeZone referenceTimeZone = OlsonTimeZone.GetInstanceFromOlsonName("CET");
        private static readonly object tzOffsetsLock = new object();
        /// <summary>
        /// Holds one offset per bookmaker, worked out when it is asked for and reused within the
        /// same UTC minute. Guarded by tzOffsetsLock.
        /// </summary>
        private static readonly Dictionary<BookmakerEnum, TimeSpan> tzOffsets = new Dictionary<BookmakerEnum, TimeSpan>();
        /// <summary>
        /// Records the UTC minute at which each cached offset in tzOffsets was taken. Both
        /// dictionaries are written together so their keys stay in step.
        /// </summary>
        private static readonly Dictionary<BookmakerEnum, DateTime> tzOffsetTimes = new Dictionary<BookmakerEnum, DateTime>();
        #region Abstract Properties

        public abstract BookmakerEnum NameEnum { get; }
        /// <summary>
        /// Falls back to the enum name when a subclass gives no display name.
        /// </summary>
        public virtual string DisplayName
        {
            get
            {
                return NameEnum.ToString();
            }
        }

        public abstract string AffiliateURL { get; }

        public abstract List<DomainInformation> KnownDomains { get; }

        public virtual bool HasCommission
        {
            get
            {
                return false;
            }
        }

        public virtual decimal LowestCommission
        {
            get
            {
                return 0;
            }
        }

        public virtual decimal DefaultCommission
        {
            get
            {
                return 0;
            }
        }

        public virtual decimal DefaultRounding
        {
            get { return 1m; }
        }

        /// <summary>
        /// Returns CommissionState.NotSet for every sport and odds type unless overridden.
        /// </summary>
        public virtual decimal GetSpecialCommission(string sport, string oddsType)
        {
            return CommissionState.NotSet;
        }

        /// <summary>
        /// Any bookmaker with commission counts as an exchange unless a subclass overrides this.
        /// </summary>
        public virtual bool IsExchange
        {
            get
            {
                return HasCommission;
            }
        }

        public virtual bool IsLimiting
        {
            get { return true; }
        }

        public virtual bool IsStakeKidnapper
        {
            get { return false; }
        }

        /// <summary>
        /// Defaults to the affiliate URL, so a bookmaker with an empty AffiliateURL also has an
        /// empty LoginURL.
        /// </summary>
        public virtual string LoginURL
        {
            get
            {
                return AffiliateURL;
            }
        }

        public virtual string Cookies
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException if KnownDomains is empty. The first entry is the
        /// default, so list order in subclasses matters.
        /// </summary>
        public DomainInformation DefaultDomain
        {
            get
            {
                return KnownDomains[0];
            }
        }

        public string DefaultDomainComplete
        {
            get
            {
                return string.Format("http://{0}/", DefaultDomain.Domain);
            }
        }

        public virtual string OddsFormat
        {
            get
            {
                return Format.ODDSFORMAT;
            }
        }

        public virtual BookmakerEnum CloneOf
        {
            get
            {
                return BookmakerEnum.None;
            }
        }
        #endregion Abstract Properties

        #region Static Properties

        public static OlsonTimeZone ReferenceTimeZone
        {
            get
            {
                return referenceTimeZone;
            }
        }

        #endregion Static Properties

        /// <summary>
        /// Returns true when lastBetDate, read as a local clock time, falls where local times are
        /// skipped or repeated. Three checks run in order: a fixed window, the TZ4Net CET check,
        /// then the system CET and UTC zones via TimeZoneInfo.IsInvalidTime.
        /// </summary>
        public bool IsInvalidDate(DateTime lastBetDate)
        {
            // A second ID is tried only if the first lookup throws. If both throw, the exception
            // is swallowed and the field stays null; the UTC block below does the same.
            if (cetInfo == null)
            {
                try
                {
                    cetInfo = TimeZoneInfo.FindSystemTimeZoneById("CET");
                }
                catch
                {
                    try
                    {
                        cetInfo = TimeZoneInfo.FindSystemTimeZoneById("Central European Standard Time");
                    }
                    catch
                    {
                    }
                }
            }

            if (utcInfo == null)
            {
                try
                {
                    utcInfo = TimeZoneInfo.FindSystemTimeZoneById("UTC");
                }
                catch
                {
                    try
                    {
                        utcInfo = TimeZoneInfo.FindSystemTimeZoneById("Coordinated Universal Time");
                    }
                    catch
                    {
                    }
                }
            }

            // An inclusive three-hour window on one fixed day is reported invalid before any zone
            // lookup.
            if (lastBetDate <= new DateTime(2015, 3, 29, 4, 0, 0) && lastBetDate >= new DateTime(2015, 3, 29, 1, 0, 0))
                return true;

            // Exceptions from the TZ4Net check are swallowed so the system-zone check below still
            // runs.
            try
            {
                var checkResult = OlsonTimeZone.GetInstance(TimeZoneHelper.CETAbbreviation).CheckLocalTime(lastBetDate);
                // Only the skipped and repeated outcomes count; any other CheckLocalTime result
                // falls through.
                if (checkResult == TimeCheckResult.ClockSkippedExists || checkResult == TimeCheckResult.ClockRepeatedExists)
                    return true;
            }
            catch
            {
            }

            // IsInvalidTime is true only for times inside a clock-forward gap, not for repeated
            // times, and UTC has no gaps.
            return cetInfo.IsInvalidTime(lastBetDate) || utcInfo.IsInvalidTime(lastBetDate);
        }

        /// <summary>
        /// The cache key is the current UTC time truncated to the minute, so 10:42:37 UTC becomes
        /// 10:42:00. A hit needs both dictionaries to hold NameEnum and the stored minute to equal
        /// that key; otherwise the offset is recomputed.
        /// </summary>
        private TimeSpan getTZOffset()
        {
            lock (tzOffsetsLock)
            {
                TimeSpan result;
                DateTime sampledAt;
                var dateTime = DateTime.Now;
                var utcNow = dateTime.ToUniversalTime();
                var sampleKey = new DateTime(utcNow.Year, utcNow.Month, utcNow.Day, utcNow.Hour, utcNow.Minute, 0, DateTimeKind.Utc);
                if (tzOffsets.TryGetValue(NameEnum, out result) && tzOffsetTimes.TryGetValue(NameEnum, out sampledAt) && sampledAt == sampleKey)
                {
                    return result;
                }

                // The offset is sampled at the current time and cached for the current UTC minute,
                // so daylight-saving changes in either zone are picked up.
                var temp1 = referenceTimeZone.GetUtcOffsetSafe(dateTime);
                var temp2 = TimeZone.GetUtcOffsetSafe(dateTime);
                // This zone's offset minus CET's: with this zone at UTC+0 and CET at UTC+1, the
                // result is −1 hour, and a zone at UTC+3 gives +2 hours.
                result = temp2 - temp1;

                // The lookup and the update both happen under the same lock.
                tzOffsets[NameEnum] = result;
                tzOffsetTimes[NameEnum] = sampleKey;
                return result;
            }
        }

        /// <summary>
        /// Subtracting this value from a bookmaker-local time gives CET time: 15:00 local with −1
        /// hour gives 16:00 CET.
        /// </summary>
        public TimeSpan TZOffsetCET
        {
            get
            {
                return this.getTZOffset();
            }
        }

        public virtual Encoding Encoding
        {
            get
            {
                return Encoding.UTF8;
            }
        }

        /// <summary>
        /// Used by TZOffsetCET. Overrides may build a new instance on every call, but the offset is
        /// computed at most once per UTC minute per NameEnum.
        /// </summary>
        public abstract OlsonTimeZone TimeZone { get; }
        public abstract List<SportEnum> SupportedSports { get; }

        /// <summary>
        /// Calls SupportedSports on each check, which in subclasses such as BetFair builds a new
        /// list, so each call is a linear scan of a fresh list.
        /// </summary>
        public bool Supports(SportEnum sport)
        {
            return SupportedSports.Contains(sport);
        }

        public abstract string GetGameLengthRule(SportEnum sport, string oddsType, string info);

        /// <summary>
        /// No game-count rule unless a subclass overrides this.
        /// </summary>
        public virtual string GetGameCountRule(SportEnum sport, string oddsType, string info)
        {
            return null;
        }

        public abstract string GetGameInterruptionRule(SportEnum sport, string oddsType, string info);

        /// <summary>
        /// Throws for every bookmaker that does not override it, with a message naming both
        /// NameEnum and CloneOf.
        /// </summary>
        public virtual LightWeightEntityClasses.OddsEntityLight CloneOdds(LightWeightEntityClasses.OddsEntityLight odd, LightWeightEntityClasses.MatchEntityLight match)
        {
            throw new NotImplementedException(string.Format("{0} marked as clone of {1}, but CloneOdds is not implemented", this.NameEnum, this.CloneOf));
        }

        public virtual BookmakerImportanceEnum Importance
        {
            get
            {
                return BookmakerImportanceEnum.Medium;
            }
        }
    }
}
