/*
 * Answers whether a channel should be dropped because of the instrument that recorded it; the
 * wiring filters use it as their first check. Other-event counters and Na on phase 0 are dropped
 * for every instrument. For the C_80_MINA and PowerMaster instruments, quantities in the harmonics
 * category on phase 0 are dropped as well.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.ScalarProcessors.Filters
{
    public class InstrumentBasedDependencies : IInstrumentBasedDependencies
    {
        private readonly PVInstrument _instrument;

        public InstrumentBasedDependencies(PVInstrument instrument)
        {
            _instrument = instrument;
        }

        public bool ChannelToRemove(IQuantityInfo qInfo)
        {
            if (qInfo.QuantityType == QuantityType.EventCounters_OtherEvents ||
                qInfo.QuantityType == QuantityType.Na)
            {
                if (qInfo.PhaseType == PhaseType.Phase && qInfo.PhaseNumber == 0)
                {
                    return true;
                }
            }

            if (_instrument == PVInstrument.C_80_MINA ||
                _instrument == PVInstrument.PowerMaster)
            {
                // For example, a harmonic quantity with PhaseType.Phase and number 0 returns true
                // here. The same quantity on phase 1, or from any other instrument, falls through
                // to false.
                if (qInfo.PhaseType == PhaseType.Phase
                    && qInfo.PhaseNumber == 0 &&
                    PQConversion.GetQuantityCategory(qInfo.QuantityType) == QuantityCategory.Harmonics)
                {
                    return true;
                }

                if (qInfo.QuantityType == QuantityType.EventCounters_OtherEvents ||
                    qInfo.QuantityType == QuantityType.Na)
                {
                    if (qInfo.PhaseType == PhaseType.Phase && qInfo.PhaseNumber == 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
