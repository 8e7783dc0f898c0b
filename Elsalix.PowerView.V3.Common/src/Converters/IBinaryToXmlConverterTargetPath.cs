/*
 * Maps a source binary file name to its target path string.
 */
namespace Elsalix.PowerView.V3.Common.Converters
{
    public interface IBinaryToXmlConverterTargetPath
    {
        string Get(string originalBinaryFile);
    }
}
