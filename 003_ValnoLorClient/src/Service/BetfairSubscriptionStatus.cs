using System.Runtime.Serialization;

namespace ValnoLor.Client.Service
{
    /// <summary>
    /// Value is the token to activate when Status is NeedsActivation.
    /// </summary>
    [DataContract]
    public class BetfairSubscriptionStatus
    {
        [DataMember] public BetfairSubscriptionTokenStatus Status { get; set; }
        [DataMember] public string Value { get; set; }
    }
}
