/*
 * Generates report content against a Stimulsoft StiReport passed in by the caller.
 */
using Stimulsoft.Report;

namespace Elsalix.PowerView.Reporting.Ralrarel
{
    public interface IReportPageGenerator
    {
        void Generate(StiReport report);
    }
}
