/*
 * Checks that StringEncryption's bcrypt hashing and verification accept both a freshly made hash
 * and several stored hashes of one plaintext.
 */
using NUnit.Framework;

namespace ValnoLor.Encryption
{
    [TestFixture]
    public class TestBcrypt
    {
        [Test]
        public void TestEncrypt()
        {
            var plainText = "tjohej";
            var bcrypted =  StringEncryption.Encrypt(plainText);
            Assert.IsTrue(StringEncryption.Same(plainText,bcrypted));


            // Each stored hash uses a different salt, so the strings differ, yet each must verify
            // against the same plaintext.
            var otherBcrypted = new[] { "$2a$11$YKWW82T3/Ioal9dd9evc.uaDh44i0oXLEf9UhN//xqHsJNyT296IS", "$2a$11$RSWhycq2D1xbBrMWGsOS2u/CEmkc0VvB45QLv.Ye9JlXoijVBdoym", "$2a$11$5yBV3cUi./RfsRzzP8qC3.5dql9HzrGNC3CJtuwEwFOiZwNjMP3S2" };
            foreach (var bcryptScheme in otherBcrypted)
            {
                Assert.IsTrue(StringEncryption.Same(plainText, bcryptScheme));
            }
        }
    }
}
