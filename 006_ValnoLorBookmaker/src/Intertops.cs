/*
 * Configures a bookmaker whose display name differs from its enum name, with UTC time, Latin-1
 * encoding and six supported sports. The length lookup lower-cases the event name and treats only
 * NHL hockey as including overtime. Every other supported sport maps to regular time. The
 * interruption lookup voids tennis and decides baseball by whether the info text is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;

namespace ValnoLor.Bookmaker
{
    public class Intertops : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation { Domain = "everygame.eu" },
        };

        public override BookmakerEnum NameEnum { get { return BookmakerEnum.Intertops; } }
	/// <summary>
	/// Overrides only the display name; NameEnum keeps the Intertops value.
	/// </summary>
	public override string DisplayName { get { return "Everygame"; } }
        public override string AffiliateURL { get { return "https://www.valnolor.com/everygame"; } }
        public override bool AffiliateDeal { get { return true; } }
        public override List<DomainInformation> KnownDomains { get { return this._knownDomains; } }
        public override TZ4Net.OlsonTimeZone TimeZone { get { return TZ4Net.OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); } }
        public override System.Text.Encoding Encoding { get { return System.Text.Encoding.GetEncoding("ISO-8859-1"); }}
        
        public override List<SportEnum> SupportedSports 
        { 
            get 
            { 
                return new List<SportEnum> 
                    { 
                        SportEnum.Basketball, 
                        SportEnum.Football, 
                        SportEnum.Tennis, 
                        SportEnum.Hockey, 
                        SportEnum.MMA,
                        SportEnum.Baseball
                    }; 
            } 
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string eventName) 
        {
            // Lower-casing first makes the "nhl" check case-insensitive. It also means a null
            // eventName throws before any sport is examined.
            eventName = eventName.ToLower();
            switch (sport)
            {
                case SportEnum.Tennis: 
                case SportEnum.Football: 
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.MMA:
                case SportEnum.Basketball: 
                case SportEnum.Baseball: return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Hockey:
                    // Example: "NHL - Regular Season" becomes "nhl - regular season" and yields
                    // OvertimeIncluded, while "KHL Cup" yields RegularTime.
                    if (eventName.Contains("nhl"))
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    else
                        return GameLengthRuleEnum.RegularTime.ToString();
                default: return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis) return TennisRuleEnum.Void.ToString();
            else if (sport == SportEnum.Baseball)
            {
                // Only the exact empty string gives RunOfTheGame. Any other text gives NoAction,
                // and so does null, since null is not equal to "".
                if (info != "")
                    return BaseballRuleEnum.NoAction.ToString();
                else
                    return BaseballRuleEnum.RunOfTheGame.ToString();
            }
            else return null;
        }
    }
}
