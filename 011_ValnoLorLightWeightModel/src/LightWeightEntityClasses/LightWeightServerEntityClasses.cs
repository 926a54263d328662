/*
 * Adds server-side properties to the match and odds entities; because they are marked DataField
 * and ProtoMember, they take part in the reflected field handling and in protobuf serialization.
 * ServerOddsEntityLight can be built as a copy of another server odds object or filled field by
 * field from any OddsEntityLight.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using ProtoBuf;

namespace ValnoLor.LightWeightModel.LightWeightEntityClasses
{
    [Serializable]
    [DataContract]
    [ProtoContract]
    public class ServerMatchEntityLight : MatchEntityLight
    {
        public ServerMatchEntityLight()
            : base()
        {
        }


        public ServerMatchEntityLight(ServerMatchEntityLight other)
            : base(other) { }

        [DataMember]
        [DataField]
        [ProtoMember(1)]
        public string CustomData { get; set; }
    }

    [Serializable]
    [DataContract]
    [ProtoContract]
    public class ServerOddsEntityLight : OddsEntityLight
    {
        /// <summary>
        /// These ProtoMember numbers identify the properties within this subclass in protobuf data,
        /// so they must stay unique here and unchanged.
        /// </summary>
        [DataField]
        [DataMember]
        [ProtoMember(1)]
        public string Participant1Info { get; set; }

        [DataField]
        [DataMember]
        [ProtoMember(2)]
        public string Participant2Info { get; set; }

        [DataField]
        [DataMember]
        [ProtoMember(3)]
        public string WebRequestId { get; set; }

        [DataField]
        [DataMember]
        [ProtoMember(4)]
        public string CustomData { get; set; }

        [DataField]
        [DataMember]
        [ProtoMember(5)]
        public DateTime Created { get; set; }

        [DataField]
        [DataMember]
        [ProtoMember(6)]
        public string Participant1Normalized { get; set; }

        [DataField]
        [DataMember]
        [ProtoMember(7)]
        public string Participant2Normalized { get; set; }

        public ServerOddsEntityLight()
            : base()
        {
        }

        /// <summary>
        /// The base constructor copies the inherited data first, then the seven server properties
        /// are copied one by one.
        /// </summary>
        public ServerOddsEntityLight(ServerOddsEntityLight other)
            : base(other)
        {
            Participant1Info = other.Participant1Info;
            Participant2Info = other.Participant2Info;
            WebRequestId = other.WebRequestId;
            CustomData = other.CustomData;
            Created = other.Created;
            Participant1Normalized = other.Participant1Normalized;
            Participant2Normalized = other.Participant2Normalized;
        }

        /// <summary>
        /// Copies each of oe's fields by index into a new object, so it relies on each index naming
        /// the same property in both types; properties not reached by those indexes keep their
        /// default values.
        /// </summary>
        public static ServerOddsEntityLight FromOddsEntityLight(OddsEntityLight oe)
        {
            var soe = new ServerOddsEntityLight();
            foreach (var f in oe.Fields)
            {
                soe.SetField(f.Index, oe.GetField(f.Index));
            }

            return soe;
        }
    }

}
