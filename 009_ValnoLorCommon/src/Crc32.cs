using System.Text;

namespace ValnoLor.Common
{
    /// <summary>
    /// CRC-32 (the zip polynomial) of a string's UTF-16 bytes, taken from the last byte to the
    /// first.
    /// </summary>
    public static class Crc32
    {
        private static readonly uint[] table = CreateTable();

        private static uint[] CreateTable()
        {
            var t = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint c = i;
                for (int k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                t[i] = c;
            }
            return t;
        }

        public static uint CRC32String(string text)
        {
            byte[] bytes = Encoding.Unicode.GetBytes(text);
            uint crc = 0xFFFFFFFF;
            for (int i = bytes.Length - 1; i >= 0; i--)
                crc = table[(crc ^ bytes[i]) & 0xFF] ^ (crc >> 8);
            return ~crc;
        }
    }
}
