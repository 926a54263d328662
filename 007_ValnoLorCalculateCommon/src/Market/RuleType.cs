/*
 * Kinds of market rule, from limits and odds type to sport and outcome sets.
 */
using System;

namespace ValnoLor.Calculate.Common.Market
{
    [Serializable]
    public enum RuleType
    {
        Limit,
        OddsType,
        SportGameInterruption,
        Sport,
        OutcomeSet,
        GameCount,
    }
}
