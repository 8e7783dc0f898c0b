/*
 * Splits a file path into its parts once, at construction: the full name as given, the directory,
 * the file name without extension and the last folder's name. The constructor must set FilePath
 * before FolderName, because GetFolderName reads FilePath. For "C:\data\rec.rec" this gives
 * FilePath "C:\data", FileName "rec" and FolderName "data".
 */
using System.IO;
using Elsalix.PowerView.V3.Common.Interfaces;

namespace Elsalix.PowerView.V3.Common
{
    public class FileNamePresenter : IFileNamePresenter
    {
        public FileNamePresenter(string originalPath)
        {
            FullFileName = originalPath;
            FilePath = GetPath(FullFileName);
            FileName = GetFileName();
            FolderName = GetFolderName();
        }
        public FileNamePresenter(string originalPath, string virtualPath) : this(originalPath)
        {
            // Only this constructor sets VirtualPath, to the directory part of the virtual path;
            // the one-argument constructor leaves it null.
            VirtualPath = GetPath(virtualPath);
        }

        private string GetFolderName()
        { 
            if(FilePath == string.Empty)
            {
                return string.Empty;
            }

            return new DirectoryInfo(FilePath).Name;
        }

        private string GetFileName()
        {
            if (FullFileName == string.Empty)
            {
                return string.Empty;
            }
            return Path.GetFileNameWithoutExtension(FullFileName);
        }

        private string GetPath(string fileName)
        {
            // Only the empty string is special-cased; a null path goes on to new DirectoryInfo,
            // which throws.
            if (fileName == string.Empty)
            {
                return string.Empty;
            }

            var directoryInfo = new DirectoryInfo(fileName);

            // For a drive root such as "C:\", the name equals the root's name and the path is
            // returned unchanged, because Path.GetDirectoryName returns null for a root.
            if (directoryInfo.Root.Name.Equals(directoryInfo.Name))
            {
                return fileName;
            }

            // The trailing separator is trimmed, so directory values come back without an ending
            // backslash.
            return Path.GetDirectoryName(fileName).TrimEnd(Path.DirectorySeparatorChar);
        }

        public string FileName { get; }
        public string FilePath { get; }
        public string FullFileName { get; }
        public string FolderName { get; }
        public string VirtualPath { get; }
    }
}
