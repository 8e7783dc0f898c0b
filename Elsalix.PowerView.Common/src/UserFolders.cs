using System;
using System.IO;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// The folders the program keeps its files in. The Get...Path methods and the *Folder
    /// properties that callers join with a file name end with a separator; the Get...Folder
    /// methods, which callers join with @"\file", do not. Each folder is created when asked for.
    /// </summary>
    public static class UserFolders
    {
        private static readonly string Separator = Path.DirectorySeparatorChar.ToString();

        private static string VendorSubfolder => VendorInfo.AssemblyCompanyNamePrefix + Separator + VendorInfo.AssemblyAppNamePrefix + Separator;

        public static string GetMyDocumentsPath()
        {
            return WithSeparator(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
        }

        /// <summary>
        /// A folder under My Documents\Elsalix\PowerView\, e.g. "" for the records folder itself.
        /// </summary>
        public static string GetMyDocumentsSubfolder(string subfolder)
        {
            return Create(GetMyDocumentsPath() + VendorSubfolder + Normalize(subfolder));
        }

        /// <summary>
        /// The user's application data folder joined with subfolder (given as @"\Elsalix\PowerView").
        /// </summary>
        public static string GetApplicationDataPath(string subfolder)
        {
            return Create(WithSeparator(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)) + Normalize(subfolder).TrimStart(Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// The data shared by all users (samples, schemas): common application data\Elsalix\PowerView\.
        /// </summary>
        public static string GetCommonAppDataPath()
        {
            return WithSeparator(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)) + VendorSubfolder;
        }

        /// <summary>
        /// The folder of the running program, where its own files are installed.
        /// </summary>
        public static string GetApplicationPath()
        {
            return WithSeparator(AppDomain.CurrentDomain.BaseDirectory);
        }

        public static string SettingsFolder => GetMyDocumentsSubfolder("Settings");

        public static string ContactsFolder => GetMyDocumentsSubfolder("Contacts");

        public static string ContactsLogosFolder => GetMyDocumentsSubfolder(@"Contacts\Logos");

        public static string GetTariffFolder() => TrimSeparator(GetMyDocumentsSubfolder("Tariffs"));

        public static string GetReportCriteriaFolder() => TrimSeparator(GetMyDocumentsSubfolder("ReportCriteria"));

        public static string GetFiltersFolder() => TrimSeparator(GetMyDocumentsSubfolder("Filters"));

        public static string GetDownloadedUpdatesFolder() => TrimSeparator(GetMyDocumentsSubfolder("Updates"));

        /// <summary>
        /// The same path on every call, so a file written there can be read back and deleted.
        /// </summary>
        public static string GetTemporaryFilePath(string subfolder, string fileName, string extension)
        {
            return Create(TempFolder + Normalize(subfolder)) + fileName + Extension(extension);
        }

        /// <summary>
        /// A new, unused file name on every call.
        /// </summary>
        public static string GetTemporaryBinFilePath(string prefix)
        {
            return UniqueTempFile(prefix, ".bin");
        }

        public static string GetTemporaryPQDataFilePath(string prefix, string extension)
        {
            return UniqueTempFile(prefix, Extension(extension));
        }

        /// <summary>
        /// Creates the folder of the given file path; a folder path must end with a separator.
        /// </summary>
        public static void CreateFolderIfNotFound(string path)
        {
            var folder = Path.GetDirectoryName(Normalize(path));
            if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
                Directory.CreateDirectory(folder);
        }

        /// <summary>
        /// Callers write paths with backslashes; on other systems they become the local separator.
        /// </summary>
        internal static string Normalize(string path)
        {
            path = path ?? string.Empty;
            return Path.DirectorySeparatorChar == '\\' ? path : path.Replace('\\', Path.DirectorySeparatorChar);
        }

        private static string TempFolder => WithSeparator(Path.GetTempPath()) + VendorSubfolder;

        private static string UniqueTempFile(string prefix, string extension)
        {
            return Create(TempFolder) + prefix + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + "_" + Guid.NewGuid().ToString("N") + extension;
        }

        private static string Extension(string extension)
        {
            return string.IsNullOrEmpty(extension) ? string.Empty : "." + extension.TrimStart('.');
        }

        private static string Create(string folder)
        {
            folder = WithSeparator(folder);
            Directory.CreateDirectory(folder);
            return folder;
        }

        private static string WithSeparator(string folder)
        {
            folder = Normalize(folder);
            return folder.EndsWith(Separator) ? folder : folder + Separator;
        }

        private static string TrimSeparator(string folder)
        {
            return folder.TrimEnd(Path.DirectorySeparatorChar);
        }
    }
}
