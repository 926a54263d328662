/*
 * Exercises the three delta operation subtypes: the null guards in their constructors, the values
 * each keeps, their equality rules, and a protobuf-net round trip through the abstract base type.
 * Each Equals override first casts to its own subtype, so operations of different subtypes never
 * compare equal, even with the same ID. Each factory builds a fresh operation of one subtype, so a
 * single loop covers all three.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NUnit.Framework;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.Transport;

namespace ValnoLor.LightWeightModel.Tests
{
    [TestFixture]
    public class TestDeltaOperation
    {
        [SetUp]
        public void SetUp()
        {
        }

        #region Constructor Tests

        [Test]
        public void TestConstruction()
        {
            var factories = new List<Func<DeltaOperation>>
                                {
                                    () => new Removal("id"),
                                    () => new Modification("id", new[] { new NamedValue<string>("key", "value") }),
                                    () => new Addition("id", new ArbEntityLight())
                                };
            foreach (var factory in factories)
            {
                var op = factory();
                Assert.NotNull(op);
            }
        }

        [Test]
        public void TestConstructRemovalWithNullIdParameter()
        {
            // The check sits in the DeltaOperation base constructor, so every subtype throws for a
            // null ID before its own checks run.
            Assert.Throws<ArgumentNullException>(() => new Removal(null));
        }

        [Test]
        public void TestConstructAdditionWithNullParameter()
        {
            // Addition checks its entity only after base(id) has accepted the ID.
            Assert.Throws<ArgumentNullException>(() => new Addition("id", null));
        }

        [Test]
        public void TestConstructModificationWithNullParameter()
        {
            Assert.Throws<ArgumentNullException>(() => new Modification("id", null));
        }

        [Test]
        public void TestConstructModificationWithNullValues()
        {
            // The second guard in Modification scans the values with Any, so one null element
            // fails the whole construction with the same exception type as a null sequence.
            Assert.Throws<ArgumentNullException>(() => new Modification("id", new NamedValue<string>[] { new NamedValue<string>("key", "value"), null }));
        }

        #endregion

        #region Tests on the Base

        [Test]
        public void TestId()
        {
            const string id = "id";
            DeltaOperation op = new Removal(id);
            // ID lives on DeltaOperation and has a private setter, which the constructor fills.
            Assert.AreEqual(op.ID, id);
        }

        [Test]
        public void TestNewValues()
        {
            var nvs = new NamedValue<string>("key", "value");
            var op = new Modification("id", new NamedValue[] { nvs });
            // The constructor copies the sequence into a new array with ToArray, but the elements
            // stay the same instances, so index 0 equals the value passed in.
            Assert.AreEqual(op.NewValues[0], nvs);
        }

        [Test]
        public void TestEntity()
        {
            var entity = new ArbEntityLight();
            var op = new Addition("id", entity);
            // Entity keeps the instance given to the constructor.
            Assert.AreEqual(op.Entity, entity);
        }

        #endregion

        #region Equals Tests

        [Test]
        public void TestRemovalEquals()
        {
            DeltaOperation op1 = new Removal("id");
            DeltaOperation op2 = new Removal("id");
            // The variables are typed as DeltaOperation, so Assert.AreEqual reaches the Removal
            // override through the virtual Equals, which compares only the IDs.
            Assert.AreEqual(op1,op2);
        }

        [Test]
        public void TestEqualsDifferentSubtypes()
        {
            DeltaOperation op1 = new Removal("id");
            DeltaOperation op2 = new Addition("id", new ArbEntityLight());
            // The IDs match, but Removal.Equals casts the other side with as Removal, which yields
            // null for an Addition.
            Assert.AreNotEqual(op1, op2);
        }

        [Test]
        public void TestEqualsUnrelatedType()
        {
            DeltaOperation op1 = new Removal("id");
            Assert.AreNotEqual(op1, new object());
        }

        [Test]
        public void TestModificationEquals()
        {
            var nvs = new NamedValue<string>("key", "value");
            DeltaOperation op1 = new Modification("id", new[] { nvs });
            DeltaOperation op2 = new Modification("id", new[] { nvs });
            Assert.AreEqual(op1, op2);
        }

        [Test]
        public void TestModificationEqualsDifferentValues()
        {
            var nvs1 = new NamedValue<string>("key", "value1");
            var nvs2 = new NamedValue<string>("key", "value2");
            DeltaOperation op1 = new Modification("id", new NamedValue[] { nvs1, nvs1 });
            DeltaOperation op2 = new Modification("id", new NamedValue[] { nvs1, nvs2 });
            // SequenceEqual walks both arrays in order: index 0 matches, and at index 1
            // NamedValue.Equals compares value1 with value2 through object.Equals and fails.
            Assert.AreNotEqual(op1, op2);
        }

        [Test]
        public void TestModificationEqualsDifferentLengths()
        {
            var nvs1 = new NamedValue<string>("key", "value1");
            var nvs2 = new NamedValue<string>("key", "value2");
            DeltaOperation op1 = new Modification("id", new NamedValue[] { nvs1, nvs2 });
            DeltaOperation op2 = new Modification("id", new NamedValue[] { nvs1 });
            // Two values against one, so SequenceEqual returns false on length after the first
            // element matches.
            Assert.AreNotEqual(op1, op2);
        }

        [Test]
        public void TestModificationEqualsDifferentTypes()
        {
            var nvs = new NamedValue<string>("key", "value");
            DeltaOperation op1 = new Modification("id", new NamedValue[] { nvs });
            DeltaOperation op2 = new Removal("id");
            Assert.AreNotEqual(op1, op2);
        }

        [Test]
        public void TestAdditionEquals()
        {
            var ble = new ArbEntityLight();
            DeltaOperation op1 = new Addition("id", ble);
            DeltaOperation op2 = new Addition("id", ble);
            // Addition.Equals compares the entities with ==, and here both operations share one
            // instance.
            Assert.AreEqual(op1, op2);
        }

        [Test]
        public void TestAdditionEqualsDifferentEntities()
        {
            var ble1 = new ArbEntityLight() {ArbID = "arbid1"};
            var ble2 = new ArbEntityLight() {ArbID = "arbid2"};
            DeltaOperation op1 = new Addition("id", ble1);
            DeltaOperation op2 = new Addition("id", ble2);
            // The IDs match, so the result rests on comparing the two distinct entity instances.
            Assert.AreNotEqual(op1, op2);
        }

        [Test]
        public void TestAdditionEqualsDifferentTypes()
        {
            DeltaOperation op1 = new Addition("id", new ArbEntityLight());
            DeltaOperation op2 = new Removal("id");
            Assert.AreNotEqual(op1, op2);
        }

        #endregion

        #region Serialization

        [Test]
        public void TestSerialization()
        {
            var factories = new List<Func<DeltaOperation>>
                                {
                                    () => new Removal("id"),
                                    () => new Modification("id", new[] { new NamedValue<string>("key", "value") }),
                                    () => new Addition("id", new ArbEntityLight())
                                };
            foreach (var factory in factories)
            {
                var original = factory();
                // Each clone is read back as the abstract DeltaOperation, and the assertion then
                // uses the Equals of whichever subtype was restored.
                var clone = SerializationRoundtrip(original);
                Assert.AreEqual(clone,original);
            }
        }

        private DeltaOperation SerializationRoundtrip(DeltaOperation original)
        {
            byte[] data;
            using (var ms = new MemoryStream())
            {
                // Serialize leaves the stream at its end, and ToArray copies the whole buffer
                // whatever the position, so a new stream can read it from the start.
                ProtoBuf.Serializer.Serialize(ms, original);
                data = ms.ToArray();
            }

            using (var reader = new MemoryStream(data))
            {
                // Asked for the base type, protobuf-net restores the subtype from the ProtoInclude
                // tag written with it and the ID from field 4.
                return ProtoBuf.Serializer.Deserialize<DeltaOperation>(reader);
            }
        }
        #endregion
    }
}
