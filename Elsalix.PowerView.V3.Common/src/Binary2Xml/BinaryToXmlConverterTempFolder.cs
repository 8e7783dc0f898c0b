/*
 * Converts a binary file to XML in a new temporary file and returns that file's path.
 */
using Elsalix.PowerView.V3.Common.Native;
using System.IO;

namespace Elsalix.PowerView.V3.Common.Binary2Xml
{
    public class BinaryToXmlConverterTempFolder : Converters.IBinaryToXmlConverter
    {
        public string ConvertAndReturnPath(string binaryPath)
        {
            var nativeFacade = new NativeFacade(binaryPath);
            // GetTempFileName creates an empty, uniquely named .tmp file, so the result does not
            // end in .xml.
            var tempFilename = Path.GetTempFileName();

            nativeFacade.Convert(tempFilename);
            return tempFilename;
        }
    }
}
