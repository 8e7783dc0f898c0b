using System.IO;

namespace Elsalix.PowerView.Controls
{
    /// <summary>
    /// A folder path typed by the user, checked before the download folder is changed to it.
    /// </summary>
    public class DirectoryProcessor
    {
        private readonly string _path;

        public DirectoryProcessor(string path)
        {
            _path = path;
        }

        public bool PathExists()
        {
            return !string.IsNullOrWhiteSpace(_path) && Directory.Exists(_path);
        }
    }
}
