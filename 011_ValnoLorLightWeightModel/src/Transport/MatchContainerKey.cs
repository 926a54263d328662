/*
 * Lists two match identifier kinds usable as a container key, marked serializable.
 */
using System;

namespace ValnoLor.LightWeightModel.Transport
{
    [Serializable]
    public enum MatchContainerKey
    {
        BookmakerMatchId,
        MatchID
    }
}
