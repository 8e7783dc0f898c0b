/*
 * Declares one step that turns an IExportFilter into the IExportData to export.
 */
namespace Elsalix.PowerView.Presentation.Export
{
    public interface IExportBuilder
    {
        IExportData GetExportData(IExportFilter exportFilter);
    }
}
