/*
 * Describes an export format: Transform takes a builder and an ExportTarget, and the format also
 * exposes its file filter and extension strings.
 */
using Elsalix.PowerView.Presentation.Export.ExporterType;

namespace Elsalix.PowerView.Presentation.Export
{
    public interface IExport
    {
        void Transform(IExportBuilder exportBuilder, ExportTarget exportTarget);

        string FileFilter { get; }

        string FileExtension { get; }
    }
}
