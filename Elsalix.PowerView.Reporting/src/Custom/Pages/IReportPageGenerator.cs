/*
 * Declares generating report pages from one record, with a flag for plotting energies as a
 * summary.
 */
using Elsalix.PowerView.PQ;
using Stimulsoft.Report;

namespace Elsalix.PowerView.Reporting.Custom.Pages
{
    public interface IReportPageGenerator
    {
        void Generate(StiReport report, PQDataSingleRecord record, bool plotEnergiesAsSummary);
    }
}
