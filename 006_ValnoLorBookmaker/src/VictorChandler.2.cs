/*
 * Describes one bookmaker to the shared bookmaker framework by overriding BookmakerBase members
 * with fixed values: its domain list, three-decimal odds format, London time zone and seven
 * supported sports. Two methods map a sport, market type and free text to rule names as strings.
 * They read no instance state, so they can be called in any order. The only stored state is the
 * domain list field, which KnownDomains returns as the same instance on every call.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel;
using ValnoLor.Logging;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class VictorChandler : BookmakerBase
    {
        /// <summary>
        /// Created once per instance. Callers of KnownDomains receive this very list, so an entry
        /// added through the getter stays visible to later callers.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
            {
                new DomainInformation{Domain = "classic.victorchandler.com"}
            };


        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.VictorChandler; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/victorchandler"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override string OddsFormat
        {
            get { return Format.ODDSFORMAT_3DECIMALS; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                {
                    SportEnum.AmericanFootball,
                    SportEnum.Baseball,
                    SportEnum.Basketball,
                    SportEnum.WinterSports,
                    SportEnum.Cricket,
                    SportEnum.Soccer,
                    SportEnum.Tennis,
                };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                case SportEnum.Baseball:
                    return "RegularTime";

                case SportEnum.Basketball:
                case SportEnum.AmericanFootball:
                    return "OvertimeIncluded";

                // Winter sports depend on a case-sensitive marker in the description. When the
                // marker is present, three-way and European handicap markets settle on regular
                // time and every other market includes overtime; for example, a marked description
                // with oddsType "Threeway" yields RegularTime. A null description throws here but
                // not for the other sports.
                case SportEnum.WinterSports:
                    if (description.Contains("NHL"))
                    {
                        if (oddsType == "Threeway" || oddsType == "EuropeanHandicap")
                        {
                            return "RegularTime";
                        }
                        return "OvertimeIncluded";
                    }
                    return "RegularTime";

                case SportEnum.Cricket:
                    return "RegularTime";

                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// The market type and info are ignored. Every sport other than tennis and baseball gets
        /// null.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.TwoSetsAndGame.ToString();

                case SportEnum.Baseball:
                    return BaseballRuleEnum.FiveInns.ToString();

                default:
                    return null;
            }
        }
    }
}
