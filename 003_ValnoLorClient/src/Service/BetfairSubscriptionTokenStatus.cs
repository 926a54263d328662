/*
 * Lists the four states that BetfairSubscriptionStatus.Status can hold, each a data-contract enum
 * member.
 */
using System.Runtime.Serialization;

namespace ValnoLor.Client.Service
{
    [DataContract]
    public enum BetfairSubscriptionTokenStatus
    {
        [EnumMember] Ok,
        [EnumMember] NeedsActivation,
        [EnumMember] LoginRequired,
        [EnumMember] FailedClientSide
    }
}
