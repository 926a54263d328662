/*
 * Decides what a subscription service level allows: whether it counts as free, paid or delayed,
 * and which sports, markets and bookmakers are switched off in delayed mode. Non-delayed services
 * pass every filter. Sports and markets are checked against fixed lists. The bookmaker list is
 * built on first use from the bookmaker factory and cached in static fields.
 */
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using System;

namespace ValnoLor.Calculate.Common
{
    public static class SubscriptionUtil
    {
        private static List<SportEnum> _disabledSportsForDelayed = new List<SportEnum>()
                                                       {
                                                           SportEnum.eSports
                                                       };
        private static List<string> _disabledMarketsForDelayed = new List<string>()
                                                                     {
                                                                      "CrossMarket"
                                                                     };

        private static List<BookmakerEnum> _disabledBookmakers;
        private static ServiceEnum _serviceForCahcedValues = ServiceEnum.Undefined;

        /// <summary>
        /// True only for the VB or Arb application codes on the Demo service with an expiry still
        /// in the future.
        /// </summary>
        public static bool IsFreeDemo(string applicationCode, ServiceEnum service, DateTime expiryDate)
        {
            if (!(ApplicationCode.IsVB(applicationCode) || ApplicationCode.IsArb(applicationCode))) return false;
            if (service != ServiceEnum.Demo) return false;
            return expiryDate > DateTime.Now;
        }
        /// <summary>
        /// The client type is ignored here and in the paid counterpart; each returns one fixed
        /// service.
        /// </summary>
        public static ServiceEnum GetFreeServiceForClientType(string usingClient)
        {
            return ServiceEnum.VBDemo;
        }

        public static ServiceEnum GetDefaultPaidServiceForClientType(string usingClient)
        {
            return ServiceEnum.Paid;
        }

        public static bool IsFreeMode(ServiceEnum service)
        {
            return service == ServiceEnum.Demo || service == ServiceEnum.VBDemo;
        }

        public static bool IsPaidMode(this ServiceEnum service)
        {
            return service == ServiceEnum.Paid || service == ServiceEnum.APIPaid ||
                   service == ServiceEnum.ExcelPaid;
        }

        /// <summary>
        /// Enum.Parse is case-sensitive and throws for a name that is not a ServiceEnum member.
        /// </summary>
        public static bool IsPaidMode(string service)
        {
            var service2 = (ServiceEnum) Enum.Parse(typeof (ServiceEnum), service);
            return IsPaidMode(service2);
        }

        public static bool IsDelayedMode(ServiceEnum service)
        {
            return service == ServiceEnum.Delayed;
        }

        public static bool SportEnabled(ServiceEnum service, SportEnum sport)
        {
            if (!IsDelayedMode(service)) return true;
            return !_disabledSportsForDelayed.Contains(sport);
        }

        public static bool OddsTypeEnabled(ServiceEnum service, string oddsType)
        {
            if (!IsDelayedMode(service)) return true;
            return !_disabledMarketsForDelayed.Contains(oddsType);
        }

        public static bool BookmakerEnabled(ServiceEnum service, BookmakerEnum bookmaker)
        {
            if (!IsDelayedMode(service)) return true;
            // Only Delayed gets this far, so the list is built on the first delayed call and
            // reused afterwards.
            if (_disabledBookmakers == null || _serviceForCahcedValues != service)
            {
                _disabledBookmakers = new List<BookmakerEnum>();
                foreach (var b in Bookmakers.GetNames(false))
                {
                    var br = BookmakerFactory.Get(b);
                    // A bookmaker stays enabled only if the factory returns it and it is neither
                    // an exchange nor a broker. A null result is disabled without reading
                    // IsBroker.
                    if (!(br != null && !br.IsExchange) || br.IsBroker)
                        _disabledBookmakers.Add(b);
                }
                _serviceForCahcedValues = service;
            }
            return !_disabledBookmakers.Contains(bookmaker);
        }
    }
}
