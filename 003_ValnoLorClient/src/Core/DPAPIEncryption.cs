/*
 * Converts strings to and from SecureString and encrypts strings with Windows DPAPI scoped to the
 * current user, storing the result as Base64. A value can be decrypted only by the same Windows
 * user with the same entropy bytes.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Security;
using System.Runtime.InteropServices;

namespace ValnoLor.Client.Core
{
    public static class DPAPIEncryption
    {
        /// <summary>
        /// Passed to both Protect and Unprotect; if these bytes change, earlier saved values no
        /// longer decrypt and DecryptString returns an empty string.
        /// </summary>
        private static byte[] entropy
            = Encoding.Unicode.GetBytes("ENTROPY_PLACEHOLDER");

        public static SecureString ToSecureString(string input)
        {
            SecureString secure = new SecureString();
            foreach (var c in input)
            {
                secure.AppendChar(c);
            }
            // After this the SecureString can no longer be changed.
            secure.MakeReadOnly();
            return secure;
        }

        public static string ToInsecureString(SecureString input)
        {
            string returnValue = string.Empty;
            IntPtr ptr = Marshal.SecureStringToBSTR(input);
            try
            {
                returnValue = Marshal.PtrToStringBSTR(ptr);
            }
            finally
            {
                // Zeroes the unmanaged BSTR copy before freeing it, even if the conversion throws.
                Marshal.ZeroFreeBSTR(ptr);
            }
            return returnValue;
        }

        public static string EncryptString(string input)
        {
            byte[] encryptedData = ProtectedData.Protect(
                Encoding.Unicode.GetBytes(input),
                entropy,
                DataProtectionScope.CurrentUser);

            string toSave = Convert.ToBase64String(encryptedData);
            Array.Clear(encryptedData, 0, encryptedData.Length);
            return toSave;
        }

        /// <summary>
        /// An extension method on string. Any failure, such as bad Base64, another user or
        /// different entropy, returns an empty string, so callers cannot tell failure from empty
        /// plaintext.
        /// </summary>
        public static string DecryptString(this string encryptedData)
        {
            try
            {
                byte[] decryptedData = ProtectedData.Unprotect(
                    Convert.FromBase64String(encryptedData),
                    entropy,
                    DataProtectionScope.CurrentUser);

                string returnValue = Encoding.Unicode.GetString(decryptedData);
                Array.Clear(decryptedData, 0, decryptedData.Length);

                return returnValue;
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
