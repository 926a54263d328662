/*
 * Keeps a registry of named LockIdentifier objects and hands out LockInstance objects for them
 * through a swappable factory. CreateLock registers a unique name, TakeLock builds a pure or
 * printing instance depending on LockDebuggingEnabled, and DisplayLockHolders reports each
 * registered lock's owner and waiters. The registry dictionary also serves as the monitor guarding
 * registration and listing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValnoLor.Common.Synchronization
{
    /**
     * RAII lock manager.
     * Usage: lockManager.TakeLock(lockId);    // Using a lock class, which obtains and releases the lock.
     */
    public sealed class LockManager
    {
        public delegate void PrintAction(String s);

        private static readonly LockManager defaultInstance = new LockManager();

        private readonly Dictionary<String, LockIdentifier> managedLocks = new Dictionary<String, LockIdentifier>();

        /// <summary>
        /// Chosen by LockDebuggingEnabled; switching it changes only locks taken afterwards, not
        /// instances already held.
        /// </summary>
        private Func<LockIdentifier, String, PrintAction, LockInstance> lockCreator;
        private bool lockDebuggingEnabled;
        private PrintAction printer;

        private LockManager()
        {
            lockCreator = CreatePureLock;
            // Output goes to the console until PrintDelegate is replaced.
            PrintDelegate = Console.WriteLine;
        }

        public static LockManager Default => defaultInstance;

        public bool LockDebuggingEnabled
        {
            get { return lockDebuggingEnabled; }

            set
            {
                if (value)
                {
                    lockCreator = CreatePrintingLock;
                }
                else
                {
                    lockCreator = CreatePureLock;
                }
                lockDebuggingEnabled = value;
            }
        }

        public PrintAction PrintDelegate
        {
            get
            {
                return printer;
            }
            set { printer = value; }
        }

        /// <summary>
        /// Names are unique per manager; a second CreateLock with the same name throws
        /// ArgumentException and leaves the first registration in place.
        /// </summary>
        public LockIdentifier CreateLock(String name)
        {
            lock (managedLocks)
            {
                if (managedLocks.ContainsKey(name))
                {
                    throw new ArgumentException(String.Format("There's already a lock called '{0}'", name));
                }
                var lid = new LockIdentifier.LockId(this, name);
                managedLocks.Add(name, lid);
                return lid;
            }
        }

        /**
         * Displays current lock instance for all managed locks.
         */
        public String DisplayLockHolders()
        {
            var res= String.Empty;
            lock (managedLocks)
            {
                foreach (var l in managedLocks.Values)
                {
                    // A lock "db" owned by X with waiters A and B yields "[db]:\n\tOwner:
                    // X\n\tWaiting: A, B, \n"; the fold leaves a trailing ", " after the last
                    // waiter, and an empty queue gives an empty Waiting field.
                    var str = String.Format("[{0}]:\n\tOwner: {1}\n\tWaiting: {2}\n", l.Name, l.GetOwner(), l.GetWaitQueue().Aggregate("", (acc, li) => acc + li + ", "));
                    res += str + '\n';
                    // Each entry is printed while the registry lock is held, so a concurrent
                    // CreateLock waits until the listing finishes.
                    PrintDelegate(str);
                }
            }
            return res;
        }

        internal LockInstance TakeLock(LockIdentifier lockId, String prefix)
        {
            // The delegate current at this moment is passed in, so a printing instance keeps using
            // it even if PrintDelegate is replaced later.
            return lockCreator(lockId, prefix, PrintDelegate);
        }

        internal LockInstance TakeLock(LockIdentifier lockId)
        {
            return lockCreator(lockId, null, PrintDelegate);
        }

        private LockInstance CreatePureLock(LockIdentifier lockId, String prefix, PrintAction printer)
        {
            return new LockInstance.PureLockInstance(lockId);
        }

        private LockInstance CreatePrintingLock(LockIdentifier lockId, String prefix, PrintAction printer)
        {
            return new LockInstance.PrintingLockInstance(lockId, prefix, printer);
        }
    }
}
