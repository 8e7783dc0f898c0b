/*
 * Declares counting intervals from an array of deltas for one quantity type.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.CodigoDeRed.Logic
{
    internal interface IConsecutiveIntervalsCalculator
    {
        int GetNumberOfIntervals(DeltaInfo[] deltas, QuantityType quantityType);
    }
}
