/*
 * Declares obtaining a single PQ data record.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.Common.Logic
{
    public interface ISplitRecordProvider
    {
        PQDataSingleRecord GetSplitRecord();
    }
}
