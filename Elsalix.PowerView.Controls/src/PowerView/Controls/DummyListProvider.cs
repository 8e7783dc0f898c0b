/*
 * Supplies an empty file list and a FileListChanged event that derived classes raise through
 * OnFileListChanged.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.Controls
{
    public class DummyListProvider : IFileListProvider
    {
        public IEnumerable<string> GetFileList()
        {
            yield break;
        }

        public event System.EventHandler FileListChanged;
        protected void OnFileListChanged()
        {
            // The null check skips raising when no handler is attached.
            if (FileListChanged != null)
            {
                FileListChanged(this, System.EventArgs.Empty);
            }
        }
    }
}
