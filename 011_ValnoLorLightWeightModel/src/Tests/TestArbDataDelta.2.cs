/*
 * Checks the changeset container: a new delta starts with an empty operation list, equality
 * compares the operation lists element by element in order, the typed views filter the list by
 * subtype, and a protobuf-net round trip through a byte array gives an equal delta. Delta equality
 * rests on each operation's own Equals, so these tests also depend on the Removal, Modification
 * and Addition overrides.
 */
using System.IO;
using NUnit.Framework;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.Transport;
using System.Linq;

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
            var delta = new ArbDataDelta();
            Assert.NotNull(delta);
        }

        [Test]
        public void TestOperationsNotNull()
        {
            var delta = new ArbDataDelta();
            // The constructor assigns an empty list, so AddOperation can be called at once without
            // a null check.
            Assert.NotNull(delta.Operations);
        }

        [Test]
        public void TestEqualsEmptyDeltas()
        {
            var delta1 = new ArbDataDelta();
            var delta2 = new ArbDataDelta();
            // Both lists are empty, so SequenceEqual returns true even though the two lists are
            // distinct objects.
            Assert.AreEqual(delta1, delta2);
        }

        [Test]
        public void TestEqualsSameValues()
        {
            var delta1 = new ArbDataDelta();
            var delta2 = new ArbDataDelta();
            delta1.AddOperation(new Removal("id"));
            delta2.AddOperation(new Removal("id"));
            Assert.AreEqual(delta1, delta2);
        }


        [Test]
        public void TestEqualsDifferentValues()
        {
            var delta1 = new ArbDataDelta();
            var delta2 = new ArbDataDelta();
            delta1.AddOperation(new Removal("id1"));
            delta2.AddOperation(new Removal("id2"));
            // Each list has one element, and Removal.Equals compares IDs, so id1 against id2 makes
            // SequenceEqual false.
            Assert.AreNotEqual(delta1, delta2);
        }

        [Test]
        public void TestEqualsDifferentNumberOfValues()
        {
            var delta1 = new ArbDataDelta();
            var delta2 = new ArbDataDelta();
            delta1.AddOperation(new Removal("id1"));
            delta1.AddOperation(new Removal("id2"));
            delta2.AddOperation(new Removal("id1"));
            // SequenceEqual fails on length: the first elements match, but delta1 has a second
            // operation.
            Assert.AreNotEqual(delta1, delta2);
        }


        [Test]
        public void TestEqualsDifferentTypes()
        {
            var delta1 = new ArbDataDelta();
            // Equals casts with as, so a plain object gives null and the method returns false.
            Assert.AreNotEqual(delta1, new object());
        }
        [Test]
        public void TestSpecificOperationsProperties()
        {
            var delta = new ArbDataDelta();
            var op1 = new Removal("id");
            var op2 = new Modification("id", new[] { new NamedValue<string>("key", "value") });
            var op3 = new Addition("id", new ArbEntityLight());
            delta.AddOperation(op1);
            delta.AddOperation(op2);
            delta.AddOperation(op3);
            // Removals, Modifications and Additions are OfType filters over Operations, so here
            // each yields only the one operation of its subtype.
            Assert.AreEqual(delta.Removals.First(), op1);
            Assert.AreEqual(delta.Modifications.First(), op2);
            Assert.AreEqual(delta.Additions.First(), op3);
        }


        [Test]
        public void TestSerialization()
        {
            var delta = new ArbDataDelta();
            var op1 = new Removal("id");
            var op2 = new Modification("id", new[] { new NamedValue<string>("key", "value") });
            var op3 = new Addition("id", new ArbEntityLight());
            delta.AddOperation(op1);
            delta.AddOperation(op2);
            delta.AddOperation(op3);

            var deltaCopy = SerializationRoundtrip(delta);
            Assert.AreEqual(deltaCopy, delta);
        }

        private ArbDataDelta SerializationRoundtrip(ArbDataDelta original)
        {
            byte[] data;
            using (var ms = new MemoryStream())
            {
                // Serialize leaves the stream at its end, so the bytes are copied out with ToArray
                // and read back through a fresh stream that starts at zero.
                ProtoBuf.Serializer.Serialize(ms, original);
                data = ms.ToArray();
            }

            using (var reader = new MemoryStream(data))
            {
                // The list is field 1, and the ProtoInclude tags on DeltaOperation carry each
                // operation's subtype, so the read list again holds a Removal, a Modification and
                // an Addition.
                return ProtoBuf.Serializer.Deserialize<ArbDataDelta>(reader);
            }
        }
    }
}
