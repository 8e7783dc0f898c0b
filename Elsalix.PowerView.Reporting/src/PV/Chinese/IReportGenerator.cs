/*
 * Contract for anything that shows a report, taking no arguments and returning nothing.
 */
namespace Elsalix.PowerView.Reporting.PV.Chinese
{
    public interface IReportGenerator
    {
        void ShowReport();
    }
}
