/*
 * Supplies Betinternet's bookmaker settings in the BookmakerBase form: identity strings, one
 * domain, UTC time, eight supported sports, and rules for game length and interruptions. The
 * length rule checks the sport first; only for hockey does it also use the odds type, via
 * OddsType.HasThreeOutcomes, and the info text. The interruption rule depends on the sport alone.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
	
	public class Betinternet : BookmakerBase
	{
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
                                                                    {
                                                                        new DomainInformation { Domain = "www.betinternet.com" },
                                                                    };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Betinternet; }
        }

        public override string DisplayName
        {
            get { return "Betinternet"; }
        }

        public override string AffiliateURL
        {
            // Points at the bookmaker's own site rather than a valnolor.com path.
            get { return "http://betinternet.com"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            // The zone is looked up by abbreviation rather than by Olson name, on every read.
            get { return OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); }
        }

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
                        SportEnum.Soccer,
                        SportEnum.Tennis,
                        SportEnum.Darts,
                        SportEnum.Snooker,
                    };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // Lower-cased so the "draw no bet" and "60 min" checks ignore case; a null info throws
            // here.
            info = info.ToLower();

            switch (sport)
            {
                case SportEnum.Basketball:
                case SportEnum.AmericanFootball:
                    return "OvertimeIncluded";
                case SportEnum.Hockey:
                    // Three-outcome odds types count regulation time only, and for them the text
                    // is never consulted.
                    if (OddsType.HasThreeOutcomes(oddsType))
                        return "RegularTime";
                    else
                    {
                        // Both phrases must appear: "Draw No Bet (60 min)" gives RegularTime,
                        // while "Draw No Bet" alone gives OvertimeIncluded.
                        if (info.Contains("draw no bet") && info.Contains("60 min"))
                            return "RegularTime";
                        else
                            return "OvertimeIncluded";
                    }
                // Darts and Snooker are supported but have no case here, so they return "Unknown".
                case SportEnum.Baseball:
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                    return "RegularTime";
            }
            return "Unknown";
        }

        /// <summary>
        /// Tennis is set-based and baseball uses the simple rule; neither the odds type nor the
        /// info text is read.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis) {
                return TennisRuleEnum.SetBased.ToString();
            } else if (sport == SportEnum.Baseball) {
                return BaseballRuleEnum.SimpleRule.ToString();
            } else {
                // Other sports get null.
                return null;
            }
        }
	}
}
