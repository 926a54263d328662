/*
 * Unit tests for MatchStatusCollection, which is expected to sort MatchStatus entries into groups
 * by their CrcStatusEnum value and hand back each group through Get. Entries go in through Add or
 * AddRange. UpdateRange is expected to move an entry already held into the group of the incoming
 * status. An XmlSerializer round trip is expected to rebuild the same groups. Each test builds its
 * own collection, so no state carries from one test to the next.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using ValnoLor.Common.Constants;
using NUnit.Framework;

namespace ValnoLor.Common.Test
{
    [TestFixture]
    public class TestMatchStatusCollection
    {
        [Test]
        public void TestAddRetrieveOne()
        {
            var collection = new MatchStatusCollection();
            var matchStatus = new MatchStatus
                                  {
                                      BookmakerMatchId = "b0", 
                                      Crc = 0,
                                      Status = CrcStatusEnum.Changed,
                                      SubPage = false,
                                      WebRequestId = "w0"
                                  };

            collection.Add(matchStatus);
            // A single Changed entry must come back as a one-element list that holds the very
            // entry that was added.
            var changeds = collection.Get(CrcStatusEnum.Changed);
            Assert.AreEqual(1, changeds.Count);
            Assert.AreEqual(matchStatus, changeds[0]);
        }

        [Test]
        public void TestAddRetrieveMany()
        {
            var collection = new MatchStatusCollection();
            var changedMatchStatus = new MatchStatus
                                         {
                                             BookmakerMatchId = "b0",
                                             Crc = 0,
                                             Status = CrcStatusEnum.Changed,
                                             SubPage = false,
                                             WebRequestId = "w0"
                                         };
            var notChangedMatchStatus1 = new MatchStatus
                                             {
                                                 BookmakerMatchId = "b1",
                                                 Crc = 0,
                                                 Status = CrcStatusEnum.NotChanged,
                                                 SubPage = false,
                                                 WebRequestId = "w1"
                                             };

            // The two entries have different statuses, so each Get must return exactly one of them
            // and must not show the other.
            collection.AddRange(new[] {changedMatchStatus, notChangedMatchStatus1});
            var changeds = collection.Get(CrcStatusEnum.Changed);
            var nonChangeds = collection.Get(CrcStatusEnum.NotChanged);
            Assert.AreEqual(1, changeds.Count);
            Assert.AreEqual(changedMatchStatus, changeds[0]);

            Assert.AreEqual(1, nonChangeds.Count);
            Assert.AreEqual(notChangedMatchStatus1, nonChangeds[0]);
        }

        [Test]
        public void TestUpdateStatus()
        {
            var collection = new MatchStatusCollection();
            var notChanged = new MatchStatus
                                 {
                                     BookmakerMatchId = "b0",
                                     Crc = 0,
                                     Status = CrcStatusEnum.NotChanged,
                                     SubPage = false,
                                     WebRequestId = "w0"
                                 };
            // This entry has the same bookmaker and request ids as notChanged and differs only in
            // Status. UpdateRange uses it to change the status of the stored entry.
            var changed = new MatchStatus
                              {
                                  BookmakerMatchId = "b0",
                                  Crc = 0,
                                  Status = CrcStatusEnum.Changed,
                                  SubPage = false,
                                  WebRequestId = "w0"
                              };
            collection.Add(notChanged);
            var notChangeds = collection.Get(CrcStatusEnum.NotChanged);
            Assert.AreEqual(1, notChangeds.Count);
            Assert.AreEqual(notChanged, notChangeds[0]);

            // After the update, the NotChanged group must be empty. The Changed group must hold
            // the object first added, not a second entry, so UpdateRange moves the existing entry
            // rather than adding the incoming one.
            collection.UpdateRange(new[] {changed});
            Assert.IsEmpty(collection.Get(CrcStatusEnum.NotChanged));
            var changeds = collection.Get(CrcStatusEnum.Changed);
            Assert.AreEqual(1, changeds.Count);
            Assert.AreEqual(notChanged, changeds[0]);
            // The stored entry must now compare equal to the updating instance, including its
            // Status.
            Assert.AreEqual(notChanged, changed);
        }

        [Test]
        public void TestSerialization()
        {
            var collection = new MatchStatusCollection();
            // All three entries share bookmaker id b0 and differ in status and request id. Each
            // group therefore holds one entry, and the round trip must keep entries with the same
            // bookmaker id apart.
            var changedMatchStatus = new MatchStatus
                                         {
                                             BookmakerMatchId = "b0",
                                             Crc = 0,
                                             Status = CrcStatusEnum.Changed,
                                             SubPage = false,
                                             WebRequestId = "w0"
                                         };
            var notChangedMatchStatus1 = new MatchStatus
                                             {
                                                 BookmakerMatchId = "b0",
                                                 Crc = 0,
                                                 Status = CrcStatusEnum.NotChanged,
                                                 SubPage = false,
                                                 WebRequestId = "w1"
                                             };
            var removedMatchStatus = new MatchStatus
                                         {
                                             BookmakerMatchId = "b0",
                                             Crc = 0,
                                             Status = CrcStatusEnum.Removed,
                                             SubPage = false,
                                             WebRequestId = "w2"
                                         };

            // Declared outside the using blocks so the deserialised result outlives both streams.
            MatchStatusCollection readCollection = null;
            collection.AddRange(new[] {changedMatchStatus, notChangedMatchStatus1, removedMatchStatus});

            using (var stream = new MemoryStream())
            {
                // The writer must be disposed, which flushes its buffer, before ToArray reads the
                // stream. Disposing it also closes the MemoryStream, but ToArray still returns the
                // bytes of a closed MemoryStream.
                using (var textWriter = new StreamWriter(stream))
                {
                    var ser = new XmlSerializer(typeof(MatchStatusCollection));
                    ser.Serialize(textWriter, collection);
                }
                var readBytes = stream.ToArray();
                // Prints the serialised XML to the test output; the asserts do not depend on it.
                System.Console.WriteLine(Encoding.UTF8.GetString(readBytes));
                
                // Reading uses a new stream over the copied bytes because the first stream is
                // already closed.
                using (var stream2 = new MemoryStream(readBytes))
                {
                    using (var textReader = new StreamReader(stream2))
                    {
                        var ser = new XmlSerializer(typeof(MatchStatusCollection));
                        // The as cast yields null if the deserialised object is not a
                        // MatchStatusCollection.
                        readCollection = ser.Deserialize(textReader) as MatchStatusCollection;
                    }
                }
            }

            // SequenceEqual compares position by position with Equals, so each status group must
            // come back with equal entries in the same order.
            Assert.IsTrue(collection.Get(CrcStatusEnum.Changed).SequenceEqual(readCollection.Get(CrcStatusEnum.Changed)));
            Assert.IsTrue(collection.Get(CrcStatusEnum.NotChanged).SequenceEqual(readCollection.Get(CrcStatusEnum.NotChanged)));
            Assert.IsTrue(collection.Get(CrcStatusEnum.Removed).SequenceEqual(readCollection.Get(CrcStatusEnum.Removed)));
        }
    }
}
