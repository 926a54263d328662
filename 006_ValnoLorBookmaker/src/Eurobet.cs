/*
 * Configures one bookmaker on BookmakerBase with one known domain, a London time zone and six
 * supported sports. The game-length lookup decides overtime for basketball and hockey by matching
 * league names inside the event name. The interruption lookup looks for a starting-pitcher clause
 * in baseball market text. Results are enum names as strings, and sports without an interruption
 * rule get null.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class Eurobet : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation { Domain = "sports.eurobet.com" },
        };

        public override BookmakerEnum NameEnum { get { return BookmakerEnum.Eurobet; } }
        public override string AffiliateURL { get { return "http://affiliates.galacoral.com/processing/clickthrgh.asp?btag=a_1707b_44"; } }
        public override List<DomainInformation> KnownDomains { get { return this._knownDomains; } }
        public override TZ4Net.OlsonTimeZone TimeZone { get { return TZ4Net.OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); } }
        public override List<SportEnum> SupportedSports 
        { 
            get 
            { 
                // A new list is built on each read, so a caller that changes it does not affect
                // later reads.
                return new List<SportEnum> 
                    { 
                        SportEnum.Tennis, 
                        SportEnum.Football, 
                        SportEnum.Basketball, 
                        SportEnum.MMA, 
                        SportEnum.Hockey,
                        SportEnum.Baseball
                    }; 
            } 
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string eventName) 
        {
            string result;
            switch (sport)
            {
                case SportEnum.MMA: result = GameLengthRuleEnum.OvertimeIncluded.ToString(); break;
                case SportEnum.Basketball: 
                    // The league tokens match without regard to case: an event name such as "NBA
                    // Regular Season" contains "nba" and yields OvertimeIncluded, while a name
                    // with neither token yields RegularTime.
                    if (StringHelper.ContainsAnyCaseInsensitive(eventName, new [] {"nba", "ncaa"}))
                    {
                        result = GameLengthRuleEnum.OvertimeIncluded.ToString();
                    }
                    else
                    {
                        result = GameLengthRuleEnum.RegularTime.ToString();
                    }
                    break;
                case SportEnum.Hockey: 
                    // Hockey follows the same pattern, with only "nhl" selecting overtime
                    // included.
                    if (StringHelper.ContainsAnyCaseInsensitive(eventName, new[] { "nhl" }))
                    {
                        result = GameLengthRuleEnum.OvertimeIncluded.ToString();
                    }
                    else
                    {
                        result = GameLengthRuleEnum.RegularTime.ToString();
                    }
                    break;
                case SportEnum.Football: 
                case SportEnum.Tennis:
                // Rugby and Volleyball get a rule here even though they are absent from
                // SupportedSports.
                case SportEnum.Rugby:
                case SportEnum.Volleyball:
                case SportEnum.Baseball: result = GameLengthRuleEnum.RegularTime.ToString(); break;
                default: result = GameLengthRuleEnum.Unknown.ToString(); break;
            }
            return result;
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
	            case SportEnum.Tennis:
		            return TennisRuleEnum.Continue.ToString();
                case SportEnum.Baseball:
                    // info is lower-cased before the search, so it must not be null for baseball.
                    // Text naming a scheduled starting pitcher gives NoAction, and anything else
                    // gives RunOfTheGame.
                    if (info.ToLower().Contains("scheduled starting pitcher"))
                        return BaseballRuleEnum.NoAction.ToString();
                    return BaseballRuleEnum.RunOfTheGame.ToString();
                default: return null;
            }
        }
    } 
}
