/*
 * Wraps a monitor on a LockIdentifier in a disposable object: the pure and printing variants block
 * in their constructors until the monitor is entered, and Dispose exits it, so a using block
 * bounds the critical section. The printing variant also logs each step through a supplied
 * delegate and reports itself to the identifier's wait queue and owner slot. The dummy variant
 * holds nothing. Monitor.Enter is reentrant, so a thread may take the same lock again and must
 * dispose each instance.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace ValnoLor.Common.Synchronization
{
    /**
     * Holds a lock for as long as the instance is alive; disposing it releases the lock.
     */
    public abstract class LockInstance : IDisposable
    {
        /// <summary>
        /// Shared instance whose Dispose does nothing; it is built with a null identifier and never
        /// touches a monitor.
        /// </summary>
        internal static readonly LockInstance DummyLock = new DummyLockInstance();

        private readonly LockIdentifier _lockObj;

        /// <summary>
        /// Private, so only the nested classes can derive; the identifier object itself serves as
        /// the monitor.
        /// </summary>
        private LockInstance(LockIdentifier lockObj)
        {
            _lockObj = lockObj;
        }

        public abstract void Dispose();

        private void TakeLock()
        {
            Monitor.Enter(_lockObj);
        }

        private void ReleaseLock()
        {
            Monitor.Exit(_lockObj);
        }

        internal sealed class PrintingLockInstance : LockInstance
        {
            private readonly String _name;
            private readonly String _prefix;
            private readonly LockManager.PrintAction _printer;

            internal PrintingLockInstance(LockIdentifier lockObj, String prefix, LockManager.PrintAction printer)
                : base(lockObj)
            {
                _name = lockObj.Name;
                var threadId = Thread.CurrentThread.ManagedThreadId;
                // Thread 7 with no prefix gives "[Id:   7]: " because the id is right-aligned to
                // width 3; prefix "Net" gives "[Id:   7][Net]: ".
                if (String.IsNullOrEmpty(prefix))
                {
                    _prefix = String.Format("[Id: {0,3}]: ", threadId);
                }
                else
                {
                    _prefix = String.Format("[Id: {0,3}][{1}]: ", threadId, prefix);
                }
                _printer = printer;
                _printer(String.Format("{0}Trying to take lock [{1}]", _prefix, _name));
                var stopwatch = Stopwatch.StartNew();
                // Joins the wait queue before blocking so a listing taken meanwhile shows this
                // instance as waiting; ownership is recorded only once the monitor is entered, and
                // the logged time covers just this wait.
                lockObj.EnterWaitQueue(this);
                TakeLock();
                lockObj.TakeOwnership(this);
                stopwatch.Stop();
                _printer(String.Format("{0}Acquired lock [{1}] after {2} ms.", _prefix, _name, stopwatch.ElapsedMilliseconds));
            }

            public override void Dispose()
            {
                _printer(String.Format("{0}Releasing lock [{1}]", _prefix, _name));
                // Ownership is cleared while the monitor is still held, so no other thread can be
                // recorded as owner before this one lets go.
                _lockObj.RelinquishOwnership();
                ReleaseLock();
            }

            /// <summary>
            /// String formatting of this instance shows which thread and caller prefix it belongs
            /// to.
            /// </summary>
            public override String ToString()
            {
                return _prefix;
            }
        }

        internal sealed class PureLockInstance : LockInstance
        {
            internal PureLockInstance(LockIdentifier lockObj)
                : base(lockObj)
            {
                TakeLock();
            }

            public override void Dispose()
            {
                ReleaseLock();
            }
        }

        private sealed class DummyLockInstance : LockInstance
        {
            internal DummyLockInstance()
                : base(null)
            {
            }

            public override void Dispose()
            {
            }

            public override String ToString()
            {
                return "[NONE]";
            }
        }
    }
}
