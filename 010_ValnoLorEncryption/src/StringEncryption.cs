using BCrypt.Net;
using LinqExtensions;
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace ValnoLor.Encryption
{
    public class StringEncryption
    {
        public static string Encrypt(string input)
        {
            return BCrypt.Net.BCrypt.HashPassword(input);
        }

        public static bool Same(string input, string encryptedInput)
        {
            try
            {
                return BCrypt.Net.BCrypt.Verify(input, encryptedInput);
            }
            catch (SaltParseException)
            {
                return false;
            }
        }

        public static string Encrypt(string salt, string input)
        {
            var encoder = new SimpleAES(salt);
            return encoder.EncryptToString(input);
        }

        public static string Decrypt(string salt, string encryptedInput)
        {
            var encoder = new SimpleAES(salt);
            return encoder.DecryptString(encryptedInput);
        }
    }

    /// <summary>
    /// Uses RijndaelManaged to encrypt and decrypt
    /// </summary>
    class SimpleAES
    {
        readonly byte[] Key = new byte[32];
        readonly byte[] Vector = new byte[16];

        private readonly ICryptoTransform EncryptorTransform;
        private readonly ICryptoTransform DecryptorTransform;
        private readonly UTF8Encoding UTFEncoder;

        /// <summary>
        /// Generates an object to encrypt and decrypt with,
        /// the specified key
        /// </summary>
        public SimpleAES(string secretKey)
        {
            // shorten by looping through our available bytes.
            // This will reject Chinese, Russian etc characters
            secretKey = secretKey.Substring(0, Math.Min(secretKey.Length, 32));
            for (var i = 0; i < secretKey.Length; i++)
            {
                Key[i] = Convert.ToByte(secretKey[i]);
            }

            //This is our encryption method
            var rm = new RijndaelManaged();

            //Create an encryptor and a decryptor using our encryption method, key, and vector.
            EncryptorTransform = rm.CreateEncryptor(Key, Vector);
            DecryptorTransform = rm.CreateDecryptor(Key, Vector);

            //Used to translate bytes to text and vice versa
            UTFEncoder = new UTF8Encoding();
        }

        /// <summary>
        /// Encrypt some text and return a string suitable for passing in a URL.
        /// </summary>
        public string EncryptToString(string clearText)
        {
            return ByteArrToString(Encrypt(clearText));
        }

        /// <summary>
        /// Encrypt some text and return an encrypted byte array.
        /// </summary>
        public byte[] Encrypt(string clearText)
        {
            //Translates our text value into a byte array.
            var bytes = UTFEncoder.GetBytes(clearText);

            return Encrypt(bytes);
        }

        /// <summary>
        /// Encrypt a byte array into a byte array.
        /// </summary>
        byte[] Encrypt(byte[] bytes)
        {
            return Transform(bytes, EncryptorTransform);
        }


        /// <summary>
        /// Decrypts a string into a string
        /// </summary>
        public string DecryptString(string encryptedString)
        {
            var bytes = StrToByteArray(encryptedString);
            bytes = Decrypt(bytes);
            var result = UTFEncoder.GetString(bytes);
            return result;
        }

        /// <summary>
        /// Decryption when working with byte arrays.
        /// </summary>
        byte[] Decrypt(byte[] bytes)
        {
            return Transform(bytes, DecryptorTransform);
        }

        byte[] Transform(byte[] bytes, ICryptoTransform transform)
        {
            using(var stream = new MemoryStream())
            {
                using(var cryptStream = new CryptoStream(stream, transform, CryptoStreamMode.Write))
                {
                    cryptStream.Write(bytes, 0, bytes.Length);
                    cryptStream.FlushFinalBlock();
                    return stream.ToArray();
                }
            }
        }


        byte[] StrToByteArray(string str)
        {
            if (str.Length == 0 || str.Length%3 != 0)
                throw new ArgumentException("Invalid string value in StrToByteArray");

            return str.Paginate(chunk: 3).Select(chunk => byte.Parse(new string(chunk.ToArray()))).ToArray();
        }

        string ByteArrToString(byte[] byteArr)
        {
            return byteArr.Aggregate("", (current, b) => current + b.ToString("000"));
        }
    }
}
