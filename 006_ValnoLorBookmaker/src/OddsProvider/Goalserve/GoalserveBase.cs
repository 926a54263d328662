/*
 * Presents an odds source as a CET bookmaker with no affiliate deal, supporting seven sports,
 * MiscSports among them. Its three rule methods all throw NotImplementedException for every input,
 * supported sports included. So this class never yields a game-length, interruption or count rule
 * string, and any caller that asks it for one fails at runtime. The exception message names a
 * parse class for the provider as the place these rules are handled.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker.OddsProvider.Goalserve
{
    public class GoalserveBase : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>()
        {
            new DomainInformation() { Domain = "about:blank" }
        };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.ThisBookmakerDoesNotHaveRealAffiliateDealsAndIsUsedInOtherDataProviders; }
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
            get { return OlsonTimeZone.GetInstanceFromOlsonName("CET"); }
        }

        /// <summary>
        /// Compared with the other CET source, this list adds MiscSports and leaves out table
        /// tennis, volleyball and American football.
        /// </summary>
        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>()
                {
                    SportEnum.Handball,
                    SportEnum.Baseball,
                    SportEnum.Icehockey,
                    SportEnum.Basketball,
                    SportEnum.MiscSports,
                    SportEnum.Soccer,
                    SportEnum.Tennis
                };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            throw new NotImplementedException("Handled in base parse class for provider");
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            throw new NotImplementedException("Handled in base parse class for provider");
        }

        public override string GetGameCountRule(SportEnum sport, string oddsType, string info)
        {
            throw new NotImplementedException("Handled in base parse class for provider");
        }
    }
}
