/*
 * Builds a string of the requested length, drawing each character from the 26 capital letters and
 * 10 digits via StaticRandom; length 0 gives an empty string.
 */
using Elsalix.PowerView.Common;
using System.Linq;

namespace Elsalix.PowerView.V3.Common
{
    public static class RandomStringGenerator
    {
        public static string RandomString(int length)
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ" + "0123456789";
            return new string(Enumerable.Repeat(chars, length).Select(s => s[StaticRandom.Next(s.Length)]).ToArray());
        }
    }
}
