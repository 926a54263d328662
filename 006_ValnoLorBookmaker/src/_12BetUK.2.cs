/*
 * Declares a clone bookmaker whose sport and rule members throw NotImplementedException on every
 * call. Only its identity, domain, time zone and CloneOdds members return values. CloneOdds copies
 * an odds entry from the CloneOf bookmaker and relabels it with this bookmaker's name.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class _12BetUK : BookmakerBase
    {
        public override string DisplayName
        {
            get { return "12BetUK"; }
        }

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum._12BetUK; }
        }

        public override BookmakerEnum CloneOf
        {
            // The source bookmaker whose odds CloneOdds receives.
            get { return BookmakerEnum.Fun88; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/12betuk"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            get
            {
                return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London");
            }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                // Throws on every read, so code that lists supported sports across all bookmakers
                // fails on this one unless it catches the exception.
                throw new NotImplementedException("It's clone! /Admiral Ackbar");
            }
        }

        /// <summary>
        /// Uses this class's own nested DomainInformation12Bet, not the one in _12Bet. Euro keeps
        /// its default value, false.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation> {
            new DomainInformation12Bet() { Domain = "www.12bet.uk" , LoginUrl =  @"https://www.12bet.uk/en-gb/"}
        };

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string eventName)
        {
            // Rule queries throw as well, because the rules belong to the source bookmaker.
            throw new NotImplementedException("It's clone! /Admiral Ackbar");
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            throw new NotImplementedException("It's clone! /Admiral Ackbar");
        }

        public override OddsEntityLight CloneOdds(OddsEntityLight odd, MatchEntityLight match)
        {
            // Only Bookmaker is overridden; Url is left as the copy constructor sets it.
            OddsEntityLight cbo = new OddsEntityLight(odd)
            {
                Bookmaker = NameEnum.ToString(),
            };

            return cbo;
        }

        /// <summary>
        /// A serializable subtype with a single Euro flag, mirroring the one declared in _12Bet.
        /// </summary>
        [Serializable]
        public class DomainInformation12Bet : DomainInformation
        {
            private bool _euro;
            public bool Euro
            {
                get { return _euro; }
                set { _euro = value; }
            }
        }
    }
}
