/*
 * Server-side participant whose ID hashes Sport, Name and Outcome instead of the master fields,
 * cached in its own id field separate from the base class's.
 */
using System;
using ValnoLor.Common;
using System.Runtime.Serialization;
using ProtoBuf;

namespace ValnoLor.LightWeightModel.LightWeightEntityClasses
{
  [Serializable]
  [DataContract]
  [ProtoContract]
	public class ServerParticipantEntityLight : ParticipantEntityLight
	{
		public ServerParticipantEntityLight()
		{
		}

		public ServerParticipantEntityLight(ServerParticipantEntityLight other)
			: base(other)
		{
		}
		
		private string id;

			public override EntityLightBase Clone()
			{
				return new ServerParticipantEntityLight(this);
			}

			public override string ID
			{
				get
				{
					// Cached on first read, so later property edits leave ID unchanged.
					return id ?? (id = MD5.Calculate(Sport + Name + Outcome));
				}
			}
	}
}
