using System.Runtime.Serialization;

namespace ValnoLor.Client.Service
{
    /// <summary>
    /// The login state of a session (SessionState.Status).
    /// </summary>
    [DataContract]
    public enum StatusEnum
    {
        [EnumMember] Ok,
        [EnumMember] InvalidLogin,
        [EnumMember] AccountExpired,
        [EnumMember] TemporaryBlocked,
        [EnumMember] InternalError,
        [EnumMember] UpdateDetails,
        [EnumMember] Unknown
    }
}
