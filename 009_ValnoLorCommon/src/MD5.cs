using System;
using System.Text;

namespace ValnoLor.Common
{
    /// <summary>
    /// MD5 digests as lowercase hex strings: of a whole string at once (UTF-8), or of blocks fed
    /// one after another.
    /// </summary>
    public class MD5 : IDisposable
    {
        private readonly System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();

        public static string Calculate(string text)
        {
            using (var md5 = new MD5())
            {
                byte[] b = Encoding.UTF8.GetBytes(text ?? string.Empty);
                md5.TransformFinalBlock(b, 0, b.Length);
                return md5.HashString;
            }
        }

        public int TransformBlock(byte[] input, int offset, int count, byte[] output, int outputOffset)
        {
            return md5.TransformBlock(input, offset, count, output, outputOffset);
        }

        public byte[] TransformFinalBlock(byte[] input, int offset, int count)
        {
            return md5.TransformFinalBlock(input, offset, count);
        }

        /// <summary>
        /// The digest, once TransformFinalBlock has run.
        /// </summary>
        public string HashString
        {
            get { return BitConverter.ToString(md5.Hash).Replace("-", string.Empty).ToLowerInvariant(); }
        }

        public void Dispose()
        {
            md5.Dispose();
        }
    }
}
