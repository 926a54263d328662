/*
 * Passes a finished asynchronous IsInitialized call to its handler, unboxing slot 0 of results as
 * a bool.
 */
using System;
using System.ComponentModel;

namespace ValnoLor.Client.Service
{
    public class IsInitializedCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public IsInitializedCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public bool Result
        {
            // Failure or cancellation throws before the cast.
            get { RaiseExceptionIfNecessary(); return (bool)results[0]; }
        }
    }
}
