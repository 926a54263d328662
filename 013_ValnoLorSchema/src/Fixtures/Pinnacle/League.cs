/*
 * Models a league as read from JSON, with its id, name, events and offering counts, plus a flag
 * derived from the home team type.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ValnoLor.Schema.Fixtures.Pinnacle
{
    public class League
    {
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }
        public string Name { get; set; }
        [JsonProperty(PropertyName = "events")]
        public List<Event> Events { get; set; }
        public string homeTeamType { get; set; }
        public bool hasOfferings { get; set; }
        public string container { get; set; }
        public bool allowRoundRobins { get; set; }
        public int leagueSpecialsCount { get; set; }
        public int eventSpecialsCount { get; set; }
        public int eventCount { get; set; }

        /// <summary>
        /// True only when homeTeamType is exactly "Team2"; any other value, including null, gives
        /// false.
        /// </summary>
        public bool ParticipantsReversed
        {
            get
            {
                return homeTeamType == "Team2";
            }
        }
    }
}
