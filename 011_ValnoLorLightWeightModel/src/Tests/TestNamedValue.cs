/*
 * Tests NamedValue<T> and NamedDecimal. A null key throws, Key and Value return what was given,
 * equality needs both the same key and an equal value, and a protobuf round trip through the
 * NamedValue base type keeps string, int, bool, DateTime and decimal values equal. The generic
 * Create helper lets the compiler infer T from the value argument.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NUnit.Framework;
using ValnoLor.LightWeightModel.Transport;

namespace ValnoLor.LightWeightModel.Tests
{
    [TestFixture]
    [SetCulture("en-US")]
    public class TestNamedValue
    {
        [SetUp]
        public void SetUp()
        {
        }

        [Test]
        public void TestConstruction()
        {
            var value = Create("key", new object());

            Assert.NotNull(value);
        }

        [Test]
        public void TestConstructionWithNullParameter()
        {
            Assert.Throws<ArgumentNullException>(() => Create(null, new object()));
            // NamedDecimal has its own constructor, so its null-key check is made separately from
            // the generic one.
            Assert.Throws<ArgumentNullException>(() => new NamedDecimal(null, 0m));
        }

        [Test]
        public void TestKey()
        {
            var expected = "key";
            var sut = Create(expected, new object());

            Assert.AreEqual(sut.Key, expected);
        }

        [Test]
        public void TestValue()
        {
            var expectedObject = new object();
            var expectedDecimal = 123.45m;

            var sut1 = Create("key", expectedObject);
            var sut2 = new NamedDecimal("key", expectedDecimal);

            // sut1 holds a plain object and can match only that same instance, while sut2 holds a
            // decimal, which compares by value.
            Assert.AreEqual(sut1.Value, expectedObject);
            Assert.AreEqual(sut2.Value, expectedDecimal);
        }

        [Test]
        public void TestEqualsSameKeySameValue()
        {
            var key = "key";
            var value = new object();

            var sut1 = Create(key, value);
            var sut2 = Create(key, value);

            // Both values are the same object instance, and plain object uses reference equality,
            // so this passes only because the key and the instance both match.
            Assert.AreEqual(sut1, sut2);
        }

        [Test]
        public void TestEqualsDifferentKeys()
        {
            var value = new object();

            var sut1 = Create("key1", value);
            var sut2 = Create("key2", value);

            Assert.AreNotEqual(sut1, sut2);
        }


        [Test]
        public void TestEqualsDifferentValues()
        {
            var sut1 = Create("key", new object());
            var sut2 = Create("key", new object());

            // The two new object() instances are unequal under reference equality, so an equal key
            // alone is not enough for equality.
            Assert.AreNotEqual(sut1, sut2);
        }

        [Test]
        public void TestEqualsDifferentTypes()
        {
            var sut1 = Create("key", new object());
            var sut2 = new NamedDecimal("key", 123.45m);

            Assert.AreNotEqual(sut1, new object());
            Assert.AreNotEqual(sut2, new object());
        }

        [Test]
        public void TestSerialization()
        {
            // The list covers both true and false, and both a non-zero and a zero decimal, so
            // default-like values are round-tripped alongside ordinary ones.
            var values = new List<NamedValue>()
                             {
                                 new NamedValue<string>("key", "123"),
                                 new NamedValue<int>("key", 123),
                                 new NamedValue<bool>("key", true),
                                 new NamedValue<bool>("key", false),
                                 new NamedValue<DateTime>("key", DateTime.Now),
                                 new NamedDecimal("key", 123.45m), 
                                 new NamedDecimal("key", 0.00m),                                                     
                             };

            foreach (var value in values)
            {
                var deserialized = SerializationRoundtrip(value);
                // Each value is read back through the NamedValue base type and compared with the
                // original, so both the key and the typed value must survive serialization.
                Assert.AreEqual(value, deserialized);
            }
        }

        private NamedValue SerializationRoundtrip(NamedValue original)
        {
            byte[] binary;

            using (var ms = new MemoryStream())
            {
                ProtoBuf.Serializer.Serialize(ms, original);                
                binary = ms.ToArray();
            }

            using (var ms = new MemoryStream(binary))
            {
                return ProtoBuf.Serializer.Deserialize<NamedValue>(ms);
            }                                       
        }

        /// <summary>
        /// This wraps the constructor so that T is inferred from the argument; for example,
        /// Create("key", new object()) gives a NamedValue&lt;object&gt;.
        /// </summary>
        private NamedValue<T> Create<T>(string key, T value)
        {
            return new NamedValue<T>(key, value);
        }
    }
}
