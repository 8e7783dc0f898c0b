/*
 * Checks the length of a sequence of IndexedTime values and returns a bool.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.V3.Common.Mean
{
    public interface IBatchIndexTrimmer
    {
        bool CheckLength(IEnumerable<IndexedTime> array);
    }
}
