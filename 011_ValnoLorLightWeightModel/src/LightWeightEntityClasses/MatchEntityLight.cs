using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ProtoBuf;

namespace ValnoLor.LightWeightModel.LightWeightEntityClasses
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// Tag 25 is reserved for the ServerMatchEntityLight subtype and must not be reused by a
    /// member. Participants, Arbs and Odds have no ProtoMember, so they are not part of the
    /// protobuf payload.
    /// </summary>
    [Serializable]
    [DataContract]
    [ProtoContract]
    [ProtoInclude(25, typeof(ServerMatchEntityLight))]
    public class MatchEntityLight : EntityLightBase<MatchEntityLight>, IMatchEntity
    {
        /// <summary>
        /// All unique participant names from the bookie in this match.
        /// </summary>
        public List<string> UniqueParticipantNames
        {
            get
            {
                // When odds exist, only the bookie's original names are used and the participant
                // names are ignored. Distinct uses default string equality, so names differing
                // only in case stay separate.
                var listQ = new List<string>();
                if (Odds.Count > 0)
                {
                    listQ.AddRange(from o in Odds select o.Participant1Original);
                    listQ.AddRange(from o in Odds select o.Participant2Original);
                }
                else
                {
                    listQ.Add(Participant1.Name);
                    listQ.Add(Participant2.Name);
                }

                return listQ.Distinct().ToList();
            }
        }

        /// <summary>
        /// Is the supplied match reversed compared to this one?
        /// </summary>
        public bool IsReversed(MatchEntityLight referenceMatch)
        {
            // True when the reference lists the same master IDs in the opposite order. For
            // example, this "12~34" matches a reference whose forward string is "34~12".
            return GetMasterIdString(false) == referenceMatch.GetMasterIdString(true);            
        }

        /// <summary>
        /// Returns the earliest (i.e. minimum) LastBetDate of the odds.
        /// </summary>
        public DateTime GetEarliestLastBetDate()
        {
            // Enumerable.Min on DateTime throws InvalidOperationException when Odds is empty. The
            // same applies to Max below.
            return this.Odds.Min(odds => odds.LastBetDate);
        }

        /// <summary>
        /// Returns the latest (i.e. maximum) LastBetDate of the odds.
        /// </summary>
        public DateTime GetLatestLastBetDate()
        {
            return this.Odds.Max(odds => odds.LastBetDate);
        }

        public void Reverse()
        {
            // Reversed is toggled before the checks. If a NotImplementedException is thrown,
            // Reversed stays toggled while participants, odds and history are left unchanged.
            Reversed = !Reversed;

            // Only two-participant matches with winner or money-line style outcomes are handled.
            // Fewer than two participants fails at the swap below.
            if (Participants.Count() > 2) throw new NotImplementedException();
            if (Odds.Any(o => o.Outcome != OutcomeEnum.MatchWinner_1.ToString() && o.Outcome != OutcomeEnum.MatchWinner_2.ToString()
                && o.Outcome != OutcomeEnum.MoneyLine_1.ToString() && o.Outcome != OutcomeEnum.MoneyLine_2.ToString()
                && o.Outcome != OutcomeEnum.ToWinTheSet_1.ToString())) throw new NotImplementedException();

            var tmp = Participants[0];
            Participants[0] = Participants[1];
            Participants[1] = tmp;

            Odds.ForEach(o => o.Reverse());

            // Both lists are collected before any outcome is rewritten. Rewriting in one pass
            // would turn an entry changed to _2 back into _1. Only MatchWinner history entries are
            // swapped.
            var list1 = History.Where(o => o.Outcome == OutcomeEnum.MatchWinner_1.ToString()).ToList();
            var list2 = History.Where(o => o.Outcome == OutcomeEnum.MatchWinner_2.ToString()).ToList();

            list1.ForEach(o => o.Outcome = OutcomeEnum.MatchWinner_2.ToString());
            list2.ForEach(o => o.Outcome = OutcomeEnum.MatchWinner_1.ToString());
        }

        public string GetMasterIdString(bool reverse)
        {
            // FirstOrDefault returns null on an empty list, so the MasterID access throws. With a
            // single participant both IDs are the same. For example, IDs 12 and 34 give "12~34",
            // or "34~12" when reverse is true.
            var matchMasterId1 = Participants.FirstOrDefault().MasterID;
            var matchMasterId2 = Participants.LastOrDefault().MasterID;

            return string.Format(reverse ? "{1}~{0}" : "{0}~{1}", matchMasterId1, matchMasterId2);
        }

        public override string ToString()
        {
            return string.Format("{0} - {1} vs {2}", this.EventName, Participant1.MasterName, Participant2.MasterName);
        }

        /// <summary>
        /// Is the match ID invalid
        /// </summary>
        public bool InvalidMatchID { get; set; }

        /// <summary>
        /// The inverse of InvalidMatchID.
        /// </summary>
        public bool ValidMatchID { get { return !InvalidMatchID; } }

        /// <summary>
        /// Returns the Match ID from the backend
        /// </summary>
        public static string CreateMatchId(MatchEntityLight match)
        {
            // Hashes the event ID, the sorted master IDs and the sport-formatted last bet date.
            var source = GetMatchIdString(match);

            return MD5.Calculate(source);
        }

        private static string GetMatchIdString(MatchEntityLight match)
        {
            // Sorting makes the ID independent of participant order, so Reverse does not change
            // it. For example, event 42 with IDs 17 and 5 gives "42517" followed by the date.
            var masterIds = match.Participants.Select(p => p.MasterID).OrderBy(id => id).ToList();
            var sport = SportUtil.Parse(match.Sport);
            // The date precision comes from the sport's format, as in the arb ID. Sport must be a
            // value SportUtil.Parse accepts.
            var lastBetDateString = match.LastBetDate.ToString(Format.GetDateFormatForSport(sport));
            var sourceBuilder = new System.Text.StringBuilder(200);
            sourceBuilder.Append(match.EventID);
            foreach (var id in masterIds) sourceBuilder.Append(id);
            sourceBuilder.Append(lastBetDateString);
            var source = sourceBuilder.ToString();

            return source;
        }
        
        
        /// <summary>
        /// Unique Identifier of match.
        /// </summary>
        [DataField(Constant = true)]
        [DataMember]
        [ProtoMember(1)]
        public int EventID { get; set; }

        /// <summary>
        /// The unique id.
        /// </summary>
        [DataField(Constant = true)]
        [DataMember]
        [ProtoMember(3)]
        public string MatchID { get; set; }

        /// <summary>
        /// Created
        /// </summary>
        [DataField]
        [DataMember]
        [ProtoMember(4)]
        public DateTime Created { get; set; }

        /// <summary>
        /// Date for last update.
        /// </summary>
        [DataField]
        [DataMember]
        [ProtoMember(5)]
        public DateTime Updated { get; set; }

        /// <summary>
        /// The event name.
        /// </summary>
        [DataField]
        [DataMember]
        [ProtoMember(6)]
        public string EventName { get; set; }

        /// <summary>
        /// The type of sport.
        /// </summary>
        [DataField(Constant = true)]
        [DataMember]
        [ProtoMember(7)]
        public string Sport { get; set; }

        /// <summary>
        /// Is the match reversed from the reference bookie.
        /// </summary>
        [DataMember]
        [ProtoMember(8)]
        public bool Reversed { get; set; }

        /// <summary>
        /// The id the bookmaker has on the match.
        /// </summary>
        [DataField]
        [DataMember]
        [ProtoMember(9)]
        public string BookmakerMatchId { get; set; }

        /// <summary>
        /// Primary key of bookie match, basically the url-id.
        /// </summary>
        [DataField]
        [DataMember]
        [ProtoMember(10)]
        public int EventIdBookie { get; set; }

        /// <summary>
        /// Name of event used by bookie.
        /// </summary>
        [DataField]
        [DataMember]
        [ProtoMember(11)]
        public string EventNameBookie { get; set; }

        /// <summary>
        /// Last bet date for the bookie on the event.
        /// </summary>
        [DataMember]
        [ProtoMember(12)]
        public DateTime LastBetDate { get; set; }

        /// <summary>
        /// Timestamp supplied by the bookie.
        /// </summary>
        [DataMember]
        [ProtoMember(15)]
        public DateTime TimeStamp { get; set; }

        /// <summary>
        /// The bookmaker having this match.
        /// </summary>
        [DataMember]
        [ProtoMember(13)]
        public string Bookmaker { get; set; }

        /// <summary>
        /// The two participants involved.
        /// </summary>
        [DataMember]
        public List<ParticipantEntityLight> Participants { get; set; }

        /// <summary>
        /// All the arbs that has been generated for this match.
        /// </summary>
        [DataMember]
        public List<ArbEntityLight> Arbs { get; set; }

        /// <summary>
        /// All the odds for this match.
        /// </summary>
        [DataMember]
        public List<OddsEntityLight> Odds { get; set; }

        /// <summary>
        /// Gets all the odds as server odds.
        /// </summary>
        public List<ServerOddsEntityLight> ServerOdds
        {
            // Returns a new list and the setter does nothing. Cast throws InvalidCastException if
            // any odds entry is not a ServerOddsEntityLight.
            get { return Odds.Cast<ServerOddsEntityLight>().ToList(); }
            set { }
        }

        /// <summary>
        /// Middle history
        /// </summary>
        [DataMember]
        [ProtoMember(14)]
        public List<HistoryEntityLight> History { get; set; }

        /// <summary>
        /// Tier of event.
        /// </summary>
        [DataField(HashIgnore = true)]
        [DataMember]
        [ProtoMember(16)]
        public int EventTier { get; set; }

        /// <summary>
        /// Fixture id.
        /// </summary>
        [DataField]
        [DataMember]
        [ProtoMember(17)]
        public string FixtureId { get; set; }

        /// <summary>
        /// Was matching towards reference bookmaker.
        /// </summary>
        [DataField(HashIgnore = true)]
        [DataMember]
        [ProtoMember(18)]
        public bool ReversedTowardsReferenceBookmaker { get; set; }

        /// <summary>
        /// Dictionary of fixture ids
        /// </summary>
        [DataMember, ProtoMember(19)] public Dictionary<string, string> FixtureIds { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Starts every collection empty, so members such as UniqueParticipantNames and Reverse do
        /// not hit null lists.
        /// </summary>
        public MatchEntityLight()
        {
            Arbs = new List<ArbEntityLight>();
            Participants = new List<ParticipantEntityLight>();
            Odds = new List<OddsEntityLight>();
            History = new List<HistoryEntityLight>();
        }
        
        /// <summary>
        /// Copy constructor.
        /// </summary>
        public MatchEntityLight(MatchEntityLight other) : base(other)
        {
            // Any collection the base copy leaves null is replaced with an empty list, matching
            // the parameterless constructor.
            if (Participants == null) Participants = new List<ParticipantEntityLight>();
            if (Arbs == null) Arbs = new List<ArbEntityLight>();
            if (Odds == null) Odds = new List<OddsEntityLight>();
            if (History == null) History = new List<HistoryEntityLight>();
        }

        public override EntityLightBase Clone()
        {
            return new MatchEntityLight(this);
        }

        public override string ID
        {
            get { return MatchID; }
        }

        public ParticipantEntityLight Participant1
        {
            // Returns null only when the list itself is null. ElementAt throws when there are too
            // few participants, and the same applies to Participant2.
            get { return Participants != null ? Participants.ElementAt(0) : null; }
        }

        public ParticipantEntityLight Participant2
        {
            get { return Participants != null ? Participants.ElementAt(1) : null; }
        }
    }
}
