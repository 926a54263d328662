using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ValnoLor.Client.Service
{
    /// <summary>
    /// LastServerUpdate is DateTime.MinValue for a full fetch; Hashes are the client's match hashes.
    /// </summary>
    [DataContract]
    public class GetMatchArbsParameters
    {
        [DataMember] public DateTime LastServerUpdate { get; set; }
        [DataMember] public List<MatchHash> Hashes { get; set; } = new List<MatchHash>();
    }
}
