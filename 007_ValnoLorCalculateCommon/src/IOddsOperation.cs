using System;
using ValnoLor.Common;

namespace ValnoLor.Calculate.Common
{
    /// <summary>
    /// Defines an operation that can be performed on an IOddsEntity.
    /// </summary>
    public interface IOddsOperation
    {
        /// <summary>
        /// Operates the specified IOddsEntity
        /// </summary>
        void Operate(IOddsEntity odds);

        /// <summary>
        /// Returns true if this operation is of a bonus type
        /// </summary>
        Boolean IsBonusOperation { get; }

    }
}
