/*
 * Bookmaker profile that reports Unknown as its name and about:blank as its link and domain, and
 * reads odds through the SitecoreAutoreader provider. Game length lowercases the description and
 * tests general phrases before the per-sport rules, while game count matches tennis market names
 * exactly. GetDeepLink decodes a KambiAutoSurfData JSON payload and appends a single-selection
 * coupon query to a page address.
 */
using Newtonsoft.Json;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using System;
using System.Collections.Generic;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class KambiBase : BookmakerBase
    {
        public override BookmakerEnum NameEnum { get { return BookmakerEnum.Unknown; } }
        public override string AffiliateURL { get { return "about:blank"; } }
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
            {
                new DomainInformation
                {
                    Domain = "about:blank"
                }
            };
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }
        public override OddsProviderEnum OddsProvider { get { return OddsProviderEnum.SitecoreAutoreader; } }
        public override OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); } }
        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                {
                    SportEnum.AmericanFootball,
                    SportEnum.Baseball,
                    SportEnum.Basketball,
                    SportEnum.Hockey,
                    SportEnum.Volleyball,
                    SportEnum.Soccer,
                    SportEnum.Tennis,
                    SportEnum.Futsal,
                };
            }
        }
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // ToLower uses the current culture, and every later test compares against lowercase
            // literals, so the input's case does not matter. The description must not be null.
            description = description.ToLower();

            if (description.Contains("overtime"))
                return GameLengthRule.OvertimeIncluded;
            // 'full time' must be the whole description, while 'regular time' may appear anywhere.
            // These phrase checks run before the sport switch, so an 'overtime' description wins
            // for every sport.
            if (description.Contains("regular time") || description.Equals("full time"))
                return GameLengthRule.RegularTime;
            if (description.Contains("1st half") || description.Contains("half time"))
                return GameLengthRule.Half1;

            switch (sport)
            {
                case SportEnum.Tennis:
                    // Matches exactly or as a suffix. For example, 'total games - set 1' gives
                    // Set1, while a description ending in 'set 3' falls through to RegularTime.
                    if (description.Equals("set 1") || description.EndsWith("set 1")) return GameLengthRule.Set1;
                    if (description.Equals("set 2") || description.EndsWith("set 2")) return GameLengthRule.Set2;
                    return GameLengthRule.RegularTime;
                case SportEnum.Handball:
                case SportEnum.Rugby:
                case SportEnum.Baseball:
                case SportEnum.Soccer:
                case SportEnum.Futsal:
                    return GameLengthRule.RegularTime;
                case SportEnum.Basketball:
                    // Order matters. Three-outcome types are regular time. After that, a league
                    // name in the description, OverUnder, and every remaining type except Threeway
                    // give OvertimeIncluded.
                    if (OddsType.HasThreeOutcomes(oddsType)) return GameLengthRule.RegularTime;
                    if (description.Contains("nba") || description.Contains("ncaa")) return GameLengthRule.OvertimeIncluded;
                    if (oddsType == OddsType.OverUnder) return GameLengthRule.OvertimeIncluded;
                    if (oddsType == OddsType.Threeway) return GameLengthRule.RegularTime;
                    return GameLengthRule.OvertimeIncluded;
                case SportEnum.AmericanFootball:
                    return GameLengthRule.OvertimeIncluded;
                case SportEnum.Hockey:
                    // These three odds types are regular time whatever the league. Other hockey
                    // markets include overtime only when the description contains the token tested
                    // below.
                    if (oddsType == OddsType.Threeway || oddsType == OddsType.DoubleChance || oddsType == OddsType.EuropeanHandicap)
                        return GameLengthRule.RegularTime;

                    if (description.Contains("nhl"))
                        return GameLengthRule.OvertimeIncluded;
                    else return GameLengthRule.RegularTime;
            }
            return GameLengthRule.Unknown;
        }
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.Retirement.ToString();

            if (sport == SportEnum.Baseball)
                return BaseballRuleEnum.PPick.ToString();
            return null;
        }
        public override string GetGameCountRule(SportEnum sport, string oddsType, string info)
        {
            if (sport != SportEnum.Tennis) return null;

            // Info must not be null. Names are compared whole after lowercasing: 'Set Handicap'
            // gives Sets, and 'Total Games - Set 2' matches the prefix and gives Games. The plain
            // match and set markets have no count rule (null).
            info = info.ToLower();
            if (info.Equals("match odds") || info.Equals("set 1") || info.Equals("set 2")) return null;
            if (info.Equals("set handicap") || info.Equals("total sets")) return GameCountRule.Sets;
            if (info.Equals("game handicap") || info.Equals("total games") || info.StartsWith("total games - set ")) return GameCountRule.Games;
            return GameCountRule.Unknown;
        }
        public static string GetDeepLink(string oddsInfo, Uri url, string currentUrl, bool autoBet, decimal stake)
        {
            // oddsInfo must be JSON in the shape KambiAutoSurfData.ToString writes, and only its
            // OddsId is used here.
            var data = KambiAutoSurfData.FromString(oddsInfo);
            // The host comes from currentUrl when it is given and from url otherwise. The scheme,
            // path, query and fragment always come from url.
            var u = string.IsNullOrEmpty(currentUrl) ? url.OriginalString : currentUrl;
            Uri uu = new Uri(u);
            var deepLink = url.Scheme + "://" + uu.Host + url.PathAndQuery + url.Fragment;
            // Skipping when '?coupon' is already present stops the coupon from being appended
            // twice. With autoBet, OddsId 42 and stake 10, the suffix is
            // '?coupon=single|42|10|replace'; without autoBet the stake is left out.
            if (!deepLink.Contains("?coupon"))
            {
             if (autoBet)
                 deepLink += string.Format("?coupon=single|{0}|{1}|replace", data.OddsId, stake);   
                else
                deepLink += "?coupon=single|" + data.OddsId + "|replace";
            }
            
            return deepLink;
        }
        public class KambiAutoSurfData
        {
            public string EventId { get; set; }
            public string OddsId { get; set; }
            public string MarketId { get; set; }

            /// <summary>
            /// Built from EventId and OddsId only. MarketId travels in the JSON but is not used
            /// here.
            /// </summary>
            public string Url
            {
                get
                {
                    return string.Format("http://www.888sport.com/#/event/{0}/coupon/single,{1},p,[0]", EventId, OddsId);
                }
            }

            public override string ToString()
            {
                return JsonConvert.SerializeObject(this);
            }

            public static KambiAutoSurfData FromString(string input)
            {
                return JsonConvert.DeserializeObject<KambiAutoSurfData>(input);
            }
        }
    }
}
