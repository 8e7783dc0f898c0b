/*
 * Internal contract that processes a path together with a PQData object.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.Base
{
    internal interface IProcessor
    {
        void Process(string path, PQData pqData);
    }
}
