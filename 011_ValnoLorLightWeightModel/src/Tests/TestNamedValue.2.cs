/*
 * Tests the key/value pair type: a null key is refused, Key and Value return what was passed in,
 * and equality needs the same key, the same runtime type and values equal under object.Equals.
 * Each serialized variant must survive a protobuf-net round trip that reads it back as the
 * abstract NamedValue. Create builds the generic variant, so the type argument is inferred from
 * the value.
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

        #region Constructor Tests

        [Test]
        public void TestConstruction()
        {
            var nv = Create<object>("key", new object());
            Assert.NotNull(nv);
        }

        [Test]
        public void TestConstructionWithNullParameter()
        {
            // The base constructor throws for a null key, and both the generic type and
            // NamedDecimal are expected to raise the same exception.
            Assert.Throws<ArgumentNullException>(() => Create<object>(null, new object()));
            Assert.Throws<ArgumentNullException>(() => new NamedDecimal(null, 0m));
        }

        #endregion

        #region Property Tests

        [Test]
        public void TestKey()
        {
            const string key = "key";
            var nv = Create(key, new object());
            Assert.AreEqual(nv.Key, key);
        }

        [Test]
        public void TestValue()
        {
            var o = new object();
            const decimal d = 123.45m;
            NamedValue nav = Create("key", o);
            NamedValue nad = new NamedDecimal("key", d);

            Assert.AreEqual(nav.Value, o);
            // Value is the base object property, so the decimal comes back boxed and AreEqual
            // compares it as 123.45m.
            Assert.AreEqual(nad.Value, d);
        }

        #endregion

        #region Equals Tests

        [Test]
        public void TestEqualsSameKeySameValue()
        {
            const string key = "key";
            var o = new object();
            var nv1 = Create(key, o);
            var nv2 = Create(key, o);
            Assert.AreEqual(nv1, nv2);
        }

        [Test]
        public void TestEqualsDifferentKeys()
        {
            var o = new object();
            var nv1 = Create("key1", o);
            var nv2 = Create("key2", o);
            // Both pairs hold the same value instance, so only the differing keys make Equals
            // false.
            Assert.AreNotEqual(nv1, nv2);
        }

        [Test]
        public void TestEqualsDifferentValues()
        {
            var nv1 = Create("key", new object());
            var nv2 = Create("key", new object());
            // These are two distinct plain objects, and object.Equals falls back to reference
            // equality for them, so the values differ.
            Assert.AreNotEqual(nv1, nv2);
        }

        [Test]
        public void TestEqualsDifferentTypes()
        {
            var nav = Create("key", new object());
            var nad = new NamedDecimal("key", 123.45m);

            Assert.AreNotEqual(nav, new object());
            // Equals casts with as NamedValue, so a plain object gives null and false.
            Assert.AreNotEqual(nad, new object());
        }

        #endregion

        #region Serialization
        [Test]
        public void TestSerialization()
        {
            // The list has one entry per serialized variant. Equals also compares runtime types,
            // so a clone restored as the wrong subtype fails. Decimal equality ignores scale, so
            // 0.00m still matches a clone that reads back as 0m.
            var listOfAllnamedValuesvariants = new List<NamedValue>
                                        {
                                            new NamedValue<string>("key", "123"),
                                            new NamedValue<int>("key", 123),
                                            new NamedValue<bool>("key", true),
                                            new NamedValue<DateTime>("key", DateTime.Now),
                                            new NamedDecimal("key", 123.45m),
                                            new NamedDecimal("key", 0.00m)
                                        };
            foreach (var original in listOfAllnamedValuesvariants)
            {
                var clone = SerializationRoundtrip(original);
                Assert.AreEqual(original, clone);
            }
        }
        private NamedValue SerializationRoundtrip(NamedValue original)
        {
            byte[] data;
            using (var ms = new MemoryStream())
            {
                ProtoBuf.Serializer.Serialize(ms, original);
                data = ms.ToArray();
            }

            using(var reader = new MemoryStream(data))
            {
                // Asked for the abstract base, protobuf-net picks the subtype from the
                // ProtoInclude tag written with the value, and Key comes from field 7.
                return ProtoBuf.Serializer.Deserialize<NamedValue>(reader);
            }
        }
        #endregion
        /// <summary>
        /// Helper method.
        /// </summary>
        private NamedValue<T> Create<T>(string key, T value)
        {
            // Lets the compiler infer T from the value; for example, Create("key", o) with an
            // object o gives a NamedValue<object>.
            return new NamedValue<T>(key, value);
        }
    }
}
