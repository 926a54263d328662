/*
 * Tests ArbData, a collection of light-weight entities that can compute a delta against another
 * collection and apply such a delta. The nested TestEntity gives the tests an entity keyed by a
 * string ID, with one serialisable property of each of several value types. Most tests build two
 * ArbData values, call GenerateDelta on the first with the second, then either inspect the
 * Additions, Removals and Modifications of the delta or apply it to the first value and compare
 * with the second. Further groups check value equality, the Hash property, hash mismatch on
 * applying a delta, and the cost of a large delta.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using NUnit.Framework;
using ProtoBuf;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.Transport;

namespace ValnoLor.LightWeightModel.Tests
{
	[TestFixture]
	public class TestArbData
	{
		#region Easily hashable (string) tests entity

		/// <summary>
		/// Entity whose identity is its IdString, so tests can refer to entities by simple ids such
		/// as "Test" or "1". The ProtoMember numbers are the protobuf field tags of each property.
		/// </summary>
		[ProtoContract]
		private class TestEntity : EntityLightBase<TestEntity>
		{
			public TestEntity()
			{
			}

			/// <summary>
			/// Copy constructor used by Clone; it adds no copying of its own and relies on the base
			/// copy constructor for property values.
			/// </summary>
			public TestEntity(TestEntity other) : base(other)
			{
			}

			public override EntityLightBase Clone()
			{
				return new TestEntity(this);
			}

			public TestEntity(string id)
			{
				IdString = id;
			}

			/// <summary>
			/// Delta operations match entities through this value, so two TestEntity instances with
			/// the same IdString are treated as the same entity.
			/// </summary>
			public override string ID
			{
				get { return IdString; }
			}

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
			/// Changing this property makes GenerateDelta throw, as
			/// TestGenerateUnsupportedModification expects.
			/// </summary>
			[ProtoMember(7), DataField]
			public long TestInt64 { get; set; }
		}

		#endregion Easily hashable (string) tests entity

		[SetUp]
		public void SetUp()
		{
		}

		#region Basic functionality tests

		[Test]
		public void TestEmpty()
		{
			var d = ArbData.Empty;
			Assert.NotNull(d);
		}

		[Test]
		public void TestConstruction()
		{
			// Empty must equal an ArbData built from an empty list, so equality compares contents
			// rather than references.
			var d = ArbData.Empty;
			var d2 = new ArbData(new List<EntityLightBase>());
			Assert.AreEqual(d, d2);
		}

		#endregion Basic functionality tests

		#region Delta generation and application tests

		[Test]
		public void TestGenerateAddition()
		{
			var d = ArbData.Empty;
			var d2 = new ArbData(new EntityLightBase[] {new TestEntity("Test")});
			var delta = d.GenerateDelta(d2);

			Assert.That(delta.Additions.Count() == 1);
			Assert.That(delta.Removals.Count() == 0);
			Assert.That(delta.Modifications.Count() == 0);
			// The expected Addition carries both the id and an entity equal to the one added.
			Assert.That(
				delta.Additions.First().Equals(new Addition("Test", new TestEntity("Test"))));
		}

		[Test]
		public void TestGenerateModification()
		{
			var d = new ArbData(new EntityLightBase[] {new TestEntity("Test") {TestBoolean = false}});
			var d2 = new ArbData(new EntityLightBase[] {new TestEntity("Test") {TestBoolean = true}});
			var delta = d.GenerateDelta(d2);

			Assert.That(delta.Additions.Count() == 0);
			Assert.That(delta.Removals.Count() == 0);
			Assert.That(delta.Modifications.Count() == 1);
			// Only TestBoolean differs, so the expected Modification lists just that one named
			// value with its new value.
			Assert.That(
				delta.Modifications.First().Equals(new Modification("Test",
				                                                    new[]
				                                                    	{new NamedValue<bool>("TestBoolean", true)})));
		}

		[Test]
		public void TestGenerateRemoval()
		{
			var d = new ArbData(new EntityLightBase[] {new TestEntity("Test")});
			var d2 = ArbData.Empty;

			var delta = d.GenerateDelta(d2);

			Assert.That(delta.Additions.Count() == 0);
			Assert.That(delta.Removals.Count() == 1);
			Assert.That(delta.Modifications.Count() == 0);
			// A Removal needs only the id of the entity to drop.
			Assert.That(delta.Removals.First().Equals(new Removal("Test")));
		}

		[Test]
		public void TestApplyAddition()
		{
			var d = ArbData.Empty;
			var delta = new ArbDataDelta();
			// A hand-built delta applied to Empty must give the same result as a generated one.
			delta.AddOperation(new Addition("Test", new TestEntity("Test")));

			var result = new ArbData(new EntityLightBase[] {new TestEntity("Test")});

			var applied = d.ApplyDelta(delta);

			Assert.AreEqual(applied, result);
		}

		[Test]
		public void TestApplyModification()
		{
			var d = new ArbData(new EntityLightBase[] {new TestEntity("Test") {TestBoolean = false}});
			var delta = new ArbDataDelta();
			delta.AddOperation(new Modification("Test", new[] {new NamedValue<bool>("TestBoolean", true)}));

			var result = new ArbData(new EntityLightBase[] {new TestEntity("Test") {TestBoolean = true}});

			var applied = d.ApplyDelta(delta);

			Assert.AreEqual(applied, result);
		}

		[Test]
		public void TestApplyRemoval()
		{
			var d = new ArbData(new EntityLightBase[] {new TestEntity("Test")});
			var delta = new ArbDataDelta();
			delta.AddOperation(new Removal("Test"));

			var result = ArbData.Empty;

			var applied = d.ApplyDelta(delta);

			Assert.AreEqual(applied, result);
		}

		[Test]
		public void TestGenerateAndApplyRemovals()
		{
			var d = new ArbData(new EntityLightBase[]
			                    	{
			                    		new TestEntity("1"),
			                    		new TestEntity("2"),
			                    		new TestEntity("3"),
			                    		new TestEntity("4"),
			                    		new TestEntity("5")
			                    	});
			var d2 = new ArbData(new EntityLightBase[]
			                     	{
			                     		new TestEntity("2"),
			                     		new TestEntity("4")
			                     	});

			var delta = d.GenerateDelta(d2);

			// Ids "1", "3" and "5" appear only in d, so three removals are expected and none for
			// the shared "2" and "4".
			Assert.That(delta.Removals.Count() == 3);

			var result = d2;
			var applied = d.ApplyDelta(delta);

			Assert.AreEqual(applied, result);
		}

		[Test]
		public void TestGenerateAndApplyAdditions()
		{
			var d = new ArbData(new EntityLightBase[]
			                    	{
			                    		new TestEntity("2"),
			                    		new TestEntity("4")
			                    	});
			var d2 = new ArbData(new EntityLightBase[]
			                     	{
			                     		new TestEntity("1"),
			                     		new TestEntity("2"),
			                     		new TestEntity("3"),
			                     		new TestEntity("4"),
			                     		new TestEntity("5")
			                     	});

			var delta = d.GenerateDelta(d2);

			// The mirror of the removal test: "1", "3" and "5" appear only in d2 and give three
			// additions.
			Assert.That(delta.Additions.Count() == 3);

			var result = d2;
			var applied = d.ApplyDelta(delta);

			Assert.AreEqual(applied, result);
		}

		[Test]
		public void TestGenerateAndApplyModifications()
		{
			// Each of the three ids shows a different kind of change: "1" changes five properties,
			// "2" gains a TestString and "3" loses its TestString, so each yields one
			// Modification. TestInt64 keeps its default on both sides, which keeps GenerateDelta
			// from throwing.
			var d = new ArbData(new EntityLightBase[]
			                    	{
			                    		new TestEntity("1")
			                    			{
			                    				TestBoolean = false,
			                    				TestDateTime = DateTime.MinValue,
			                    				TestDecimal = 123.45m,
			                    				TestInt32 = 12345,
			                    				TestString = "I'm a string"
			                    			},
			                    		new TestEntity("2"),
			                    		new TestEntity("3")
			                    			{
			                    				TestString = "String to remove"
			                    			}
			                    	});
			var d2 = new ArbData(new EntityLightBase[]
			                     	{
			                     		new TestEntity("1")
			                     			{
			                     				TestBoolean = true,
			                     				TestDateTime = DateTime.MaxValue,
			                     				TestDecimal = 543.21m,
			                     				TestInt32 = 54321,
			                     				TestString = "I'm a different string"
			                     			},
			                     		new TestEntity("2")
			                     			{
			                     				TestString = "Added string"
			                     			},
			                     		new TestEntity("3")
			                     	});

			var delta = d.GenerateDelta(d2);

			Assert.That(delta.Modifications.Count() == 3);

			var result = d2;
			var applied = d.ApplyDelta(delta);

			Assert.AreEqual(applied, result);
		}

		[Test]
		public void TestGenerateUnsupportedModification()
		{
			ArbData original = new ArbData(new EntityLightBase[] {new TestEntity("1")});
			ArbData next = new ArbData(new EntityLightBase[] {new TestEntity("1") {TestInt64 = 12345678901234L}});
			TestDelegate td = () => original.GenerateDelta(next);
			// GenerateDelta is expected to reject a change to a long property with an
			// ArgumentException rather than produce a delta.
			Assert.Throws<ArgumentException>(td);
		}

		[Test]
		public void TestApplyDeltaWithEqualTails()
		{
			// The ArbDataMerge routine was failing when the two documents had identical tails at the end.
			// This test makes sure this no longer happens by making sure we can apply our delta.
			var d = new ArbData(new EntityLightBase[] {new TestEntity("1"), new TestEntity("2"), new TestEntity("3")});
			// Dropping "1" from d leaves "2" and "3" as the matching tail of both documents.
			var d2 = new ArbData(new EntityLightBase[] {new TestEntity("2"), new TestEntity("3")});
			var delta = d.GenerateDelta(d2);

			var result = d2;
			var applied = d.ApplyDelta(delta);

			Assert.AreEqual(applied, result);
		}

		#endregion Delta generation and application tests

		#region Equality tests

		[Test]
		public void TestEqualsDifferentTypes()
		{
			var d = ArbData.Empty;
			// Comparing with an object of another type must give not equal rather than throw.
			Assert.AreNotEqual(d, new object());
		}

		[Test]
		public void TestEqualsDifferentLengths()
		{
			var d = new ArbData(new[] {new TestEntity("1"), new TestEntity("2"), new TestEntity("3")});
			var d2 = new ArbData(new[] {new TestEntity("1"), new TestEntity("2")});
			// The first two entities match, so only the extra third entity tells the two documents
			// apart.
			Assert.AreNotEqual(d, d2);
		}

		[Test]
		public void TestEqualsDifferentData()
		{
			var d = new ArbData(new[] {new TestEntity("1")});
			var d2 = new ArbData(new[] {new TestEntity("2")});
			Assert.AreNotEqual(d, d2);
		}

		#endregion Equality tests

		#region Hash tests

		[Test]
		public void TestHashEmpty()
		{
			var d = ArbData.Empty;
			const string emptyHash = "d41d8cd98f00b204e9800998ecf8427e"; // MD5 of an empty document

			var hash = d.Hash;

			Assert.AreEqual(hash, emptyHash);
		}

		[Test]
		public void TestHashSameContent()
		{
			var d = new ArbData(new EntityLightBase[] {new TestEntity("1")});
			var d2 = new ArbData(new EntityLightBase[] {new TestEntity("1")});

			// Separate instances with the same content must hash alike, so the hash depends on
			// content only.
			Assert.AreEqual(d.Hash, d2.Hash);
		}

		[Test]
		public void TestHashDifferentContent()
		{
			var d = new ArbData(new EntityLightBase[] {new TestEntity("1")});
			var d2 = new ArbData(new EntityLightBase[] {new TestEntity("2")});

			Assert.AreNotEqual(d.Hash, d2.Hash);
		}

		[Test]
		public void TestFailHashPrecondition()
		{
			var empty = ArbData.Empty;
			var notEmpty = new ArbData(new EntityLightBase[] {new TestEntity("1")});

			// The delta was generated from the empty document, and it is applied here to notEmpty.
			// The hash of notEmpty does not match the source the delta expects, so the check
			// before applying must throw.
			var delta = empty.GenerateDelta(notEmpty);
			TestDelegate td = () => notEmpty.ApplyDelta(delta);

			Assert.Throws<ArbData.HashMismatchException>(td);
		}

		[Test]
		public void TestFailHashPostcondition()
		{
			var empty = ArbData.Empty;
			var notEmpty = new ArbData(new EntityLightBase[] {new TestEntity("1")});

			var delta = empty.GenerateDelta(notEmpty);
			// The extra addition of "2" is applied to the right source. It yields a document of
			// two entities whose hash differs from the target of one entity, so the check after
			// applying must throw.
			delta.AddOperation(new Addition("2", new TestEntity("2")));
			TestDelegate td = () => empty.ApplyDelta(delta);

			Assert.Throws<ArbData.HashMismatchException>(td);
		}

		#endregion Hash tests

		#region Performance tests

		[Test]
		public void TestPerformance() // These should all perform pretty quickly.
		{
			// Ids "0".."19999" against "1".."20001": one removal ("0"), two additions ("20000" and
			// "20001"), and 19999 entities left unchanged that the delta must handle quickly.
			var original = new ArbData(GenerateEntities(0, 20000));
			var next = new ArbData(GenerateEntities(1, 20001));

			var delta = original.GenerateDelta(next);

			var result = next;

			var applied = original.ApplyDelta(delta);

			Assert.AreEqual(result, applied);
		}

		/// <summary>
		/// Lazily yields count entities with ids from start to start + count - 1 as decimal
		/// strings; for example (1, 20001) gives "1" through "20001".
		/// </summary>
		private IEnumerable<TestEntity> GenerateEntities(int start, int count)
		{
			for (int i = start; i < start + count; i++)
			{
				yield return new TestEntity(i.ToString());
			}
		}

		#endregion Performance tests
	}
}
