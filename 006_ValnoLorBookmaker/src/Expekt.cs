/*
 * Configures a bookmaker declared as a clone of another and rewrites the clone source's odds and
 * deep links into this site's sports URLs. CloneOdds keeps the fragment of the source link and
 * appends a single-bet coupon query. That query carries the odds id parsed from the odds' Kambi
 * auto-surf data, and the copy is built through odd.Clone.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class Expekt : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation 
            { 
                Domain = "www.expekt.se",
                PathOperations = new PathOperations().AddStraightReplacement("/en/sports-betting/", "/sport-odds/"),
                DisplayName="expekt.se",
                SupportedToStep = AutoSurfType.Bet
            }
        };

        const string BaseUrl = "https://www.expekt.se/sv-se/sports/";

        public override BookmakerEnum NameEnum { get { return BookmakerEnum.Expekt; } }
        public override BookmakerEnum CloneOf { get { return BookmakerEnum.Maria; } }
        public override string AffiliateURL { get { return "https://www.valnolor.com/expekt"; } }
        public override List<DomainInformation> KnownDomains { get { return this._knownDomains; } }
        public override string Cookies { get { return "expekt_lang=eng"; } }
        public override TZ4Net.OlsonTimeZone TimeZone { get { return TZ4Net.OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); } }

        public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            // Esports odds are not cloned, and the null return stands for no copy.
            if(match.Sport == SportEnum.ESports.ToString())
                return null;
            
            var uri = new Uri(odd.Url);
            var data = KambiBase.KambiAutoSurfData.FromString(odd.OddsInfo);
            // Example: a fragment of "#/event/42" and OddsId 7 give BaseUrl +
            // "#/event/42?coupon=single|7|0|replace". Uri.Fragment keeps its leading '#'.
            var url = BaseUrl + uri.Fragment + "?coupon=single|" + data.OddsId + "|0|replace";
            var clone = odd.Clone(NameEnum.ToString(), url);
            return clone;
        }

        public override string CloneUrlFromDeepLink(string url)
        {
            var uri = new Uri(url);
            return BaseUrl + uri.Fragment;
        }
    }
}
