/*
 * Exporter that does nothing, used by ExportTarget.None; both of its properties stay null.
 */
namespace Elsalix.PowerView.Presentation.Export.ExporterType
{
    public class DummyExport : IExport
    {
        public void Transform(IExportBuilder exportBuilder, ExportTarget exportTarget)
        {
        }

        public string FileFilter { get; }
        public string FileExtension { get; }
    }
}
