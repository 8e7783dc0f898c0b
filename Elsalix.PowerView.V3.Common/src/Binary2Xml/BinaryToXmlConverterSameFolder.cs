/*
 * Converts a binary file to XML through NativeFacade, writing to the path that the injected target
 * strategy derives from the binary path, and returns that same path to the caller.
 */
using Elsalix.PowerView.V3.Common.Native;

namespace Elsalix.PowerView.V3.Common.Binary2Xml
{
    public class BinaryToXmlConverterSameFolder : Converters.IBinaryToXmlConverter
    {
        private readonly Converters.IBinaryToXmlConverterTargetPath _target;

        public BinaryToXmlConverterSameFolder(Converters.IBinaryToXmlConverterTargetPath target)
        {
            _target = target;
        }

        public string ConvertAndReturnPath(string binaryPath)
        {
            var nativeFacade = new NativeFacade(binaryPath);
            var targetPath = _target.Get(binaryPath);

            nativeFacade.Convert(targetPath);

            return targetPath;
        }
    }

}
