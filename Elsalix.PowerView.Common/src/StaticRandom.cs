using System;
using System.Threading;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// One random generator per thread, seeded from a shared generator, so that callers on any
    /// thread can draw numbers without creating generators with equal seeds.
    /// </summary>
    public static class StaticRandom
    {
        private static readonly Random Seeds = new Random();

        private static readonly ThreadLocal<Random> Local = new ThreadLocal<Random>(() =>
        {
            lock (Seeds)
            {
                return new Random(Seeds.Next());
            }
        });

        public static int Next(int maxValue)
        {
            return Local.Value.Next(maxValue);
        }
    }
}
