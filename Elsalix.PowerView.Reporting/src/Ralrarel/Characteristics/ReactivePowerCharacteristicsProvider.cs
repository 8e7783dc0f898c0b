/*
 * Picks a reactive-power characteristic code from rated power and voltage level, by power bands.
 * Below 150 000 it throws. From 150 000 to under 5 000 000 it gives JN3 for LowVoltage and JS1 for
 * MediumVoltage. From 5 000 000 to under 20 000 000 it gives JS2 for MediumVoltage only. From 20
 * 000 000 up it gives JS2 for any level. Any other combination reaches the final throw, e.g. 8 000
 * 000 with LowVoltage.
 */
using System;

namespace Elsalix.PowerView.Reporting.Ralrarel.Characteristics
{
    public class ReactivePowerCharacteristicsProvider : IReactivePowerCharacteristicsProvider
    {
        public ReactivePowerCharacteristics GetSpecificTester(float power, VoltageLevel voltageLevel)
        {
            if (power < 150_000)
                throw new NotSupportedException();
            // This band and the next map the levels identically; the split at 250 000 changes no
            // result.
            if (power < 250_000)
            {
                if (voltageLevel == VoltageLevel.LowVoltage)
                    return ReactivePowerCharacteristics.JN3;
                if (voltageLevel == VoltageLevel.MediumVoltage)
                    return ReactivePowerCharacteristics.JS1;
            }
            else if (power < 5_000_000)
            {
                if (voltageLevel == VoltageLevel.LowVoltage)
                    return ReactivePowerCharacteristics.JN3;
                if (voltageLevel == VoltageLevel.MediumVoltage)
                    return ReactivePowerCharacteristics.JS1;
            }
            else if (power < 20_000_000)
            {
                if (voltageLevel == VoltageLevel.MediumVoltage)
                    return ReactivePowerCharacteristics.JS2;
            }
            else
                return ReactivePowerCharacteristics.JS2;

            throw new NotSupportedException();
        }
    }
}
