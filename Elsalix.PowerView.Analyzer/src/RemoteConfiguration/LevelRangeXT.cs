/*
 * Computes level trigger ranges without rounding. Current runs from 0.1 to 1.5 times the peak of
 * value scaled by the ratio, or 0 to 20000 with smart clamps. Voltage runs from value itself up to
 * a bound set by the ratio and the DeltaStar factor.
 */
using System;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.V3.Common.Logic;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public class LevelRangeXt : ILevelRange
    {
        private readonly bool _areClampsSmart;
        private readonly int _trikot;
        private readonly double _ratio;

        public LevelRangeXt(bool areClampsSmart, int trikot, double ratio)
        {
            _areClampsSmart = areClampsSmart;
            _trikot = trikot;
            _ratio = ratio;
        }

        /// <summary>
        /// Virtual, so a subclass can replace the current range while keeping the voltage range.
        /// </summary>
        public virtual Range<double> GetCurrentRange(double value)
        {
            if (_areClampsSmart)
            {
                return new Range<double>(0.0, 20000.0);
            }

            var rangeTo = 1.5 * value * _ratio * Math.Sqrt(2);
            var rangeFrom = 0.1 * value * _ratio * Math.Sqrt(2);

            return new Range<double>(rangeFrom, rangeTo);
        }

        public Range<double> GetVoltageRange(double value)
        {
            var deltaStar = new DeltaStar().GetValueById(_trikot);
            // If DeltaStar returned 1 and the ratio were 1, the range would run from value to
            // 5500.
            double rangeTo = 5.5 * 1000.0 * _ratio * (double)deltaStar;
            return new Range<double>(value, rangeTo);
        }
    }
}
