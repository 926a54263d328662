using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;

using TZ4Net;

namespace ValnoLor.Bookmaker
{
    /// <summary>
    /// Per-site profile. Subclasses must supply the name, affiliate link, domains and time zone,
    /// and the game-length and interruption rules throw unless overridden. KnownDomains must hold
    /// at least one entry, because its first entry is the default domain.
    /// </summary>
    public abstract class BookmakerBase
    {
        #region Static header
        /// <summary>
        /// The reference timezone that all match times are related to.
        /// Use this time for imposing match time restrictions (e.g. "Less than 20 minutes until the match begins").
        /// </summary>
        private static OlsonTimeZone referenceTimeZone = OlsonTimeZone.GetInstanceFromOlsonName("Europe/Stockholm");

        #region Required abstract declarations

        /// <summary>
        /// Unique name enum belonging to this particular bookmaker.
        /// </summary>
        public abstract BookmakerEnum NameEnum { get; }

        /// <summary>
        /// Name used for display purposes.
        /// Under normal circumstances it will return the same value as NameEnum.ToString()
        /// </summary>
        public virtual String DisplayName
        {
            get { return NameEnum.ToString(); }
        }

        /// <summary>
        /// Complete URL including affiliate parameters for the primary URL.
        /// </summary>
        public abstract String AffiliateURL { get; }

        /// <summary>
        /// Detailed information on the various sites - including mobile and alternate sites - for the bookmaker
        /// </summary>
        public abstract List<DomainInformation> KnownDomains { get; }

        /// <summary>
        /// The timezone used by the bookmaker.
        /// </summary>
        public abstract OlsonTimeZone TimeZone { get; }

        /// <summary>
        /// Off by default. IsExchange follows this value unless overridden.
        /// </summary>
        public virtual Boolean HasCommission { get { return false; } }

        /// <summary>
        /// Lowest commission value possible
        /// </summary>
        public virtual decimal LowestCommission { get { return decimal.Zero; } }

        /// <summary>
        /// Default commission value
        /// </summary>
        public virtual decimal DefaultCommission { get { return decimal.Zero; } }

        /// <summary>
        /// The country is ignored unless a subclass overrides this.
        /// </summary>
        public virtual decimal DefaultCommissionForCountry(string country)
        {
            return DefaultCommission;
        }

        /// <summary>
        /// Default rounding factor set during the updating of odds for the bookmaker.
        /// </summary>
        public virtual decimal DefaultRounding { get { return decimal.One; } }

        /// <summary>
        /// No per-sport commission unless overridden.
        /// </summary>
        public virtual decimal GetSpecialCommission(String sport, String oddsType)
        {
            return CommissionState.NotSet;
        }

        /// <summary>
        /// Returns if the bookmaker is an exchange and therefore will appear in the chart of Odds Counter
        /// </summary>
        public virtual Boolean IsExchange { get { return HasCommission; } }

        /// <summary>
        /// Returns if the bookmaker is a broker
        /// </summary>
        public virtual Boolean IsBroker { get { return false; } }

        /// <summary>
        /// Returns if the bookmaker is a limiting bookmaker
        /// </summary>
        public virtual Boolean IsLimiting { get { return true; } }

        /// <summary>
        /// Indicates if this bookmaker is a bookmaker we really don't like to place bets on
        /// </summary>
        public virtual Boolean IsStakeKidnapper { get { return false; } }

        /// <summary>
        /// Indicates wether we've witnessed this bookmaker taking time to return a placed bet (not knocking out the bet)
        /// </summary>
        public virtual Boolean HasBookmakerWarning { get { return false; } }

        /// <summary>
        /// Indicates whether the bookmaker is a sharp bookmaker with a pro margin
        /// </summary>
        public virtual Boolean IsSharp { get { return false; } }

        /// <summary>
        /// Wether ValnoLor has an affiliate campaign with the bookmaker. If it has affiliate deal then alert users if they have clicked non-affiliate links.
        /// </summary>
        public virtual Boolean AffiliateDeal { get { return false; } }

        /// <summary>
        /// The URL to login on the bookmaker. If the same site is used for multiple bookmakers, then set this to the login page for this specific bookmaker.
        /// Default to AffiliateURL.
        /// </summary>
        public virtual String LoginURL
        {
            get { return AffiliateURL; }
        }

        /// <summary>
        /// Cookies to be used at autologin and when fetching odds.
        /// Should always contain cookies for:
        /// * Language (for example: "lang=en")
        /// * Odds format (for example: "odds_fomat=EU")
        /// </summary>
        public virtual String Cookies
        {
            get { return ""; }
        }

        /// <summary>
        /// Order in KnownDomains matters: the first entry is the default. An empty list throws
        /// ArgumentOutOfRangeException here.
        /// </summary>
        public DomainInformation DefaultDomain
        {
            get { return KnownDomains[0]; }
        }

