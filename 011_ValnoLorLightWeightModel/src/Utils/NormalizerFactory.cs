/*
 * Maps an application code to a normalizer, testing the value-bet check before the arb check and
 * throwing NotImplementedException, with the code in the message, for any other code.
 */
using System;
using ValnoLor.Common.Constants;

namespace ValnoLor.LightWeightModel.Utils
{
    public static class NormalizerFactory
    {
        public static INormalizer Get(string applicationCode)
        {
            if (ApplicationCode.IsVB(applicationCode))
            {
                return new ValuebetNormalizer();
            }

            if (ApplicationCode.IsArbDataStructure(applicationCode))
            {
				return new ArbNormalizer();
            }

            throw new NotImplementedException("ApplicationCode [" + applicationCode + "]");
        }
    }
}
