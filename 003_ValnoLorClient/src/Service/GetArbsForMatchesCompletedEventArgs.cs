/*
 * Passes a finished asynchronous GetArbsForMatches call to its handler; Result reads slot 0 of
 * results as an ArbTransportData.
 */
using System;
using System.ComponentModel;

namespace ValnoLor.Client.Service
{
    public class GetArbsForMatchesCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public GetArbsForMatchesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public ArbTransportData Result
        {
            // Throws on failure or cancellation before any result is read.
            get { RaiseExceptionIfNecessary(); return (ArbTransportData)results[0]; }
        }
    }
}
