/*
 * Checks that BookieMatchId and WebRequestId behave as string-valued ids. They are built by
 * constructor, copy constructor or implicit conversion from string, equal each other and the plain
 * string, order like their strings, work as dictionary keys and survive a Newtonsoft JSON round
 * trip. Each test repeats the same checks for both types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using ValnoLor.Common;
using ValnoLor.Common.IdTypes;
using Newtonsoft.Json;

namespace ValnoLor.Common.Test
{
    [TestFixture]
    public class TestIdTypes
    {
        [Test]
        public void TestConstruction()
        {
            var bmidExpCons = new BookieMatchId("Explicit constructor call");
            BookieMatchId bmidImpCons = "Implicit conversion from string";
            // The copy must equal its source by value.
            var bmidCopyCons = new BookieMatchId(bmidExpCons);

            var ridExpCons = new WebRequestId("Explicit constructor call");
            WebRequestId ridImpCons = "Implicit conversion from string";
            var ridCopyCons = new WebRequestId(ridExpCons);

            Assert.AreEqual(bmidExpCons, "Explicit constructor call");
            Assert.AreEqual(bmidImpCons, "Implicit conversion from string");
            Assert.AreEqual(bmidExpCons, bmidCopyCons);

            Assert.AreEqual(ridExpCons, "Explicit constructor call");
            Assert.AreEqual(ridImpCons, "Implicit conversion from string");
            Assert.AreEqual(ridExpCons, ridCopyCons);
        }

        [Test]
        public void TestEquals()
        {
            BookieMatchId bmid0 = "id", bmid1 = "id"; 
            WebRequestId rid0 = "id", rid1 = "id"; 
            
            // Boxing to object checks that equality still holds when the static type is lost,
            // including against a boxed string.
            object bmId = bmid0, bmId2 = bmid1, ridObj = rid0, ridObj2 = rid1, idStr = "id";
            
            Assert.AreEqual(bmid0, bmid1);
            Assert.AreEqual(rid0, rid1);
            Assert.AreEqual(bmid0, "id");
            Assert.AreEqual(rid0, "id");
            Assert.AreEqual(bmid0, bmId2);
            Assert.AreEqual(rid0, ridObj2);
            Assert.AreEqual(bmId , bmId2);
            Assert.AreEqual(ridObj, ridObj2);
            Assert.AreEqual(bmid0, idStr);
            Assert.AreEqual(rid0, idStr);
            
            Assert.True(bmid0.Equals(bmid1));
            Assert.True(rid0.Equals(rid1));
            Assert.True(bmid0.Equals("id"));
            Assert.True(rid0.Equals("id"));
            // An unrelated object is just unequal, whereas CompareTo with one throws.
            Assert.False(bmid0.Equals(new object()));
        }

        [Test]
        public void TestCompareTo()
        {
            BookieMatchId bmid0 = "id0", bmid1 = "id1", bmid2 = "id0";
            WebRequestId rid0 = "id0", rid1 = "id1", rid2 = "id0";

            // "id0" sorts before "id1", the same order their strings have, and a plain string is
            // accepted as the other side.
            Assert.Less(bmid0, bmid1);
            Assert.Less(rid0, rid1);
            Assert.Less(bmid0, "id1");
            Assert.Less(rid0, "id1");

            Assert.Greater(bmid1, bmid0);
            Assert.Greater(rid1, rid0);
            
            Assert.AreEqual(bmid0, bmid2);
            Assert.AreEqual(rid0, rid2);
            Assert.AreEqual(bmid0, "id0");
            
            // Ordering against a plain object must throw ArgumentException rather than return a
            // result.
            Assert.Throws<ArgumentException>(() => bmid0.CompareTo(new object()));
        }

        [Test]
        public void TestAsKeyInDictionary()
        {
            var d1 = new Dictionary<BookieMatchId, int>();
            var d2 = new Dictionary<WebRequestId, int>();

            d1.Add(new BookieMatchId("id"), 123);
            d2.Add(new WebRequestId("id"), 123);

            Assert.True(d1.ContainsKey(new BookieMatchId("id")));
            Assert.True(d2.ContainsKey(new WebRequestId("id")));
            // The string index converts implicitly to an id, so lookup succeeds only if ids with
            // equal values hash and compare the same.
            Assert.AreEqual(123, d1["id"]);
            Assert.AreEqual(123, d2["id"]);
        }

        [Test]
        public void TestComparisonOperators()
        {
            BookieMatchId bmid0 = new BookieMatchId("id"), bmid1 = new BookieMatchId("id");
            WebRequestId rid0 = new WebRequestId("id"), rid1 = new WebRequestId("id");

            // Two separately built ids with the same value must be ==, so the operator compares
            // values rather than references.
            Assert.True(bmid0 == bmid1);
            Assert.True(bmid0.Equals(bmid1));
            Assert.True(rid0 == rid1);
            Assert.True(rid0.Equals(rid1));

            // Reassigning to "0" and "1" gives a distinct pair for the inequality and ordering
            // operators.
            bmid0 = new BookieMatchId("0"); bmid1 = new BookieMatchId("1");
            rid0 = new WebRequestId("0"); rid1 = new WebRequestId("1");
            
            Assert.True(bmid0 != bmid1);
            Assert.True(bmid0 < bmid1);
            Assert.True(bmid0 <= bmid1);
            Assert.True(bmid1 > bmid0);
            Assert.True(bmid1 >= bmid0);

            Assert.True(rid0 != rid1);
            Assert.True(rid0 < rid1);
            Assert.True(rid0 <= rid1);
            Assert.True(rid1 > rid0);
            Assert.True(rid1 >= rid0);
        }

        [Test]
        public void TestSerializationRoundTrip()
        {
            BookieMatchId bookieMatchId = new BookieMatchId("apansbanan");
            WebRequestId webRequestId = new WebRequestId("apansbanan");

            // The JSON produced must deserialize back into an id equal to the original.
            string bmIdSerialized = JsonConvert.SerializeObject(bookieMatchId);
            string webRequestIdSerialized = JsonConvert.SerializeObject(webRequestId);

            BookieMatchId bmIdDeserialized = JsonConvert.DeserializeObject<BookieMatchId>(bmIdSerialized);
            WebRequestId webRequestIdDeserialized = JsonConvert.DeserializeObject<WebRequestId>(webRequestIdSerialized);

            Assert.AreEqual(bookieMatchId, bmIdDeserialized);
            Assert.AreEqual(webRequestId, webRequestIdDeserialized);
        }
    }
}
