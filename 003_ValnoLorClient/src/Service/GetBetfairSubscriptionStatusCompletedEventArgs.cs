/*
 * Passes a finished asynchronous GetBetfairSubscriptionStatus call to its handler; Result reads
 * slot 0 of results as a BetfairSubscriptionStatus.
 */
using System;
using System.ComponentModel;

namespace ValnoLor.Client.Service
{
    public class GetBetfairSubscriptionStatusCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public GetBetfairSubscriptionStatusCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public BetfairSubscriptionStatus Result
        {
            // A failed call throws a TargetInvocationException holding Error, and a cancelled one
            // throws an InvalidOperationException, before results is touched.
            get { RaiseExceptionIfNecessary(); return (BetfairSubscriptionStatus)results[0]; }
        }
    }
}
