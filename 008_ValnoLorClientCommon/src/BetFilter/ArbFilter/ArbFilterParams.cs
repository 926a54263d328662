/*
 * Holds one user's arb and value-bet filter settings and turns some of them into a list of
 * bookmaker rules. The long constructor copies every setting, replaces empty sport, market,
 * game-length and bookmaker selections with full defaults, and then calls CreateFilterRules last,
 * because that method reads the enabled, required, bonus, mixed-rule, same-bookmaker and sharp
 * settings it has just stored. Code that changes those properties afterwards must call
 * CreateFilterRules again for Rules to reflect them. The parameterless constructor sets nothing,
 * so Rules, RequiredBookies and the sets stay null until they are assigned.
 */
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Bookmaker;
using ValnoLor.Calculate.Common;
using ValnoLor.Client.Common.BetFilter.FilterRule;
using ValnoLor.Common.Constants;
using NoMixedRules = ValnoLor.Client.Common.ArbFilterRule.NoMixedRules;
using NoDuplicateBookmaker = ValnoLor.Client.Common.ArbFilterRule.NoDuplicateBookmaker;
using OneBookmakerIsRequired = ValnoLor.Client.Common.ArbFilterRule.OneBookmakerIsRequired;

namespace ValnoLor.Client.Common.BetFilter.ArbFilter
{
    public class ArbFilterParams
    {
        public ArbFilterParams() { }

        /// <summary>
        /// The three string sets and bookmakerSettings must not be null, since their Count or
        /// methods are read at once. IsFreeUser is not among the parameters and stays false.
        /// </summary>
        public ArbFilterParams(bool filtersEnabled, string minReliability, ISet<string> enabledSports, ISet<string> enabledMarkets, ISet<string> enabledGameLengths, ExcludedDataCollection excludedData, bool isAdmin, bool hideArbsOnSameBookmaker, bool hideThreeOutcomes, bool hideSharp, FilterLayEnum layArbs, bool showArbsWithinDays, decimal showArbsWithinDaysValue, bool hideArbsStartingBefore, int hideArbsStartingBeforeValue, bool hideOldArbs, int hideOldArbsMinutes, bool showMiddles, bool showMixedRules, decimal interestingArb, decimal interestingArbMax, decimal minOdds, decimal maxOdds, decimal interestingMiddle, BookmakerSettingCollection bookmakerSettings, decimal minOddsOnRequired, string localTimeZone, string applicationCode, int delaySeconds, int minConfidence)
        {
            FiltersEnabled = filtersEnabled;
            MinReliability = minReliability;
            // An empty selection means "no restriction" rather than "nothing", so it becomes every
            // client sport name; the same pattern follows for bookmakers, markets and game
            // lengths.
            EnabledSports = (enabledSports.Count == 0) ? new HashSet<string>(SportUtil.GetNamesForClient()) : enabledSports;
            EnabledBookies = new HashSet<BookmakerEnum>(bookmakerSettings.GetEnabledAll());
            // With no bookmaker enabled in the settings, every bookmaker name is treated as
            // enabled.
            if (EnabledBookies.Count == 0) EnabledBookies = new HashSet<BookmakerEnum>(Bookmakers.GetNames());
            RequiredBookies = bookmakerSettings.GetRequiredAll();
            EnabledMarkets = (enabledMarkets.Count == 0) ? new HashSet<string>(OddsType.GetNames()) : enabledMarkets;
            // The game-length default is only these two names, not every value a game-length
            // setting can hold.
            EnabledGameLengths = (enabledGameLengths.Count == 0) ? new HashSet<string>() {"RegularTime", "OvertimeIncluded"} : enabledGameLengths;
            BookmakerBonuses = bookmakerSettings.GetBonusSettings();
            ExcludedData = excludedData;
            IsAdmin = isAdmin;
            HideArbsOnSameBookmaker = hideArbsOnSameBookmaker;
            HideThreeOutcomes = hideThreeOutcomes;
            HideArbsBetweenSharpBookmakers = hideSharp;
            LayArbs = layArbs;
            ShowArbsWithinDays = showArbsWithinDays;
            ShowArbsWithinDaysValue = showArbsWithinDaysValue;
            HideArbsStartingBefore = hideArbsStartingBefore;
            HideArbsStartingBeforeValue = hideArbsStartingBeforeValue;
            HideOldArbs = hideOldArbs;
            HideOldArbsMinutes = hideOldArbsMinutes;
            ShowMiddles = showMiddles;
            ShowMixedRules = showMixedRules;
            InterestingArb = interestingArb;
            InterestingArbMax = interestingArbMax;
            MinOdds = minOdds;
            MaxOdds = maxOdds;
            InterestingMiddle = interestingMiddle;
            BookmakerSettings = bookmakerSettings;
            MinOddsOnRequired = minOddsOnRequired;
            LocalTimeZone = localTimeZone;
            ApplicationCode = applicationCode;
            DelaySeconds = delaySeconds;
            MinConfidence = minConfidence;
            // Runs last so every rule sees the final property values set above.
            CreateFilterRules();
        }

