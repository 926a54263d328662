/*
 * Carries string ids and an event type through a JSON round trip. The string constructor parses
 * JSON into a temporary instance and copies every property across. Serialize stamps a new line id
 * onto the instance before writing it out again.
 */
using Newtonsoft.Json;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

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
        
        public AutoSurfData(string input)
        {
            // JSON properties that are missing leave the matching fields null after the copy.
            var o = JsonConvert.DeserializeObject<AutoSurfData>(input);

            BranchId = o.BranchId;
            LeagueId = o.LeagueId;
            MatchId = o.MatchId;
            MeId = o.MeId;
            QaId = o.QaId;

            LineId = o.LineId;
            EventType = o.EventType;
        }

        public string Serialize(string lineId)
        {
            LineId = lineId;

            return JsonConvert.SerializeObject(this);
        }
    }
}
