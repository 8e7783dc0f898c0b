/*
 * Declares a report page with an applicability flag and a Register step.
 */
namespace Elsalix.PowerView.Reporting.CodigoDeRed.Pages
{
    public interface IReportPage
    {
        bool IsApplicable { get; }
        void Register();
    }
}
