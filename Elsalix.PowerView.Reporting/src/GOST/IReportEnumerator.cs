/*
 * Declares producing a report identifier string.
 */
namespace Elsalix.PowerView.Reporting.GOST
{
    internal interface IReportEnumerator
    {
        string GetReportId();
    }
}
