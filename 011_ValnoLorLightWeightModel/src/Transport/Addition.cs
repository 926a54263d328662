/*
 * Describes a delta operation that inserts one entity into an ArbData. It carries the entity
 * alongside the inherited ID, and two additions are equal only when the base check on type and ID
 * passes and their entities are equal.
 */
using System;

using ProtoBuf;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.LightWeightModel.Transport
{
    [ProtoContract]
    public class Addition : DeltaOperation
    {
        protected Addition()
            : base()
        {
        }

        public Addition(string id, EntityLightBase entity)
            : base(id)
        {
            // A null entity is rejected, so Equals can call Entity.Equals on any instance built
            // through this constructor.
            if (entity == null)
                throw new ArgumentNullException("entity");

            this.Entity = entity;
        }

        [ProtoMember(3)]
        public EntityLightBase Entity { get; private set; }

        #region Overrides

        public override bool Equals(object obj)
        {
            if (obj is Addition)
                return base.Equals(obj) && this.Equals(obj as Addition);
            else
                return false;
        }
        private bool Equals(Addition other)
        {
            return this.Entity.Equals(other.Entity);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion
    }
}
