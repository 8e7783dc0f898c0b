/*
 * Provides a binary-to-XML converter that writes into a fixed folder, plus two target-path
 * strategies. One strategy puts the XML next to the binary, and the other puts it in a given
 * folder under the binary's own file name. Both strategies replace the extension with xml.
 */
using Elsalix.PowerView.V3.Common.Native;
using System;
using System.IO;

namespace Elsalix.PowerView.V3.Common.Converters
{
    public class SpecificFolderBinaryToXmlConverter : IBinaryToXmlConverter
    {
        private readonly IBinaryToXmlConverterTargetPath _specificTarget;

        public SpecificFolderBinaryToXmlConverter(string targetPath)
        {
            // The folder strategy is built here rather than injected, so this converter always
            // writes to the folder passed in.
            _specificTarget = new SpecificTarget(targetPath);
        }

        public string ConvertAndReturnPath(string binaryPath)
        {
            var nativeFacade = new NativeFacade(binaryPath);
            var targetPath = _specificTarget.Get(binaryPath);

            nativeFacade.Convert(targetPath);

            return targetPath;
        }
    }

    public class SameFolderTarget : IBinaryToXmlConverterTargetPath
    {
        public string Get(string originalBinaryFile)
        {
            return Path.ChangeExtension(originalBinaryFile, "xml");
        }
    }

    public class SpecificTarget : IBinaryToXmlConverterTargetPath
    {
        private readonly string _targetPath;

        public SpecificTarget(string targetPath)
        {
            _targetPath = targetPath;
        }

        public string Get(string originalBinaryFile)
        {
            // Only the file name is kept, so in/rec.bin with target out gives out/rec.xml.
            string filename = Path.ChangeExtension(Path.GetFileName(originalBinaryFile), "xml");
            return Path.Combine(_targetPath, filename);
        }
    }
}
