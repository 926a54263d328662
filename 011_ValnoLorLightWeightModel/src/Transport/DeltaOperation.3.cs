using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.LightWeightModel.Transport
{
    /// <summary>
    /// Represents a delta operation.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(1, typeof(Removal))]
    [ProtoInclude(2, typeof(Modification))]
    [ProtoInclude(3, typeof(Addition))]
    public abstract class DeltaOperation
    {
        /// <summary>
        /// Gets the ID.
        /// </summary>
        [ProtoMember(4)]
        public string ID { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeltaOperation">DeltaOperation</see> class.
        /// </summary>
        /// <param name="id">The ID.</param>
        protected DeltaOperation(string id)
        {
            // Every concrete operation passes its ID through here, so a null ID is rejected for
            // all three subtypes at construction.
            if (id == null)
                throw new ArgumentNullException("id");

            // The setter is private; only this constructor and protobuf-net deserialization assign
            // ID.
            ID = id;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeltaOperation">DeltaOperation</see> class.
        /// (used by Protobuf-net)
        /// </summary>
        // ReSharper disable UnusedMember.Local
        protected DeltaOperation()
        // ReSharper restore UnusedMember.Local
        {
        }
    }

    /// <summary>
    /// Represents a removal delta operation.
    /// </summary>
    [ProtoContract]
    public class Removal : DeltaOperation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Removal">Removal</see> class.
        /// </summary>
        /// <param name="id">The ID.</param>
        public Removal(string id)
            : base(id)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Removal">Removal</see> class.
        /// (used by Protobuf-net)
        /// </summary>
        // ReSharper disable UnusedMember.Local
        private Removal()
        // ReSharper restore UnusedMember.Local
        {
        }

        /// <summary>
        /// Returns a value indicating whether this instance is equal to a specified object.
        /// </summary>
        /// <param name="obj">The object to compare to.</param>
        /// <returns>A value indicating equality.</returns>
        public override bool Equals(object obj)
        {
            var removal = obj as Removal;
            // Only the ID is compared, so a Removal never equals a Modification or Addition with
            // the same ID because the cast yields null.
            return removal != null && removal.ID == ID;
        }

        /// <summary>
        /// Returns the hashcode for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer hash code.</returns>
        public override int GetHashCode()
        {
            // Throws on a null ID, which can only arise on an instance deserialized without field
            // 4.
            return ID.GetHashCode();
        }
    }

    /// <summary>
    /// Represents a modification delta operation.
    /// </summary>
    [ProtoContract]
    public class Modification : DeltaOperation
    {
        /// <summary>
        /// Gets the new values of the modification.
        /// </summary>
        [ProtoMember(1)]
        public NamedValue[] NewValues { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Modification">Modification</see> class.
        /// </summary>
        /// <param name="id">The ID.</param>
        /// <param name="newValues">The new values.</param>
        public Modification(string id, IEnumerable<NamedValue> newValues)
            : base(id)
        {
            // A null sequence is rejected before Any is called on it, since Any would throw a
            // different exception type.
            if (newValues == null)
                throw new ArgumentNullException("newValues");
            // Each element is checked before copying, so NewValues never holds a null entry when
            // built through this constructor.
            if (newValues.Any(nv => nv == null))
                throw new ArgumentNullException("newValues", "No value can be null.");

            // Copies into a fresh array so later changes to the caller's sequence do not alter
            // this modification; note the sequence is enumerated twice, once here and once by Any.
            NewValues = newValues.ToArray();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Modification">Modification</see> class.
        /// (used by Protobuf-net)
        /// </summary>
#pragma warning disable 169
        // ReSharper disable UnusedMember.Local
        private Modification()
            // ReSharper restore UnusedMember.Local
#pragma warning restore 169
        {
        }

        /// <summary>
        /// Returns a value indicating whether this instance is equal to a specified object.
        /// </summary>
        /// <param name="obj">The object to compare to.</param>
        /// <returns>A value indicating equality.</returns>
        public override bool Equals(object obj)
        {
            var modification = obj as Modification;
            if (modification == null)
                return false;

            // Values must match in count and order; { a, b } does not equal { b, a }.
            return
                modification.ID == ID &&
                (NewValues == null
                     ? modification.NewValues == null
                     : modification.NewValues != null && NewValues.SequenceEqual(modification.NewValues));
        }

        /// <summary>
        /// Returns the hashcode for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer hash code.</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // Uses the ID hash, so equal modifications hash alike.
                int result = ID != null ? ID.GetHashCode() : 0;
                // Hashes the number of values, which equal modifications share; NamedValue keeps
                // the object hash, so the values themselves cannot be hashed.
                result = (result * 397) ^ (NewValues != null ? NewValues.Length : 0);
                return result;
            }
        }
    }

    /// <summary>
    /// Represents an addition delta operation.
    /// </summary>
    [ProtoContract]
    public class Addition : DeltaOperation
    {
        /// <summary>
        /// Gets the entity.
        /// </summary>
        [ProtoMember(1, AsReference = true)]
        public EntityLightBase Entity { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Addition">Addition</see> class.
        /// </summary>
        /// <param name="id">The ID.</param>
        /// <param name="entity">The entity.</param>
        public Addition(string id, EntityLightBase entity)
            : base(id)
        {
            // An addition always carries an entity when built through this constructor.
            if (entity == null)
                throw new ArgumentNullException("entity");

            Entity = entity;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Addition">Addition</see> class.
        /// (used by Protobuf-net)
        /// </summary>
#pragma warning disable 169
        // ReSharper disable UnusedMember.Local
        private Addition()
            // ReSharper restore UnusedMember.Local
#pragma warning restore 169
        {
        }

        /// <summary>
        /// Returns a value indicating whether this instance is equal to a specified object.
        /// </summary>
        /// <param name="obj">The object to compare to.</param>
        /// <returns>A value indicating equality.</returns>
        public override bool Equals(object obj)
        {
            var addition = obj as Addition;
            if (addition == null)
                return false;

            // Entities are compared with ==, which is reference equality unless EntityLightBase
            // overloads the operator.
            return addition.ID == ID && addition.Entity == Entity;
        }

        /// <summary>
        /// Returns the hashcode for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer hash code.</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                int result = ID != null ? ID.GetHashCode() : 0;
                // Combines the ID hash with the entity hash; 397 is an odd multiplier
                // that spreads the bits before the XOR.
                result = (result * 397) ^ (Entity != null ? Entity.GetHashCode() : 0);
                return result;
            }
        }
    }
}
