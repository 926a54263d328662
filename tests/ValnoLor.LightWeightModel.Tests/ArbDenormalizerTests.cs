/*
 * Builds entities for two matches, each with one arb and two odds rows, gives only m1 a
 * participant, and checks that denormalizing still returns both arbs, m2's participant slots being
 * null.
 */
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.Utils;

namespace ValnoLor.LightWeightModel.Tests
{
    // The client turns the feed's entity list into arbs with ArbDenormalizer (008 Util, FilteringArbData).
    [TestFixture]
    public class ArbDenormalizerTests
    {
        [Test]
        public void MatchWithoutParticipantRowsKeepsTheOtherArbs()
        {
            var entities = new List<EntityLightBase>();
            foreach (var id in new[] { "m1", "m2" })
            {
                entities.Add(new MatchEntityLight { MatchID = id });
                entities.Add(new ArbEntityLight("A1") { ArbID = "arb-" + id, MatchID = id });
                for (int i = 0; i < 2; i++)
                {
                    entities.Add(new OddsEntityLight { OddsID = id + "-o" + i, MatchID = id, Odds = 2.1m });
                    // The bet row's BetID equals the arb's ArbID, and ColumnIndex i ties each of
                    // the match's two odds rows to its own column.
                    entities.Add(new BetOddsEntityLight { BetID = "arb-" + id, OddsID = id + "-o" + i, ColumnIndex = i });
                }
            }
            // Only m1 has its participants in the list.
            var home = new ParticipantEntityLight { MasterName = "Arsenal", MasterID = 1 };
            entities.Add(home);
            // Index 0 puts home in the first participant slot, which is checked by reference
            // below.
            entities.Add(new MatchParticipantEntityLight { MatchID = "m1", ParticipantID = home.ID, Index = 0 });

            // Sorting by ArbID makes the assertions independent of the order Denormalize returns.
            var arbs = ArbDenormalizer.Default.Denormalize(entities).Cast<ArbEntityLight>().OrderBy(a => a.ArbID).ToList();

            Assert.AreEqual(new[] { "arb-m1", "arb-m2" }, arbs.Select(a => a.ArbID).ToArray());
            Assert.AreSame(home, arbs[0].Match.Participants[0]);
            Assert.AreEqual(new ParticipantEntityLight[] { null, null }, arbs[1].Match.Participants.ToArray());
        }
    }
}
