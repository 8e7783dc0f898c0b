/*
 * Reads the library's strings and images through one ResourceManager, created on first use. Each
 * property asks for the resource named like itself through nameof, so renaming a property changes
 * the name that is looked up.
 */
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Elsalix.PowerView.Controls
{
    /// <summary>
    /// The library's strings and images, read from the embedded Elsalix.PowerView.Controls.Resources
    /// (Resources.resx beside this file).
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager =>
            _resourceManager ?? (_resourceManager = new ResourceManager("Elsalix.PowerView.Controls.Resources", typeof(Resources).Assembly));

        /// <summary>
        /// Null, the default, makes ResourceManager use the current UI culture; once set, it picks
        /// the culture for every lookup below.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// A name with no resource gives null rather than an error, for strings and, through the
        /// cast, for images.
        /// </summary>
        private static string GetString(string name) => ResourceManager.GetString(name, Culture);

        /// <summary>
        /// The cast throws InvalidCastException if the named resource is not a Bitmap.
        /// </summary>
        private static Bitmap GetBitmap(string name) => (Bitmap)ResourceManager.GetObject(name, Culture);

        internal static string Ok => GetString(nameof(Ok));
        internal static string Cancel => GetString(nameof(Cancel));
        internal static string ExportText => GetString(nameof(ExportText));
        internal static string ExportingText => GetString(nameof(ExportingText));
        internal static string GenerateReportText => GetString(nameof(GenerateReportText));
        internal static string GeneratingReportText => GetString(nameof(GeneratingReportText));

        internal static Bitmap DownloadFolderWave => GetBitmap(nameof(DownloadFolderWave));
        internal static Bitmap Spinning => GetBitmap(nameof(Spinning));
        internal static Bitmap ExportToXlsx => GetBitmap(nameof(ExportToXlsx));
        internal static Bitmap GenerateReport => GetBitmap(nameof(GenerateReport));
        internal static Bitmap PowerMaster48 => GetBitmap(nameof(PowerMaster48));
        internal static Bitmap DownloadVoltscanner => GetBitmap(nameof(DownloadVoltscanner));
        internal static Bitmap DownloadInstrumentPQPP => GetBitmap(nameof(DownloadInstrumentPQPP));
        internal static Bitmap DownloadInstrumentPQ4 => GetBitmap(nameof(DownloadInstrumentPQ4));
        internal static Bitmap DownloadError => GetBitmap(nameof(DownloadError));
        internal static Bitmap DownloadInProgress => GetBitmap(nameof(DownloadInProgress));
        internal static Bitmap DownloadDone => GetBitmap(nameof(DownloadDone));
        internal static Bitmap proccessInfo_48 => GetBitmap(nameof(proccessInfo_48));
    }
}
