/*
 * Holds a sorted list of lightweight entities and keeps snapshots in step through deltas.
 * GenerateDelta merges two sorted lists into removals, additions and modifications. ApplyDelta
 * walks the list and a delta's operations side by side to build a new instance. Each delta records
 * the MD5 Hash of its source and target, so ApplyDelta checks the source hash before the walk and
 * the result's hash after it, throwing HashMismatchException on a mismatch. These methods leave
 * the instance unchanged and return new ArbData objects. XML load and save go through
 * SerializationWrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Text;

using ProtoBuf;
using System.Globalization;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.Utils;

using ValnoLor.Common;

namespace ValnoLor.LightWeightModel.Transport
{
    using LinqExtensions = ValnoLor.LightWeightModel.LightWeightEntityClasses.Extensions;
    public class ArbData : IArbData
    {
        /// <summary>
        /// Kept in the order given by the entities' CompareTo when built through the public
        /// constructors; GenerateDelta and ApplyDelta both depend on that order.
        /// </summary>
        private List<EntityLightBase> entityListField;
        /// <summary>
        /// Cached result of Hash; null or empty means it has not been computed yet.
        /// </summary>
        private string hashField;

        public ArbData()
        {
            this.entityListField = new List<EntityLightBase>();
        }

        public ArbData(IEnumerable<EntityLightBase> entities)
            : this(entities, true)
        {
        }

        /// <summary>
        /// performSort is false only where the caller already supplies ordered entities (the
        /// results of ApplyDelta and Clone), so the copy is not sorted again.
        /// </summary>
        private ArbData(IEnumerable<EntityLightBase> entities, bool performSort)
        {
            this.entityListField = new List<EntityLightBase>(entities);
            if (performSort)
                this.entityListField.Sort();
        }

        /// <summary>
        /// An immutable, empty ArbData instance, to get a valid "starting point"
        /// in applying deltas for full resets.
        /// </summary>
        public static ArbData Empty
        {
            get
            {
                // Builds a fresh empty instance on every access rather than returning a shared
                // one.
                return new ArbData(new List<EntityLightBase>());
            }
        }

        public IEnumerable<EntityLightBase> EntityList
        {
            get { return this.entityListField; }
        }

        public int ArbCount
        {
            get
            {
                // Counts only ArbEntityLight entries, not matches, odds or the other entity kinds
                // in the list.
                return this.entityListField != null
                    ? entityListField.Count(e => e is ArbEntityLight)
                    : 0;
            }
        }

        #region Arithmetic methods

        /// <summary>
        /// Works like a sorted merge join, so both lists must be ordered by entity CompareTo. For
        /// example, ours [A, B, D] and other [B, C, D'] give Removal(A), Addition(C) and, if D's
        /// mutable fields differ, Modification(D), emitted in that sorted order.
        /// </summary>
        public ArbDataDelta GenerateDelta(IArbData other)
        {
            var d = new ArbDataDelta();
            // From and To record both hashes so the receiving ApplyDelta can verify that it starts
            // from this data and ends at the other.
            d.From = this.Hash;
            d.To = other.Hash;

            // We will do a "stitch" over the old and the new list, generating
            // adds, deletes and modifies.

            // Copy to lists
            List<EntityLightBase> ourList = this.EntityList.ToList();
            List<EntityLightBase> otherList = other.EntityList.ToList();

            // Indexes in our list and other list respectively
            int i = 0;
            int j = 0;

            // Size of our list and other list respectively
            int ourLength = ourList.Count;
            int otherLength = otherList.Count;

            while (i < ourLength && j < otherLength)
            {
                var ourEntity = ourList[i];
                var otherEntity = otherList[j];

                // Comparison will tell us where to look for differences
                int comp = ourEntity.CompareTo(otherEntity);

                // Are we "ahead" of the other entity?
                if (comp < 0)
                {
                    // Our entity is not in the other arbdatabase, so it must
                    // have been removed
                    var removal = new Removal(ourEntity.ID);
                    d.AddOperation(removal);

                    i++;
                }

                // Is the other entity "ahead" of our entity?
                else if (comp > 0)
                {
                    // The other arbdatabase contains an entity that we don't
                    // have, so it must have appeared in it
                    var addition = new Addition(otherEntity.ID, otherEntity.Clone());
                    d.AddOperation(addition);

                    j++;
                }

                // The entities "match"
                else
                {
                    // They are equal and have mutable fields of the same value?
                    if (ourEntity.MutableFieldsEquals(otherEntity))
                    {
                        // Yes, the entities have not changed
                        // Nothing to do here..
                    }
                    else
                    {
                        // No, the entities are different
                        // Find the fields that have changed
                        var mfe = new List<NamedValue>();
                        // Only mutable fields are compared and sent, since the two entities
                        // already match by CompareTo.
                        foreach (var field in ourEntity.Fields.MutableFields)
                        {
                            // A field counts as changed when ours is non-null and differs from
                            // theirs, or ours is null and theirs is not; both null means
                            // unchanged.
                            if ((ourEntity.GetField(field.Index) != null
                                    && !ourEntity.GetField(field.Index).Equals(otherEntity.GetField(field.Index)))
                                 || ((ourEntity.GetField(field.Index) == null)
                                    && (otherEntity.GetField(field.Index)) != null))
                            {
                                NamedValue p;
                                // The value is wrapped in a typed NamedValue chosen by the field's
                                // declared type code, and it is always read from the other entity
                                // because the modification carries the new state.
                                switch (Type.GetTypeCode(field.RealDataType))
                                {
                                    case TypeCode.String:
                                        p = new NamedValue<string>(field.Name, (string)otherEntity.GetField(field.Name));
                                        break;
                                    case TypeCode.Decimal:
                                        // If unboxing to decimal fails, for example because the
                                        // other value is null, the field is sent as OddsUtil.NA
                                        // instead.
                                        try
                                        {
                                            p = new NamedDecimal(field.Name, (decimal)otherEntity.GetField(field.Name));
                                        }
                                        catch
                                        { 
                                            p = new NamedDecimal(field.Name, OddsUtil.NA);
                                        }
                                        break;
                                    case TypeCode.DateTime:
                                        p = new NamedValue<DateTime>(field.Name, (DateTime)otherEntity.GetField(field.Name));
                                        break;
                                    case TypeCode.Int32:
                                        p = new NamedValue<Int32>(field.Name, (Int32)otherEntity.GetField(field.Name));
                                        break;
                                    case TypeCode.Boolean:
                                        p = new NamedValue<bool>(field.Name, (bool)otherEntity.GetField(field.Name));
                                        break;

                                    default:
                                        // Any other type code aborts the whole delta with an
                                        // ArgumentException rather than skipping the field.
                                        throw new ArgumentException(
                                            string.Format("Unsupported type in entity, time to add serialization support for {0} {1}?", 
                                                Type.GetTypeCode(field.RealDataType), field.Name));
                                }
                                mfe.Add(p);
                            }
                        }

                        // One Modification per changed entity, carrying only the fields found to
                        // differ.
                        var mod = new Modification(ourEntity.ID, mfe);
                        d.AddOperation(mod);
                    }   
                    
                    // Both indexes advance because this pair has been consumed, whether it changed
                    // or not.
                    i++;
                    j++;
                }
            }

            // We have come to an end of one of the arbdatabases. Remove any
            // remaining entities in ours, we don't need them.
            while (i < ourLength)
            {
                var entity = ourList[i];
                var removal = new Removal(entity.ID);
                d.AddOperation(removal);

                i++;
            }

            // And add anything in the other arbdatabase that we didn't end up with
            while (j < otherLength)
            {
                var entity = otherList[j];
                var addition = new Addition(entity.ID, entity.Clone());
                d.AddOperation(addition);

                j++;
            }

            return d;
        }

        /// <summary>
        /// Applies the deltas in order, with each result feeding the next. When the first delta is
        /// a full reset, the chain starts from Empty instead of this instance. An empty sequence
        /// returns this instance itself, not a copy.
        /// </summary>
        public IArbData ApplyDeltas(IEnumerable<ArbDataDelta> deltas)
        {
            List<ArbDataDelta> deltasList = deltas.ToList();
            if (deltasList.Count == 0)
                return this;

            ArbData start = this;
            if (deltasList[0].IsFullReset)
                start = Empty;

            return
                deltasList.Aggregate(start,
                    (current, delta) => (ArbData)current.ApplyDelta(delta));
        }

        public IArbData ApplyDelta(ArbDataDelta delta)
        {
            // Throws before any work if the delta names a different source hash.
            VerifyPrecondition(delta);

            var operations = delta.Operations;
            var list = this.entityListField;

            int numRemovals = operations.Removals().Count();
            int numAdditions = operations.Additions().Count();
            // Capacity estimate: 3 entities with 1 addition and 1 removal give 3. Math.Max keeps
            // the value from going negative, which the List constructor would reject.
            int theoreticalListSize = Math.Max(
                                        list.Count + numAdditions - numRemovals, 0);

            var entityList = new List<EntityLightBase>(theoreticalListSize);

            int i = 0;
            int j = 0;
            // Walks entities and operations together, both expected in ascending ID order.
            // Example: list [A, B, D] with [Removal A, Addition C, Modification D] drops A, copies
            // B, inserts C before D, then replaces D with a modified clone, giving [B, C, D'].
            while (i < list.Count && j < operations.Count)
            {
                var operation = operations[j];

                // Entities whose ID sorts before the current operation are untouched by it and are
                // copied as clones.
                while (list[i].ID.CompareTo(operation.ID) < 0)
                {
                    entityList.Add(list[i].Clone());
                    i++;

                    // When the list runs out, the jump skips j++, so the current operation is
                    // still handled by the trailing loop.
                    if (i >= list.Count)
                        goto loop_checking_over;
                }

                // On an ID match only Removal and Modification act; an Addition for an ID already
                // present is dropped here without error.
                if (list[i].ID.CompareTo(operation.ID) == 0)
                {
                    if (operation is Removal)
                    {
                        // Advancing past the entity without copying it is what removes it.
                        i++;
                    }
                    else if (operation is Modification)
                    {
                        var modification = operation as Modification;

                        // We are clonin' this bad boy here, since we are about
                        // to set new field data we must clone.
                        var entity = list[i].Clone();

                        foreach (var field in modification.NewValues)
                        {
                            entity.SetField(field.Key, field.Value);
                        }
                        entityList.Add(entity);
                        i++;
                    }
                }
                else if (list[i].ID.CompareTo(operation.ID) > 0)
                {
                    // Here the entity sorts after the operation's ID, so an Addition slots in
                    // before it. i stays put, so the same entity is compared with the next
                    // operation.
                    if (operation is Addition)
                    {
                        var addition = operation as Addition;

                        // The delta's own entity object goes into the result without being cloned.
                        entityList.Add(addition.Entity);
                    }
                }

                // Each operation is consumed once; a Removal or Modification whose ID is not in
                // the list has no effect.
                j++;
            }

        loop_checking_over:
            if (i < list.Count)
            {
                // Entities sorting after the last operation are carried over unchanged.
                entityList.AddRange(
                    LinqExtensions.Clone(
                        list.GetRange(i, list.Count - i)));
            }

            // The list is sorted so we can enumerate on |j| directly.
            if (j < operations.Count)
            {
                // With the list exhausted, only Additions can apply; leftover Removals and
                // Modifications have no entity to act on.
                for (; j < operations.Count; j++)
                {
                    var operation = operations[j];

                    if (operation is Addition)
                    {
                        var addition = operation as Addition;

                        entityList.Add(addition.Entity);
                    }
                }
            }

            // false, because the merge already produced the order.
            var result = new ArbData(entityList, false);
            // Compares the new data's hash with delta.To and, on a mismatch, throws with the
            // original, the result and the delta attached.
            result.VerifyPostcondition(this, delta);

            return result;
        }

        #endregion

        public override bool Equals(object obj)
        {
            if (obj is ArbData)
                return this.Equals(obj as ArbData);
            else
                return false;
        }

        /// <summary>
        /// Compares element by element in list order, so the same entities held in a different
        /// order are not equal.
        /// </summary>
        private bool Equals(ArbData other)
        {
            var list = this.entityListField;
            var otherList = other.entityListField;

            if (list.Count == otherList.Count)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (!list[i].Equals(otherList[i]))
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
            // Uses the MD5 Hash string, which is computed and cached on the first call.
            return Hash.GetHashCode();
        }

        #region Hash and verification

        public string Hash
        {
            get
            {
                // Computed once and reused; none of ArbData's methods change the list after
                // construction.
                if (String.IsNullOrEmpty(this.hashField))
                {
                    // Hack to ensure that MD5 hashes are generated from the same number types,
                    // not a function of the current culture decimal/thousands separator
                    CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                    using (MD5 md5 = new MD5())
                    {
                        // Entities are fed in list order, so the same entities in another order
                        // give a different hash.
                        foreach (var eb in this.EntityList)
                        {
                            byte[] b = Encoding.UTF8.GetBytes(eb.StringForHash());
                            md5.TransformBlock(b, 0, b.Length, b, 0);
                        }
                        // The empty final block completes the digest after all entities have been
                        // streamed.
                        md5.TransformFinalBlock(new byte[0], 0, 0);

                        this.hashField = md5.HashString;
                    }
                    // Restores the caller's culture so the switch is not visible outside this
                    // getter.
                    Thread.CurrentThread.CurrentCulture = currentCulture;
                }

                return this.hashField;
            }
        }

        private void InvalidateHash()
        {
            this.hashField = null;
        }

        /// <summary>
        /// Carries the data and delta involved so a caller can inspect the mismatch; only the
        /// postcondition check sets Generated.
        /// </summary>
        public class HashMismatchException : Exception
        {
            public HashMismatchException(string message) : base(message) {}

            public ArbData Original
            {
                get;
                set;
            }

            public ArbData Generated
            {
                get;
                set;
            }

            public ArbDataDelta Delta
            {
                get;
                set;
            }
        }

        private void VerifyPrecondition(ArbDataDelta delta)
        {
            // A delta with an empty From skips this check and is applied to whatever data it is
            // given.
            if (!String.IsNullOrEmpty(delta.From))
            {
                if (this.Hash != delta.From)
                {
                    throw new HashMismatchException("Precondition failure: ArbDataDelta does not apply to this ArbData\n"
                        + "ArbData.Hash: " + this.Hash + "\n"
                        + "Delta.From: " + delta.From)
                    {
                        Original = this,
                        Delta = delta
                    };
                }
            }
        }

        private void VerifyPostcondition(ArbData original, ArbDataDelta delta)
        {
            // Likewise, an empty To leaves the result unverified.
            if (!String.IsNullOrEmpty(delta.To))
            {
                if (this.Hash != delta.To)
                {
                    throw new HashMismatchException("Postcondition failure: ArbDataDelta application did not generate the expected ArbData\n"
                        + "ArbData.Hash: " + this.Hash + "\n"
                        + "Delta.To: " + delta.To)
                    {
                        Original = original,
                        Generated = this,
                        Delta = delta
                    };
                }
            }
        }

        #endregion

        #region Clone

        /// <summary>
        /// Uses the non-sorting constructor, since the order is copied from this instance.
        /// </summary>
        public IArbData Clone()
        {
            // Cloning is essential to avoid getting direct handles on entities
            // that we don't want to be self-aware..
            var newClone = new ArbData(LinqExtensions.Clone(this.EntityList), false);
            return newClone;
        }

        #endregion

        #region Save / Load

        public static IArbData LoadFromXml(string fileName)
        {
            SerializationWrapper wrap = SerializationWrapper.Load(fileName);

            // The public constructor sorts the loaded entities, so the order in the file does not
            // matter.
            var thang = new ArbData(wrap.Entities);

            return thang;
        }

        public void SaveAsXml(string fileName)
        {
            // Entities are grouped by type. Only these seven kinds are written, and any other
            // entity in the list is left out.
            SerializationWrapper wrap = new SerializationWrapper
            {
                Arbs = EntityList.OfType<ArbEntityLight>().ToList(),
                Matches = EntityList.OfType<MatchEntityLight>().ToList(),
                BetOdds = EntityList.OfType<BetOddsEntityLight>().ToList(),
                Odds = EntityList.OfType<OddsEntityLight>().ToList(),
                MatchParticipants = EntityList.OfType<MatchParticipantEntityLight>().ToList(),
                Participants = EntityList.OfType<ParticipantEntityLight>().ToList(),
                ValueBets = EntityList.OfType<ValueBetEntityLight>().ToList()
            };

            wrap.Save(fileName);
        }

        #endregion
    }
}
