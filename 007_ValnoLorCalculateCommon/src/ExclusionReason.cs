/*
 * Lists the reasons an item can be excluded or hidden.
 */
using System;

namespace ValnoLor.Calculate.Common
{
    [Serializable]
    public enum ExclusionReason
    {
        UserHidden,
        AdminHidden,
        PalpDetected,
        UserInitiated, AdminInitiated, Bet
    }
}
