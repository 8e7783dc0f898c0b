/*
 * Returns all IndexedTime values grouped by a DateTime key, as an array.
 */
using System;
using System.Linq;

namespace Elsalix.PowerView.V3.Common.Mean
{
    public interface IGroupedBatchIndexProvider
    {
        IGrouping<DateTime, IndexedTime>[] GetAllBatchIndexes();
    }
}
