/*
 * Carries a bundle of string ids (branch, league, match, event type and others) as JSON. The
 * string constructor rebuilds an instance from JSON text, and Serialize writes it back after
 * setting LineId.
 */
using Newtonsoft.Json;

namespace ValnoLor.Bookmaker.OddsProvider.SBTech
{
    public class AutoSurfData
    {
        public string BranchId { get; set; }
        public string LeagueId { get; set; }

        public string MatchId { get; set; }

        public string MeId { get; set; }

        public string QaId { get; set; }

        public string LineId { get; set; }

        public string EventType { get; set; }

        public AutoSurfData() { }

        /// <summary>
        /// Deserializes into a temporary instance, then copies all seven properties across.
        /// Malformed JSON makes JsonConvert throw, and missing keys leave properties null.
        /// </summary>
        public AutoSurfData(string input)
        {
            var input2 = JsonConvert.DeserializeObject<AutoSurfData>(input);
            BranchId = input2.BranchId;
            LeagueId = input2.LeagueId;
            MatchId = input2.MatchId;
            MeId = input2.MeId;
            QaId = input2.QaId;
            LineId = input2.LineId;
            EventType = input2.EventType;
        }

        /// <summary>
        /// Changes LineId on this instance, so the new value remains after the call.
        /// </summary>
        public string Serialize(string lineId)
        {
            LineId = lineId; // Since we can't re-initialize the class when we code the data, set it here
            return JsonConvert.SerializeObject(this);
        }
    }
}
