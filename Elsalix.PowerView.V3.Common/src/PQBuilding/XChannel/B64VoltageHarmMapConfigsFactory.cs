/*
 * Chooses the voltage-harmonic map configuration. A nonzero support value gives the detailed
 * variant, whose mask is built from that value and the voltage-quantity harmonic offset. Zero
 * gives the plain variant.
 */
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.Harmonics;
using Elsalix.PowerView.PQ;
namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel
{
    
    internal class B64VoltageHarmMapConfigsFactory : IGetMapConfigs
    {
        private readonly uint _qSupported;

        public B64VoltageHarmMapConfigsFactory(uint qSupported)
        {
            _qSupported = qSupported;
        }

        public BaseMapConfigs GetMapConfigs()
        {
            // Any nonzero value counts; the value itself is handed on to the mask unchanged.
            if (_qSupported > 0)
            {
                IHarmonicOffset offsetHarmonic = new HarmonicDecoderOffset()
                                                 .Get(QuantityType.Voltage);

                return new B64VoltageHarmDetailedMapConfigs(new HarmonicQuantityMask(_qSupported, offsetHarmonic));
            }
            return new B64VoltageHarmMapConfigs();
        }
    }

}
