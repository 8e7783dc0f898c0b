/*
 * Returns a T for a PQMeasurement; the out modifier makes it covariant in T.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.Mean
{
    public interface IProcessAlgorithmProvider<out T>
    {
        T Get(PQMeasurement measurement);
    }
}
