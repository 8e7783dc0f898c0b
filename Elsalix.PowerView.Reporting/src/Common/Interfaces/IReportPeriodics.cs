/*
 * Declares a settable choice between single and continuous reporting.
 */
namespace Elsalix.PowerView.Reporting.Common.Interfaces
{
    public interface IReportPeriodics
    {
        ReportPeriodics ReportPeriodics { get; set; }
    }
}
