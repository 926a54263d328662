/*
 * Declares a bookmaker that clones another (see CloneOf) in the Asia/Manila zone. It declares no
 * sports of its own, and its rule queries answer Unknown and null. CloneOdds copies each odds
 * entry under this bookmaker's name and picks a sport-specific page by the entry's sport string.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class TLCBet : BookmakerBase
    {
        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.TLCBet; }
        }

        public override BookmakerEnum CloneOf
        {
            // CloneOdds receives odds entries from this bookmaker.
            get { return BookmakerEnum._12Bet; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/tlcbet"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            get
            {
                return OlsonTimeZone.GetInstanceFromOlsonName("Asia/Manila");
            }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                // No sports of its own; its odds come through CloneOdds.
                return new List<SportEnum>();
            }
        }

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation> {
            new DomainInformation() { Domain = "www.tlcbet.com" }};

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            return GameLengthRuleEnum.Unknown.ToString();
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            return null;
        }

        public override OddsEntityLight CloneOdds(OddsEntityLight odd, MatchEntityLight match)
        {
            OddsEntityLight cbo = new OddsEntityLight(odd)
            {
                Bookmaker = NameEnum.ToString(),
            };

            // The switch compares odd.Sport exactly and case-sensitively: "soccer" in lower case,
            // or a null sport, falls to the general page.
            switch (odd.Sport)
            {
                case "Soccer":
                    // Sport string "Soccer" gets the soccer page.
                    cbo.Url = @"http://www.tlc162.com/zh/sport/spsb/soccer.htm";
                    break;
                case "Basketball":
                    cbo.Url = @"http://www.tlc162.com/zh/sport/spsb/basketball.htm";
                    break;
                default:
                    // Every other sport string, including Tennis, gets the general sportsbook
                    // page.
                    cbo.Url = @"http://www.tlc162.com/zh/sport/spsb.htm";
                    break;
            }

            return cbo;
        }
    }
}
