/*
 * Chooses the EN interval for firmware-100 channels. Harmonic and interharmonic quantities use
 * quarter intervals, continuous energy uses tariff counters, and everything else uses tariff
 * intervals.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    class PQ100ChannelDefinition : PQ92ChannelDefinition
    {

        protected override IntervalType GetEnIntervalType(int measurementNumber)
        {
            if (QuantityInfo.IsHarmonic || QuantityInfo.IsInterharmonic)
            {
                return IntervalType.Quater;
            }
            else if (QuantityInfo.QuantityCategory == QuantityCategory.Quantity_ContEnergy)
            {
                return IntervalType.TariffCounter;
            }
            else
            {
                return IntervalType.Tariff;
            }
        }
    }
}
