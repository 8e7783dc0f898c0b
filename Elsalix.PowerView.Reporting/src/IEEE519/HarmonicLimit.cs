/*
 * Stores one per-harmonic limit covering harmonics from LowHarmonic up to but not including
 * HighHarmonic, as TddLimit reads it. SetLimitMultiplier scales the stored limit in place.
 */
namespace Elsalix.PowerView.Reporting.IEEE519
{
    public class HarmonicLimit
    {
        public int LowHarmonic { get; }
        public int HighHarmonic { get; }

        public double Limit { get; private set; }


        public HarmonicLimit(int lowHarmonic, int highHarmonic, double limit)
        {
            HighHarmonic = highHarmonic;
            LowHarmonic = lowHarmonic;
            Limit = limit;
        }

        public void SetLimitMultiplier(double multiplier)
        {
            Limit *= multiplier;
        }
    }
}
