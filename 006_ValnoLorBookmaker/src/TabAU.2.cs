/*
 * Supplies the fixed settings for one bookmaker by overriding base members with constants: a
 * display name, two URLs, one known domain, the UTC time zone and ten supported sports. Two
 * methods turn a sport or a piece of info text into a rule name string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TZ4Net;
using ValnoLor;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Common.Utility;
using ValnoLor.LightWeightModel;

namespace ValnoLor.Bookmaker
{
    public class TabAU : BookmakerBase
    {
        /// <summary>
        /// Holds a single domain entry; KnownDomains returns this same list instance every time, so
        /// any change a caller makes is seen by every later caller.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>()
        {
            new DomainInformation() { Domain = "www.tab.com.au" },
        };

        #region Properties

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.TabAU; }
        }

        public override string DisplayName
        {
            get { return "TabAU"; }
        }

        public override string AffiliateURL
        {
            get { return "http://affiliate.example/tabau"; }
        }

        public override string LoginURL
        {
            get { return "http://tab.mobi/tabmobi/nsw/home/login"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            // Looks the time zone up by its Olson name "UTC" each time the property is read.
            get { return OlsonTimeZone.GetInstanceFromOlsonName("UTC"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                // Builds a new list on every read, so a caller that changes it does not affect
                // other callers.
                return new List<SportEnum>
			           	{
						                       		SportEnum.Basketball,
						                       		SportEnum.Baseball,
						                       		SportEnum.Soccer,
						                       		SportEnum.Hockey,
						                       		SportEnum.Football,
						                       		SportEnum.Tennis,
						                       		SportEnum.Boxing,
						                       		SportEnum.Golf,
						                       		SportEnum.MotorSports,
						                       		SportEnum.Cricket
			           	};
            }
        }

        #endregion

        #region Methods

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // The match ignores case because of ToLower, so "Includes Overtime" counts. Null info,
            // or text without the phrase, gives "RegularTime". The sport and oddsType arguments
            // are not used.
            if (info != null && info.ToLower().Contains("includes overtime"))
                return "OvertimeIncluded";
            else
                return "RegularTime";
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Returns the enum member's name for tennis and baseball only. Every other sport
            // returns null, and oddsType and info are never read.
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.StartIfMainDrawed.ToString();
                case SportEnum.Baseball:
                    return BaseballRuleEnum.OriginalLineupForPitcher.ToString();
            }
            return null;
        }
        #endregion
    }
}
