/*
 * Adds ReadLock and WriteLock extensions to ReaderWriterLockSlim that enter the lock at once and
 * return a token whose Dispose exits it, so a using block releases the lock even when its body
 * throws.
 */
using System;
using System.Threading;

namespace ValnoLor.Common.Synchronization
{
    public static class ReaderWriterLockExtensions
    {
        private sealed class ReadLockToken : IDisposable
        {
            private ReaderWriterLockSlim _lock;

            public ReadLockToken(ReaderWriterLockSlim rwLock)
            {
                _lock = rwLock;
                rwLock.EnterReadLock();
            }

            public void Dispose()
            {
                // Clearing the field after exiting makes a second Dispose a no-op instead of
                // exiting the lock twice.
                if (_lock != null)
                {
                    _lock.ExitReadLock();
                    _lock = null;
                }
            }
        }

        private sealed class WriteLockToken : IDisposable
        {
            private ReaderWriterLockSlim _lock;

            public WriteLockToken(ReaderWriterLockSlim rwLock)
            {
                _lock = rwLock;
                // If entering throws, the constructor fails, no token is returned and nothing is
                // left to release.
                rwLock.EnterWriteLock();
            }

            public void Dispose()
            {
                if (_lock != null)
                {
                    _lock.ExitWriteLock();
                    _lock = null;
                }
            }
        }

        public static IDisposable ReadLock(this ReaderWriterLockSlim rwLock)
        {
            return new ReadLockToken(rwLock);
        }

        public static IDisposable WriteLock(this ReaderWriterLockSlim rwLock)
        {
            return new WriteLockToken(rwLock);
        }
    }
}
