using System.Runtime.Serialization;

namespace ValnoLor.Client.Service
{
    /// <summary>
    /// Who calls: sent with every feed service call.
    /// </summary>
    [DataContract]
    public class SessionInfo
    {
        [DataMember]
        public string Username { get; set; }
    }
}
