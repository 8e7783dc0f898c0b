/*
 * Pairs a float range with a single limit. Both are set once at construction and never change, and
 * nothing checks whether the limit lies inside the range.
 */
namespace Elsalix.PowerView.PQ
{
    using System;
    using Elsalix.PowerView.Common;

    public class CodigoDeRedVoltageRange
    {
        private readonly Range<float> _limitRange;
        private readonly float _limit;

        public CodigoDeRedVoltageRange(Range<float> limitRangeRange, float limit)
        {
            _limitRange = limitRangeRange;
            _limit = limit;
        }

        public float GetLimit()
        {
            return _limit; 
        }
        public Range<float> GetLimitRange
        {
            get { return _limitRange; }
        }
    }
}
