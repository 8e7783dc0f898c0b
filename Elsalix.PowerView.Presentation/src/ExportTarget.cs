/*
 * Describes an export destination by its type, name and filter. None is one shared instance built
 * by the parameterless constructor, with ExportType.None, an empty name and a null filter.
 */
using Elsalix.PowerView.Presentation.Export;

namespace Elsalix.PowerView.Presentation
{
    public class ExportTarget
    {
        public string Name { get; private set; }

        public ExportType Type { get; private set; }

        public IExportFilter ExpFilter { get; private set; }

        public static readonly ExportTarget None = new ExportTarget();

        public ExportTarget(ExportType type, string name, IExportFilter expFilter)
        {
            Name = name;
            Type = type;
            ExpFilter = expFilter;
        }

        public ExportTarget()
            : this(ExportType.None, "", null)
        {
        }
    }
}
