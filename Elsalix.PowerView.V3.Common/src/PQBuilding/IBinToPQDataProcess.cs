/*
 * Two steps: binary file to an XML path, then that XML path to PQData.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding
{
    public interface IBinToPQDataProcess
	{
		string FromBinToInterXml(string binaryPath);
        PQData FromInterXmlToPQData(string xmlPath);
	}
}
