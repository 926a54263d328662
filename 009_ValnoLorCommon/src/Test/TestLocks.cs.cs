/*
 * Tests for LockManager.Default and the LockIdentifier locks it creates. The registry behind
 * Default keeps lock names between calls, so a repeated name throws and each test has to use its
 * own names. Worker threads receive a Parm and block on a shared ManualResetEvent until all are
 * released together. They then take Lock1 and then Lock2 through disposable handles, labelling
 * each hold with their index. LockDebuggingEnabled and PrintDelegate are settings on the shared
 * Default instance, so they stay in effect for later tests until changed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using NUnit.Framework;
using System.Threading;
using ValnoLor.Common.Synchronization;

namespace ValnoLor.Common.Test
{
    [TestFixture]
    public class TestLocks
    {
        [Test]
        public void TestLockManager()
        {
            // The first call registers the name, so a second call with the same name must throw
            // ArgumentException.
            var lock1 = LockManager.Default.CreateLock("Dummy");
            Assert.Throws(typeof(ArgumentException), () => LockManager.Default.CreateLock("Dummy"));
        }

        [Test]
        public void TestPureLocks()
        {
            LockManager.Default.LockDebuggingEnabled = false;

            var lock1 = LockManager.Default.CreateLock("lock 1");
            var lock2 = LockManager.Default.CreateLock("lock 2");

            var threads = new List<Thread>();

            // The event starts unsignalled and every worker waits on it. All 50 threads are
            // started first, then released at once to compete for the two locks.
            var start = new ManualResetEvent(false);

            for (var i = 0; i < 50; i++)
            {
                var t = new Thread(Run);
                t.Start(new Parm
                {
                    Index = i,
                    Start = start,
                    Lock1 = lock1,
                    Lock2 = lock2
                });
                threads.Add(t);
            }

            // The timing covers only the span from the release to the last join, not thread
            // creation.
            var sw = Stopwatch.StartNew();

            start.Set();

            foreach (var t in threads)
                t.Join();

            sw.Stop();

            Console.WriteLine("Threads joined after {0} ms", sw.ElapsedMilliseconds);
        }

        [Test]
        public void TestPrintingLocks()
        {
            LockManager.Default.LockDebuggingEnabled = true;
            // The PrintAction is built from Console.WriteLine, so whatever LockManager prints
            // through this delegate reaches the test console.
            LockManager.Default.PrintDelegate = new LockManager.PrintAction(Console.WriteLine);

            var lock1 = LockManager.Default.CreateLock("printing lock 1");
            var lock2 = LockManager.Default.CreateLock("printing lock 2");

            var threads = new List<Thread>();

            var start = new ManualResetEvent(false);

            for (var i = 0; i < 50; i++)
            {
                var t = new Thread(Run);
                t.Start(new Parm
                {
                    Index = i,
                    Start = start,
                    Lock1 = lock1,
                    Lock2 = lock2
                });
                threads.Add(t);
            }

            var sw = Stopwatch.StartNew();

            start.Set();

            foreach (var t in threads)
                t.Join();

            sw.Stop();

            Console.WriteLine("Threads joined after {0} ms", sw.ElapsedMilliseconds);
        }

        /// <summary>
        /// Per-thread argument passed through Thread.Start as object; Run and Run2 cast it back.
        /// </summary>
        public class Parm
        {
            public int Index { get; set; }
            public ManualResetEvent Start { get; set; }
            public LockIdentifier Lock1 { get; set; }
            public LockIdentifier Lock2 { get; set; }
        }

        /// <summary>
        /// Every worker takes Lock1 before Lock2, in the same order in each thread, so no two
        /// workers can wait on each other's lock in a cycle.
        /// </summary>
        private void Run(object o)
        {
            var p = o as Parm;
            p.Start.WaitOne();

            // The holder label is the index padded to three digits, so 7 becomes 007. Leaving each
            // using disposes the handle and releases that lock.
            using (p.Lock1.TakeLock(p.Index.ToString("000")))
            {
                using (p.Lock2.TakeLock(p.Index.ToString("000")))
                {
                    Console.WriteLine("{0:000}: I hold two locks!!", p.Index);
                }
            }
        }

        [Test]
        public void TestDisplayLockHolders()
        {
            LockManager.Default.LockDebuggingEnabled = true;
            LockManager.Default.PrintDelegate = Console.WriteLine;

            var lock1 = LockManager.Default.CreateLock("Lock 1");
            var lock2 = LockManager.Default.CreateLock("Lock 2");

            var ev = new ManualResetEvent(false);

            // The test thread takes both locks before any worker starts, so no worker can get Lock
            // 1 until the outer using ends.
            using (var l1 = lock1.TakeLock("ralf"))
            {
                using (var l2 = lock2.TakeLock("rolf"))
                {
                    var t1 = new Thread(Run2);
                    var t2 = new Thread(Run2);
                    var t3 = new Thread(Run2);

                    t1.Start(new Parm { Index = 0, Lock1 = lock1, Lock2 = lock2, Start = ev });
                    t2.Start(new Parm { Index = 1, Lock1 = lock1, Lock2 = lock2, Start = ev });
                    t3.Start(new Parm { Index = 2, Lock1 = lock1, Lock2 = lock2, Start = ev });

                    // Once released, the workers try for Lock 1, which the test thread still
                    // holds.
                    ev.Set();

                    // The report must name both locks and show the two labels the test thread used
                    // when it took them.
                    var s = LockManager.Default.DisplayLockHolders();

                    Assert.IsTrue(s.Contains("[Lock 1]:"));
                    Assert.IsTrue(s.Contains("[Lock 2]:"));

                    Assert.IsTrue(s.Contains("ralf"));
                    Assert.IsTrue(s.Contains("rolf"));
                }

                // The report is requested again after Lock 2 is released and after both locks are
                // released; neither result is checked.
                LockManager.Default.DisplayLockHolders();
            }

            LockManager.Default.DisplayLockHolders();
        }

        private void Run2(object o)
        {
            var p = o as Parm;
            p.Start.WaitOne();
            // Labels use the format 0, so index 2 becomes 2. The empty inner block only takes Lock
            // 2 and releases it again.
            using (var p1 = p.Lock1.TakeLock(p.Index.ToString("0")))
            {
                using (var p2 = p.Lock2.TakeLock(p.Index.ToString("0")))
                {
                }
            }
        }
    }
}
