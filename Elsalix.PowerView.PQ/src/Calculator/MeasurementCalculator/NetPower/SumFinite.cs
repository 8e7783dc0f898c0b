/*
 * Sums floats while skipping non-finite values, so the result keeps its Init value until the first
 * finite value arrives.
 */
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.PQ.Calculator.MeasurementCalculator.NetPower
{
    public class SumFinite
    {
        public void Init(float init) => result = init;

        public SumFinite Add(float value)
        {
            if (value.IsFinite())
            {
                if (!result.IsFinite()) result = 0;
                result += value;
            }

            return this;
        }

        public float GetResult => result;
        private float result;
    }
}
