/*
 * Describes an exchange-style bookmaker with an affiliate deal, three-decimal odds, no limiting
 * and the sharp flag set. Game length is Unknown for every market. Only baseball gets an
 * interruption rule, chosen by whether info contains brackets. A nested class round-trips the
 * sport name, event id and bet type through JSON.
 */
using Newtonsoft.Json;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using System.Collections.Generic;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Sportmarket : BookmakerBase
    {
        public override BookmakerEnum NameEnum { get { return BookmakerEnum.Sportmarket; } }
        public override string AffiliateURL { get { return "https://www.valnolor.com/sportmarket"; } }
        public override bool AffiliateDeal { get { return true; } }
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
            {
                new DomainInformation
                {
                    Domain = "pro.sportmarket.com", 
                }
            };
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }
        public override string OddsFormat { get { return Format.ODDSFORMAT_3DECIMALS; } }
        public override bool IsLimiting { get { return false; } }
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
			// Exchanges use multiple formats for the event period so for now we're going with Unknown for everything.
			return GameLengthRule.Unknown;
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
          	// Non-baseball sports return before info is read, so info may be null for them but not
          	// for baseball.
          	if (sport != SportEnum.Baseball) return null;

            // Both brackets must appear somewhere, in any order: 'A (B) - C' gives PPick, and 'A -
            // C' gives PStarter.
            if (info.Contains("(") && info.Contains(")"))
                return BaseballRuleEnum.PPick.ToString();
            
            return BaseballRuleEnum.PStarter.ToString();
        }
        public override bool IsSharp { get { return true; } }
        /// <summary>
        /// JSON payload: ToString writes SportName, EventId and BetType with Json.NET, and FromJson
        /// reads the same text back. Properties missing from the JSON stay null.
        /// </summary>
        public class OddsData
        {
            public string SportName { get; set; }
            public string EventId { get; set; }
            public string BetType { get; set; }

            public override string ToString()
            {
                return JsonConvert.SerializeObject(this);
            }
            public static OddsData FromJson(string json)
            {
                return JsonConvert.DeserializeObject<OddsData>(json);
            }
        }
    }
}