        public string DefaultDomainComplete
        {
            get
            {
                return String.Format("http://{0}/", DefaultDomain.Domain);
            }
        }

        /// <summary>
        /// Matches the label against display names first, then host names, both case-sensitive.
        /// Returns null when nothing matches.
        /// </summary>
        public DomainInformation GetDomainInfo(string domainLabel)
        {
            var bd = KnownDomains.FirstOrDefault(kd => kd.DisplayName.Equals(domainLabel));
            if (bd != null) return bd;
            return KnownDomains.FirstOrDefault(kd => kd.Domain.Equals(domainLabel));
        }

        public string ApplyDomain(string url, DomainInformation domainToUse)
        {
            // URLs for the default domain are returned untouched and never parsed. Domains are
            // compared by display name, not host.
            if (domainToUse.DisplayName == DefaultDomain.DisplayName)
                return url;
            // Any other URL must be absolute, or the Uri constructor throws UriFormatException.
            Uri ur = new Uri(url);
            string res;
            // A full replace keeps only the scheme and the new host; path, fragment and query are
            // dropped.
            if (domainToUse.FullUrlReplace)
            {
                res = ur.Scheme + "://" + domainToUse.Domain;
            }
            else
            {
                res = ModifyUrl(ur, domainToUse.Domain);
                if (domainToUse.PathOperations != null)
                {
                    res = domainToUse.PathOperations.ApplyReplacements(res);
                }
            }
            return res;
        }

        protected virtual string ModifyUrl(Uri currentUri, string domain)
        {
            // The fragment follows the path directly, so path replacements can match text spanning
            // both, such as "en/odds#/#/Event/". The query comes after the fragment.
            String resUrl = currentUri.Scheme + "://" + domain + currentUri.AbsolutePath + currentUri.Fragment + currentUri.Query;
            return resUrl;
        }




        public virtual String OddsFormat { get { return Format.ODDSFORMAT; } }

        /// <summary>
        /// Indicates that this bookmaker is a clone of another bookmaker.
        /// This happens when odds from one bookmaker always are exactly the same as from another bookmaker.
        /// </summary>
        public virtual BookmakerEnum CloneOf { get { return BookmakerEnum.Unknown; } }

        /// <summary>
        /// The OddsProvider solution used by bookmaker to display Odds to users.
        /// </summary>
        public virtual OddsProviderEnum OddsProvider { get { return OddsProviderEnum.Unknown; } }

        #endregion
        #endregion

        #region Timezone-related methods

        /// <summary>
        /// Returns a timezone instance for the timezone of the reference timezone.
        /// Reference timezone is the timezone that all of our match times and other things are related to.
        /// Use this wisely! A good example would be checking if less than 20 minutes of the game remains until match time. Use this method to calculate match time.
        /// </summary>
        public static OlsonTimeZone ReferenceTimeZone { get { return referenceTimeZone; } }

        /// <summary>
        /// Shared by all instances and looked up on first use. Each lookup tries the short id, then
        /// the Windows name. If both fail, the field stays null.
        /// </summary>
        private static TimeZoneInfo cetInfo = null;
        private static TimeZoneInfo utcInfo = null;
        /// <summary>
        /// True when the given time does not exist or occurs twice in CET local time, because it
        /// falls in a clock change.
        /// </summary>
        public Boolean IsInvalidDate(DateTime lastBetDate)
        {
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
                    { }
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
                    { }
                }
            }

            // Temp fix for last stop change 29/3/15 - 02:57 CET => 02:00 CEST
            if (lastBetDate <= new DateTime(2015, 3, 29, 4, 00, 00) && lastBetDate >= new DateTime(2015, 3, 29, 1, 00, 00))
                return true;

            try
            {
                // TZ4Net flags skipped (spring) and repeated (autumn) local times. Any exception
                // here is ignored, and the TimeZoneInfo check below decides.
                TimeCheckResult timeCheckResult = OlsonTimeZone.GetInstance(TimeZoneHelper.CETAbbreviation).CheckLocalTime(lastBetDate);
                if (timeCheckResult == TimeCheckResult.InvalidTime || timeCheckResult == TimeCheckResult.Ambiguous)
                    return true;
            }
            catch
            {
            }

