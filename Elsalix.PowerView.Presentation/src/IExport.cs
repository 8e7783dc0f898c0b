/*
 * Contract for turning collected export data into an output file at a given path.
 */
namespace Elsalix.PowerView.Presentation
{
    public interface IExport
    {
        void Transform(IExportData exportData, string outputFile);
    }
}
