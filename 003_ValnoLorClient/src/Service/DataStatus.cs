using System.Runtime.Serialization;

namespace ValnoLor.Client.Service
{
    /// <summary>
    /// The state of a feed reply (ArbTransportData.Status).
    /// </summary>
    [DataContract]
    public enum DataStatus
    {
        [EnumMember] None,
        [EnumMember] Ok,
        [EnumMember] NoChange,
        [EnumMember] NoData,
        [EnumMember] LoginRequired,
        [EnumMember] TokenExpired,
        [EnumMember] AccountExpired
    }
}
