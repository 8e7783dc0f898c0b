using System.IO;

using Elsalix.PowerView.Presentation.ClassLocalization;

namespace Elsalix.PowerView.Presentation.Export
{
    /// <summary>
    /// Export to tab delimited text file.
    /// </summary>
    public class TabDelimitedExport : ExporterType.DelimitedExport
    {
        /// <summary>
        /// Default export to tab delimited text file constructor.
        /// </summary>
        public TabDelimitedExport()
            : base("\t")
        {
        }

        #region IExporterType Members

        /// <summary>
        /// Text File extensions.
        /// </summary>
        public override string FileFilter
        {
            // The tab filter is joined with the all-files filter, so the save dialog offers both
            // choices.
            get { return Localization.TabDelimitedExtensionFilters + Localization.AndAlsoAllFilesExtensionFilters; }
        }

        /// <summary>
        /// General file extension.
        /// </summary>
        public override string FileExtension
        {
            // No leading dot; callers get the bare extension.
            get { return "txt"; }
        }

        #endregion
    }
}
