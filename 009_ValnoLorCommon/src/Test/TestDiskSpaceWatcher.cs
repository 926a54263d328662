/*
 * Checks that a DiskSpaceWatcher built with 100 and 99 hands back its NullStream type from
 * CreateStream for the given path.
 */
using NUnit.Framework;
using System.IO;

namespace ValnoLor.Common.Test
{
    [TestFixture]
    public class TestDiskSpaceWatcher
    {
        [Test]
        public void TestWriteToFullDisk()
        {
            var diskWatcher = new DiskSpaceWatcher(100, 99);
            
            Stream s = diskWatcher.CreateStream("C:\\asdfasdfasdfasdf");

            Assert.AreEqual(typeof(DiskSpaceWatcher.NullStream), s.GetType());
        }
    }
}
