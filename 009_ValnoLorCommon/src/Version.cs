using System;
using System.Reflection;

namespace ValnoLor.Common
{
    /// <summary>
    /// The program's version. Builds number their versions as 1.0.*, so the build is the day since
    /// 2000-01-01 and the revision the half-seconds since midnight.
    /// </summary>
    public static class Version
    {
        private static System.Version Current
        {
            get { return (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version; }
        }

        /// <summary>
        /// Major.minor.build.revision, or major.minor only.
        /// </summary>
        public static string GetAssemblyVersion(bool full)
        {
            return full ? Current.ToString() : Current.ToString(2);
        }

        public static string GetAssemblyVersionWithDate(bool full)
        {
            return string.Format("{0} ({1:yyyy-MM-dd})", GetAssemblyVersion(full), GetAssemblyBuildDate(Current.ToString()));
        }

        public static DateTime GetAssemblyBuildDate(string version)
        {
            var v = new System.Version(version);
            return new DateTime(2000, 1, 1).AddDays(Math.Max(0, v.Build)).AddSeconds(2 * Math.Max(0, v.Revision));
        }

        /// <summary>
        /// The version as one number that orders like the version.
        /// </summary>
        public static long GetAssemblyVersionInteger(string version)
        {
            var v = new System.Version(version);
            return ((long)v.Major << 48) | ((long)v.Minor << 32) | ((long)Math.Max(0, v.Build) << 16) | (long)Math.Max(0, v.Revision);
        }

        public static long GetAssemblyVersionInteger()
        {
            return GetAssemblyVersionInteger(Current.ToString());
        }
    }
}
