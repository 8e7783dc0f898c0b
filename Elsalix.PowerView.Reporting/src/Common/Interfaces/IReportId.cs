/*
 * Declares a settable report number string.
 */
namespace Elsalix.PowerView.Reporting.Common.Interfaces
{
    internal interface IReportId
    {
        string ReportNo { get; set; }
    }
}
