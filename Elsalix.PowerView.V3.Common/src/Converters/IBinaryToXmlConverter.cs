/*
 * Converts a binary file to XML and returns the resulting path.
 */
namespace Elsalix.PowerView.V3.Common.Converters
{
	public interface IBinaryToXmlConverter
	{
		string ConvertAndReturnPath(string binaryPath);
	}
}
