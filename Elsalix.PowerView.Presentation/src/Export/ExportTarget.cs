/*
 * Pairs an output path or name with the exporter and the optional filter to apply. None is a
 * shared target whose DummyExport does nothing, with an empty name and a null filter.
 */
using Elsalix.PowerView.Presentation.Export.ExporterType;


namespace Elsalix.PowerView.Presentation.Export
{
    public class ExportTarget
    {
        public static readonly ExportTarget None = new ExportTarget();

        public string Name { get; }
        public IExport Exporter { get; }
        public IExportFilter ExpFilter { get; private set; }

        public ExportTarget(IExport exporter, string name, IExportFilter expFilter)
        {
            Name = name;
            Exporter = exporter;
            ExpFilter = expFilter;
        }

        private ExportTarget() : this(new DummyExport(), "", null)
        {
        }
    }
}
