/*
 * Records that a participant takes part in a match at a given Index. All three keys are carried by
 * DataContract and by protobuf tags 1 to 3, and the ID is derived from them.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;
using ValnoLor.Common;

namespace ValnoLor.LightWeightModel.LightWeightEntityClasses
{
    [Serializable, DataContract,ProtoContract]
    public class MatchParticipantEntityLight : EntityLightBase<MatchParticipantEntityLight>
    {
        private string id;

        [DataField(Constant = true), DataMember]
        [ProtoMember(1)]
        public string MatchID { get; set; }

        [DataField(Constant = true), DataMember]
        [ProtoMember(2)]
        public string ParticipantID { get; set; }

        [DataField(Constant = true), DataMember]
        [ProtoMember(3)]
        public int Index { get; set; }
        
        public MatchParticipantEntityLight()
        {
            
        }

        public MatchParticipantEntityLight(MatchParticipantEntityLight other) : base(other)
        {
            //Ignore params
        }

        public override EntityLightBase Clone()
        {
            return new MatchParticipantEntityLight(this);
        }

        public override string ID
        {
            // On first read, MatchID, ParticipantID and Index are joined as text and passed to
            // MD5.Calculate. For example, "m1", "p7" and 2 give "m1p72". The result is cached in
            // id.
            get { return id ?? (id = MD5.Calculate(MatchID + ParticipantID + Index)); }
        }
    }
}
