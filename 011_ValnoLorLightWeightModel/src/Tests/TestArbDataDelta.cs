/*
 * Checks ArbDataDelta as a container of delta operations. A new instance exposes a non-null
 * Operations collection, and equality compares the added operations by value and by count. The
 * Removals, Modifications and Additions views pick out operations by subtype, and a protobuf round
 * trip gives back an equal delta. Each test builds its own instances, so no state passes between
 * tests.
 */
using System.IO;
using System.Linq;
using NUnit.Framework;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.Transport;

namespace ValnoLor.LightWeightModel.Tests
{
    [TestFixture]
    public class TestArbDataDelta
    {
        [SetUp]
        public void SetUp()
        {
        }

        [Test]
        public void TestConstruction()
        {
            var sut = new ArbDataDelta();
            
            Assert.NotNull(sut);
        }

        [Test]
        public void TestOperationsNotNull()
        {
            var sut = new ArbDataDelta();

            Assert.NotNull(sut.Operations);
        }

       [Test]
        public void TestEqualsEmptyDeltas()
        {
            var sut1 = new ArbDataDelta();
            var sut2 = new ArbDataDelta();
            
            // Two deltas with no operations must compare equal, so equality cannot rest on
            // reference identity.
            Assert.AreEqual(sut1, sut2);
        }

        [Test]
        public void TestEqualsSameValues()
        {
            var sut1 = new ArbDataDelta();
            var sut2 = new ArbDataDelta();
            
            sut1.AddOperation(new Removal("id"));
            sut2.AddOperation(new Removal("id"));
            
            // The two Removal objects are built separately with the same id, so equality here
            // depends on comparing the operations' contents, not the list or operation references.
            Assert.AreEqual(sut1, sut2);
        }

        [Test]
        public void TestEqualsDifferentValues()
        {
            var sut1 = new ArbDataDelta();
            var sut2 = new ArbDataDelta();
            
            sut1.AddOperation(new Removal("id1"));
            sut2.AddOperation(new Removal("id2"));
            
            // Both deltas have the same count and subtype, and only the ids id1 and id2 differ,
            // which must be enough to make them unequal.
            Assert.AreNotEqual(sut1, sut2);
        }


        [Test]
        public void TestEqualsDifferentNumberOfValues()
        {
            var sut1 = new ArbDataDelta();
            var sut2 = new ArbDataDelta();
            
            sut1.AddOperation(new Removal("id1"));
            sut1.AddOperation(new Removal("id2"));
            sut2.AddOperation(new Removal("id1"));
            
            // sut1 holds two removals and sut2 one; the shared first element id1 must not make
            // them equal, so the number of operations counts.
            Assert.AreNotEqual(sut1, sut2);
        }

        [Test]
        public void TestEqualsDifferentTypes()
        {
            var sut = new ArbDataDelta();

            // Comparing with an unrelated object must give false and not throw.
            Assert.AreNotEqual(sut, new object());
        }

        [Test]
        public void TestSpecificOperationsProperties()
        {
            var delta = new ArbDataDelta();
            var removal = new Removal("id");  
            var modification = new Modification("id", new NamedValue[] { new NamedValue<string>("key", "value") });
            var addition = new Addition("id", new ArbEntityLight());
            
            // All three subtypes go into one delta, and each typed view below should return only
            // its own kind.
            delta.AddOperation(removal);
            delta.AddOperation(modification);
            delta.AddOperation(addition);
            
            // First() throws on an empty sequence, so these asserts also confirm that each view
            // found its operation.
            Assert.AreEqual(delta.Removals.First(), removal);
            Assert.AreEqual(delta.Modifications.First(), modification);
            Assert.AreEqual(delta.Additions.First(), addition);
        }

        [Test]
        public void TestSerialization()
        {
            var original = new ArbDataDelta();
            var removal = new Removal("id");
            var modification = new Modification("id", new NamedValue[] { new NamedValue<string>("key", "value") });
            var addition = new Addition("id", new ArbEntityLight());

            original.AddOperation(removal);
            original.AddOperation(modification);
            original.AddOperation(addition);
            
            // Different subtypes never compare equal, so this assertion passes only if every
            // operation comes back as its own subtype after the round trip.
            var deserialized = SerializationRoundtrip(original);
            
            Assert.AreEqual(deserialized, original);
        }

        /// <summary>
        /// Serializes with protobuf-net into one memory stream and copies the bytes out with
        /// ToArray. It then deserializes from a new stream over those bytes, which starts reading
        /// at position 0, where a reused stream would still sit at the end after writing.
        /// </summary>
        private ArbDataDelta SerializationRoundtrip(ArbDataDelta original)
        {
            byte[] binary;

            using (var ms = new MemoryStream())
            {
                ProtoBuf.Serializer.Serialize(ms, original);
                binary = ms.ToArray();
            }

            using (var ms = new MemoryStream(binary))
            {
                return ProtoBuf.Serializer.Deserialize<ArbDataDelta>(ms);
            }
        }
    }
}
