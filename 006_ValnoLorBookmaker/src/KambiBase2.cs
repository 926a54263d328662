/*
 * Bookmaker description with an Unknown enum identity, a blank placeholder domain and affiliate
 * link, plus deep-link helpers. KambiAutoSurfData is the JSON record stored in an odds entry's
 * info text: FromString parses it and ToString writes it back. GetDeepLink reads the OddsId from
 * that record and joins it to a page link, taking the host from the currently open page when one
 * is given.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class KambiBase2 : BookmakerBase
    {
        /// <summary>
        /// Serialized with Json.NET defaults; the get-only Url is written out by ToString but
        /// skipped when FromString reads JSON, as it has no setter.
        /// </summary>
        public class KambiAutoSurfData
        {
            public string EventId { get; set; }

            public string OddsId { get; set; }
            public string MarketId { get; set; }

            /// <summary>
            /// Formed from EventId and OddsId at read time; a null id leaves its slot empty, since
            /// string.Format writes null as an empty string.
            /// </summary>
            public string Url { get { return string.Format("http://www.888sport.com/#/event/{0}/coupon/single,{1},p,[0]", this.EventId, this.OddsId); } }

            public override string ToString()
            {
                return JsonConvert.SerializeObject(this);
            }

            /// <summary>
            /// Json.NET matches property names case-insensitively here; properties missing from the
            /// input stay null.
            /// </summary>
            public static KambiAutoSurfData FromString(string input)
            {
                return JsonConvert.DeserializeObject<KambiAutoSurfData>(input);
            }
        }

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "about:blank"},
        };

        #region Overrides of BookmakerBase

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Unknown; }
        }

        public override OddsProviderEnum OddsProvider
        {
            get { return OddsProviderEnum.OddsServer; }
        }


        public override string AffiliateURL
        {
            get { return "about:blank"; }
        }
        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }
        public override OlsonTimeZone TimeZone
        {
            get
            {
                return OlsonTimeZone.GetInstanceFromAbbreviation("UTC");
            }
        }


        /// <summary>
        /// A new list of eight sports is built on every read.
        /// </summary>
        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>{SportEnum.IceHockey,
                                                        SportEnum.Baseball,
                                                        SportEnum.Basketball,
                                                        SportEnum.Volleyball,
                                                        SportEnum.Golf,
                                                        SportEnum.Football,
                                                        SportEnum.Tennis,
                                                        SportEnum.FormulaOne
                                            };
            }

        }

        /// <summary>
        /// Example: url on host A ending "#/event/5", non-empty currentUrl on host B, OddsId "11"
        /// give url's scheme, host B, url's path, "#/event/5?coupon=single|11|replace"; with
        /// autoBet and stake 2.5 the middle reads "11|2.5".
        /// </summary>
        public static string GetDeepLink(string oddsInfo, Uri url, string currentUrl, bool autoBet, decimal stake)
        {
            var info = KambiBase2.KambiAutoSurfData.FromString(oddsInfo);
            // A null or empty currentUrl falls back to url itself; either way the text must be an
            // absolute URI or the Uri constructor throws.
            var finalUrl = string.IsNullOrEmpty(currentUrl) ? url.OriginalString : currentUrl;
            var currentUri = new Uri(finalUrl);
            // Only the host is taken from currentUri; Host carries no port, and url's own query is
            // not copied.
            var returnString = url.Scheme + "://" + currentUri.Host + url.AbsolutePath + url.Fragment;
            if (autoBet)
                returnString += string.Format("?coupon=single|{0}|{1}|replace", info.OddsId, stake);
            else
                returnString += "?coupon=single|" + info.OddsId + "|replace";
            return returnString;
        }
        #endregion
    }
}
