/*
 * Keeps the client's arb data per match and updates it from transport batches of serialized
 * deltas. ApplyChanges rebuilds added matches from empty data, applies deltas to matches it
 * already holds, and then drops removed ones. The other methods read this store: the hash of each
 * match, all entities merged, or one match's data. Every public method locks the dictionary, so a
 * read never sees an update half applied.
 */
using ValnoLor.Client.Service;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.Transport;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValnoLor.Client.Core
{
    public class ArbDataAdapter
    {
        /// <summary>
        /// Keyed by match id; each value holds that match's current data and hash.
        /// </summary>
        private readonly Dictionary<string, IArbData> matchArbDatas;

        public ArbDataAdapter()
        {
            matchArbDatas = new Dictionary<string, IArbData>();
        }

        public List<MatchHash> GetMatchHashes()
        {
            lock (matchArbDatas)
            {
                List<MatchHash> matchHashes = new List<MatchHash>();
                foreach (var kvp in matchArbDatas)
                {
                    matchHashes.Add(new MatchHash()
                    {
                        MatchId = kvp.Key,
                        Hash = kvp.Value.Hash
                    });
                }

                return matchHashes;
            }
        }

        /// <summary>
        /// The order is added, then modified, then removed. An added id that is already stored is
        /// replaced. A modified id that is not stored throws KeyNotFoundException and leaves the
        /// rest of the batch unapplied. Removing an unknown id does nothing.
        /// </summary>
        public void ApplyChanges(ArbTransportData atd)
        {
            lock (matchArbDatas)
            {
                foreach (var added in atd.Added)
                {
                    IArbData newArbData = ArbData.Empty.ApplyDeltas(DeserializeDeltas(added.serializedDeltas));
                    matchArbDatas[added.MatchId] = newArbData;
                }

                foreach (ArbDelta modified in atd.Modified)
                {
                    IArbData existingArbData = matchArbDatas[modified.MatchId];
                    IArbData updatedArbData = existingArbData.ApplyDeltas(DeserializeDeltas(modified.serializedDeltas));
                    matchArbDatas[modified.MatchId] = updatedArbData;
                }

                foreach (string removed in atd.Removed)
                {
                    matchArbDatas.Remove(removed);
                }
            }
        }

        private IEnumerable<ArbDataDelta> DeserializeDeltas(IEnumerable<byte[]> serializedDeltas)
        {
            // Select is lazy, so each byte array is turned into a delta only when the sequence is
            // enumerated.
            return serializedDeltas.Select(wireData => ArbDataDelta.FromWireData(wireData));
        }

        public IArbData GetArbData()
        {
            lock (matchArbDatas)
            {
                // Entities from every stored match are merged into one new ArbData.
                var allArbEntities = matchArbDatas.Values.SelectMany(ad => ad.EntityList);
                ArbData allArbData = new ArbData(allArbEntities);
                return allArbData;
            }
        }

        public IArbData GetArbDataForMatch(string matchId)
        {
            lock (matchArbDatas)
            {
                // A null or empty id yields empty data. An id that is not stored throws
                // KeyNotFoundException.
                if (String.IsNullOrEmpty(matchId))
                {
                    return ArbData.Empty;
                }

                return matchArbDatas[matchId];
            }
        }
    }
}
