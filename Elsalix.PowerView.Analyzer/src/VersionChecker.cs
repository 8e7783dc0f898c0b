using System.IO;
using Elsalix.PowerView.V3.Common.Native;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Whether this program can read the records of an instrument's file version: the record
    /// converter for that version ships beside the program (Xml/&lt;version&gt;/).
    /// </summary>
    public class VersionChecker
    {
        public string fileVersion;

        public bool CheckFileVersionAvailable()
        {
            return !string.IsNullOrEmpty(fileVersion) && File.Exists(new DefaultDllPathResolver().Get(fileVersion));
        }
    }
}
