/*
 * Maps a string plus an optional seed to a Guid, the same result on each call. It concatenates the
 * two, encodes them with the default encoding, hashes them with MD5 and uses the 16-byte hash as
 * the Guid's bytes.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Elsalix.PowerView.V3.Common.Interfaces;

namespace Elsalix.PowerView.V3.Common
{
    public class DeterministicGuidGenerator : IGenerateGuid
    {
        public Guid Get(string input)
        {
            return Get(input, "");
        }

        public Guid Get(string input, string seed)
        {
            // Plain concatenation means ("ab", "c") and ("a", "bc") give the same Guid.
            string stringInput = input + seed;

            // Use input string to calculate MD5 hash

            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();

            // Encoding.Default depends on the platform and machine settings, so input with
            // non-ASCII characters may hash differently elsewhere.
            byte[] inputBytes = Encoding.Default.GetBytes(stringInput);

            byte[] hash = md5.ComputeHash(inputBytes);


            return new Guid(hash);
        }
    }
}
