/*
 * Describes a participant whose ID is a hash of master name, master ID and outcome, computed once
 * and cached; ServerParticipantEntityLight is registered as its protobuf subtype.
 */
using System;
using ProtoBuf;
using ValnoLor.Common;
using System.Runtime.Serialization;

namespace ValnoLor.LightWeightModel.LightWeightEntityClasses
{
  [Serializable]
  [DataContract]
  [ProtoContract]
	[ProtoInclude(10, typeof(ServerParticipantEntityLight))]
	public class ParticipantEntityLight : EntityLightBase<ParticipantEntityLight>
	{
    [DataField]
    [DataMember, ProtoMember(1)]
    public string MasterName { get; set; }

    [DataField]
    [DataMember, ProtoMember(2)]
    public int MasterID { get; set; }

    [DataField]
    [DataMember, ProtoMember(3)]
    public string Name { get; set; }

    [DataField]
    [DataMember, ProtoMember(4)]
    public int AliasID { get; set; }

    [DataField]
    [DataMember, ProtoMember(5)]
    public string Outcome { get; set; }

    [DataField]
    [DataMember, ProtoMember(6)]
    public string Sport { get; set; }

		public ParticipantEntityLight()
		{
		}

		public ParticipantEntityLight(ParticipantEntityLight other) : base(other)
		{
		}

		private string id;

			public override EntityLightBase Clone()
			{
				return new ParticipantEntityLight(this);
			}

			public override string ID
			{
				get
				{
					// The hash is kept after the first read, so later edits to these properties
					// leave ID unchanged; a null string concatenates as empty, e.g. MasterName
					// "A", MasterID 7, Outcome null hashes "A7".
					return id ?? (id = MD5.Calculate(MasterName + MasterID.ToString() + Outcome));
				}
			}

			public override string ToString()
			{
				return Name ?? MasterName;
			}
	}
}
