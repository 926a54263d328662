/*
 * Chooses the container type for an application code, both when building a payload from bets and
 * when wrapping received bytes.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.LightWeightModel.Transport
{
    public static class BetContainerFactory
    {
        public static IBetContainer Get(string applicationCode, List<IBetEntityLight> bets)
        {
            // The value-bet test runs first, so a code that passes both tests gets a
            // ValueBetContainer. Codes that pass neither throw NotImplementedException.
            if (ApplicationCode.IsVB(applicationCode)) return new ValueBetContainer(bets);
            if (ApplicationCode.IsArbDataStructure(applicationCode)) return new ArbContainer(bets);
            throw new NotImplementedException("ApplicationCode [" + applicationCode + "]");
        }

        public static IBetContainer Get(string applicationCode, byte[] wireData)
        {
            // Bytes must be wrapped with the code that produced them, because the two containers
            // decode with different denormalizers.
            if (ApplicationCode.IsVB(applicationCode)) return new ValueBetContainer(wireData);
            if (ApplicationCode.IsArbDataStructure(applicationCode)) return new ArbContainer(wireData);
            throw new NotImplementedException("ApplicationCode [" + applicationCode + "]");
        }
    }
}
