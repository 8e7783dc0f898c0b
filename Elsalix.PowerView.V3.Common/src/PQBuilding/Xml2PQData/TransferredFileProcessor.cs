/*
 * Converts a transferred binary file to PQData by running the injected process through a new
 * BinToPQDataTemplate on each Get call.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData
{
    public class TransferredFileProcessor
    {
        private readonly IBinToPQDataProcess _process;

        public TransferredFileProcessor(IBinToPQDataProcess process)
        {
            _process = process;
        }

        public PQData Get(string binaryPath)
        {
            var template = new BinToPQDataTemplate();

            return template.Convert(_process, binaryPath);
        }
    }
}
