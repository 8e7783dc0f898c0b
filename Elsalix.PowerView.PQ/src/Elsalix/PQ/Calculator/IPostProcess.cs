/*
 * Contract for steps that run over a whole PQData or over one record.
 */
namespace Elsalix.PQ.Calculator
{
    public interface IPostProcess
    {
        void Process(Elsalix.PowerView.PQ.PQData pqData);

        void Process(Elsalix.PowerView.PQ.PQDataSingleRecord rec);
    }
}
