/*
 * Guards file creation against a nearly full drive by measuring the percentage of free space on
 * the file's drive. CreateStream writes a real file while free space is above FailBelow and logs a
 * warning at or below WarnBelow. Otherwise it returns a NullStream that drops the data and logs a
 * fatal entry at most once a minute. CanWriteFile tests against WarnBelow instead. Both levels are
 * whole percentages checked to lie between 0 and 100.
 */
using System;
using System.IO;
using ValnoLor.Logging;

namespace ValnoLor.Calculate.Common
{
    public class DiskSpaceWatcher
    {
        private int warnBelow;
        private int failBelow;
        private DateTime LastFatal = DateTime.MinValue;
        private TimeSpan TimeBetweenFatals = TimeSpan.FromMinutes(1);

        /// <summary>
        /// With warn 10 and fail 5, writes go ahead with a warning between 5 and 10 percent free
        /// and are dropped at 5 percent or less.
        /// </summary>
        public DiskSpaceWatcher(int warnBelowPercent, int failBelowPercent)
        {
            ValidateLevel(warnBelowPercent);
            ValidateLevel(failBelowPercent);

            WarnBelow = warnBelowPercent;
            FailBelow = failBelowPercent;
        }

        public Stream CreateStream(String fileName)
        {
            var driveInfo = getDrive(fileName);
            var free = percentFreeDiskSpace(driveInfo);

            // With WarnBelow 10 and FailBelow 5, 7.5 percent free warns and creates the file,
            // while exactly 5 percent returns a NullStream.
            if (free > FailBelow)
            {
                // Warn if warning level met, might as well write the file
                if (free <= WarnBelow)
                {
                    Warn(free);
                }

                return File.Create(fileName);
            }
            else
            {
                // Only log if a certain amount of time has elapsed
                if (DateTime.Now - LastFatal > TimeBetweenFatals)
                {
                    Fatal(free);
                    LastFatal = DateTime.Now;
                }

                // Callers get a writable stream in both cases, so nothing tells them the data was
                // dropped.
                return new NullStream();
            }
        }

        private DriveInfo getDrive(string fileName)
        {
            // A relative name has no root, so report.txt is measured on the drive of the current
            // directory.
            var drive = Path.GetPathRoot(fileName);
            if (string.IsNullOrEmpty(drive))
            {
                drive = Path.GetPathRoot(Directory.GetCurrentDirectory());
            }
            DriveInfo driveInfo = new DriveInfo(drive);
            return driveInfo;
        }

        private double percentFreeDiskSpace(DriveInfo driveInfo)
        {
            // Uses the space available to the current user, so 50 GB available out of 200 GB gives
            // 25.0.
            double free = driveInfo.AvailableFreeSpace * 100.0 / driveInfo.TotalSize;
            return free;
        }

        public bool CanWriteFile(string fileName)
        {
            DriveInfo driveInfo = getDrive(fileName);
            var free = percentFreeDiskSpace(driveInfo);

            // Compares against WarnBelow rather than FailBelow, so with levels 10 and 5 a drive at
            // 8 percent free returns false even though CreateStream would still write.
            return free > WarnBelow;
        }

        public int WarnBelow
        {
            get { return warnBelow; }
            set
            {
                ValidateLevel(value);
                warnBelow = value;
            }
        }

        public int FailBelow
        {
            get { return failBelow; }
            set
            {
                ValidateLevel(value);
                failBelow = value;
            }
        }

        private void ValidateLevel(int level)
        {
            if (level < 0 || level > 100)
            {
                throw new ArgumentException("Percentages are usually in the range 0...100, not " + level);
            }
        }

        private void Warn(double free)
        {
            // The ##.## format drops a leading zero, so 0.5 prints as .5.
            LogEngine.Log(string.Format("Disk space is running low, currently {0} percent is free", free.ToString("##.##")), LogLevel.Warn);
        }

        private void Fatal(double free)
        {
            LogEngine.Log(string.Format("Disk space is critically low, currently {0} percent is free", free.ToString("##.##")), LogLevel.Fatal);
        }

        /// <summary>
        /// Write-only sink that discards writes, returns 0 bytes on reads and keeps Length at 0.
        /// CanWrite is true, so callers that check it still write.
        /// </summary>
        public sealed class NullStream : Stream
        {
            public override void Flush() { }
            public override long Seek(long offset, SeekOrigin origin) { return 0; }
            public override void SetLength(long value) { }
            public override int Read(byte[] buffer, int offset, int count) { return 0; }
            public override void Write(byte[] buffer, int offset, int count) { }
            public override bool CanRead { get { return false; } }
            public override bool CanSeek { get { return false; } }
            public override bool CanWrite { get { return true; } }
            public override long Length { get { return 0; } }
            public override long Position { get; set; }
        }
    }
}
