/*
 * Computes level trigger ranges with rounding. Current spans 0.1 to 1.2 times the peak of value
 * scaled by the ratio. Voltage starts at value and ends at a bound set by the ratio and the
 * DeltaStar factor for _trikot.
 */
using System;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.V3.Common.Logic;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public class LevelRange : ILevelRange
    {
        private readonly IRounding _rounding;
        private readonly bool _areClampsSmart;
        private readonly int _trikot;
        private readonly double _ratio;

        public LevelRange(IRounding rounding, bool areClampsSmart, int trikot, double ratio)
        {
            _rounding = rounding;
            _areClampsSmart = areClampsSmart;
            _trikot = trikot;
            _ratio = ratio;
        }

        public Range<double> GetCurrentRange(double value)
        {
            if (_areClampsSmart)
            {
                return new Range<double>(0.0, 20000.0);
            }

            // For value 100 and ratio 1 the bounds are about 14.1 and 169.7, which floor rounding
            // turns into 14 and 169.
            var rangeFrom = 0.1 * value * _ratio * Math.Sqrt(2);
            var rangeTo = 1.2 * value * _ratio * Math.Sqrt(2);

            return new Range<double>(_rounding.Round(rangeFrom), _rounding.Round(rangeTo));
        }

        public Range<double> GetVoltageRange(double value)
        {
            var deltaStar = new DeltaStar().GetValueById(_trikot);
            // The upper voltage bound does not depend on value; the int cast drops the fraction
            // before rounding, and value only sets the lower bound.
            double rangeTo = (int)(1.1 * 1000 * _ratio * deltaStar * Math.Sqrt(2));
            double rangeFrom = (int) value;

            return new Range<double>(_rounding.Round(rangeFrom), _rounding.Round(rangeTo));
        }
    }
}
