/*
 * Returns a fixed harmonic offset for a quantity type: Voltage 6, Current 3, ActivePower 0. Each
 * call creates a new offset object.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.Harmonics
{
    public class HarmonicDecoderOffset
    {
        public IHarmonicOffset Get(QuantityType qType)
        {
            switch (qType)
            {
                case QuantityType.Voltage:
                    return new VoltageHarmonicOffset();
                case QuantityType.Current:
                    return new CurrentHarmonicOffset();
                case QuantityType.ActivePower:
                    return new PowerHarmonicOffset();
                default:
                    // Any other quantity type throws NotImplementedException instead of falling
                    // back to an offset, so callers must pass one of the three handled types.
                    throw new NotImplementedException();
            }
        }

        private class VoltageHarmonicOffset : IHarmonicOffset
        {
            public int Offset => 6;
        }

        private class CurrentHarmonicOffset : IHarmonicOffset
        {
            public int Offset => 3;
        }

        private class PowerHarmonicOffset : IHarmonicOffset
        {
            public int Offset => 0;
        }
    }
}
