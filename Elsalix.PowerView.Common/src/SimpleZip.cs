using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Elsalix.PowerView.Common
{
    public class SimpleZip
    {
        /// <summary>
        /// Switching to the source folder stores the entry under its bare file name with no folder
        /// path. The working directory is process-wide until it is restored.
        /// </summary>
        public static string CompressSingleFile(string sourceFile, string zipFile)
        {
            var zipArchive = ZipFile.Create(zipFile);

            // Returns the current working directory
            var currentWorkingDirectory = Directory.GetCurrentDirectory();

            // Changes the current working directory to the file source folder
            Directory.SetCurrentDirectory(Path.GetDirectoryName(sourceFile));

            zipArchive.BeginUpdate();
            zipArchive.Add(Path.GetFileName(sourceFile), CompressionMethod.Deflated, true);
            zipArchive.CommitUpdate();
            zipArchive.Close();

            // Restore the current working directory
            Directory.SetCurrentDirectory(currentWorkingDirectory);
            return zipFile;
        }
    }
}
