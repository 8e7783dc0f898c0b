/*
 * Delimited export for .csv files that separates fields with the culture's list separator from
 * Localization, not with a fixed comma.
 */
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Presentation.Export.ExporterType
{
    public class CommaSeparatedExport : DelimitedExport
    {
        public CommaSeparatedExport() : base(Localization.ListSeparator) { }

        public override string FileFilter => Localization.CsvFilesExtensionFilters + Localization.AndAlsoAllFilesExtensionFilters;

        public override string FileExtension => "csv";
    }
}
