using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ValnoLor.Client.Service
{
    /// <summary>
    /// The changes of one match: each element is a zlib-packed protobuf ArbDataDelta.
    /// </summary>
    [DataContract]
    public class ArbDelta
    {
        [DataMember] public string MatchId { get; set; }
        [DataMember] public List<byte[]> serializedDeltas { get; set; } = new List<byte[]>();
    }
}