            // IsInvalidTime flags only skipped times, not repeated ones.
            return cetInfo.IsInvalidTime(lastBetDate) || utcInfo.IsInvalidTime(lastBetDate);
        }

        /// <summary>
        /// Shared by all instances and keyed by bookmaker; the lock guards the dictionary against
        /// concurrent calls.
        /// </summary>
        private static Object tzOffsetsLock = new Object();
        private static Dictionary<BookmakerEnum, TimeSpan> tzOffsets = new Dictionary<BookmakerEnum, TimeSpan>();
        /// <summary>
        /// Bookmaker UTC offset minus the reference offset. It is computed from the clock at each
        /// call, and the stored value is replaced when it changes. Europe/London in
        /// winter gives 0 - 1 = -1 hour, and a UTC site asked in summer gets 0 - 2 = -2
        /// hours.
        /// </summary>
        private TimeSpan getTZOffset()
        {
            TimeSpan timeSpan;
            DateTime now = DateTime.Now;
            lock (tzOffsetsLock)
            {
                TimeSpan refOffset = ReferenceTimeZone.GetUtcOffsetSafe(now);
                TimeSpan bmTZOffset = TimeZone.GetUtcOffsetSafe(now);
                TimeSpan currentOffset = bmTZOffset - refOffset;
                if (!tzOffsets.TryGetValue(this.NameEnum, out timeSpan) || timeSpan != currentOffset)
                {
                    timeSpan = currentOffset;
                    tzOffsets[this.NameEnum] = timeSpan;
                    LogEngine.Log(String.Format("Setting TZ Offset for {0} to {1}. RefUtcOffset {2}. BookieUtcOffset {3}", this.NameEnum, timeSpan, refOffset, bmTZOffset));
                }
            }
            return timeSpan;
        }

        /// <summary>
        /// Returns timeSpan between the timezone of the bookmaker and the reference timezone.
        /// Use this timespan to calculate/convert time to/from the timezone of the bookmaker.
        /// </summary>
        public TimeSpan TZOffsetCET
        {
            get { return getTZOffset(); }
        }

        #endregion

        #region Sport and odds related methods

        /// <summary>
        /// Returns the encoding used for retrieving content from the site.
        /// </summary>
        public virtual Encoding Encoding { get { return Encoding.UTF8; } }

        /// <summary>
        /// The sports offered by the bookmaker.
        /// </summary>
        public virtual List<SportEnum> SupportedSports { get { return new List<SportEnum>(); } }

        /// <summary>
        /// Informs if the bookmaker supports a given sport
        /// </summary>
        public Boolean Supports(SportEnum sport)
        {
            // Subclasses shown build a new list on each SupportedSports read, so each call
            // allocates.
            return this.SupportedSports.Contains(sport);
        }

        /// <summary>
        /// Returns how long a match specified by the method parameters is playing.
        /// The return value is one of the constants in "GameLengthRule" class.
        /// "OvertimeIncluded" if the game length including overtime like in hockey and basketball.
        /// "RegularTime" if the game length only includes regular time like in soccer and tennis.
        /// "Unknown" if not known.
        /// Used as a part of the Valnolor algorithm that decides if two matches are the same match.
        /// </summary>
        public virtual String GetGameLengthRule(SportEnum sport, String oddsType, String info)
        {
            // Subclasses that do not override this throw on every call.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Determines the rule that has to be applied to the match in case the match is not played anymore.
        /// </summary>
        public virtual String GetGameInterruptionRule(SportEnum sport, String oddsType, String info)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Determines the rule that has to be applied to the match in case the match have a special amount of periods.
        /// </summary>
        public virtual String GetGameCountRule(SportEnum sport, String oddsType, String info)
        {
            // Null means no special period rule.
            return null;
        }
        #endregion
        #region Odds cloning

        /// <summary>
        /// Clone an IOddsEntity instance with the name of another bookmaker inserted at the placeholder.
        /// </summary>
        public virtual IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            // The clone gets this bookmaker's enum name; the second argument is passed as null.
            IOddsEntity clone = odd.Clone(this.NameEnum.ToString(), null);
            return clone;
        }

        /// <summary>
        /// Returns the URL unchanged unless overridden.
        /// </summary>
        public virtual String CloneUrlFromDeepLink(String url)
        {
            return url;
        }

        #endregion

        #region ImportanceScore

        public virtual BookmakerImportanceEnum Importance
        {
            get { return BookmakerImportanceEnum.High; }
        }

        #endregion


        #region Deep link methods

        /// <summary>
        /// Returns the same Url as the Uri parameter unless the implementing bookmaker uses the Kambi odds provider.
        /// </summary>
        public virtual String GetDeepLink(String oddsInfo, Uri uri)
        {
            // Only Kambi sites rewrite the link; all others get the URI text exactly as given.
            if (OddsProvider == OddsProviderEnum.Kambi)
                return KambiBase.GetDeepLink(oddsInfo, uri, null, false, 0);
            return uri.OriginalString;
        }

        /// <summary>
        /// This is the string inside the oddsinfo column we will use to construct the deep link url for auto-surfing.
        /// </summary>
        public virtual String GetAutoSurfInfo(String oddsInfo)
        {
            if (OddsProvider == OddsProviderEnum.Kambi)
                return StringHelper.Between(oddsInfo, "\"OddsId\":\"", "\",\"MarketId\"");
            // Other providers return the odds info itself, or a fixed placeholder when it is null.
            return oddsInfo ?? "(No AutoSurfInfo)";
        }

        #endregion


    }
}
