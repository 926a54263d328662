/*
 * Holds one fixtures response as a list of leagues plus a sport id and a last value, and counts
 * the events and periods across those leagues. The constructor starts Leagues empty, so both
 * counts return 0 when the response carries no league list.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Newtonsoft.Json;
using ValnoLor.Common.Constants;

namespace ValnoLor.Schema.Fixtures.Pinnacle
{
    public class Fixture
    {
        public Fixture()
        {
            Leagues = new List<League>();
        }

        [JsonProperty(PropertyName = "sportId")]
        public int SportId { get; set; }

        [JsonProperty(PropertyName = "last")]
        public long Last { get; set; }

        [JsonProperty(PropertyName = "league")]
        public List<League> Leagues { get; set; }

        /// <summary>
        /// Json.NET honours JsonProperty on this private setter, so a response using the key
        /// "leagues" fills the same Leagues list as one using "league".
        /// </summary>
        [JsonProperty(PropertyName = "leagues")]
        private List<League> Leagues2 //not all responses are the same, hence this method :/
        {
            set { Leagues = value; }
        }

        public SportEnum Sport { get; set; }

        public string InfoFromParsing { get; set; }
        public string Bookmaker { get; set; }

        /// <summary>
        /// Leagues with null Events are skipped rather than throwing; CountPeriods likewise skips
        /// events with null Periods.
        /// </summary>
        public int CountMatches
        {
            get
            {
                return Leagues.Where(l => l.Events != null).Sum(l => l.Events.Count);
            }
        }

        public int CountPeriods
        {
            get
            {
                return Leagues.Where(l => l.Events != null).Sum(l => l.Events.Where(e => e.Periods != null).Sum(e => e.Periods.Count));
            }
        }
    }
}
