/*
 * Envelope trigger ranges without rounding. With smart clamps current is fixed at 0 to 20000;
 * otherwise its upper bound is 1.1 times the peak of value times the ratio, and its lower bound is
 * 0.5% of that.
 */
using System;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public class EnvelopeRangeXt : ILevelRange
    {
        private readonly bool _areClampsSmart;
        private readonly double _ratio;

        public EnvelopeRangeXt(bool areClampsSmart, double ratio)
        {
            _areClampsSmart = areClampsSmart;
            _ratio = ratio;
        }

        public Range<double> GetCurrentRange(double value)
        {
            if (_areClampsSmart)
            {
                return new Range<double>(0.0, 20000.0);
            }

            var rangeTo = 1.1 * value * Math.Sqrt(2) * _ratio;
            return new Range<double>(rangeTo*0.005f, rangeTo);
        }

        public Range<double> GetVoltageRange(double value)
        {
            var rangeTo = 1.1 * value * Math.Sqrt(2);
            // The voltage lower bound is the constant 1 rather than a fraction of the upper bound.
            return new Range<double>(1, rangeTo);
        }
    }
}
