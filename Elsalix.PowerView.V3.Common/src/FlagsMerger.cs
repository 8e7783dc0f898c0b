/*
 * Joins two flag arrays into a new one, first then second: [1, 2] and [3] give [1, 2, 3]. A null
 * first array gives null, and a null second array returns the first array itself.
 */
using System;

namespace Elsalix.PowerView.V3.Common
{
    public class FlagsMerger: IPQMerger<int[]>
    {
        public int[] Merge(int[] destination, int[] second)
        {
            if (destination == null)
            {
                return null;
            }

            if (second == null)
            {
                return destination;
            }

            var mergedFlags = new int[destination.Length + second.Length];
            
            destination.CopyTo(mergedFlags, 0);
            second.CopyTo(mergedFlags, destination.Length);

            return mergedFlags;
        }
    }
}
