/*
 * Chooses the quantity whose values divide the non-fundamental apparent power when the harmonic
 * pollution percentage is built. GetType looks at the wiring first: one-wire picks the fundamental
 * apparent power, and every other wiring picks the effective fundamental apparent power. Within
 * each branch, Generated selects the Negative type and any other direction the Positive type. Each
 * call returns a new stateless object whose Qtype is fixed.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.V3.Common.Calculator;
using EnergyDirection = Elsalix.PowerView.Reporting.Common.EnergyDirection;

namespace Elsalix.PowerView.Reporting.EnergyDemand.Logic
{
    class HarmonicPollutionDirectionQuantityFactory : IHarmonicPollutionQuantityProvider
    {
        /// <summary>
        /// Used for every direction other than Generated when the wiring is not one-wire.
        /// </summary>
        private class HarmonicPollutionDirectionQuantityTypeConsumed : IHarmonicPollutionDirectionQuantity
        {
            public QuantityType Qtype => QuantityType.FundamentalApparentPowerEffectivePositive;
        }

        private class HarmonicPollutionDirectionQuantityTypeGenerated : IHarmonicPollutionDirectionQuantity
        {
            public QuantityType Qtype => QuantityType.FundamentalApparentPowerEffectiveNegative;
        }

        /// <summary>
        /// One-wire recordings use the fundamental apparent power of the matching direction as the divisor.
        /// </summary>
        private class HarmonicPollutionDirectionQuantityTypeConsumedOneWire : IHarmonicPollutionDirectionQuantity
        {
            public QuantityType Qtype => QuantityType.FundamentalApparentPowerPositive;
        }

        private class HarmonicPollutionDirectionQuantityTypeGeneratedOneWire : IHarmonicPollutionDirectionQuantity
        {
            public QuantityType Qtype => QuantityType.FundamentalApparentPowerNegative;
        }

        public IHarmonicPollutionDirectionQuantity GetType(EnergyDirection direction, PhaseWiring wiring)
        {
            if (wiring == PhaseWiring.OneWire)
            {
                // Only Generated picks the negative type. Consumed and any other direction fall to
                // the positive one.
                if (direction == EnergyDirection.Generated)
                {
                    return new HarmonicPollutionDirectionQuantityTypeGeneratedOneWire();
                }
                else
                {
                    return new HarmonicPollutionDirectionQuantityTypeConsumedOneWire();
                }
            }
            else
            {
                if (direction == EnergyDirection.Generated)
                {
                    return new HarmonicPollutionDirectionQuantityTypeGenerated();
                }
                else
                {
                    return new HarmonicPollutionDirectionQuantityTypeConsumed();
                }
            }
        }
    }
}
