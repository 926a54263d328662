/*
 * Describes a delta operation that replaces selected field values of an existing entity. It
 * carries the new values as NamedValue entries alongside the inherited ID. ApplyDelta clones the
 * target entity and sets each value on the clone.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using ProtoBuf;

namespace ValnoLor.LightWeightModel.Transport
{
    [ProtoContract]
    public class Modification : DeltaOperation
    {
        protected Modification()
        {
            // Starts with an empty list, so an instance made this way never has a null NewValues.
            this.NewValues = new List<NamedValue>();
        }

        public Modification(string id, IEnumerable<NamedValue> newValues)
            : base(id)
        {
            if (newValues == null)
                throw new ArgumentNullException("newValues");

            // Null elements are rejected up front so Equals can call Equals on each entry.
            if (newValues.Any(nv => nv == null))
                throw new ArgumentNullException("newValues",
                    "One or more elements in newValues is null");

            // Copied into a new list, so later changes to the caller's sequence do not alter the
            // operation.
            this.NewValues = new List<NamedValue>(newValues);
        }

        [ProtoMember(3)]
        public List<NamedValue> NewValues { get; private set; }

        #region Overrides

        public override bool Equals(object obj)
        {
            if (obj is Modification)
                return base.Equals(obj) && this.Equals(obj as Modification);
            else
                return false;
        }

        /// <summary>
        /// Compares the new values pairwise in order; the same values in another order are not
        /// equal.
        /// </summary>
        private bool Equals(Modification other)
        {
            if (this.NewValues.Count == other.NewValues.Count)
            {
                for (int i = 0; i < this.NewValues.Count; i++)
                {
                    if (!this.NewValues[i].Equals(other.NewValues[i]))
                        return false;
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion
    }
}
