/*
 * Multiplies radians by 180 / π, so π rad becomes 180 degrees.
 */
using System;

namespace Elsalix.PowerView.PQ.Calculator
{
    public class RadianToDegreesConverter : IScalarConverter<double>
    {
        public double Convert(double input)
        {
            return input * 180.0 / Math.PI;
        }
    }
}
