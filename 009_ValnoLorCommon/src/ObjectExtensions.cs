/*
 * Deep-copies an object graph by writing it with BinaryFormatter into a memory stream and reading
 * it back; DeepCopy casts that result to the source's type.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace ValnoLor.Common
{
    /// <summary>
    /// Deep copies of [Serializable] object graphs.
    /// </summary>
    public static class ObjectExtensions
    {
        public static object DeepCopyFast(this object source)
        {
            if (source == null) return null;
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, source);
                // Rewinds so Deserialize reads from the first written byte.
                stream.Position = 0;
                return formatter.Deserialize(stream);
            }
        }

        public static T DeepCopy<T>(this T source)
        {
            return (T)DeepCopyFast(source);
        }
    }
}
