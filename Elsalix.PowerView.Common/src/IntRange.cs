using System.Collections;
using System.Collections.Generic;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// A closed range of whole numbers that enumerates From, From + 1, ..., To.
    /// </summary>
    public class IntRange : Range<int>, IEnumerable<int>
    {
        public IntRange(int from, int to) : base(from, to)
        {
        }

        /// <summary>
        /// To - From, e.g. the pixel width a range of pixels covers.
        /// </summary>
        public int Length => To - From;

        /// <summary>
        /// A random value from From to To, both included.
        /// </summary>
        public int PickRandom()
        {
            return From + StaticRandom.Next(To - From + 1);
        }

        public IEnumerator<int> GetEnumerator()
        {
            for (int i = From; i <= To; i++)
                yield return i;
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
