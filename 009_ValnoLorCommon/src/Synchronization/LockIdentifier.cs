/*
 * TakeLock passes the request to the manager, while EnterWaitQueue, TakeOwnership and
 * RelinquishOwnership record an instance queuing, becoming owner and the owner being cleared. The
 * waiting list's monitor guards both the queue and the owner, so GetOwner and GetWaitQueue read a
 * consistent state.
 */
using System;
using System.Collections.Generic;

namespace ValnoLor.Common.Synchronization
{
    /**
     * A named lock of a LockManager; TakeLock holds it until the returned instance is disposed.
     * With lock debugging on, it records who holds it and who waits for it.
     */
    public abstract class LockIdentifier
    {
        private readonly LockManager manager;
        private readonly List<LockInstance> waiting = new List<LockInstance>();
        private LockInstance owner;

        private LockIdentifier(LockManager manager, String name)
        {
            this.manager = manager;
            Name = name;
        }

        public String Name { get; private set; }

        public LockInstance TakeLock(String prefix = null)
        {
            return manager.TakeLock(this, prefix);
        }

        public LockInstance GetOwner()
        {
            // Gives LockInstance.DummyLock rather than null when nobody holds the lock.
            lock (waiting) return owner ?? LockInstance.DummyLock;
        }

        public LockInstance[] GetWaitQueue()
        {
            // Returns a copy, so callers can enumerate it while other threads change the queue.
            lock (waiting) return waiting.ToArray();
        }

        internal void EnterWaitQueue(LockInstance instance)
        {
            lock (waiting) waiting.Add(instance);
        }

        internal void TakeOwnership(LockInstance instance)
        {
            lock (waiting)
            {
                // Removing and assigning under one lock keeps a reader from seeing an instance
                // both queued and owning.
                waiting.Remove(instance);
                owner = instance;
            }
        }

        internal void RelinquishOwnership()
        {
            lock (waiting) owner = null;
        }

        public sealed class LockId : LockIdentifier
        {
            public LockId(LockManager manager, String name)
                : base(manager, name)
            {
            }
        }
    }
}
