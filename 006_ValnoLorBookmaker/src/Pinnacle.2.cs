/*
 * Describes one bookmaker to the shared framework: identity, referral link, its single domain, a
 * rounding step of 0.01, a non-limiting flag, a three-decimal odds format, UTF-8 page encoding and
 * UTC event times. The rule methods map a sport, and for ice hockey the event name and for
 * baseball the info text, onto game-length and interruption codes. The nested AutoSurfData holds
 * the sport, league and event ids needed to reach an event again. It converts to and from JSON
 * text with Json.NET.
 */
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Pinnacle : BookmakerBase
    {
        #region Base members

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Pinnacle; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/pinnacle"; }
        }

        /// <summary>
        /// The same list instance is returned by every KnownDomains call.
        /// </summary>
        readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
                                                    {
                                                        new DomainInformation { Domain = "www.pinnacle.com"},
                                                    };

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override decimal DefaultRounding
        {
            get { return 0.01m; }
        }

        public override bool IsLimiting
        {
            get { return false; }
        }

        public override string OddsFormat
        {
            get { return Format.ODDSFORMAT_3DECIMALS; }
        }

        public override Encoding Encoding
        {
            get { return Encoding.UTF8; }
        }

        public override OlsonTimeZone TimeZone
        {
            // Event times are read as UTC, built from an abbreviation rather than an Olson name.
            get { return OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); }
        }

        #endregion

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                           {
                               SportEnum.Tennis,
                               SportEnum.Soccer,
                               SportEnum.Basketball,
                               SportEnum.Handball,
                               SportEnum.IceHockey,
                               SportEnum.TableTennis,
                               SportEnum.Darts,
                               SportEnum.Volleyball,
                               SportEnum.Baseball
                           };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string eventName)
        {
            // Starts as Unknown and stays so for any sport with no case below. eventName must not
            // be null, or ToLower throws.
            string gameLengthRule = GameLengthRule.Unknown;
            eventName = eventName.ToLower();

            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                case SportEnum.Baseball:
                    gameLengthRule = GameLengthRule.RegularTime;
                    break;

                case SportEnum.Basketball:
                case SportEnum.Handball:
                    gameLengthRule = GameLengthRule.OvertimeIncluded;
                    break;
                case SportEnum.IceHockey:
                    // Only the phrase "ot incl" switches ice hockey to overtime. Example: "NHL OT
                    // Incl" lowered contains it and gives OvertimeIncluded, while "NHL" alone
                    // gives RegularTime.
                    if (eventName.Contains("ot incl"))
                        gameLengthRule = GameLengthRule.OvertimeIncluded;
                    else
                        gameLengthRule = GameLengthRule.RegularTime;
                    break;
                // Volleyball, darts and table tennis are all treated as including overtime.
                case SportEnum.Volleyball:
                case SportEnum.Darts:
                case SportEnum.TableTennis:
                    gameLengthRule = GameLengthRule.OvertimeIncluded;
                    break;
            }
            return gameLengthRule;
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis: return TennisRuleEnum.MustReachCeil.ToString();
                case SportEnum.Baseball:
                    // A null or empty info gives MustFinish and any other text gives
                    // AnyTeamThrows. Unlike GetGameLengthRule, a null argument is accepted here.
                    if (string.IsNullOrEmpty(info)) return BaseballRuleEnum.MustFinish.ToString();
                    return BaseballRuleEnum.AnyTeamThrows.ToString();
            }
            return null;
        }

        public override BookmakerImportanceEnum Importance
        {
            get
            {
                return BookmakerImportanceEnum.Default;
            }
        }


        /// <summary>
        /// Ids needed to return to an event, carried as JSON text.
        /// </summary>
        public class AutoSurfData
        {
            public int SportId { get; set; }

            public int LeagueId { get; set; }

            public int EventId { get; set; }

            /// <summary>
            /// Json.NET uses this public parameterless constructor when it builds the temporary
            /// object inside the string constructor.
            /// </summary>
            public AutoSurfData() { }
            public AutoSurfData(string json)
            {
                // Deserializes into a temporary and copies its three ids, so the new instance
                // holds what was parsed. The text must describe an object: a JSON null yields a
                // null result and the copy throws.
                AutoSurfData result = JsonConvert.DeserializeObject<AutoSurfData>(json);
                SportId = result.SportId;
                LeagueId = result.LeagueId;
                EventId = result.EventId;
            }

            public override string ToString()
            {
                // Writes the three ids as a JSON object that the string constructor reads back, so
                // ToString and new AutoSurfData(text) round-trip.
                return JsonConvert.SerializeObject(this);
            }
        }
    }
}
