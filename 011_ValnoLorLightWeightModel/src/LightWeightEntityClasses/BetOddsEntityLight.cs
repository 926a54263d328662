/*
 * Links one bet to one odds entry through BetID and OddsID, plus a ColumnIndex and a ReferenceOdds
 * flag, all carried by DataContract and by protobuf tags 1 to 4. The Odds and Bet references have
 * no serialization attributes.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;
using ValnoLor.Common;

namespace ValnoLor.LightWeightModel.LightWeightEntityClasses
{
    [Serializable, DataContract, ProtoContract]
    public class BetOddsEntityLight : EntityLightBase<BetOddsEntityLight>
    {
        private string id;

        [DataField(Constant = true), DataMember]
        [ProtoMember(1)]
        public string BetID { get; set; }

        [DataField(Constant = true), DataMember]
        [ProtoMember(2)]
        public string OddsID { get; set; }

        [DataField(Constant = true), DataMember]
        [ProtoMember(3)]
        public int ColumnIndex { get; set; }

        [DataField, DataMember]
        [ProtoMember(4)]
        public bool ReferenceOdds { get; set; }

        public BetOddsEntityLight()
        {

        }

        public BetOddsEntityLight(BetOddsEntityLight other)
            : base(other)
        {
            //Ignore params
        }

        public override EntityLightBase Clone()
        {
            return new BetOddsEntityLight(this);
        }

        public OddsEntityLight Odds { get; set; }

        public IBetEntityLight Bet { get; set; }

        public override string ID
        {
            // On first read, BetID followed directly by OddsID is passed to MD5.Calculate, and the
            // result is kept in id and returned on every later read.
            get { return id ?? (id = MD5.Calculate(BetID + OddsID)); }
        }
    }
}
