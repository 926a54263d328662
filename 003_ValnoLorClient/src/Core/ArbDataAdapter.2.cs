/*
 * Keeps the current arb data per match id and updates it from transport batches of added, modified
 * and removed matches, each given as serialized deltas. All reads and updates lock the dictionary,
 * so they do not interleave across threads. Callers can list each match's hash, fetch one match's
 * data, or get all matches merged into one ArbData.
 */
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Client.Service;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.Transport;

namespace ValnoLor.Client.Core
{
    public class ArbDataAdapter
    {
        private readonly Dictionary<string, IArbData> matchArbDatas;

        public ArbDataAdapter()
        {
            // Initialize new data.
            matchArbDatas = new Dictionary<string, IArbData>();
        }

        public List<MatchHash> GetMatchHashes()
        {
            lock (matchArbDatas)
            {
                var matchHashList = new List<MatchHash>();
                foreach (var kvp in matchArbDatas)
                {
                    matchHashList.Add(new MatchHash { MatchId = kvp.Key, Hash = kvp.Value.Hash });
                }
                return matchHashList;
            }
        }

        public void ApplyChanges(ArbTransportData atd)
        {
            lock (matchArbDatas)
            {
                foreach (var added in atd.Added)
                {
                    // An added match is rebuilt from ArbData.Empty, replacing any entry already
                    // stored under that id.
                    IArbData newArbData = ArbData.Empty.ApplyDeltas(DeserializeDeltas(added.serializedDeltas));
                    matchArbDatas[added.MatchId] = newArbData;
                }
                foreach (var modified in atd.Modified)
                {
                    // A modified id must already exist or the indexer throws KeyNotFoundException;
                    // removals run last, so an id in both Added and Removed ends up gone, and
                    // unknown removed ids are ignored.
                    IArbData arbData = matchArbDatas[modified.MatchId];
                    IArbData newArbData = arbData.ApplyDeltas(DeserializeDeltas(modified.serializedDeltas));
                    matchArbDatas[modified.MatchId] = newArbData;
                }
                foreach (var removedMatchId in atd.Removed)
                {
                    matchArbDatas.Remove(removedMatchId);
                }
            }
        }

        private IEnumerable<ArbDataDelta> DeserializeDeltas(IEnumerable<byte[]> serializedDeltas)
        {
            // Select is lazy, so each delta is deserialized only when ApplyDeltas enumerates it.
            return serializedDeltas.Select(wireData => ArbDataDelta.FromWireData(wireData));
        }

        public IArbData GetArbData()
        {
            lock (matchArbDatas)
            {
                IEnumerable<EntityLightBase> allEntities = matchArbDatas.Values.SelectMany(ad => ad.EntityList);
                var result = new ArbData(allEntities);
                return result;
            }
        }

        public IArbData GetArbDataForMatch(string matchId)
        {
            lock (matchArbDatas)
            {
                // Null or empty ids give ArbData.Empty; an unknown id throws KeyNotFoundException.
                if (string.IsNullOrEmpty(matchId))
                    return ArbData.Empty;
                return matchArbDatas[matchId];
            }
        }
    }
}
