/*
 * Declares building a requirement row from a pass flag and an index.
 */
namespace Elsalix.PowerView.Reporting.CodigoDeRed.Rows
{
    internal interface IReportRequirementRowFactory
    {
        ReportRequirementRow Build(bool passed, int index);
    }
}
