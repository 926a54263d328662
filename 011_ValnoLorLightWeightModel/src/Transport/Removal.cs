/*
 * Describes a delta operation that deletes the entity with the inherited ID and carries no other
 * data.
 */
using ProtoBuf;

namespace ValnoLor.LightWeightModel.Transport
{
    [ProtoContract]
    public class Removal : DeltaOperation
    {
        protected Removal()
        {
        }

        public Removal(string id)
            : base(id)
        {
        }
    }
}
