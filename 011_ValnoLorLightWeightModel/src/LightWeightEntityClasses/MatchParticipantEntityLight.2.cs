/*
 * A light entity linking a participant to a match at a given position. MatchID, ParticipantID and
 * Index are its serialized members, for protobuf (tags 1 to 3) and data-contract use, and all
 * three are marked as constant data fields. Its ID is a cached MD5 hash built from those three
 * values.
 */
using System;
using ValnoLor.Schema;
using ValnoLor.Common;
using ProtoBuf;
using System.Runtime.Serialization;

namespace ValnoLor.LightWeightModel.LightWeightEntityClasses
{
    [Serializable]
    [DataContract]
    [ProtoContract]
    public class MatchParticipantEntityLight : EntityLightBase<MatchParticipantEntityLight>
    {
        #region Private fields

        /// <summary>
        /// Holds the cached hash for the ID getter. It stays null until ID is first read, and none
        /// of the setters below reset it.
        /// </summary>
        private string id;

        private String _matchID;

        private String _participantID;

        private Int32 _index;
        #endregion

        #region Public Properties


        [ProtoMember(1)]
        [DataField(Constant = true)]
        [DataMember]
        public String MatchID
        {
            get { return _matchID; }
            set { _matchID = value; }
        }

        [DataField(Constant = true)]
        [ProtoMember(2)]
        [DataMember]
        public String ParticipantID
        {
            get { return _participantID; }
            set { _participantID = value; }
        }


        [ProtoMember(3)]
        [DataMember]
        [DataField(Constant = true)]
        public Int32 Index
        {
            get { return _index; }
            set { _index = value; }
        }
        #endregion

        #region Constructors

        public MatchParticipantEntityLight() { }
     

        public MatchParticipantEntityLight(MatchParticipantEntityLight other)
            : base(other)
        {
        }

        #endregion

        #region Overrides

        public override EntityLightBase Clone()
        {
            // Cloning goes through the copy constructor, so the clone holds whatever the base copy
            // constructor carries over.
            return new MatchParticipantEntityLight(this);
        }

        public override string ID
        {
            // Hashes the joined string of MatchID, ParticipantID and Index. For example, "M1",
            // "P7" and 2 give the string "M1P72", and a null part joins as empty. The result is
            // stored in id, so changing a property after the first read does not change the ID.
            get { return id ?? (id = MD5.Calculate(MatchID + ParticipantID + Index)); }
        }

        #endregion
    }
}
