/*
 * Declares merging reports one at a time and then retrieving the combined report.
 */
using Elsalix.PowerView.PQ;
using Stimulsoft.Report;

namespace Elsalix.PowerView.Reporting.Common.Interfaces
{
    internal interface IReportMerger
    {
        void Merge(StiReport report);
        StiReport GetMergedReport();
    }
}
