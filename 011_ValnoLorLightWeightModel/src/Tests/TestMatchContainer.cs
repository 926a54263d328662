/*
 * Exercises MatchContainer and the normalizer/denormalizer pairs under NUnit. It covers binary and
 * XML round trips of a container, splitting matches into containers around a reference bookmaker,
 * and normalize/denormalize round trips for matches and value bets. Private factory methods build
 * the fixtures: CreateMatch, CreateServerParticipantEntityMatch, CreateMany and
 * CreateMatchesForReversedTest, plus the public value-bet builders. The binary tests rely on lazy
 * restoring, as their assertions show: NotDeserialized stays true after deserialization until
 * Matches is first read, and ApplicationCode is assigned before that read. Generated match ids
 * come from strings composed by GetMatchIdString or GetBookieMatchIdStrString, depending on the
 * container key, passed through MD5.Calculate.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml.Serialization;
using LinqExtensions;
using NUnit.Framework;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.Transport;
using ValnoLor.LightWeightModel.Utils;
using ValnoLor.Schema;

namespace ValnoLor.LightWeightModel.Tests
{
    /// <summary>
    /// The fixture holds no fields, so tests share no state; each test builds its own matches,
    /// containers and value bets through the factory methods below.
    /// </summary>
    [TestFixture]
    public class TestMatchContainer
    {
        [Test]
        public void TestConstructors()
        {
            // A freshly constructed container, before anything is added, must already expose a
            // non-null Matches sequence, so callers can enumerate it without a null check.
            var container = new MatchContainer(MatchContainerKey.BookmakerMatchId, "RB");
            Assert.NotNull(container.Matches);
        }

        [Test]
        public void TestRoundTripMatchID()
        {
            // The container is keyed by MatchID here; the twin test below differs only in the key
            // and in which match id the restored odds are expected to carry.
            var container = new MatchContainer(MatchContainerKey.MatchID, "RB");
            var match = CreateMatch();
            // AddClone is used rather than Add, so the container holds its own copy and the
            // original match stays available for the participant comparison at the end.
            container.AddClone(match);
            var bf = new BinaryFormatter();
            var ms = new MemoryStream();
            bf.Serialize(ms, container);
            // Serialize leaves the stream positioned at its end, so it must be rewound before
            // Deserialize can read the same bytes back.
            ms.Position = 0;
            var container_ = bf.Deserialize(ms) as MatchContainer;
            // ApplicationCode is assigned on the restored container before Matches is touched,
            // matching the order every binary round trip in this fixture follows.
            container_.ApplicationCode = "RB";
            // Straight after deserialization the container reports NotDeserialized, meaning its
            // matches have not been rebuilt yet.
            Assert.True(container_.NotDeserialized);
            // This equality check runs before Matches is read on the restored container.
            Assert.AreEqual(container, container_);
            // Reading Matches (here through First) comes before the assertion that NotDeserialized
            // has turned false.
            var match_ = container_.Matches.First();
            Assert.False(container_.NotDeserialized);
            // The odds built by CreateMatch carry no MatchID of their own, so this checks that
            // each restored odds points at the match's MatchID, the key this container was built
            // with.
            foreach (var odds_ in match_.Odds)
            {
                Assert.AreEqual(odds_.MatchID, match_.MatchID);
            }
            // Participants are compared by index, so the round trip must keep their order as well
            // as their values.
            for (var i = 0; i < match.Participants.Count; ++i)
            {
                Assert.AreEqual(match.Participants[i], match_.Participants[i]);
            }
        }
        [Test]
        public void TestRoundTripBookmakerMatchId()
        {
            // Same round trip as above, but the container is keyed by BookmakerMatchId.
            var container = new MatchContainer(MatchContainerKey.BookmakerMatchId, "RB");
            var match = CreateMatch();
            container.AddClone(match);
            var bf = new BinaryFormatter();
            var ms = new MemoryStream();
            bf.Serialize(ms, container);
            ms.Position = 0;
            var container_ = bf.Deserialize(ms) as MatchContainer;
            container_.ApplicationCode = "RB";
            Assert.True(container_.NotDeserialized);
            Assert.AreEqual(container, container_);
            var match_ = container_.Matches.First();
            Assert.False(container_.NotDeserialized);
            foreach (var odds_ in match_.Odds)
            {
                // With the BookmakerMatchId key, each restored odds' MatchID must equal the
                // match's BookmakerMatchId rather than its MatchID.
                Assert.AreEqual(odds_.MatchID, match_.BookmakerMatchId);
            }
            for (var i = 0; i < match.Participants.Count; ++i)
            {
                Assert.AreEqual(match.Participants[i], match_.Participants[i]);
            }
        }

        /// <summary>
        /// Builds one fixed match with two participants (MasterIDs 1001 and 1002) and three
        /// Threeway odds, one per outcome, each priced 1.5.
        /// </summary>
        private MatchEntityLight CreateMatch()
        {
            // BookmakerMatchId and MatchID are fixed literals, so every call yields the same ids
            // and two calls produce matches that compare on the same keys.
            var match = new MatchEntityLight()
                            {
                                Bookmaker = BookmakerEnum.NorthCyprusBetSports.ToString(),
                                Sport = SportEnum.Soccer.ToString(),
                                EventName = "TestEventName",
                                LastBetDate = new DateTime(2013, 12, 24, 1, 2, 3),
                                Participants = new List<ParticipantEntityLight>()
                                               {
                                                   new ParticipantEntityLight()
                                                   {
                                                       // These participants carry MasterName and MasterID,
                                                       // the fields GetMatchIdString reads when an id is
                                                       // derived from participants.
                                                       MasterName = "MasterPlayer1",
                                                       MasterID = 1001,
                                                       Name = "Player1",
                                                       Outcome = OutcomeEnum.Participant1.ToString()
                                                   },
                                                   new ParticipantEntityLight()
                                                   {
                                                       MasterName = "MasterPlayer2",
                                                       MasterID = 1002,
                                                       Name = "Player2",
                                                       Outcome = OutcomeEnum.Participant2.ToString()
                                                   }
                                               },
                                BookmakerMatchId = "0123456789abcdef0123456789abcdef",
                                MatchID = "123456789abcdef0123456789abcdef0",
                            };
            // The odds set no MatchID and no Bookmaker; the round-trip tests rely on the container
            // supplying the MatchID.
            var odds = new[]
                       {
                           new OddsEntityLight()
                           {
                               Back = true,
                               GameCountRule = null,
                               GameInterruptionRule = null,
                               GameLengthRule = TennisGameLengthRule.RegularTime.ToString(),
                               OddsType = OddsType.Threeway.ToString(),
                               Url = "http://www.example.com/",
                               Odds = 1.5m,
                               Outcome = OutcomeEnum.Participant1.ToString()
                           },
                           new OddsEntityLight()
                           {
                               Back = true,
                               GameCountRule = null,
                               GameInterruptionRule = null,
                               GameLengthRule = TennisGameLengthRule.RegularTime.ToString(),
                               OddsType = OddsType.Threeway.ToString(),
                               Url = "http://www.example.com/",
                               Odds = 1.5m,
                               Outcome = OutcomeEnum.Participant2.ToString()
                           },
                           new OddsEntityLight()
                           {
                               Back = true,
                               GameCountRule = null,
                               GameInterruptionRule = null,
                               GameLengthRule = TennisGameLengthRule.RegularTime.ToString(),
                               OddsType = OddsType.Threeway.ToString(),
                               Url = "http://www.example.com/",
                               Odds = 1.5m,
                               Outcome = OutcomeEnum.Draw.ToString()
                           }
                       };
            // AddRange on match.Odds assumes MatchEntityLight initialises Odds itself, since the
            // object initializer above never assigns it.
            match.Odds.AddRange(odds);
            return match;
        }

        /// <summary>
        /// Builds the same shape of match as CreateMatch, but with ServerParticipantEntityLight
        /// participants that carry a Sport and no MasterID or MasterName; callers overwrite both
        /// ids.
        /// </summary>
        private MatchEntityLight CreateServerParticipantEntityMatch(SportEnum sport)
        {
            // Each participant records the sport it belongs to, so equal names in different sports
            // can still be told apart.
            var serverParticipant1 = new ServerParticipantEntityLight()
                                     {
                                         Name = "Player1",
                                         Outcome = OutcomeEnum.Participant1.ToString(),
                                         Sport = sport.ToString()
                                     };
            var serverParticipant2 = new ServerParticipantEntityLight()
                                     {
                                         Name = "Player2",
                                         Outcome = OutcomeEnum.Participant2.ToString(),
                                         Sport = sport.ToString()
                                     };

            var match = new MatchEntityLight()
                        {
                            Bookmaker = BookmakerEnum.NorthCyprusBetSports.ToString(),
                            Sport = sport.ToString(),
                            EventName = "TestEventName",
                            LastBetDate = new DateTime(2013, 12, 24, 1, 2, 3),
                            Participants = new List<ParticipantEntityLight>()
                                           {
                                               serverParticipant1,
                                               serverParticipant2
                                           },
                            BookmakerMatchId = "0123456789abcdef0123456789abcdef",
                            MatchID = "123456789abcdef0123456789abcdef0",
                        };
            var odds = new[]
                       {
                           new OddsEntityLight()
                           {
                               Back = true,
                               GameCountRule = null,
                               GameInterruptionRule = null,
                               GameLengthRule = TennisGameLengthRule.RegularTime.ToString(),
                               OddsType = OddsType.Threeway.ToString(),
                               Url = "http://www.example.com/",
                               Odds = 1.5m,
                               Outcome = OutcomeEnum.Participant1.ToString()
                           },
                           new OddsEntityLight()
                           {
                               Back = true,
                               GameCountRule = null,
                               GameInterruptionRule = null,
                               GameLengthRule = TennisGameLengthRule.RegularTime.ToString(),
                               OddsType = OddsType.Threeway.ToString(),
                               Url = "http://www.example.com/",
                               Odds = 1.5m,
                               Outcome = OutcomeEnum.Participant2.ToString()
                           },
                           new OddsEntityLight()
                           {
                               Back = true,
                               GameCountRule = null,
                               GameInterruptionRule = null,
                               GameLengthRule = TennisGameLengthRule.RegularTime.ToString(),
                               OddsType = OddsType.Threeway.ToString(),
                               Url = "http://www.example.com/",
                               Odds = 1.5m,
                               Outcome = OutcomeEnum.Draw.ToString()
                           }
                       };
            match.Odds.AddRange(odds);
            return match;
        }

        /// <summary>
        /// Generates bookmakers × sports × matchesPerSport matches, each with oddsPerMatch odds,
        /// and adds them to a new container. For example, 11 bookmakers, 4 sports and the defaults
        /// of 50 matches and 40 odds give 2200 matches and 88000 odds. The participant type and the
        /// id that gets set both depend on the key.
        /// </summary>
        private MatchContainer CreateMany(
            IEnumerable<BookmakerEnum> bookmakers,
            IEnumerable<SportEnum> sports,
            IList<string> oddstypes,
            MatchContainerKey key,
            int matchesPerSport = 50,
            int oddsPerMatch = 40)
        {
            // The key decides which id each generated match must carry; the branch below fills in
            // only that one.
            var container = new MatchContainer(key, "RB");
            foreach (var b in bookmakers)
            {
                foreach (var s in sports)
                {
                    // The index i feeds participant names and MasterIDs, so matches differ from
                    // one another by index within a bookmaker and sport.
                    for (var i = 0; i < matchesPerSport; ++i)
                    {
                        var match = new MatchEntityLight();
                        match.Bookmaker = b.ToString();
                        match.Sport = s.ToString();
                        match.EventName = string.Format("{0}TestEvent", s);
                        // LastBetDate is taken from the current clock, so the date part of each
                        // derived id depends on the day the test runs.
                        match.LastBetDate = DateTime.Now.AddDays(1);
                        // MatchID-keyed containers get plain participants with MasterIDs and a
                        // MatchID derived from them; any other key gets server participants and a
                        // BookmakerMatchId derived from bookmaker, names, sport and date.
                        if (key == MatchContainerKey.MatchID)
                        {
                            match.Participants = new List<ParticipantEntityLight>()
                                                 {
                                                     new ParticipantEntityLight()
                                                     {
                                                         // For i = 7 this yields MasterName
                                                         // "MasterPlayer1007", MasterID 1007 and Name
                                                         // "Player1007"; the second participant gets 2007 and
                                                         // "Player2007".
                                                         MasterName = string.Format("MasterPlayer100{0}", i),
                                                         MasterID = 1000 + i,
                                                         Name = string.Format("Player100{0}", i),
                                                         Outcome = OutcomeEnum.Participant1.ToString()
                                                     },
                                                     new ParticipantEntityLight()
                                                     {
                                                         MasterName = string.Format("MasterPlayer200{0}", i),
                                                         MasterID = 2000 + i,
                                                         Name = string.Format("Player200{0}", i),
                                                         Outcome = OutcomeEnum.Participant2.ToString()
                                                     }
                                                 };
                            // Only EventID, the sorted MasterIDs and the last bet date go into
                            // this string, so matches with the same index under different
                            // bookmakers get the same MatchID.
                            match.MatchID = MD5.Calculate(GetMatchIdString(match));
                        }
                        else
                        {
                            match.Participants = new List<ParticipantEntityLight>()
                                                 {
                                                     new ServerParticipantEntityLight()
                                                     {
                                                         Name = string.Format("Player100{0}", i),
                                                         Outcome = OutcomeEnum.Participant1.ToString()
                                                     },
                                                     new ServerParticipantEntityLight()
                                                     {
                                                         Name = string.Format("Player200{0}", i),
                                                         Outcome = OutcomeEnum.Participant2.ToString()
                                                     }
                                                 };
                            // Here the bookmaker, event name and both participant names are part
                            // of the string, so every generated match gets its own
                            // BookmakerMatchId.
                            match.BookmakerMatchId = MD5.Calculate(GetBookieMatchIdStrString(match));
                        }
                        // Assigns a fresh list, replacing whatever Odds list the new match started
                        // with, before the odds are appended.
                        match.Odds = new List<OddsEntityLight>();
                        for (var o = 0; o < oddsPerMatch; ++o)
                        {
                            // OddsType cycles through oddstypes by o modulo its count; with five
                            // types and 40 odds each type appears 8 times. The price rises by 0.05
                            // per step (o = 0 gives 1.5, o = 39 gives 3.45). The outcome
                            // alternates Participant1, Participant2 by o modulo 2.
                            var odds = new OddsEntityLight()
                                       {
                                           Back = true,
                                           Bookmaker = b.ToString(),
                                           GameCountRule = null,
                                           GameInterruptionRule = null,
                                           GameLengthRule = TennisGameLengthRule.RegularTime.ToString(),
                                           OddsType = oddstypes[o % oddstypes.Count],
                                           Url = "http://www.example.com/",
                                           Odds = 1.5m + o/(20m),
                                           Outcome =
                                               new[]
                                               {
                                                   OutcomeEnum.Participant1.ToString(),
                                                   OutcomeEnum.Participant2.ToString(),
                                               }[o%2]
                                       };
                            // The odds carry the bookmaker explicitly, unlike the ones in
                            // CreateMatch, which leave it unset.
                            match.Odds.Add(odds);
                        }
                        // Add is used here rather than AddClone, so the container receives the
                        // generated instance itself.
                        container.Add(match);
                    }
                }
            }
            return container;
        }

        [Test]
        public void PerformanceTest()
        {
            // Eleven bookmakers and four sports with CreateMany's defaults give 11 × 4 × 50 = 2200
            // matches of 40 odds each.
            var bookmakers = new[]
                             {
                                 BookmakerEnum.BetInternetConnection, BookmakerEnum.BetAdvisor, BookmakerEnum.Datawin,
                                 BookmakerEnum.Fonbet, BookmakerEnum.LineBet, BookmakerEnum.SportBets,
                                 BookmakerEnum.Pinnacle, BookmakerEnum.CyprusBetSport,
                                 BookmakerEnum.CakeBets, BookmakerEnum.CoinBet, 
                                 BookmakerEnum.IslandBet
                             };
            var sports = new[]
                         {
                             SportEnum.Basketball, SportEnum.Ice_Hockey, SportEnum.Soccer, SportEnum.Tennis
                         };
            var oddstypes = new[]
                            {
                                "AsianHandicap", "EuropeanHandicap", "OverUnder", "Threeway", "Win"
                            };
            // Each phase (build, serialize, deserialize) gets its own stopwatch, so the printed
            // times do not overlap.
            var watch = Stopwatch.StartNew();
            var container = CreateMany(bookmakers, sports, oddstypes, MatchContainerKey.MatchID);
            watch.Stop();
            Console.WriteLine("Created match container with weight {0} in {1} ms", container.Weight, watch.ElapsedMilliseconds);
            var watch2 = Stopwatch.StartNew();
            var bf = new BinaryFormatter();
            var ms = new MemoryStream();
            bf.Serialize(ms, container);
            watch2.Stop();
            Console.WriteLine("Serialized match container with weight {0} in {1} ms", container.Weight, watch2.ElapsedMilliseconds);
            // After Serialize the stream position equals the number of bytes written, which is
            // reported as the payload size.
            Console.WriteLine("Serialized to {0} bytes", ms.Position);
            ms.Position = 0;
            var watch3 = Stopwatch.StartNew();
            // The deserialize timer keeps running through the first read of Matches, so the
            // reported time includes rebuilding the matches, not only reading the stream.
            var container_ = bf.Deserialize(ms) as MatchContainer;
            container_.ApplicationCode = "RB";
            Assert.True(container_.NotDeserialized);
            // Reading the first match is what moves NotDeserialized from true to false, so the
            // stopwatch is stopped only afterwards.
            var first_match = container_.Matches.First();
            watch3.Stop();
            Assert.False(container_.NotDeserialized);
            // The message prints the weight of the source container, not the restored one.
            Console.WriteLine("Deserialized match container with weight {0} in {1} ms", container.Weight, watch3.ElapsedMilliseconds);
            // Equality is checked last, after the restored container has rebuilt its matches.
            Assert.AreEqual(container, container_);
        }

        [Test]
        public void TestXmlSerialization()
        {
            // XmlSerializer needs MatchContainer to be public with a public parameterless
            // constructor, and it round-trips only public read/write members.
            var container = new MatchContainer(MatchContainerKey.BookmakerMatchId, "RB");
            // Unlike the binary tests, the match is added with Add, and no ApplicationCode is
            // reassigned after deserialization before the comparison.
            container.Add(CreateMatch());
            var ms = new MemoryStream();
            var xsform = new XmlSerializer(typeof(MatchContainer));
            xsform.Serialize(ms, container);
            ms.Position = 0;
            var container_ = xsform.Deserialize(ms) as MatchContainer;
            Assert.AreEqual(container, container_);
        }

        [Test]
        public void TestNormalization()
        {
            var match = CreateMatch();
            MatchEntityLight[] arr = {match};
            // The selector tells the normalizer to key matches by MatchID; the denormalizer below
            // is given the same selector so both sides agree on the key.
            var normalized = new ArbNormalizer().NormalizeMatches(arr, me => me.MatchID);
            // The denormalizer works on a clone of the normalized data, so the round trip checks
            // the copy rather than the object the normalizer returned.
            var clone = normalized.Clone();
            var denormalized = new ArbDenormalizer().DenormalizeMatches(clone, me => me.MatchID);
            var match_ = denormalized.First();
            // A single match must come back equal to the one that went in.
            Assert.AreEqual(match, match_);
        }

        [Test]
        public void TestSplitMatches()
        {
            var bookmakers = new[] { BookmakerEnum.BetInternetConnection, BookmakerEnum.BetAdvisor};
            var sports = new[] { SportEnum.Tennis};
            var oddstypes = new[] { "Win"};
            const int matchcount = 2;
            // Two bookmakers, one sport, two matches each give four matches keyed by
            // BookmakerMatchId, each with two "Win" odds.
            var container = CreateMany(bookmakers, sports, oddstypes, MatchContainerKey.BookmakerMatchId, matchcount, 2);
            // BookmakerEnum.Unknown is passed as the reference bookmaker for this split.
            var containers = MatchContainer.SplitMatches(container.Matches, MatchContainerKey.BookmakerMatchId, 
                "RB",
                BookmakerEnum.Unknown);
            // Each of the four generated matches has its own BookmakerMatchId, and the split is
            // expected to yield one container per match.
            Assert.AreEqual(container.Matches.Count(), containers.Count);
        }

        [Test]
        public void TestNormalizeDenormalizeMultipleSports()
        {
            // Both matches use participants named "Player1" and "Player2"; only the Sport on the
            // match and on each server participant differs.
            var match1 = CreateServerParticipantEntityMatch(SportEnum.Ice_Hockey);
            // The fixed ids from the factory are replaced with distinct values so the two matches
            // are not keyed as one.
            match1.BookmakerMatchId = "hockey";
            match1.MatchID = "hockey";
            var match2 = CreateServerParticipantEntityMatch(SportEnum.Soccer);
            match2.BookmakerMatchId = "soccer";
            match2.MatchID = "soccer";
            var matches = new[] {match1, match2};
            // ToList materialises the normalized result, so Clone and the denormalizer work on a
            // fixed set rather than a deferred query.
            var normalized = new ArbNormalizer().NormalizeMatches(matches, me => me.MatchID).ToList();
            var clone = normalized.Clone();
            var denormalized = new ArbDenormalizer().DenormalizeMatches(clone, me => me.MatchID).ToList();
            // After the round trip, participants that share a name but differ in sport must stay
            // distinct objects that do not compare equal.
            Assert.IsFalse(denormalized.First().Participant1.Equals(denormalized.Last().Participant1));
            Assert.IsFalse(denormalized.First().Participant2.Equals(denormalized.Last().Participant2));
        }

        [Test]
        public void TestNormalizationRoundtrip()
        {
            // CreateValuebets returns two value bets regardless of the argument, which the count
            // assertion confirms.
            var valuebets = CreateValuebets(2);
            Assert.AreEqual(2, valuebets.Count);

            // The normalized data is handed straight to the denormalizer, with no clone in
            // between.
            var normalized = new ValuebetNormalizer().Normalize(valuebets);
            var denormalized = new ValueBetDenormalizer().Denormalize(normalized);

            // Both value bets must survive normalization and denormalization.
            Assert.AreEqual(2, denormalized.Count());
        }

        /// <summary>
        /// Builds two value bets on one match: "V1" with one Draw odds and "V2" with two
        /// Participant2 odds. Both are then given the same three reference odds and the Threeway
        /// market type.
        /// </summary>
        public List<ValueBetEntityLight> CreateValuebets(int count)
        {
            var match = CreateMatch();
            // The match's own odds are cleared so that the only odds in play are those carried by
            // the value bets and their reference list.
            match.Odds.Clear();
            // One reference price per Threeway outcome, all from the same bookmaker, with OddsIDs
            // R1 to R3.
            var referenceOdds = new List<OddsEntityLight>
            {
                new OddsEntityLight
                {
                    Bookmaker = BookmakerEnum.CakeBets.ToString(),
                    Outcome = OutcomeEnum.Participant1.ToString(),
                    Odds = 1.5m,
                    OddsID = "R1"
                },
                new OddsEntityLight
                {
                    Bookmaker = BookmakerEnum.CakeBets.ToString(),
                    Outcome = OutcomeEnum.Draw.ToString(),
                    Odds = 2.5m,
                    OddsID = "R2"
                },
                new OddsEntityLight
                {
                    Bookmaker = BookmakerEnum.CakeBets.ToString(),
                    Outcome = OutcomeEnum.Participant2.ToString(),
                    Odds = 3.5m,
                    OddsID = "R3"
                }
            };

            // Both value bets point at the same match instance and take their MatchID from
            // match.ID.
            var valuebets = new List<ValueBetEntityLight>
            {
                new ValueBetEntityLight
                {
                    Match = match,
                    MatchID = match.ID,
                    Odds = new List<OddsEntityLight>
                    {
                        new OddsEntityLight
                        {
                            Bookmaker = BookmakerEnum.BetAdvisor.ToString(),
                            Outcome = OutcomeEnum.Draw.ToString(),
                            Odds = 3.8m,
                            OddsID = "V1O1"
                        }
                    },
                    Value = 10.5m,
                    ValueBetId = "V1"
                },

                new ValueBetEntityLight
                {
                    Match = match,
                    MatchID = match.ID,
                    Odds = new List<OddsEntityLight>
                    {
                        new OddsEntityLight
                        {
                            Bookmaker = BookmakerEnum.DaxBet.ToString(),
                            Outcome = OutcomeEnum.Participant2.ToString(),
                            Odds = 3.9m,
                            OddsID = "V2O1"
                        },
                        new OddsEntityLight
                        {
                            Bookmaker = BookmakerEnum.FairOdds.ToString(),
                            Outcome = OutcomeEnum.Participant2.ToString(),
                            Odds = 38.5m,
                            OddsID = "V2O2"
                        }
                    },
                    Value = 10.7m,
                    ValueBetId = "V2"
                }
            };

            // Every value bet receives the same referenceOdds list instance, not a copy.
            valuebets.ForEach(b =>
                              {
                                  b.ReferenceOdds = referenceOdds;
                                  b.MarketType = OddsType.Threeway.ToString();
                              });

            return valuebets;
        }

        /// <summary>
        /// Composes the text that a MatchID is derived from: EventID, then each participant's
        /// MasterID in ascending order, then the last bet date formatted with Format.DATE_YMD.
        /// </summary>
        private static string GetMatchIdString(MatchEntityLight match)
        {
            // Sorting the MasterIDs makes the string independent of participant order: MasterIDs
            // 2007 and 1007 both append "10072007".
            var participants = match.Participants.Select(p => p.MasterID).OrderBy(id => id).ToList();
            var sport = SportUtil.Parse(match.Sport);
            var lastBetDate = match.LastBetDate.ToString(Format.DATE_YMD);
            // 200 is only the starting capacity of the builder; longer strings still grow as
            // needed.
            var sb = new StringBuilder(200);
            // EventID is appended first; matches built by CreateMany never set it, so its default
            // value leads their string.
            sb.Append(match.EventID);
            foreach (var id in participants)
            {
                sb.Append(id);
            }
            sb.Append(lastBetDate);
            var matchIdString = sb.ToString();
            return matchIdString;
        }

        /// <summary>
        /// Composes the text a BookmakerMatchId is derived from: bookmaker, event name, first and
        /// second participant names, sport and the last bet date, appended in that order with no
        /// separators.
        /// </summary>
        private static string GetBookieMatchIdStrString(MatchEntityLight match)
        {
            var bookmaker = match.Bookmaker.ToString();
            var eventname = match.EventName;
            // Participant1 and Participant2 are read by position, so swapping participants changes
            // the resulting string, unlike GetMatchIdString.
            var part1 = match.Participant1.Name;
            var part2 = match.Participant2.Name;
            var fixture = match.LastBetDate;
            var sport = match.Sport;
            var sb = new StringBuilder(200);
            sb.Append(bookmaker);
            sb.Append(eventname);
            sb.Append(part1);
            sb.Append(part2);
            sb.Append(sport);
            // The date is formatted with the same Format.DATE_YMD pattern as GetMatchIdString.
            sb.Append(fixture.ToString(Format.DATE_YMD));
            return sb.ToString();
        }

        /// <summary>
        /// Ten copies of one match under different bookmakers share MatchID "ABC". One copy is
        /// moved to the reference bookmaker, and two other copies are reversed while the reference
        /// copy is not.
        /// </summary>
        [Test]
        public void NotReversedTowardsReferenceMatch()
        {
            var sport = SportEnum.Ice_Hockey;
            var numMatches = 10;
            // Every copy keeps the template's MatchID, so splitting by MatchID is expected to
            // merge them into one match.
            var matches = CreateMatchesForReversedTest(sport, numMatches);
            BookmakerEnum reference = BookmakerEnum.CakeBets;
            matches[4].Bookmaker = reference.ToString();
            // Changing the bookmaker changes the inputs of the bookie match id, so it is rebuilt
            // with Helper.CreateBookieMatchIdStr from the new bookmaker.
            matches[4].BookmakerMatchId = Helper.CreateBookieMatchIdStr(matches[4].Bookmaker, matches[4].EventName, matches[4].Participant1.Name, matches[4].Participant2.Name, sport, matches[4].LastBetDate);
            // Only non-reference copies are reversed here; the next test differs by also reversing
            // the reference copy.
            matches[2].Reverse();
            matches[7].Reverse();

            // Splitting by MatchID with CakeBets as reference yields one container holding one
            // match.
            var containers = MatchContainer.SplitMatches(matches, MatchContainerKey.MatchID, "RB", reference);
            Assert.AreEqual(1, containers.Count);
            Assert.AreEqual(1, containers[0].Matches.Count());
            // With the reference copy left unreversed, the merged match must not be flagged as
            // reversed towards the reference, even though copies 2 and 7 were reversed.
            Assert.IsFalse(containers[0].Matches.ElementAt(0).ReversedTowardsReferenceBookmaker);
        }

        /// <summary>
        /// Same setup as the previous test, except the reference bookmaker's copy is reversed too.
        /// </summary>
        [Test]
        public void ReversedTowardsReferenceMatch()
        {
            var sport = SportEnum.Ice_Hockey;
            var numMatches = 10;
            var matches = CreateMatchesForReversedTest(sport, numMatches);
            BookmakerEnum reference = BookmakerEnum.CakeBets;
            matches[4].Bookmaker = reference.ToString();
            matches[4].BookmakerMatchId = Helper.CreateBookieMatchIdStr(matches[4].Bookmaker, matches[4].EventName, matches[4].Participant1.Name, matches[4].Participant2.Name, sport, matches[4].LastBetDate);
            // Reversing the reference copy, alongside copies 2 and 7, is what flips the expected
            // flag below.
            matches[4].Reverse();
            matches[2].Reverse();
            matches[7].Reverse();

            var containers = MatchContainer.SplitMatches(matches, MatchContainerKey.MatchID, "RB", reference);
            Assert.AreEqual(1, containers.Count);
            Assert.AreEqual(1, containers[0].Matches.Count());
            // The flag follows the reference copy: when that copy is reversed, the merged match
            // reports it is reversed towards the reference bookmaker.
            Assert.IsTrue(containers[0].Matches.ElementAt(0).ReversedTowardsReferenceBookmaker);
        }

        /// <summary>
        /// Builds numMatches deep copies of one template match (EventID 1000, MatchID "ABC",
        /// participants with MasterIDs 1 and 2), each assigned a different bookmaker and its own
        /// BookmakerMatchId.
        /// </summary>
        private static List<MatchEntityLight> CreateMatchesForReversedTest(SportEnum sport, int numMatches)
        {
            var matches = new List<MatchEntityLight>();
            var match = new MatchEntityLight
            {
                Sport = sport.ToString(),
                Participants = new List<ParticipantEntityLight>
                               {
                                   new ParticipantEntityLight
                                   {
                                       MasterName = "Player 1",
                                       Name = "Player 1",
                                       MasterID = 1,
                                       AliasID = 1,
                                   },
                                   new ParticipantEntityLight
                                   {
                                       MasterName = "Player 2",
                                       Name = "Player 2",
                                       MasterID = 2,
                                       AliasID = 2,
                                   },
                               },
                EventID = 1000,
                EventName = "Event 1",
                LastBetDate = DateTime.Now,
                MatchID = "ABC"
            };

            var bookieId = 5;
            for (var i = 0; i < numMatches; ++i)
            {
                // DeepCopyFast gives each copy its own participant objects, so a later Reverse on
                // one copy leaves the others untouched; the cast is needed to get a
                // MatchEntityLight back.
                var m = (MatchEntityLight) match.DeepCopyFast();
                // Bookmakers are taken as consecutive enum values starting at 5: i = 0 gives
                // (BookmakerEnum)5 and i = 9 gives (BookmakerEnum)14.
                m.Bookmaker = ((BookmakerEnum) (i + bookieId)).ToString();
                // The bookie match id is computed from the copy's own bookmaker, so each copy gets
                // a distinct BookmakerMatchId while all share MatchID "ABC".
                m.BookmakerMatchId = Helper.CreateBookieMatchIdStr(m.Bookmaker, m.EventName, m.Participant1.Name, m.Participant2.Name, sport, m.LastBetDate);
                matches.Add(m);
            }
            return matches;
        }

        [Test]
        public void TestTruthBookieAlsoAsSoft()
        {
            // create valuebets where 2 books can be nominated as reference book
            var valuebets = CreateValuebetsWith2ReferenceBookmakers();
            
            // normalize and hash them
            var normalizedData1 = new ValuebetNormalizer().Normalize(valuebets.DeepCopy());
            
            // swap reference book and normalize/hash again
            var temp = valuebets[0];
            // Swapping the two value bets changes only their order in the list; their content
            // stays the same.
            valuebets[0] = valuebets[1];
            valuebets[1] = temp;
            var normalizedData2 = new ValuebetNormalizer().Normalize(valuebets.DeepCopy());
            
            // create arbdata and compare them
            var arbData1 = new ArbData(normalizedData1);
            var arbData2 = new ArbData(normalizedData2);
            // ArbData built from either ordering must produce the same Hash.
            Assert.AreEqual(arbData1.Hash, arbData2.Hash, "Hashes should be same regardless of order of bets");
            
            // Sorting by ID removes any ordering difference left after denormalization, so the two
            // sequences can be compared element by element.
            var valuebetsLight1 = new ValueBetDenormalizer().Denormalize(normalizedData1).OrderBy(b => b.ID);
            var valuebetsLight2 = new ValueBetDenormalizer().Denormalize(normalizedData2).OrderBy(b => b.ID);
            Assert.AreEqual(valuebetsLight1, valuebetsLight2);
        }

        /// <summary>
        /// Builds two value bets in which CakeBets appears in two roles. In "V2" it is one of the
        /// bet's own odds (OddsID "P1", 1.32468); in "V1" it is the reference bookmaker, with the
        /// same OddsID and price in the reference odds.
        /// </summary>
        public List<ValueBetEntityLight> CreateValuebetsWith2ReferenceBookmakers()
        {
            var match = CreateMatch();
            match.Odds.Clear();

            var valuebets = new List<ValueBetEntityLight>
            {
                new ValueBetEntityLight
                {
                    // Both value bets share one match instance whose odds have been cleared.
                    Match = match,
                    MatchID = match.ID,
                    Odds = new List<OddsEntityLight>
                    {
                        new OddsEntityLight
                        {
                            // "V2" holds two Participant1 odds from different bookmakers; its
                            // reference odds come from a third bookmaker.
                            Bookmaker = BookmakerEnum.SBObets.ToString(),
                            Outcome = OutcomeEnum.Participant1.ToString(),
                            Odds = 1.4m,
                            OddsID = "S1"
                        },
                        new OddsEntityLight
                        {
                            Bookmaker = BookmakerEnum.CakeBets.ToString(),
                            Outcome = OutcomeEnum.Participant1.ToString(),
                            Odds = 1.32468m,
                            OddsID = "P1"
                        }
                    },
                    Value = 0.3975m,
                    ValueBetId = "V2",
                    ReferenceOdds = new List<OddsEntityLight>
                    {
                        new OddsEntityLight
                        {
                            Bookmaker = BookmakerEnum.Fonbet.ToString(),
                            Outcome = OutcomeEnum.Participant1.ToString(),
                            Odds = 1.22468m,
                            OddsID = "B1"
                        },
                        new OddsEntityLight
                        {
                            Bookmaker = BookmakerEnum.Fonbet.ToString(),
                            Outcome = OutcomeEnum.Participant2.ToString(),
                            Odds = 3.917m,
                            OddsID = "B2"
                        }
                    },
                },

                new ValueBetEntityLight
                {
                    Match = match,
                    MatchID = match.ID,
                    Odds = new List<OddsEntityLight>
                    {
                        new OddsEntityLight
                        {
                            // "V1" holds a single Participant2 odds; its reference list reuses
                            // OddsID "P1" at the same price as the odds in "V2".
                            Bookmaker = BookmakerEnum.WinBet.ToString(),
                            Outcome = OutcomeEnum.Participant2.ToString(),
                            Odds = 4.3m,
                            OddsID = "W1"
                        }
                    },
                    Value = 3.265m,
                    ValueBetId = "V1",
                    ReferenceOdds = new List<OddsEntityLight>
                    {
                        new OddsEntityLight
                        {
                            Bookmaker = BookmakerEnum.CakeBets.ToString(),
                            Outcome = OutcomeEnum.Participant1.ToString(),
                            Odds = 1.32468m,
                            OddsID = "P1"
                        },
                        new OddsEntityLight
                        {
                            Bookmaker = BookmakerEnum.CakeBets.ToString(),
                            Outcome = OutcomeEnum.Participant2.ToString(),
                            Odds = 3.917m,
                            OddsID = "P2"
                        }
                    }
                }
            };

            // The market type and every odds' OddsType, both the bet's own and the reference ones,
            // are set to Win, so the two value bets differ only in their odds and values.
            valuebets.ForEach(b =>
            {
                b.MarketType = OddsType.Win.ToString();
                b.Odds.ForEach(o => o.OddsType = OddsType.Win.ToString());
                b.ReferenceOdds.ForEach(o => o.OddsType = OddsType.Win.ToString());
            });

            return valuebets;
        }
    }
}
