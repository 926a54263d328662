/*
 * Declares a contract for a set of entities that can be compared with another instance to produce
 * a delta, updated from one or several deltas, copied, and summarised by a string hash.
 */
using System;
using System.Collections.Generic;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.LightWeightModel.Transport
{
    public interface IArbData
    {
        IEnumerable<EntityLightBase> EntityList { get; }

        Int32 ArbCount { get; }

        ArbDataDelta GenerateDelta(IArbData arbData);

        IArbData ApplyDelta(ArbDataDelta delta);

        IArbData ApplyDeltas(IEnumerable<ArbDataDelta> deltas);

        IArbData Clone();

        String Hash { get; }

    }
}
