/*
 * Returns a uniform double in [0, 1) by keeping the top 53 bits of eight cryptographic random
 * bytes and scaling them by 2^-53.
 */
using System;
using System.Security.Cryptography;

namespace ValnoLor.Calculate.Common.Statistics
{
    public class RandomGenerator
    {
        public double NextDouble()
        {
            var r = new RNGCryptoServiceProvider();
            var random = new byte[8];
            r.GetBytes(random);

            ulong randomNumber = BitConverter.ToUInt64(random, 0)/2048;
            const double Normalize = 1.0/((double) ulong.MaxValue/2048.0);
            var normalizedNumber = randomNumber*Normalize;

            return normalizedNumber;
        }
    }
}
