/*
 * NUnit tests for MatchContainer: serialization round trips with BinaryFormatter and
 * XmlSerializer, the NotDeserialized flag around first access to Matches, Normalizer/Denormalizer
 * round trips, and SplitMatches. The container is keyed either by MatchID or by BookmakerMatchId,
 * and the tests check that odds read back carry whichever id the key names. CreateMatch and
 * CreateServerParticipantEntityMatch build one fixed match with both ids set, so either key works.
 * CreateMany fills a container in bulk and derives the key id as an MD5 of a string from
 * GetMatchIdString or GetBookieMatchIdStrString, chosen by the key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using ValnoLor.LightWeightModel;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.Transport;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using System.Text;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using ValnoLor.LightWeightModel.Utils;
using System.Xml.Serialization;

namespace ValnoLor.LightWeightModel.Tests
{
    [TestFixture]
    public class TestMatchContainer
    {
        [Test]
        public void TestConstructors()
        {
            // Even with nothing added, a freshly constructed container must expose a non-null
            // Matches sequence.
            var matchContainer = new MatchContainer(MatchContainerKey.BookmakerMatchId);

            Assert.NotNull(matchContainer.Matches);
        }

        [Test]
        public void TestRoundTripMatchID()
        {
            // Round trip keyed by MatchID: one match goes in through AddClone, is
            // binary-serialized to memory, read back, and compared as a whole and field by field.
            var matchContainer = new MatchContainer(MatchContainerKey.MatchID);
            var match = CreateMatch();

            matchContainer.AddClone(match);

            var formatter = new BinaryFormatter();
            var memoryStream = new MemoryStream();
            formatter.Serialize(memoryStream, matchContainer);

            // Serialize leaves the stream at its end, so it is rewound before Deserialize;
            // otherwise reading starts past the written bytes.
            memoryStream.Position = 0;

            var read = formatter.Deserialize(memoryStream) as MatchContainer;

            // The test expects a freshly deserialized container to report NotDeserialized as true,
            // so this check has to run before anything reads from Matches.
            Assert.True(read.NotDeserialized);

            Assert.AreEqual(matchContainer, read);

            var readMatch = read.Matches.First();

            // After Matches.First() has been read, the flag is expected to be false, so reading
            // Matches is what clears it.
            Assert.False(read.NotDeserialized);

            // Under the MatchID key, each odds read back must carry the match's MatchID, here
            // "123456789abcdef0123456789abcdef0".
            foreach (var odds in readMatch.Odds)
            {
                Assert.AreEqual(odds.MatchID, readMatch.MatchID);
            }

            // Participants are compared by index against the source match, so the round trip must
            // keep their order as well as their values.
            for (int i = 0;
                i < match.Participants.Count;
                i++)
            {
                Assert.AreEqual(match.Participants[i],
                                readMatch.Participants[i]);
            }
        }

        [Test]
        public void TestRoundTripBookmakerMatchId()
        {
            // Same round trip as the MatchID test but keyed by BookmakerMatchId, which changes
            // which id the odds are expected to carry.
            var matchContainer = new MatchContainer(MatchContainerKey.BookmakerMatchId);
            var match = CreateMatch();

            matchContainer.AddClone(match);

            var formatter = new BinaryFormatter();
            var memoryStream = new MemoryStream();
            formatter.Serialize(memoryStream, matchContainer);

            memoryStream.Position = 0;

            var read = formatter.Deserialize(memoryStream) as MatchContainer;

            Assert.True(read.NotDeserialized);

            Assert.AreEqual(matchContainer, read);

            var readMatch = read.Matches.First();

            Assert.False(read.NotDeserialized);

            foreach (var odds in readMatch.Odds)
            {
                // Under this key, odds.MatchID must equal the match's BookmakerMatchId,
                // "0123456789abcdef0123456789abcdef", not its MatchID.
                Assert.AreEqual(odds.MatchID, readMatch.BookmakerMatchId);
            }

            for (int i = 0;
                i < match.Participants.Count;
                i++)
            {
                Assert.AreEqual(match.Participants[i],
                                readMatch.Participants[i]);
            }
        }

        /// <summary>
        /// Builds a fixed match with two participants (MasterID 1001 for Participant1, 1002 for
        /// Participant2) and three Threeway odds at 1.5 for Participant1, Participant2 and Draw;
        /// both MatchID and BookmakerMatchId are set so the match suits either container key.
        /// </summary>
        MatchEntityLight CreateMatch()
        {
            var match = new MatchEntityLight
            {
                Bookmaker = BookmakerEnum.Betfair.ToString(),
                Sport = SportEnum.Soccer.ToString(),
                EventName = "TestEventName",
                LastBetDate = new DateTime(2013, 12, 24, 1, 2, 3),                
                Participants = new List<ParticipantEntityLight>{
                                    new ParticipantEntityLight{ MasterName = "MasterPlayer1",
                                                                 MasterID = 1001,
                                                                 Name = "Player1",
                                                                 Outcome = OutcomeEnum.Participant1.ToString()},
                                    new ParticipantEntityLight{ MasterName = "MasterPlayer2",
                                                                 MasterID = 1002,
                                                                 Name = "Player2",
                                                                 Outcome = OutcomeEnum.Participant2.ToString()}
                                   },
                BookmakerMatchId = "0123456789abcdef0123456789abcdef",
                MatchID = "123456789abcdef0123456789abcdef0",
            };

            var oddsList = new[]{
                new OddsEntityLight{Back = true,
                                    GameCountRule = null,
                                    GameInterruptionRule = null,
                                    GameLengthRule = "RegularTime",
                                    OddsType = "Threeway",
                                    Url = "http://www.example.com/",
                                    Odds = 1.5m,
                                    Outcome = OutcomeEnum.Participant1.ToString()},
                new OddsEntityLight{Back = true,
                                    GameCountRule = null,
                                    GameInterruptionRule = null,
                                    GameLengthRule = "RegularTime",
                                    OddsType = "Threeway",
                                    Url = "http://www.example.com/",
                                    Odds = 1.5m,
                                    Outcome = OutcomeEnum.Participant2.ToString()},
                new OddsEntityLight{Back = true,
                                    GameCountRule = null,
                                    GameInterruptionRule = null,
                                    GameLengthRule = "RegularTime",
                                    OddsType = "Threeway",
                                    Url = "http://www.example.com/",
                                    Odds = 1.5m,
                                    Outcome = OutcomeEnum.Draw.ToString()}};

            // The initializer never assigns Odds, so AddRange relies on a new MatchEntityLight
            // already holding a non-null Odds list.
            match.Odds.AddRange(oddsList);

            return match;
        }

        /// <summary>
        /// Like CreateMatch, but the participants are ServerParticipantEntityLight objects that
        /// carry the given sport and have no MasterName or MasterID, so two calls with different
        /// sports give matches whose participants differ only by sport.
        /// </summary>
        MatchEntityLight CreateServerParticipantEntityMatch(SportEnum sport)
        {
            var match = new MatchEntityLight
            {
                Bookmaker = BookmakerEnum.Betfair.ToString(),
                Sport = sport.ToString(),
                EventName = "TestEventName",
                LastBetDate = new DateTime(2013, 12, 24, 1, 2, 3),
                Participants = new List<ParticipantEntityLight>{
                                    new ServerParticipantEntityLight{Name = "Player1",
                                                                 Outcome = OutcomeEnum.Participant1.ToString(),
                                                                 Sport = sport.ToString()},
                                    new ServerParticipantEntityLight{Name = "Player2",
                                                                 Outcome = OutcomeEnum.Participant2.ToString(),
                                                                 Sport = sport.ToString()}
                                   },
                BookmakerMatchId = "0123456789abcdef0123456789abcdef",
                MatchID = "123456789abcdef0123456789abcdef0",
            };

            var oddsList = new[]{
                new OddsEntityLight{Back = true,
                                    GameCountRule = null,
                                    GameInterruptionRule = null,
                                    GameLengthRule = "RegularTime",
                                    OddsType = "Threeway",
                                    Url = "http://www.example.com/",
                                    Odds = 1.5m,
                                    Outcome = OutcomeEnum.Participant1.ToString()},
                new OddsEntityLight{Back = true,
                                    GameCountRule = null,
                                    GameInterruptionRule = null,
                                    GameLengthRule = "RegularTime",
                                    OddsType = "Threeway",
                                    Url = "http://www.example.com/",
                                    Odds = 1.5m,
                                    Outcome = OutcomeEnum.Participant2.ToString()},
                new OddsEntityLight{Back = true,
                                    GameCountRule = null,
                                    GameInterruptionRule = null,
                                    GameLengthRule = "RegularTime",
                                    OddsType = "Threeway",
                                    Url = "http://www.example.com/",
                                    Odds = 1.5m,
                                    Outcome = OutcomeEnum.Draw.ToString()}};

            match.Odds.AddRange(oddsList);

            return match;
        }

        /// <summary>
        /// Builds one match for each bookmaker, sport and index i below matchesPerSport, each with
        /// oddsPerMatch odds. With the defaults and PerformanceTest's 11 bookmakers and 4 sports
        /// this gives 11 × 4 × 50 = 2200 matches and 2200 × 40 = 88000 odds. The key decides both
        /// the participant type and which id gets computed.
        /// </summary>
        MatchContainer CreateMany(
            IEnumerable<BookmakerEnum> bookmakers,
            IEnumerable<SportEnum> sports,
            IList<string> oddstypes,
            MatchContainerKey key,
            int matchesPerSport = 50,
            int oddsPerMatch = 40)
        {
            var result = new MatchContainer(key);

            foreach (var bookmaker in bookmakers)
            {
                foreach (var sport in sports)
                {
                    for (int i = 0; i < matchesPerSport; i++)
                    {
                        var match = new MatchEntityLight();

                        match.Bookmaker = bookmaker.ToString();
                        match.Sport = sport.ToString();
                        match.EventName = sport + "TestEvent";
                        // LastBetDate is set relative to the current time, and its date feeds both
                        // id strings, so generated ids change from one run to the next.
                        match.LastBetDate = DateTime.Now.AddDays(1);
                        
                        if (key == MatchContainerKey.MatchID)
                        {
                            // MatchID mode: for i = 7 the MasterIDs are 1007 and 2007.
                            // GetMatchIdString uses only EventID, these ids and the date, so
                            // matches with the same i under different bookmakers or sports get the
                            // same input string and therefore the same MatchID.
                            match.Participants = new List<ParticipantEntityLight>{
                                   new ParticipantEntityLight{ MasterName = "MasterPlayer100" + i,
                                                                 MasterID = 1000 + i,
                                                                 Name = "Player100" + i,
                                                                 Outcome = OutcomeEnum.Participant1.ToString()},
                                    new ParticipantEntityLight{ MasterName = "MasterPlayer200" + i,
                                                                 MasterID = 2000 + i,
                                                                 Name = "Player200" + i,
                                                                 Outcome = OutcomeEnum.Participant2.ToString()}
                                   };

                            match.MatchID = Common.MD5.Calculate(GetMatchIdString(match));
                        }
                        else
                        {
                            // BookmakerMatchId mode uses name-only server participants. Their id
                            // string includes bookmaker, event name, both names and sport, so for
                            // i = 0 under AdmiralBet and Tennis it begins
                            // "AdmiralBetTennisTestEventPlayer1000Player2000Tennis".
                            match.Participants = new List<ParticipantEntityLight>{
                                   new ServerParticipantEntityLight{ Name = "Player100" + i,
                                                                 Outcome = OutcomeEnum.Participant1.ToString()},
                                    new ServerParticipantEntityLight{ Name = "Player200" + i,
                                                                 Outcome = OutcomeEnum.Participant2.ToString()}
                                   };

                            match.BookmakerMatchId = MD5.Calculate(GetBookieMatchIdStrString(match));
                        }

                        // Odds is replaced with a new list before filling, so any odds the match
                        // already held are dropped.
                        match.Odds = new List<OddsEntityLight>();

                        // OddsType cycles through oddstypes by o modulo their count. The price
                        // rises by 0.05 per step, so o = 0 gives 1.5 and o = 39 gives 1.5 + 39/20
                        // = 3.45. Even o backs Participant1 and odd o backs Participant2.
                        for (int o = 0; o < oddsPerMatch; o++)
                        {
                            var odds = new OddsEntityLight
                            {
                                Back = true,
                                Bookmaker = bookmaker.ToString(),
                                GameCountRule = null,
                                GameInterruptionRule = null,
                                GameLengthRule = "RegularTime",
                                OddsType = oddstypes[o % oddstypes.Count],
                                Url = "http://www.example.com/",
                                Odds = 1.5m + (decimal)o / 20,
                                Outcome = new[] { 
                                            OutcomeEnum.Participant1.ToString(), 
                                            OutcomeEnum.Participant2.ToString()
                                        }[o % 2]
                            };

                            match.Odds.Add(odds);
                        }

                        // Matches are added with Add here, unlike the round-trip tests, which use
                        // AddClone.
                        result.Add(match);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Times three stages on a large container keyed by MatchID and prints them: building it,
        /// binary serialization, and deserialization followed by the first read of Matches. The
        /// only hard checks are the NotDeserialized flag and equality at the end.
        /// </summary>
        [Test]
        public void PerformanceTest()
        {
            var bookmakers = new[]{
                BookmakerEnum.AdmiralBet,
                BookmakerEnum.Betclic,
                BookmakerEnum.BetdaqExchange,
                BookmakerEnum.BetfairExchange,
                BookmakerEnum.Expekt,
                BookmakerEnum.Interwetten,
                BookmakerEnum.MaxBet,
                BookmakerEnum.Pinnacle,
                BookmakerEnum.ToteBoard,
                BookmakerEnum.TraderSofascore,
                BookmakerEnum.Unibet
            };

            var sports = new[]{
                SportEnum.Basketball,
                SportEnum.Hockey,
                SportEnum.Soccer,
                SportEnum.Tennis
            };

            var oddstypes = new[]{
                "AsianHandicap",
                "EuropeanHandicap",
                "OverUnder",
                "Threeway",
                "Win"
            };

            // The build timing covers everything CreateMany does, including the MD5 id calculation
            // for each match.
            var sw = Stopwatch.StartNew();
            var matchContainer = CreateMany(
                bookmakers,
                sports,
                oddstypes,
                MatchContainerKey.MatchID);
            sw.Stop();

            Console.WriteLine("Created match container with weight {0} in {1} ms",
                              matchContainer.Weight,
                              sw.ElapsedMilliseconds);

            var sw1 = Stopwatch.StartNew();
            var formatter = new BinaryFormatter();
            var memoryStream = new MemoryStream();
            formatter.Serialize(memoryStream, matchContainer);
            sw1.Stop();

            Console.WriteLine("Serialized match container with weight {0} in {1} ms",
                              matchContainer.Weight,
                              sw1.ElapsedMilliseconds);

            // After Serialize the stream position equals the number of bytes written, so it serves
            // as the size.
            Console.WriteLine("Serialized to {0} bytes",
                              memoryStream.Position);

            memoryStream.Position = 0;

            // sw2 covers both Deserialize and the first Matches.First() call, so the reported time
            // includes the work done on first access as well as the raw read.
            var sw2 = Stopwatch.StartNew();

            var read = formatter.Deserialize(memoryStream) as MatchContainer;

            Assert.True(read.NotDeserialized);

            var match = read.Matches.First();
            sw2.Stop();

            Assert.False(read.NotDeserialized);

            // Weight is taken from the original container, not from the one read back.
            Console.WriteLine("Deserialized match container with weight {0} in {1} ms",
                              matchContainer.Weight,
                              sw2.ElapsedMilliseconds);

            // Equality is checked only after the timers have stopped, so the cost of comparing
            // does not count toward the printed times.
            Assert.AreEqual(matchContainer, read);
        }

        [Test]
        public void TestXmlSerialization()
        {
            // XML round trip keyed by BookmakerMatchId. Unlike the binary tests, there is no check
            // of the NotDeserialized flag.
            var matchContainer = new MatchContainer(MatchContainerKey.BookmakerMatchId);
            matchContainer.Add(CreateMatch());

            var serializer = new XmlSerializer(typeof(MatchContainer));

            var memoryStream = new MemoryStream();

            serializer.Serialize(memoryStream, matchContainer);

            // The stream is rewound before reading back, for the same reason as in the binary
            // tests.
            memoryStream.Position = 0;

            var read = serializer.Deserialize(memoryStream) as MatchContainer;

            Assert.AreEqual(matchContainer, read);
        }

        /// <summary>
        /// Normalizes one match keyed by MatchID, clones the normalized result, and denormalizes
        /// the clone. The first match that comes out must equal the original.
        /// </summary>
        [Test]
        public void TestNormalization()
        {
            var match = CreateMatch();
            var matchList = new[] { match };

            var normalized = Normalizer.NormalizeMatches(
                matchList,
                m =>m.MatchID);

            // Denormalizing a clone instead of the normalized result itself checks that the
            // normalized form survives copying.
            var cloned = normalized.Clone();

            var deNormalized = Denormalizer.DenormalizeMatches(
                cloned,
                me => me.MatchID)
                .First();

            Assert.AreEqual(match, deNormalized);
        }

        [Test]
        public void TestSplitMatches()
        {
            // 2 bookmakers × 1 sport × 2 matches each gives 4 matches with BookmakerMatchId keys,
            // each holding 2 "Win" odds, one for Participant1 and one for Participant2.
            var bookmakers = new[]{
                BookmakerEnum.AdmiralBet,
                BookmakerEnum.Betclic
            };

            var sports = new[]{
                SportEnum.Tennis
            };

            var oddstypes = new[]{
                "Win"
            };

            var matchContainer = CreateMany(
                bookmakers,
                sports,
                oddstypes,
                MatchContainerKey.BookmakerMatchId, 2, 2);

            // The test expects SplitMatches to return as many parts as there are matches, 4 here.
            var splitted = MatchContainer.SplitMatches(
                matchContainer.Matches,
                MatchContainerKey.BookmakerMatchId);

            Assert.AreEqual(
                matchContainer.Matches.Count(),
                splitted.Count);
        }

        /// <summary>
        /// Two matches whose participants share the names "Player1" and "Player2" and differ only
        /// in sport. After normalizing, cloning and denormalizing, each match must keep its own
        /// participants, so same-named participants from different sports must not be merged into
        /// one.
        /// </summary>
        [Test]
        public void TestNormalizeDenormalizeMultipleSports()
        {
            var match1 = CreateServerParticipantEntityMatch(SportEnum.Hockey);
            // Distinct ids "hockey" and "soccer" keep the two matches apart under the MatchID key
            // used below.
            match1.BookmakerMatchId = "hockey";
            match1.MatchID = "hockey";

            var match2 = CreateServerParticipantEntityMatch(SportEnum.Soccer);
            match2.BookmakerMatchId = "soccer";
            match2.MatchID = "soccer";

            var matchList = new[] { match1, match2 };

            var normalized = Normalizer.NormalizeMatches(matchList, m => m.MatchID).ToList();

            var cloned = normalized.Clone();

            var deNormalized = Denormalizer.DenormalizeMatches(cloned, me => me.MatchID).ToList();

            // Participant1 of the hockey match must not equal Participant1 of the soccer match,
            // and the next check does the same for Participant2.
            Assert.IsFalse(
                deNormalized.First().Participant1.Equals(
                    deNormalized.Last().Participant1));

            Assert.IsFalse(
                deNormalized.First().Participant2.Equals(
                    deNormalized.Last().Participant2));
        }

        /// <summary>
        /// Builds the input for MatchID hashing from EventID, then the participants' MasterIDs in
        /// ascending order, then LastBetDate formatted with DATE_YMD. Because the ids are sorted,
        /// participant order does not change the result: MasterIDs 2007 and 1007 both contribute
        /// "10072007".
        /// </summary>
        static string GetMatchIdString(MatchEntityLight match)
        {
            var participants = match.Participants.Select(p => p.MasterID).OrderBy(id => id).ToList();
            var sport = SportUtil.Parse(match.Sport);
            var date = match.LastBetDate.ToString(Constants.Format.DATE_YMD);
            var sb = new StringBuilder(200);
            sb.Append(match.EventID);

            foreach (var participant in participants)
                sb.Append(participant);

            sb.Append(date);

            var result = sb.ToString();

            return result;
        }

        /// <summary>
        /// Builds the input for BookmakerMatchId hashing by joining, with no separators, the
        /// bookmaker, event name, Participant1 and Participant2 names, sport, and LastBetDate
        /// formatted with DATE_YMD. Unlike GetMatchIdString, the participant order here matters.
        /// </summary>
        static string GetBookieMatchIdStrString(MatchEntityLight match)
        {
            var bookmaker = match.Bookmaker.ToString();
            var evt = match.EventName;
            var player1 = match.Participant1.Name;
            var player2 = match.Participant2.Name;
            var date = match.LastBetDate;
            var sport = match.Sport;

            var sb = new StringBuilder(200);
            sb.Append(bookmaker);
            sb.Append(evt);
            sb.Append(player1);
            sb.Append(player2);
            sb.Append(sport);            
            // The date is appended last, after the sport, so matches that differ only in
            // LastBetDate still get different strings as long as the formatted dates differ.
            sb.Append(date.ToString(Constants.Format.DATE_YMD));

            return sb.ToString();
        }
    }
}
