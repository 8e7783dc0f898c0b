/*
 * Holds a fixed sequence of file paths handed in at construction and returns it unchanged from
 * GetFileList. Empty returns one shared DummyListProvider rather than a FileListProvider.
 */
using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.Controls
{
    public class FileListProvider : IFileListProvider
    {
        public static DummyListProvider Empty
        {
            get
            {
                return _empty;
            }
        }

        private IEnumerable<string> _fileList;

        /// <summary>
        /// Returns the stored reference as given, which is null if the constructor received null.
        /// </summary>
        public IEnumerable<string> GetFileList()
        {
            return _fileList;
        }

        private static readonly DummyListProvider _empty = new DummyListProvider();

        public event EventHandler FileListChanged;
        /// <summary>
        /// Protected, so only this class or a subclass can raise the event.
        /// </summary>
        protected void OnFileListChanged()
        {
            if (FileListChanged != null)
            {
                FileListChanged(this, EventArgs.Empty);
            }
        }

        public FileListProvider(IEnumerable<string> fileList)
        {
            _fileList = fileList;
        }

    }
}
