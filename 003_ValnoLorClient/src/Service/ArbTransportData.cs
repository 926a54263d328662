/*
 * Holds one feed reply and groups match changes three ways: Added and Modified carry packed deltas
 * per match, while Removed lists only match ids.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ValnoLor.Client.Service
{
    /// <summary>
    /// A feed reply: per-match deltas since LastServerUpdate, and the session state.
    /// </summary>
    [DataContract]
    public class ArbTransportData
    {
        [DataMember] public DataStatus Status { get; set; }
        [DataMember] public SessionState SessionState { get; set; }
        [DataMember] public DateTime LastServerUpdate { get; set; }
        /// <summary>
        /// These empty lists serve objects built in code; DataContractSerializer does not run
        /// initializers when it reads a reply.
        /// </summary>
        [DataMember] public List<ArbDelta> Added { get; set; } = new List<ArbDelta>();
        [DataMember] public List<ArbDelta> Modified { get; set; } = new List<ArbDelta>();
        [DataMember] public List<string> Removed { get; set; } = new List<string>();
    }
}
