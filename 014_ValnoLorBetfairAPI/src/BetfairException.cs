using System;

namespace ValnoLor.BetfairAPI
{
    /// <summary>
    /// A failed call to the exchange: no answer, an unreadable answer, or an error it reported.
    /// </summary>
    public class BetfairException : Exception
    {
        public BetfairException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
