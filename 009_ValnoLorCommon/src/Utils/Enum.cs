using System;

namespace ValnoLor.Common.Utils
{
    /// <summary>
    /// Typed helpers for the enum T.
    /// </summary>
    public static class Enum<T> where T : struct
    {
        /// <summary>
        /// The value of the given name (any case); throws ArgumentException for another name.
        /// </summary>
        public static T CastFromName(string name)
        {
            return (T)Enum.Parse(typeof(T), name, true);
        }
    }
}
