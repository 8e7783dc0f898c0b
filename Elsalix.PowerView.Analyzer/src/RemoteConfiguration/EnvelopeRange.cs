/*
 * Computes the allowed trigger ranges for envelope triggering. Current runs up to 1.1 times the
 * peak of the given value times the ratio, and voltage runs up to 1.1 times that peak without the
 * ratio. Each lower bound is 0.5% of its upper bound, and both ends go through the injected
 * rounding.
 */
using System;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public class EnvelopeRange : ILevelRange
    {
        private readonly IRounding _rounding;
        private readonly bool _areClampsSmart;
        private readonly double _ratio;

        public EnvelopeRange(IRounding rounding, bool areClampsSmart, double ratio)
        {
            _rounding = rounding;
            _areClampsSmart = areClampsSmart;
            _ratio = ratio;
        }

        public Range<double> GetCurrentRange(double value)
        {
            // With smart clamps the current range is fixed at 0 to 20000, whatever the value and
            // ratio are.
            if (_areClampsSmart)
            {
                return new Range<double>(0.0, 20000.0);
            }

            var rangeTo = 1.1 * value * Math.Sqrt(2) * _ratio;
            var truncated = (int)(rangeTo * 0.005f);
            var rounded = _rounding.Round(truncated);
            // Keeps the lower bound from falling below the truncated value; under floor rounding,
            // 1505 rounds to 1500 and is raised back to 1505.
            if (rounded < truncated)
            {
                rounded = truncated;
            }

            return new Range<double>(rounded, _rounding.Round(rangeTo));
        }

        public Range<double> GetVoltageRange(double value )
        {
            var rangeTo = 1.1 * value * Math.Sqrt(2);
            // For value 230, rangeTo is about 357.8 and truncated is 1, so floor rounding gives
            // the range 1 to 357.
            var truncated = (int)(rangeTo * 0.005f);

            return new Range<double>(_rounding.Round(truncated), _rounding.Round(rangeTo));
        }
    }
}
