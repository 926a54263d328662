/*
 * Describes the BetOnline bookmaker in the shared BookmakerBase form: fixed identity strings, one
 * known domain, a Panama time zone, the sports it offers, and per-sport rules for whether overtime
 * counts and how interrupted games are settled. Both rule methods take a sport, an odds type name
 * and a free-text info string. They return a rule name as a string, or "Unknown" or null when no
 * case matches. A static map from sport names as text to SportEnum is exposed through
 * GetSportMapping.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker {

	public class BetOnline : BookmakerBase
	{
	    /// <summary>
	    /// Kept in a field, so every read of KnownDomains returns this same list instance, and a
	    /// caller that changes it changes it for all users of this object.
	    /// </summary>
	    private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
            {
                new DomainInformation {Domain = "www.betonline.ag"}
            };

	    public override BookmakerEnum NameEnum
	    {
	        get { return BookmakerEnum.BetOnline; }
	    }

	    public override string DisplayName
	    {
	        get { return "BetOnline"; }
	    }

	    public override string AffiliateURL
	    {
	        get { return "http://valnolor.com/betonline"; }
	    }

        public override string LoginURL
        {
            get { return "http://www.betonline.ag/sports/"; }
        }

	    public override List<DomainInformation> KnownDomains
	    {
	        get { return _knownDomains; }
	    }

	    public override OlsonTimeZone TimeZone
	    {
            // The Olson name lookup runs on every read; the zone is not cached in this class.
            get { return OlsonTimeZone.GetInstanceFromOlsonName("America/Panama"); }
	    }

	    public override List<SportEnum> SupportedSports
	    {
	        get
	        {
	            // A new list is built on each read, so a caller can modify it without affecting
	            // later reads.
	            return new List<SportEnum>
	                   {
	                       SportEnum.Tennis,
	                       SportEnum.Soccer,
	                       SportEnum.Basketball,
	                       SportEnum.AmericanFootball,
	                       SportEnum.Hockey,
                           SportEnum.Baseball,
	                   };
	        }
	    }

	    public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
	    {
            // Lower-casing makes the "3 way" check case-insensitive; a null info throws here
            // before any sport is examined.
            info = info.ToLower();

	        switch (sport)
	        {
	            case SportEnum.Hockey:
	                // Hockey text marked "3 way" counts regulation only; otherwise the odds type
	                // decides, e.g. "Threeway" gives RegularTime and "Win" gives OvertimeIncluded.
	                if (info.Contains("3 way"))
                        return "RegularTime";
	                else
	                    return oddsType == "Threeway" ? "RegularTime" : "OvertimeIncluded";
                // These sports settle on regular time whatever the odds type or text.
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                case SportEnum.Snooker:
                case SportEnum.Darts:
                case SportEnum.Baseball:
                    return "RegularTime";
                case SportEnum.Basketball:
                case SportEnum.AmericanFootball:
	                return "OvertimeIncluded";
	        }
	        // Sports with no case, such as Cricket, fall through to "Unknown".
	        return "Unknown";
	    }
        
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    // Tennis "Win" markets use the final-set rule; every other tennis odds type is
                    // set-based.
                    return oddsType == "Win" ? TennisRuleEnum.FinalSet.ToString() : TennisRuleEnum.SetBased.ToString();
                case SportEnum.Baseball:
                    // Info is not lower-cased in this method, so the match on "pitchersListed" is
                    // case-sensitive.
                    return info.Contains("pitchersListed") ? BaseballRuleEnum.SimpleRule.ToString() : BaseballRuleEnum.SimpleRuleInning.ToString();
            }
            // Other sports get null rather than a rule name.
            return null;
        }

        /// <summary>
        /// Keys are sport names as text, matched exactly with the default case-sensitive comparer;
        /// "Football" maps to AmericanFootball.
        /// </summary>
        private static readonly Dictionary<string, SportEnum> sportMapping = new Dictionary<string, SportEnum>
        {
            {"Tennis", SportEnum.Tennis},
            {"Soccer", SportEnum.Soccer},
            {"Basketball", SportEnum.Basketball},
            {"Football", SportEnum.AmericanFootball},
            {"Baseball", SportEnum.Baseball},
            {"Hockey", SportEnum.Hockey},
            
        };

        /// <summary>
        /// Returns the shared static dictionary itself, so a caller's changes affect every later
        /// call.
        /// </summary>
        public static Dictionary<string, SportEnum> GetSportMapping()
        {
            return sportMapping;
        }
	}
}
