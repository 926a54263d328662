/*
 * Describes a second site in the same form: fixed links, Central European time, two known domains
 * and eight supported sports. The game-length lookup counts overtime for American football,
 * basketball, volleyball and baseball, and for ice hockey reads keywords in the event info. The
 * interruption lookup names a rule only for tennis and baseball.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Cashpoint : BookmakerBase
    {
        public override BookmakerEnum NameEnum { get { return BookmakerEnum.Cashpoint; } }
        public override string AffiliateURL { get { return "https://www.valnolor.com/cashpoint"; } }
        public override string LoginURL { get { return "https://www.cashpoint.com/en/site/index.html"; } }
        /// <summary>
        /// Hands out the shared field itself, so a caller's changes persist for every later caller,
        /// while SupportedSports returns a fresh list on each read.
        /// </summary>
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }

        public override OlsonTimeZone TimeZone 
        {
            // The zone is resolved from the abbreviation "CET" rather than from a region name, and
            // on every read.
            get { return OlsonTimeZone.GetInstanceFromAbbreviation("CET"); } 
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                    {
                        SportEnum.AmericanFootball,
                        SportEnum.IceHockey,
                        SportEnum.Soccer,
                        SportEnum.Tennis,
                        SportEnum.Handball,
                        SportEnum.TableTennis,
                        SportEnum.Baseball,
                        SportEnum.Volleyball,
                    };
            }
        }
        readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
                    {
                        new DomainInformation
                            {
                                Domain = "www.cashpoint.com",
                            },
                        new DomainInformation
                            {
                                Domain = "www.cash-point.cc",
                            },
                    };

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // Lowercased so the keywords below match in any case; info must not be null.
            info = info.ToLowerInvariant();

            switch (sport)
            {
                case SportEnum.AmericanFootball:
                case SportEnum.Basketball:
                case SportEnum.Volleyball:
                case SportEnum.Baseball:
                    return "OvertimeIncluded";

                case SportEnum.IceHockey:
                    // Both words must appear, anywhere and in either order: "Incl. Overtime"
                    // becomes "incl. overtime" and matches, while "Overtime" alone gives
                    // RegularTime.
                    if (info.Contains("incl") && info.Contains("overtime"))
                        return "OvertimeIncluded";
                    return "RegularTime";

                case SportEnum.Tennis:
                case SportEnum.Soccer:
                case SportEnum.Handball:
                case SportEnum.TableTennis:
                    return "RegularTime";

                default:
                    // Sports with no case of their own fall through to "Unknown".
                    return "Unknown"; 
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            info = info.ToLowerInvariant();

            if (sport == SportEnum.Tennis)
            {
                return TennisRuleEnum.AllBetsStand.ToString();
            }

            if (sport == SportEnum.Baseball)
            {
                return BaseballRuleEnum.RefundStarters.ToString();
            }

            // Each sport other than tennis and baseball returns null.
            return null;
        }
    }
}
