/*
 * Lists the paths of files under a root folder whose bare file names pass a given spec, descending
 * into sub-folders up to a depth limit. The public method starts the private recursive one at the
 * stored root. Each call filters its own folder's files, then appends the results of each
 * sub-folder with the depth lowered by one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.V3.Common.Specification.Framework;

namespace Elsalix.PowerView.V3.Common.Base
{
    public class FileSystemExplorer : IFileExplorer<string>
    {
        private readonly string _sourceRecordsFolder;

        public FileSystemExplorer(string sourceRecordsFolder)
        {
            _sourceRecordsFolder = sourceRecordsFolder;
        }

        public IList<string> GetFileList(int depth, ISpecification<string> usableBinaryFileNameSpec)
        {
            return GetFileList(_sourceRecordsFolder, depth, usableBinaryFileNameSpec);
        }

        private IList<string> GetFileList(string path, int depth, ISpecification<string> usableXmlFileNameSpec)
        {
            List<string> files = new List<string>();
            // Any I/O failure is logged and not rethrown. A failure while listing this folder
            // gives an empty list, so a sub-folder that fails adds nothing and its siblings are still listed.
            try
            {
                // The spec sees only the file name, but the list keeps the full path that
                // EnumerateFiles returns.
                files = Directory.EnumerateFiles(path)
                .Where(f => usableXmlFileNameSpec.IsSatisfiedBy(Path.GetFileName(f)))
                .ToList();

                // Depth 0 stops at this folder and 1 adds its direct sub-folders; a negative depth
                // never reaches 0, so every level is walked.
                if (depth == 0)
                {
                    return files;
                }

                foreach (var dir in Directory.EnumerateDirectories(path))
                {
                    files.AddRange(GetFileList(dir, depth - 1, usableXmlFileNameSpec) ?? Enumerable.Empty<string>());
                }
            }
            catch (Exception ex)
            {
                Log.WriteLine("Exception occured: " + ex);
            }

            // If the failure comes after this folder's files were listed, such as while
            // enumerating sub-folders, the files gathered so far are still returned.
            return files;
        }
    }
}
