using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ValnoLor.Common.Constants;

namespace ValnoLor.Client.Service
{
    /// <summary>
    /// The account's state as the feed service sees it: login result, service level and the
    /// values the client polls with. Times are CET.
    /// </summary>
    [DataContract]
    public class SessionState
    {
        [DataMember] public StatusEnum Status { get; set; }
        [DataMember] public ServiceEnum SubscribedService { get; set; }
        [DataMember] public bool Admin { get; set; }
        [DataMember] public string Email { get; set; }
        [DataMember] public DateTime ExpiryDate { get; set; }
        [DataMember] public Dictionary<string, decimal> CurrencyRates { get; set; }
        [DataMember] public List<string> PreferredBookmakerNames { get; set; }
        [DataMember] public int PollingInterval { get; set; }
        [DataMember] public int DelaySeconds { get; set; }
        [DataMember] public string ApplicationCode { get; set; }
        [DataMember] public string SubscriptionOffer { get; set; }
        [DataMember] public string SubscriptionOfferHeadline { get; set; }
        [DataMember] public string SubscriptionOfferButtonText { get; set; }
    }
}
