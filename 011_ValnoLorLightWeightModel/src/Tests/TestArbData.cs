/*
 * Tests for ArbData, an entity collection that turns the difference between two collections into
 * an ArbDataDelta of additions, removals and modifications, and rebuilds the target collection by
 * applying that delta. Each case builds collections from the private TestEntity type, keyed by its
 * ID string. Most cases check the operation counts from GenerateDelta, apply the delta with
 * ApplyDelta, and compare the result by value with the expected collection. Further cases cover
 * value equality, the Hash property, and the HashMismatchException that ApplyDelta throws when a
 * delta does not match the data it is applied to.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using ProtoBuf;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.Transport;
using Addition = ValnoLor.LightWeightModel.Transport.Addition;
using Removal = ValnoLor.LightWeightModel.Transport.Removal;

namespace ValnoLor.LightWeightModel.Tests
{
    [TestFixture]
    public class TestArbData
    {
        /// <summary>
        /// Minimal entity for the tests. Each property marked DataField is a field that deltas
        /// compare, and the ProtoMember numbers give each property a fixed tag for protobuf
        /// serialization.
        /// </summary>
        [ProtoContract]
        private class TestEntity : EntityLightBase<TestEntity>
        {
            /// <summary>
            /// Backs ID, so this string is the key that Addition, Removal and Modification
            /// operations use to name an entity.
            /// </summary>
            [ProtoMember(1), DataField]
            public string IdString { get; set; }

            [ProtoMember(2), DataField]
            public string TestString { get; set; }

            [ProtoMember(3), DataField]
            public decimal TestDecimal { get; set; }

            [ProtoMember(4), DataField]
            public DateTime TestDateTime { get; set; }

            [ProtoMember(5), DataField]
            public int TestInt32 { get; set; }

            [ProtoMember(6), DataField]
            public bool TestBoolean { get; set; }

            /// <summary>
            /// The only long field. TestGenerateUnsupportedModification shows that GenerateDelta
            /// throws ArgumentException when this field differs, while changes to the other field
            /// types produce modifications.
            /// </summary>
            [ProtoMember(7), DataField]
            public long TestInt64 { get; set; }

            public TestEntity()
            {
            }

            /// <summary>
            /// Copy constructor used by Clone. It sets no fields itself and hands the source to the
            /// base constructor as an IEntityLight.
            /// </summary>
            public TestEntity(TestEntity other) : base((IEntityLight)other)
            {
            }

            public override EntityLightBase Clone()
            {
                // Clone builds a new TestEntity through the copy constructor, so the copy keeps
                // the derived type.
                return new TestEntity(this);
            }

            public TestEntity(string id)
            {
                IdString = id;
            }

            public override string ID
            {
                get { return IdString; }
            }
        }

        [SetUp]
        public void SetUp()
        {
        }

        [Test]
        public void TestEmpty()
        {
            // Empty is only checked for being non-null here. TestConstruction checks that it
            // equals an ArbData built from an empty list.
            var empty = ArbData.Empty;

            Assert.NotNull(empty);
        }

        [Test]
        public void TestConstruction()
        {
            ArbData original = ArbData.Empty;

            ArbData manual = new ArbData(new List<EntityLightBase>());

            // Passes only if ArbData compares by content, because these are two separate
            // instances.
            Assert.AreEqual(original, manual);
        }

        [Test]
        public void TestGenerateAddition()
        {
            ArbData original = ArbData.Empty;
            ArbData next = new ArbData(new[] {new TestEntity("Test")});

            ArbDataDelta delta = original.GenerateDelta(next);

            Assert.That(delta.Additions.Count() == 1);
            Assert.That(delta.Removals.Count() == 0);
            Assert.That(delta.Modifications.Count() == 0);

            // Operations also compare by value. The expected Addition holds a fresh entity that is
            // not the instance stored in next.
            Assert.That(delta.Additions.First().Equals(new Addition("Test", new TestEntity("Test"))));
        }

        [Test]
        public void TestGenerateModification()
        {
            ArbData original = new ArbData(new[] {new TestEntity("Test") {TestBoolean = false}});
            ArbData next = new ArbData(new[] {new TestEntity("Test") {TestBoolean = true}});

            ArbDataDelta delta = original.GenerateDelta(next);

            Assert.That(delta.Additions.Count() == 0);
            Assert.That(delta.Removals.Count() == 0);
            Assert.That(delta.Modifications.Count() == 1);

            // Only the changed field appears in the modification. The other fields keep their
            // defaults on both sides, so they are left out and the list holds one NamedValue.
            Assert.That(delta.Modifications.First().Equals
                (new Modification("Test", new[] {new NamedValue<bool>("TestBoolean", true)})));
        }

        [Test]
        public void TestGenerateRemoval()
        {
            ArbData original = new ArbData(new[] {new TestEntity("Test")});
            ArbData next = ArbData.Empty;

            ArbDataDelta delta = original.GenerateDelta(next);

            Assert.That(delta.Additions.Count() == 0);
            Assert.That(delta.Removals.Count() == 1);
            Assert.That(delta.Modifications.Count() == 0);

            // A removal carries only the key. No entity data is needed to drop it.
            Assert.That(delta.Removals.First().Equals(new Removal("Test")));
        }

        [Test]
        public void TestApplyAddition()
        {
            ArbData original = ArbData.Empty;
            // A delta is built by hand here, not generated, so ApplyDelta is tested on its own
            // apart from GenerateDelta.
            ArbDataDelta delta = new ArbDataDelta();
            delta.AddOperation(new Addition("Test", new TestEntity("Test")));
            ArbData final = new ArbData(new[] {new TestEntity("Test")});

            IArbData result = original.ApplyDelta(delta);

            Assert.AreEqual(result, final);
        }

        [Test]
        public void TestApplyModification()
        {
            ArbData original = new ArbData(new[] {new TestEntity("Test") {TestBoolean = false}});
            ArbDataDelta delta = new ArbDataDelta();
            // The NamedValue names the property as a string, so "TestBoolean" must match the
            // DataField property name exactly.
            delta.AddOperation
                (new Modification("Test", new[] {new NamedValue<bool>("TestBoolean", true)}));
            ArbData final = new ArbData(new[] {new TestEntity("Test") {TestBoolean = true}});

            IArbData result = original.ApplyDelta(delta);

            Assert.AreEqual(result, final);
        }

        [Test]
        public void TestApplyRemoval()
        {
            ArbData original = new ArbData(new[] {new TestEntity("Test")});
            ArbDataDelta delta = new ArbDataDelta();
            delta.AddOperation(new Removal("Test"));
            ArbData final = ArbData.Empty;

            IArbData result = original.ApplyDelta(delta);

            Assert.AreEqual(result, final);
        }

        [Test]
        public void TestGenerateAndApplyRemovals()
        {
            ArbData original = new ArbData(new[]
            {
                new TestEntity("1"), new TestEntity("2"), new TestEntity("3"),
                new TestEntity("4"), new TestEntity("5")
            });
            ArbData next = new ArbData(new[] {new TestEntity("2"), new TestEntity("4")});

            ArbDataDelta delta = original.GenerateDelta(next);

            // IDs 1, 3 and 5 are missing from next, which gives exactly three removals. 2 and 4
            // are unchanged, so they produce nothing.
            Assert.That(delta.Removals.Count() == 3);

            ArbData final = next;
            IArbData result = original.ApplyDelta(delta);

            Assert.AreEqual(result, final);
        }

        [Test]
        public void TestGenerateAndApplyAdditions()
        {
            ArbData original = new ArbData(new[] {new TestEntity("2"), new TestEntity("4")});
            ArbData next = new ArbData(new[]
            {
                new TestEntity("1"), new TestEntity("2"), new TestEntity("3"),
                new TestEntity("4"), new TestEntity("5")
            });

            ArbDataDelta delta = original.GenerateDelta(next);

            // The mirror of the removal case: IDs 1, 3 and 5 are new, which gives three additions
            // interleaved around the existing 2 and 4.
            Assert.That(delta.Additions.Count() == 3);

            ArbData final = next;
            IArbData result = original.ApplyDelta(delta);

            Assert.AreEqual(result, final);
        }

        [Test]
        public void TestGenerateAndApplyModifications()
        {
            // Verify that each modification instructions uses the correct value, by setting
            // multiple values in the same instruction set
            var original = new ArbData
                (
                new[]
                {
                    new TestEntity("1")
                    {
                        // DateTime.MinValue and MaxValue push the date field to both ends of its
                        // range, so a reversed or mixed-up value would fail the final equality
                        // check.
                        TestBoolean = false,
                        TestDateTime = DateTime.MinValue,
                        TestDecimal = 123.45m,
                        TestInt32 = 12345,
                        TestString = "I'm a string"
                    },
                    new TestEntity("2"), new TestEntity("3") {TestString = "String to remove"}
                }
                );
            // The expected count of 3 is one modification per changed entity, not one per field.
            // Entity 1 changes five fields in one operation. Entity 2 gains a string where it had
            // none. Entity 3 goes from a string to null.
            var next = new ArbData
                (
                new[]
                {
                    new TestEntity("1")
                    {
                        TestBoolean = true,
                        TestDateTime = DateTime.MaxValue,
                        TestDecimal = 543.21m,
                        TestInt32 = 54321,
                        TestString = "I'm a different string"
                    },
                    new TestEntity("2") {TestString = "Added string"}, new TestEntity("3")
                }
                );

            ArbDataDelta delta = original.GenerateDelta(next);

            Assert.That(delta.Modifications.Count() == 3);

            ArbData final = next;
            IArbData result = original.ApplyDelta(delta);

            Assert.AreEqual(result, final);
        }

        [Test]
        public void TestGenerateUnsupportedModification()
        {
            ArbData original = new ArbData(new[] {new TestEntity("1")});
            // 12345678901234 is beyond the int range, so only a long can hold it. Any difference
            // in this field is enough for the throw.
            ArbData next = new ArbData(new[] {new TestEntity("1") {TestInt64 = 12345678901234}});

            Assert.Throws<ArgumentException>(() => original.GenerateDelta(next));
        }

        [Test]
        public void TestApplyDeltaWithEqualTails()
        {
            // Removing the leading entity leaves a tail equal to all of next. The delta must still
            // produce just 2 and 3 after it is applied.
            ArbData original = new ArbData(new[]
            {
                new TestEntity("1"), new TestEntity("2"), new TestEntity("3")
            });
            ArbData next = new ArbData(new[]
            {
                new TestEntity("2"), new TestEntity("3")
            });

            ArbDataDelta delta = original.GenerateDelta(next);
            ArbData final = next;

            IArbData result = original.ApplyDelta(delta);

            Assert.AreEqual(result, final);
        }

        [Test]
        public void TestEqualsDifferentTypes()
        {
            ArbData arb1 = ArbData.Empty;

            // Comparing against a plain object must report not equal instead of throwing.
            Assert.AreNotEqual(arb1, new Object());
        }

        [Test]
        public void TestEqualsDifferentLengths()
        {
            ArbData arb1 = new ArbData(new[] {new TestEntity("1"), new TestEntity("2"), new TestEntity("3")});
            ArbData arb2 = new ArbData(new[] {new TestEntity("1"), new TestEntity("2") });

            // The shorter collection matches the longer one item by item as far as it goes, so
            // only the length tells them apart.
            Assert.AreNotEqual(arb1, arb2);
        }

        [Test]
        public void TestEqualsDifferentData()
        {
            ArbData arb1 = new ArbData(new[] {new TestEntity("1")});
            ArbData arb2 = new ArbData(new[] {new TestEntity("2")});

            Assert.AreNotEqual(arb1, arb2);
        }

        [Test]
        public void TestHashEmpty()
        {
            ArbData empty = ArbData.Empty;

            // A fixed expected value for the empty collection, so any change to how Hash is
            // computed for no entities shows up here.
            string expected = "d41d8cd98f00b204e9800998ecf8427e";
            string actual = empty.Hash;

            Assert.AreEqual(actual, expected);
        }

        [Test]
        public void TestHashSameContent()
        {
            ArbData first = new ArbData(new[] { new TestEntity("1") });
            ArbData second = new ArbData(new[] { new TestEntity("1") });

            // Two separate but identical collections must hash the same, so the hash depends on
            // content and not on the instance.
            Assert.AreEqual(first.Hash, second.Hash);
        }

        [Test]
        public void TestHashDifferentContent()
        {
            ArbData first = new ArbData(new[] { new TestEntity("1") });
            ArbData second = new ArbData(new[] { new TestEntity("2") });

            Assert.AreNotEqual(first.Hash, second.Hash);
        }

        [Test]
        public void TestFailHashPrecondition()
        {
            ArbData empty = ArbData.Empty;
            ArbData notEmpty = new ArbData(new[] { new TestEntity("1") });
            // The delta is generated from empty, but it is applied to notEmpty below. The test
            // expects ApplyDelta to check the hash of the data it starts from and throw before
            // changing anything.
            ArbDataDelta delta = empty.GenerateDelta(notEmpty);

            Assert.Throws<ArbData.HashMismatchException>(() => notEmpty.ApplyDelta(delta));
        }

        [Test]
        public void TestFailHashPostcondition()
        {
            var empty = ArbData.Empty;
            var notEmpty = new ArbData(
                new[]
                {
                    new TestEntity("1"),
                });

            var delta = empty.GenerateDelta(notEmpty);
            // Mess it up!
            delta.AddOperation(new Addition("2", new TestEntity("2")));

            // After the extra addition the result would hold IDs 1 and 2, not the single entity
            // the delta was generated for. The test expects a mismatch once the delta is applied.
            Assert.Throws<ArbData.HashMismatchException>(() => empty.ApplyDelta(delta));
        }

        [Test]
        public void TestPerformance()
        {
            ArbData first = new ArbData(GenerateEntities(0, 20000));
            // first holds IDs "0" to "19999" and second holds "1" to "20001". The delta should
            // remove "0" and add "20000" and "20001" across twenty thousand entities. Nothing is
            // timed here: the test only checks that the large delta rebuilds second exactly.
            ArbData second = new ArbData(GenerateEntities(1, 20001));

            ArbDataDelta delta = first.GenerateDelta(second);
            ArbData expected = second;

            IArbData result = first.ApplyDelta(delta);

            Assert.AreEqual(expected, result);
        }

        /// <summary>
        /// Lazily yields count entities with consecutive numeric string IDs starting at start. For
        /// example, start 1 and count 3 give "1", "2" and "3".
        /// </summary>
        private IEnumerable<TestEntity> GenerateEntities(int start, int count)
        {
            for (int i = start; i < start + count; i++)
            {
                yield return new TestEntity(i.ToString());
            }
        }
    }
}
