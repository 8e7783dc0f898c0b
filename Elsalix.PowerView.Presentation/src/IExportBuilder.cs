/*
 * Internal contract that builds export data chosen by an export filter.
 */
using Elsalix.PowerView.Presentation.Export;

namespace Elsalix.PowerView.Presentation
{
    internal interface IExportBuilder
    {
        IExportData GetExportData(IExportFilter exportFilter);
    }
}
