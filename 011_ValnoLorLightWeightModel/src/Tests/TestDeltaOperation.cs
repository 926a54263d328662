/*
 * Exercises the three DeltaOperation subtypes Removal, Modification and Addition. Their
 * constructors reject null arguments, and their properties return what was passed in. Equality
 * holds by value within a subtype and fails across subtypes. Each one also survives a protobuf
 * round trip typed as the base class. Factories are kept in lists of Func<DeltaOperation> so that
 * one loop runs the same check over every subtype.
 */
using System;
using System.Collections.Generic;
using System.IO;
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

        [Test]
        public void TestConstruction()
        {
            // Each lambda builds a fresh instance when it is invoked, so every pass of the loop
            // works on an unshared object.
            var operations = new List<Func<DeltaOperation>>()
            {
                () => new Removal("id"), 
                () => new Modification("id", new NamedValue[] { new NamedValue<string>("key", "value") }), 
                () => new Addition("id", new ArbEntityLight())
            };
            
            foreach (var create in operations)
            {
                var sut = create();    
                Assert.NotNull(sut);
            }
        }


        [Test]
        public void TestConstructRemovalWithNullIdParameter()
        {
            // A null id must throw ArgumentNullException during construction.
            Assert.Throws<ArgumentNullException>(() => { new Removal(null); });
        }

        [Test]
        public void TestConstructAdditionWithNullParameter()
        {
            // The id is valid here, so only the null entity can cause the throw.
            Assert.Throws<ArgumentNullException>(() => { new Addition("id", null); });
        }

        [Test]
        public void TestConstructModificationWithNullParameter()
        {
            // A null array of new values is rejected.
            Assert.Throws<ArgumentNullException>(() => { new Modification("id", null); });
        }

        [Test]
        public void TestConstructModificationWithNullValues()
        {
            // The array itself is not null but its second element is, so the constructor must
            // check each element and not just the array reference.
            Assert.Throws<ArgumentNullException>(() => { new Modification("id", new NamedValue[] { new NamedValue<string>("key", "value"), null }); });
        }

        [Test]
        public void TestId()
        {
            var expected = "id";
            var sut = new Removal(expected);

            Assert.AreEqual(sut.ID, expected);
        }

        [Test]
        public void TestNewValues()
        {
            var value = new NamedValue<string>("key", "value");
            var sut = new Modification("id", new NamedValue[] { value });

            // NewValues is indexable, and its first element must equal the single value passed in.
            Assert.AreEqual(sut.NewValues[0], value);
        }

        [Test]
        public void TestEntity()
        {
            var expected = new ArbEntityLight();
            var sut = new Addition("id", expected);

            Assert.AreEqual(sut.Entity, expected);
        }

        [Test]
        public void TestRemovalEquals()
        {
            DeltaOperation a = new Removal("id");
            // These are two separate Removal objects with the same id, so they can be equal only
            // if equality compares by value.
            DeltaOperation b = new Removal("id");

            Assert.AreEqual(a, b);
        }

        [Test]
        public void TestEqualsDifferentSubtypes()
        {
            DeltaOperation sut1 = new Removal("id");
            // The id is the same but the subtype differs, and a matching id alone must not make
            // them equal.
            DeltaOperation sut2 = new Addition("id", new ArbEntityLight());

            Assert.AreNotEqual(sut1, sut2);
        }

        [Test]
        public void TestEqualsUnrelatedType()
        {
            DeltaOperation sut1 = new Removal("id");

            Assert.AreNotEqual(sut1, new object());
        }

        [Test]
        public void TestModificationEquals()
        {
            var value = new NamedValue<string>("key", "value");
            
            // Both arrays hold the same NamedValue instance but are different arrays, so equality
            // has to compare elements and not the array references.
            var sut1 = new Modification("id", new NamedValue[] { value });
            var sut2 = new Modification("id", new NamedValue[] { value });

            Assert.AreEqual(sut1, sut2);
        }

        [Test]
        public void TestModificationEqualsDifferentValues()
        {
            var value1 = new NamedValue<string>("key", "value1");
            var value2 = new NamedValue<string>("key", "value2");

            // These arrays have equal length and differ only at index 1 (value1 vs value2), so
            // every position has to take part in the comparison, not just the first.
            var sut1 = new Modification("id", new NamedValue[] { value1, value1 });
            var sut2 = new Modification("id", new NamedValue[] { value1, value2 });

            Assert.AreNotEqual(sut1, sut2);
        }

        [Test]
        public void TestModificationEqualsDifferentLengths()
        {
            var value1 = new NamedValue<string>("key", "value1");
            var value2 = new NamedValue<string>("key", "value2");

            // The shorter array is a prefix of the longer one, so equality must also compare
            // lengths.
            var sut1 = new Modification("id", new NamedValue[] { value1, value2 });
            var sut2 = new Modification("id", new NamedValue[] { value1 });

            Assert.AreNotEqual(sut1, sut2);
        }

        [Test]
        public void TestModificationEqualsDifferentTypes()
        {
            var value = new NamedValue<string>("key", "value");

            DeltaOperation sut1 = new Modification("id", new NamedValue[] { value });
            DeltaOperation sut2 = new Removal("id");

            Assert.AreNotEqual(sut1, sut2);
        }


        [Test]
        public void TestAdditionEquals()
        {
            var entity = new ArbEntityLight();

            // Both additions share one entity instance and the same id.
            var sut1 = new Addition("id", entity);
            var sut2 = new Addition("id", entity);

            Assert.AreEqual(sut1, sut2);
        }

        [Test]
        public void TestAdditionEqualsDifferentEntities()
        {
            // These are distinct entities, told apart by ArbID, and they must make the additions
            // unequal.
            var entity1 = new ArbEntityLight() { ArbID = "arbid1" };
            var entity2 = new ArbEntityLight() { ArbID = "arbid2" };

            var sut1 = new Addition("id", entity1);
            var sut2 = new Addition("id", entity2);

            Assert.AreNotEqual(sut1, sut2);
        }

        [Test]
        public void TestAdditionEqualsDifferentTypes()
        {
            DeltaOperation sut1 = new Addition("id", new ArbEntityLight());
            DeltaOperation sut2 = new Removal("id");

            Assert.AreNotEqual(sut1, sut2);
        }


        [Test]
        public void TestSerialization()
        {
            // Every subtype is serialized and read back through the DeltaOperation base type.
            // Mismatched subtypes never compare equal, so the check below passes only if the
            // concrete type is restored.
            var operations = new List<Func<DeltaOperation>>()
            {
                () => new Removal("id"), 
                () => new Modification("id", new NamedValue[] { new NamedValue<string>("key", "value") }), 
                () => new Addition("id", new ArbEntityLight())
            };
            
            foreach (var create in operations)
            {
                var original = create();

                var deserialized = SerializationRoundtrip(original);

                Assert.AreEqual(deserialized, original);
            }
        }

        /// <summary>
        /// Writes to one memory stream, snapshots the bytes with ToArray, then reads from a new
        /// stream positioned at the start. Deserialize is given only the base type, so the concrete
        /// subtype has to come from the serialized bytes.
        /// </summary>
        private DeltaOperation SerializationRoundtrip(DeltaOperation original)
        {
            byte[] binary;

            using (var ms = new MemoryStream())
            {
                ProtoBuf.Serializer.Serialize(ms, original);                
                binary = ms.ToArray();
            }

            using (var ms = new MemoryStream(binary))
            {
                return ProtoBuf.Serializer.Deserialize<DeltaOperation>(ms);
            }                                       
        }
    }
}
