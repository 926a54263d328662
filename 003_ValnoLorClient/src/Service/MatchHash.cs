/*
 * One match id and its hash, as sent in GetMatchArbsParameters.Hashes.
 */
using System.Runtime.Serialization;

namespace ValnoLor.Client.Service
{
    [DataContract]
    public class MatchHash
    {
        [DataMember] public string MatchId { get; set; }
        [DataMember] public string Hash { get; set; }
    }
}
