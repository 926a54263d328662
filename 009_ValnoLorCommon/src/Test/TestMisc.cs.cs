/*
 * Tests for SportUtil lookups and parsing and for Crc32.CRC32String. The server and client value
 * lists are both expected to hold the same ten sports in one fixed order. The name lists are
 * expected in alphabetical order. SequenceEqual makes the order part of every list check. Parsing
 * is expected to ignore letter case and to reject anything that is not an exact sport name:
 * TryParse reports a failure as SportEnum.Unknown, and Parse throws ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using NUnit.Framework;
using ValnoLor.Common.Constants;

namespace ValnoLor.Common.Test
{
    [TestFixture]
    public class TestMisc
    {
        [SetUp]
        public void SetUp()
        {
        }

        #region Sports Tests

        [Test]
        public void TestSportsGetTrue()
        {
            // Order matters here. SequenceEqual fails if the same sports come back in another
            // order or if any extra value is added, such as Unknown.
            IEnumerable<SportEnum> sportsType = SportUtil.GetValuesForServer();
            List<SportEnum> sports = new List<SportEnum>()
            {
                SportEnum.Tennis,
                SportEnum.Soccer,
                SportEnum.Basketball,
                SportEnum.AMFootball,
                SportEnum.Hockey,
                SportEnum.RugbyUnion,
                SportEnum.RugbyLeague,
                SportEnum.AussieRules,
                SportEnum.Baseball,
                SportEnum.HorseRacing
            };
            Assert.True(sports.SequenceEqual(sportsType));
        }

        [Test]
        public void TestSportsGetFalse()
        {
            // The client list is expected to match the server list exactly, in content and in
            // order.
            IEnumerable<SportEnum> sportsType = SportUtil.GetValuesForClient();
            List<SportEnum> sports = new List<SportEnum>()
            {
                SportEnum.Tennis,
                SportEnum.Soccer,
                SportEnum.Basketball,
                SportEnum.AMFootball,
                SportEnum.Hockey,
                SportEnum.RugbyUnion,
                SportEnum.RugbyLeague,
                SportEnum.AussieRules,
                SportEnum.Baseball,
                SportEnum.HorseRacing
            };
            Assert.True(sports.SequenceEqual(sportsType));
        }
        
        [Test]
        public void TestSportsGetNamesTrue()
        {
            // Names are expected in ordinal alphabetical order, which differs from the order of
            // the value lists. AMFootball comes before AussieRules because M sorts before u.
            IEnumerable<string> sportNames = SportUtil.GetNamesForServer();
            List<string> sports = new List<string>()
            {
                SportEnum.AMFootball.ToString(),
                SportEnum.AussieRules.ToString(),
                SportEnum.Baseball.ToString(),
                SportEnum.Basketball.ToString(),
                SportEnum.Hockey.ToString(),
                SportEnum.HorseRacing.ToString(),
                SportEnum.RugbyLeague.ToString(), 
                SportEnum.RugbyUnion.ToString(),
                SportEnum.Soccer.ToString(),
                SportEnum.Tennis.ToString()
            };
            Assert.True(sports.SequenceEqual(sportNames));
        }

        [Test]
        public void TestSportsGetNamesFalse()
        {
            IEnumerable<string> sportNames = SportUtil.GetNamesForClient();
            List<string> sports = new List<string>()
            {
                SportEnum.AMFootball.ToString(),
                SportEnum.AussieRules.ToString(),
                SportEnum.Baseball.ToString(),
                SportEnum.Basketball.ToString(),
                SportEnum.Hockey.ToString(),
                SportEnum.HorseRacing.ToString(),
                SportEnum.RugbyLeague.ToString(), 
                SportEnum.RugbyUnion.ToString(),
                SportEnum.Soccer.ToString(),
                SportEnum.Tennis.ToString()
            };
            Assert.True(sports.SequenceEqual(sportNames));
        }
        #endregion

        [Test]
        public void TestTryParseSport()
        {
            var testData = new List<Tuple<string, SportEnum>>
                           {
                               Tuple.Create("AMFootball", SportEnum.AMFootball),
                               Tuple.Create("amfootball", SportEnum.AMFootball),
                               Tuple.Create("Baseball", SportEnum.Baseball),
                               Tuple.Create("baseball", SportEnum.Baseball),
                               Tuple.Create("banana", SportEnum.Unknown),
                               Tuple.Create("Tennis", SportEnum.Tennis),
                               Tuple.Create("Ice Hockey", SportEnum.Unknown),
                           };

            SportEnum result;
            foreach (var t in testData)
            {
                // Only the out value is checked, not the returned bool. A failed parse must leave
                // Unknown in result. Ice Hockey must not match Hockey, so no partial or
                // word-by-word match is expected.
                SportUtil.TryParse(t.Item1, out result);
                Assert.AreEqual(t.Item2, result);
            }
        }

        [Test]
        public void TestParseSport()
        {
            Assert.AreEqual(SportEnum.AMFootball, SportUtil.Parse("AMFootball"));
            Assert.AreEqual(SportEnum.AMFootball, SportUtil.Parse("amfootball"));
            Assert.AreEqual(SportEnum.Baseball, SportUtil.Parse("Baseball"));
            // Mixed-case input must parse too, so matching ignores case completely.
            Assert.AreEqual(SportEnum.Baseball, SportUtil.Parse("bAsEbAlL"));
            Assert.AreEqual(SportEnum.Tennis, SportUtil.Parse("Tennis"));
            
            // Unlike TryParse, Parse must throw for input it cannot match instead of returning
            // Unknown.
            Assert.Throws<ArgumentException>(() => SportUtil.Parse("banana"));
            Assert.Throws<ArgumentException>(() => SportUtil.Parse("Ice Hockey"));
        }

        [Test]
        public void TestCrc32()
        {
            // The keys include non-ASCII characters, so their expected checksums depend on how
            // CRC32String turns characters into bytes. Keys must be distinct, or the dictionary
            // initializer throws.
            var TestData = new Dictionary<string, uint>() 
            { 
                { "", 0 }, 
                { "kalle", 1994328455 }, 
                { "pelle", 4222838967 }, 
                { "אָ", 0x1d4017d0 },
                { "Æ", 0x33de757a },
                { "wqerrrrrrrrrrrrrrrrrrrrrqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqååååååååååååååååååååååå~~~", 0x3b633bf0 }
            };

            foreach (var kv in TestData)
            {
                Assert.AreEqual(kv.Value, Crc32.CRC32String(kv.Key));
            }
        }
    }
}
