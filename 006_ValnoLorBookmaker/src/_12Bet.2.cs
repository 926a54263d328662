/*
 * Describes one bookmaker to BookmakerBase: its display name, enum identity, Asia/Manila zone and
 * six sports. Its domain entry is a subtype carrying a login address and a Euro flag.
 * GetGameLengthRule first checks the event name for two phrases and only then falls back to a
 * per-sport default. GetGameInterruptionRule gives fixed tennis and baseball rules.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using System;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class _12Bet : BookmakerBase
    {
        public override string DisplayName
        {
            // A plain display name, set here because the enum member carries an underscore.
            get { return "12Bet"; }
        }

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum._12Bet; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/12bet"; }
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
                return new List<SportEnum>
				{
						SportEnum.IceHockey,
						SportEnum.Baseball,
						SportEnum.Basketball,
						SportEnum.AmericanFootball,
						SportEnum.Soccer,
						SportEnum.Tennis
				};
            }
        }

        /// <summary>
        /// The list is typed DomainInformation but holds the nested DomainInformation12Bet, with
        /// Euro set to false. Code that reads Euro must cast each entry.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation> {
            new DomainInformation12Bet() { Domain = "www.12bet.com" , LoginUrl =  @"http://www.12bet.com/index.aspx?lang=en&act=sports&type=4", Euro = false}
        };

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string eventName)
        {
            // Event-name text takes priority over the sport. For example, "Total Goals (Regular
            // Time Only)" lowercases to match the first phrase and gives RegularTime, even for ice
            // hockey.
            eventName = eventName.ToLower();
            // The phrases are checked in order, so text containing both gives RegularTime.
            if (eventName.Contains("regular time only"))
                return GameLengthRuleEnum.RegularTime.ToString();
            else if (eventName.Contains("including ot and penalty shootouts"))
                return GameLengthRuleEnum.OvertimeIncluded.ToString();

            // With neither phrase present: ice hockey, basketball and American football include
            // overtime; baseball, tennis and soccer use regular time; anything else is Unknown.
            switch (sport)
            {
                case SportEnum.IceHockey:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Basketball:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.AmericanFootball:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Tennis:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Soccer:
                    return GameLengthRuleEnum.RegularTime.ToString();
                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Fixed answers per sport; oddsType and info are not read.
            if (sport == SportEnum.Tennis) // line reversal
                return TennisRuleEnum.RetirementRegular.ToString();
            else if (sport == SportEnum.Baseball) // Make Bet Stand
                return BaseballRuleEnum.Inning5Complete.ToString();
            return null;
        }

        /// <summary>
        /// A serializable subtype adding only the Euro flag, stored in a plain private field.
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
