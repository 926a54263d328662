/*
 * Base for removal, modification and addition operations keyed by a string ID and serializable
 * with protobuf or XML; equality uses only the concrete type and ID.
 */
using ProtoBuf;
using System;
using System.Xml.Serialization;

namespace ValnoLor.LightWeightModel.Transport
{
    /// <summary>
    /// Subtype tags 3, 4 and 5 share one field-number space with ID's tag 2, so they must stay
    /// distinct.
    /// </summary>
    [ProtoContract]
    [XmlInclude(typeof(Removal))]
    [XmlInclude(typeof(Modification))]
    [XmlInclude(typeof(Addition))]
    [ProtoInclude(3, typeof(Removal))]
    [ProtoInclude(4, typeof(Modification))]
    [ProtoInclude(5, typeof(Addition))]
    public abstract class DeltaOperation
    {
        /// <summary>
        /// Leaves ID null.
        /// </summary>
        protected DeltaOperation() { }
        protected DeltaOperation(string id)
        {
            if (id == null)
                throw new ArgumentNullException("id");
            ID = id;
        }

        [ProtoMember(2)]
        public string ID { get; private set; }

        public override bool Equals(object obj)
        {
            // Runtime types must match exactly, so a Removal and an Addition both with ID "x" are
            // unequal.
            if (obj is DeltaOperation && GetType() == obj.GetType())
                return Equals(obj as DeltaOperation);
            return false;
        }
        private bool Equals(DeltaOperation other)
        {
            return ID == other.ID;
        }
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }
    }
}
