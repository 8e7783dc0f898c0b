/*
 * Declares computing a short-circuit current and a current ratio for a given phase type.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.IEEE519
{
    public interface IShortCircuitCurrent
    {
        double CalculateCurrentRatio();
        double CalculateShortCircuitCurrent();

        PhaseType PhaseType { get; }
    }
}
