/*
 * Arguments of a GetArb call; all four members are data members, so each one goes over the wire.
 */
using System;
using System.Runtime.Serialization;

namespace ValnoLor.Client.Service
{
    [DataContract]
    public class GetArbParameters
    {
        [DataMember] public DateTime LastServerUpdate { get; set; }
        [DataMember] public string DataSetHash { get; set; }
        [DataMember] public string ArbId { get; set; }
        [DataMember] public string MatchId { get; set; }
    }
}
