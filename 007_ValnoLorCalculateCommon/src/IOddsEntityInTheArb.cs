using System;
using System.Collections.Generic;
using ValnoLor.Common;

namespace ValnoLor.Calculate.Common
{
    public interface IOddsEntityInTheArb : IOddsEntity
    {
        String Currency { get; set; }
        Decimal Rounding { get; set; }
        Decimal Liability { get; set; }

        /// <summary>
        /// The stake that should be played on a bet for this outcome.
        /// </summary>
        Decimal Stake { get; set; }

        List<IOddsOperation> Operations { get; set; }

        /// <summary>
        /// Valuebet calls this before it reads OddsForCalculation, so operations must update that
        /// value.
        /// </summary>
        void ApplyOperations();
    }
}
