/*
 * Maps a power measurement method value to a new instance of the matching implementation, creating
 * a new object on every call. Any value outside the three handled cases throws.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.PowerMeasurementMethod
{
    public class PowerMeasurementMethodProvider
    {
        public IPowerMeasurementMethod GetMethod(PowerMeasurementMethodEnum method)
        {
            switch (method)
            {
                case PowerMeasurementMethodEnum.IEEE1459:
                    return new PowerMeasurementMethodMethodIeee1459();
                case PowerMeasurementMethodEnum.ClassicVector:
                    return new PowerMeasurementMethodMethodClassicVector();
                case PowerMeasurementMethodEnum.ClassicArithmetic:
                    return new PowerMeasurementMethodMethodClassicArithmetic();
                default:
                    // Thrown for any enum value not listed above, without a parameter name or
                    // message.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
