/*
 * Flattens value bets and the objects they reference into one list of distinct entities for
 * serialization. Each value bet, match, participant and odds is emitted the first time its ID is
 * seen. Link records are added for match participants, with their position, and for bet-to-odds
 * pairs, so the graph can be rebuilt from the flat list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.LightWeightModel.Utils
{
    public class ValuebetNormalizer : INormalizer
    {
        public IEnumerable<EntityLightBase> Normalize(IEnumerable<IBetEntityLight> bets)
        {
            // Items that are not ValueBetEntityLight are skipped without error.
            var valueBets = bets.OfType<ValueBetEntityLight>();
            return NormalizeValueBets(valueBets);
        }

        private IEnumerable<EntityLightBase> NormalizeValueBets(IEnumerable<ValueBetEntityLight> valueBets)
        {
            // A separate ID set per kind stops a match, participant or odds shared by several
            // value bets from being written more than once.
            var seenValueBets = new HashSet<string>();
            var seenMatches = new HashSet<string>();
            var seenOdds = new HashSet<string>();
            var seenPariticipants = new HashSet<string>();
            var seenMatchParticipants = new HashSet<string>();
            

            // Capacity is preallocated for large batches, and the list still grows past it when
            // needed.
            var result = new List<EntityLightBase>(100000);
            
            foreach (var valueBet in valueBets)
            {
                if (!seenValueBets.Contains(valueBet.ID))
                {
                    seenValueBets.Add(valueBet.ID);
                    result.Add(valueBet);
                }

                // For two value bets on the same two-participant match, the first emits its bet,
                // the match, two participants and two match-participant links. The second adds
                // only its own bet, plus its odds and links.
                if (!seenMatches.Contains(valueBet.Match.ID))
                {
                    seenMatches.Add(valueBet.Match.ID);
                    result.Add(valueBet.Match);
                }

                var match = valueBet.Match;
                for (var i = 0; i < match.Participants.Count; i++)
                {
                    var participant = match.Participants[i];

                    if (!seenPariticipants.Contains(participant.ID))
                    {
                        seenPariticipants.Add(participant.ID);
                        result.Add(participant);
                    }


                    // Index records the participant's position in the match, so the order
                    // survives. The link is deduplicated by its own ID, like the other entities.
                    var matchParticipant = new MatchParticipantEntityLight
                        {
                            MatchID = match.ID,
                            ParticipantID = participant.ID,
                            Index = i
                        };
                    if (!seenMatchParticipants.Contains(matchParticipant.ID))
                    {
                        seenMatchParticipants.Add(matchParticipant.ID);
                        result.Add(matchParticipant);
                    }
                }


                foreach (var odds in valueBet.Odds)
                {
                    if (!seenOdds.Contains(odds.ID))
                    {
                        seenOdds.Add(odds.ID);
                        result.Add(odds);
                    }

                    // Bet-to-odds links are not deduplicated: each odds in each value bet adds
                    // one, even when the odds entity was already emitted. The links use ValueBetId
                    // and OddsID rather than the ID values used for deduplication.
                    var bet = new BetOddsEntityLight()
                        {
                            BetID = valueBet.ValueBetId,
                            OddsID = odds.OddsID,
                            ReferenceOdds = false,
                        };

                    result.Add(bet);
                }

                // This loop shares seenOdds with the loop above. An odds listed as both normal and
                // reference is therefore emitted once but gets two links, one with ReferenceOdds
                // false and one with it true.
                foreach (var odds in valueBet.ReferenceOdds)
                {
                    if (!seenOdds.Contains(odds.ID))
                    {
                        seenOdds.Add(odds.ID);
                        result.Add(odds);
                    }

                    var bet = new BetOddsEntityLight()
                        {
                            BetID = valueBet.ValueBetId,
                            OddsID = odds.OddsID,
                            ReferenceOdds = true
                        };
                    result.Add(bet);
                }
            }
            return result;
        }

        private void AddOdds(HashSet<string> seenOdds, List<EntityLightBase> result, OddsEntityLight odds, string valueBetId, bool referenceOdds)
        {
            seenOdds.Add(odds.ID);
            result.Add(odds);
            var bet = new BetOddsEntityLight()
                {
                    BetID = valueBetId,
                    OddsID = odds.OddsID,
                    ReferenceOdds = referenceOdds
                };
            result.Add(bet);
        }
    }
}
