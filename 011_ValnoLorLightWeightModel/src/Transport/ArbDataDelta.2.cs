using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using System;
using System.Collections;

namespace ValnoLor.LightWeightModel.Transport
{
    /// <summary>
    /// Represents a changeset.
    /// </summary>
    [ProtoContract]
    public class ArbDataDelta
    {
        /// <summary>
        /// The changeset is empty if there are no delta operations.
        /// </summary>
        [ProtoMember(1)]
        public List<DeltaOperation> Operations { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ArbDataDelta">ArbDataDelta</see> class.
        /// </summary>
        public ArbDataDelta()
        {
            // Starts non-null and empty, so AddOperation and the three typed views work without a
            // null check on a freshly built changeset.
            Operations = new List<DeltaOperation>();
        }

        /// <summary>
        /// The list of removals contained in the changeset.
        /// </summary>
        [ProtoIgnore]
        public IEnumerable<Removal> Removals
        {
            // OfType filters lazily, so each enumeration re-reads Operations and reflects
            // operations added after this property was read.
            get { return Operations.OfType<Removal>(); }
        }

        /// <summary>
        /// The list of modifications contained in the changeset.
        /// </summary>
        [ProtoIgnore]
        public IEnumerable<Modification> Modifications
        {
            get { return Operations.OfType<Modification>(); }
        }

        /// <summary>
        /// The list of additions contained in the changeset.
        /// </summary>
        [ProtoIgnore]
        public IEnumerable<Addition> Additions
        {
            get { return Operations.OfType<Addition>(); }
        }

        /// <summary>
        /// Returns a value indicating whether this changeset instance is equal to the specified changeset.
        /// </summary>
        /// <param name="obj">The ArbDataDelta to compare to.</param>
        /// <returns>A value indicating whether the ArbDataDelta instances are equal.</returns>
        public override bool Equals(object obj)
        {
            // Any object that is not an ArbDataDelta, including null, compares unequal.
            var dataDelta = obj as ArbDataDelta;
            if (dataDelta == null)
                return false;

            // Equality is order-sensitive and element-wise: two changesets holding the same
            // operations in a different order are not equal, and two null lists count as equal.
            return Operations == null
                   ? dataDelta.Operations == null
                   : dataDelta.Operations != null && Operations.SequenceEqual(dataDelta.Operations);
        }

        /// <summary>
        /// Returns the hashcode for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer hash code.</returns>
        public override int GetHashCode()
        {
            // Hashes the list reference while Equals compares contents, so two equal changesets
            // can hash differently; keep that in mind before using them as dictionary keys.
            return Operations != null ? Operations.GetHashCode() : 0;
        }

        /// <summary>
        /// Adds a delta operation to the list of operations.
        /// </summary>
        /// <param name="operation">The delta operation to add.</param>
        public void AddOperation(DeltaOperation operation)
        {
            Operations.Add(operation);
        }
    }
}
