/*
 * Describes one history record of a match as a serializable entity, with its identity taken from
 * MatchID and its text form from Happening.
 */
using System;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ProtoBuf;
using System.Runtime.Serialization;

namespace ValnoLor.LightWeightModel.LightWeightEntityClasses
{
  [Serializable]
  [DataContract]
  [ProtoContract]
	public class HistoryEntityLight : EntityLightBase<HistoryEntityLight>
	{
    /// <summary>
    /// Only MatchID is marked Constant; the ProtoMember numbers 1 to 8 fix each property's protobuf
    /// tag, so renumbering them breaks reading data already serialized.
    /// </summary>
    [DataField(Constant=true)]
    [DataMember, ProtoMember(1)]
    public string MatchID { get; set; }

    [DataField]
    [DataMember, ProtoMember(2)]
    public DateTime Created { get; set; }

    [DataField]
    [DataMember, ProtoMember(3)]
    public string GameTime { get; set; }

    [DataField]
    [DataMember, ProtoMember(4)]
    public string Bookmaker { get; set; }

    [DataField]
    [DataMember, ProtoMember(5)]
    public HistoryTypeEnum Type { get; set; }

    [DataField]
    [DataMember, ProtoMember(6)]
    public string Participant { get; set; }

    [DataField]
    [DataMember, ProtoMember(7)]
    public string Outcome { get; set; }

    [DataField]
    [DataMember, ProtoMember(8)]
    public string Happening { get; set; }

		public HistoryEntityLight()
		{
		}

		public HistoryEntityLight(HistoryEntityLight other) : base(other)
		{
		}

			public override EntityLightBase Clone()
			{
				return new HistoryEntityLight(this);
			}

			public override string ID
			{
				get
				{
					// Records of the same match share one ID, since no other property takes part.
					return MatchID;
				}
			}

			public override string ToString()
			{
				// Returns null when Happening was never set.
				return Happening;
			}
	}
}
