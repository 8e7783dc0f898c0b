using System.IO;
using System.Runtime.CompilerServices;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// The build stamp. A build made from a working copy is never official, and its project path
    /// is the folder this part was compiled from.
    /// </summary>
    public static class SvnBuild
    {
        public static bool IsOfficial => false;

        public static string WorkingCopyProjectPath { get; } = Path.GetDirectoryName(Path.GetDirectoryName(SourceFile()));

        private static string SourceFile([CallerFilePath] string path = "") => path;
    }
}
