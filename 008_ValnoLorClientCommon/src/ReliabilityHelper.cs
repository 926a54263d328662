using System;
using System.Linq;
using ValnoLor.Common.Constants;

namespace ValnoLor.Client.Common
{
    /// <summary>
    /// Maps a bet's reliability figure to the highest ReliabilityLevel whose value it reaches.
    /// </summary>
    public static class ReliabilityHelper
    {
        public static ReliabilityLevel GetReliability(decimal reliability)
        {
            return Enum.GetValues(typeof(ReliabilityLevel)).Cast<ReliabilityLevel>()
                .Where(level => (int)level <= reliability).DefaultIfEmpty(ReliabilityLevel.None).Max();
        }
    }
}
