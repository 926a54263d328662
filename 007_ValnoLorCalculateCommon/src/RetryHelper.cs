/*
 * Runs a delegate until it succeeds or the attempts run out, by default 3 attempts 100 ms apart,
 * and reports how many attempts failed first.
 */
using System;
using System.Collections.Generic;

namespace ValnoLor.Calculate.Common
{
  public static  class RetryHelper
    {
        private static TimeSpan _retryInterval = TimeSpan.FromMilliseconds(100);
        private static int _retryCount = 3;

        public static void Do(Action action, out int numRetries)
        {
            Do(action, _retryInterval, _retryCount, out numRetries);
        }

        public static void Do(Action action, TimeSpan retryInterval, int retryCount, out int numRetries)
        {
            // Wrapping the action in a function that returns true lets both overload pairs share
            // DoImpl.
            Func<bool> a = () => { action(); return true; };
            DoImpl(a, retryInterval, retryCount, out numRetries);
        }

        public static T Do<T>(Func<T> action, out int numRetries)
        {
            return Do<T>(action, _retryInterval, _retryCount, out numRetries);
        }

        public static T Do<T>(Func<T> action, TimeSpan retryInterval, int retryCount, out int numRetries)
        {
            return DoImpl(action, retryInterval, retryCount, out numRetries);
        }

        /// <summary>
        /// numRetries is the index of the successful attempt: 0 when the first call works, 2 when
        /// the first two throw. The wait also follows the last failure. If every attempt throws,
        /// all collected exceptions are rethrown in one AggregateException, which is empty when
        /// retryCount is zero or less.
        /// </summary>
        static T DoImpl<T>(Func<T> function, TimeSpan retryInterval, int retryCount, out int numRetries)
        {
            var exceptions = new List<Exception>();
            var i = 0;
            while (i < retryCount)
            {
                try
                {
                    var result = function.Invoke();
                    numRetries = i;
                    return result;
                }
                catch (Exception e)
                {
                    exceptions.Add(e);
                    System.Threading.Thread.Sleep(retryInterval);
                }
                i++;
            }
            throw new AggregateException(exceptions);
        }
    }
}
