/*
 * Turns a characteristic code into a new calculator object on every call. JN3, JS1 and JS2, the
 * three codes ReactivePowerCharacteristicsProvider can return, each map to their own class. Any
 * other enum value throws NotSupportedException.
 */
using System;

namespace Elsalix.PowerView.Reporting.Ralrarel.Characteristics
{
    public class ReactivePowerCharacteristicsTesterProvider : IReactivePowerCalculator
    {
        public IReactivePowerCharacteristics GetSpecificTester(ReactivePowerCharacteristics characteristics)
        {
            switch (characteristics)
            {
                case ReactivePowerCharacteristics.JN3:
                    return new ReactivePowerCharacteristics_JN3();
                case ReactivePowerCharacteristics.JS1:
                    return new ReactivePowerCharacteristics_JS1();
                case ReactivePowerCharacteristics.JS2:
                    return new ReactivePowerCharacteristics_JS2();
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