        /// <summary>
        /// Rebuilds Rules from scratch on each call; the enabled-bookmaker rule is always first,
        /// and every other rule is added only when its setting asks for it.
        /// </summary>
        public void CreateFilterRules()
        {
            Rules = new List<IBetFilterRule>();
            Rules.Add(new BookmakersMustBeEnabled(EnabledBookies));

            // A required rule is added only when some but not all bookmakers are required. With 3
            // required out of 3 known bookmakers, or with 0 required, no rule is added.
            if (RequiredBookies.Count > 0 && RequiredBookies.Count != Bookmakers.GetNames().Count)
            {
                var requiredBookmakerRule = new OneBookmakerIsRequired(RequiredBookies);
                Rules.Add(requiredBookmakerRule);

            }

            // Collects per-bookmaker minimum odds, but only for enabled bookmakers whose bonus
            // settings exist and are enabled and whose MinOdds is above zero; a MinOdds of 0 adds
            // no entry.
            var bookmakerOnSpecificMinOdds = new Dictionary<BookmakerEnum, decimal>();
            foreach (BookmakerEnum bookie in BookmakerSettings.GetEnabledAll())
            {
                BookmakerSetting bookmakerSetting;
                if (BookmakerSettings.Get(bookie, out bookmakerSetting))
                {
                    if (bookmakerSetting.BonusSettings != null &&
                        bookmakerSetting.BonusSettings.Enabled && bookmakerSetting.MinOdds > 0)
                    {
                        bookmakerOnSpecificMinOdds.Add(bookie, bookmakerSetting.MinOdds);
                    }
                }
            }
            // No MinOddsOnBookmaker rule is added when no bookmaker qualified above.
            if (bookmakerOnSpecificMinOdds.Count > 0)
                Rules.Add(new MinOddsOnBookmaker(bookmakerOnSpecificMinOdds));

            // Mixed rules are blocked by default; the rule is added only when the user has not
            // chosen to show them.
            if (!ShowMixedRules)
                Rules.Add(new NoMixedRules());
            if(HideArbsOnSameBookmaker)
                Rules.Add(new NoDuplicateBookmaker());
            if (HideArbsBetweenSharpBookmakers)
            {
                Rules.Add(new HideBetsBetweenSharpBookmakers());
            }

            // This query is read from BookmakerSettings, not from the BookmakerBonuses property,
            // and is only evaluated when Count() and Select run.
            IEnumerable<KeyValuePair<BookmakerEnum, BookmakerSetting.BonusSetting>> bonusBookmakers = BookmakerSettings.GetBonusSettings().Where(bs => bs.Value.Enabled);
            if(bonusBookmakers.Count() > 0)
                Rules.Add(new OneBookmakerHasBonusEnabled(bonusBookmakers.Select(bs => bs.Key)));
        }


        /// <summary>
        /// Built by CreateFilterRules; null until that method has run.
        /// </summary>
        public List<IBetFilterRule> Rules { get; set; }
        public Dictionary<BookmakerEnum, BookmakerSetting.BonusSetting> BookmakerBonuses { get; set; }
        
        
        public bool FiltersEnabled { get; set; }
        public string MinReliability { get; set; }
        public ISet<string> EnabledSports { get; set; }
        public ISet<BookmakerEnum> EnabledBookies { get; set; }
        public Dictionary<BookmakerEnum, decimal> RequiredBookies { get; set; }
        /// <summary>
        /// Builds a new list of the required bookmaker keys on every read, so callers can test
        /// Count without touching the dictionary.
        /// </summary>
        public List<BookmakerEnum> RequiredBookiesNames
        {
            get { return RequiredBookies.Select(r => r.Key).ToList(); }
        }


        public ISet<string> EnabledMarkets { get; set; }
        public ISet<string> EnabledGameLengths { get; set; }

        public ExcludedDataCollection ExcludedData { get; set; }

        public bool IsAdmin { get; set; }
        /// <summary>
        /// Not set by the long constructor; it stays false unless assigned.
        /// </summary>
        public bool IsFreeUser { get; set; }
        public bool HideArbsOnSameBookmaker { get; set; }
        public bool HideThreeOutcomes { get; set; }
        
        
        public bool HideArbsBetweenSharpBookmakers { get; set; }
        public FilterLayEnum LayArbs { get; set; }
        public bool ShowArbsWithinDays { get; set; }
        public decimal ShowArbsWithinDaysValue { get; set; }
        public bool HideArbsStartingBefore { get; set; }
        public int HideArbsStartingBeforeValue { get; set; }
        public bool HideOldArbs { get; set; }
        public int HideOldArbsMinutes { get; set; }
        public bool ShowMiddles { get; set; }
        public bool ShowMixedRules { get; set; }
        public decimal InterestingArb { get; set; }
        public decimal InterestingArbMax { get; set; }
        
        public decimal MinOdds { get; set; }
        public decimal MaxOdds { get; set; }
        public decimal InterestingMiddle { get; set; }
        
        public BookmakerSettingCollection BookmakerSettings { get; set; }

        public decimal MinOddsOnRequired { get; set; }

        public string LocalTimeZone { get; set; }

        public string ApplicationCode { get; set; }
        public int DelaySeconds { get; set; }
        public int MinConfidence { get; set; }
    }
}
