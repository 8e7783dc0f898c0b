/*
 * Returns one verdict on whether the listed records are equal.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common
{
    public interface IRecordsEqualityChecker
    {
        bool AreRecordsEqual(IList<PQDataSingleRecord> records);
    }
}
