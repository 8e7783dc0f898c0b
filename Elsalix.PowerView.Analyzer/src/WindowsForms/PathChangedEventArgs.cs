using System;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// The folder the import header points at now.
    /// </summary>
    public class PathChangedEventArgs : EventArgs
    {
        public PathChangedEventArgs(string path)
        {
            Path = path;
        }

        public string Path { get; }
    }
}
