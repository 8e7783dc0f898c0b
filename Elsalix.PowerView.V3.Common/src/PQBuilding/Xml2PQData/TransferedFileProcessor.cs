/*
 * Converts a binary file to PQData by passing the injected process and the path to a new
 * BinToPQDataTemplate on each Get call.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData
{
    public class TransferedFileProcessor
    {
        private readonly IBinToPQDataProcess _proccess;

        public TransferedFileProcessor(IBinToPQDataProcess proccess)
        {
            _proccess = proccess;
        }

        public PQData Get(string binaryPath)
        {
            var template = new BinToPQDataTemplate();
            return template.Convert(_proccess, binaryPath);
        }
    }
}
