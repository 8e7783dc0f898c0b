/*
 * One-method contract that takes a PQDataSingleRecord and returns void.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    public interface IPostProcessing
    {
        void Process(PQDataSingleRecord pqDataSingleRecord);
    }
}
