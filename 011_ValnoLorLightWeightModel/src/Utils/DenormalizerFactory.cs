/*
 * Picks the bet denormalizer for an application code: the value-bet check runs before the arb
 * check, and any other code throws NotImplementedException naming the code; the optional parser is
 * passed through.
 */
using System;
using ValnoLor.Calculate.Common;

namespace ValnoLor.LightWeightModel.Utils
{
    public static class DenormalizerFactory
    {
        public static IDenormalizer Get(string applicationCode, IBookmakerEnumParser bookieEnumParser = null)
        {
            if (Common.Constants.ApplicationCode.IsVB(applicationCode))
                return new ValueBetDenormalizer(bookieEnumParser);

            if (Common.Constants.ApplicationCode.IsArbDataStructure(applicationCode))
				return new ArbDenormalizer(bookieEnumParser);

            throw new NotImplementedException("ApplicationCode [" + applicationCode + "]");
        }
    }
}
