/*
 * Passes a finished asynchronous RegisterNewUser call to its handler; Result casts slot 0 of
 * results to RegisterResult.
 */
using System;
using System.ComponentModel;

namespace ValnoLor.Client.Service
{
    public class RegisterNewUserCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public RegisterNewUserCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public RegisterResult Result
        {
            // Throws first when Error is set or Cancelled is true.
            get { RaiseExceptionIfNecessary(); return (RegisterResult)results[0]; }
        }
    }
}
