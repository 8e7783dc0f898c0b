using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.Controls
{
    /// <summary>
    /// A list of file names (recent or sample files) that tells when it changes.
    /// </summary>
    public interface IFileListProvider
    {
        IEnumerable<string> GetFileList();

        event EventHandler FileListChanged;
    }
}
