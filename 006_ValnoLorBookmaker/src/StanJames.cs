/*
 * Registers one bookmaker with a single host and London time zone, but supports no sports and
 * returns null from both rule methods. Its nested StanJamesData holds a market and selection id
 * pair and converts it to and from JSON text with Json.NET.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class StanJames : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation> { 
            new DomainInformation{ Domain = "www.stanjames.com" }
         };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.StanJames; }
        }

        public override string AffiliateURL
        {
            // Reuses the inherited DefaultDomainComplete value instead of a separate affiliate
            // address.
            get { return DefaultDomainComplete; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
        }

        public override List<SportEnum> SupportedSports
        {
            // An empty list, so no sport is offered for this bookmaker.
            get { return new List<SportEnum>(); }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            return null;
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            return null;
        }

        public class StanJamesData
        {
            public string MarketId { get; set; }

            public string SelectionId { get; set; }

            /// <summary>
            /// Produces JSON such as {"MarketId":"7","SelectionId":"9"}, which FromString turns
            /// back into an object with the same two property values.
            /// </summary>
            public override string ToString()
            {
                return JsonConvert.SerializeObject(this);
            }

            public static StanJamesData FromString(string json)
            {
                return JsonConvert.DeserializeObject<StanJamesData>(json);
            }
        }
    }
}
