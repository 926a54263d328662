/*
 * Serves as the base type for the three delta operations and holds the ID of the entity each one
 * targets. The ProtoInclude and XmlInclude attributes let the serializers recreate the right
 * subclass, and the extension methods filter an operation list down to one kind.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using ProtoBuf;
using System.Xml.Serialization;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.LightWeightModel.Transport
{
    /// <summary>
    /// Tags 3 to 5 identify the subclass on the wire and stay clear of member 2 (ID); each subclass
    /// numbers its own data separately.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(3, typeof(Removal))]
    [ProtoInclude(4, typeof(Modification))]
    [ProtoInclude(5, typeof(Addition))]
    [XmlInclude(typeof(Removal))]
    [XmlInclude(typeof(Modification))]
    [XmlInclude(typeof(Addition))]
    public abstract class DeltaOperation
    {
        protected DeltaOperation()
        {
        }

        protected DeltaOperation(string id)
        {
            // Null is rejected so GetHashCode can call ID.GetHashCode on instances built this way.
            if (id == null)
                throw new ArgumentNullException("id");

            this.ID = id;
        }

        [ProtoMember(2)]
        public string ID { get; private set; }

        public override bool Equals(object obj)
        {
            // The exact runtime type must match, so a Removal and an Addition for the same ID are
            // not equal.
            if (obj is DeltaOperation && this.GetType() == obj.GetType())
                return this.Equals(obj as DeltaOperation);
            else
                return false;
        }
        private bool Equals(DeltaOperation other)
        {
            return (this.ID == other.ID);
        }
        public override int GetHashCode()
        {
            return this.ID.GetHashCode();
        }
    }

    public static class DeltaOperationExtensions
    {
        /// <summary>
        /// These are lazy OfType filters, so each enumeration rescans the source.
        /// </summary>
        public static IEnumerable<Removal> Removals(this IEnumerable<DeltaOperation> source)
        {
            return source.OfType<Removal>();
        }

        public static IEnumerable<Modification> Modifications(this IEnumerable<DeltaOperation> source)
        {
            return source.OfType<Modification>();
        }

        public static IEnumerable<Addition> Additions(this IEnumerable<DeltaOperation> source)
        {
            return source.OfType<Addition>();
        }
    }
}
