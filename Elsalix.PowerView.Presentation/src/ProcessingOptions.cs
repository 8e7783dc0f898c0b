/*
 * Supplies processing settings through a shared Default instance. Every subclass gets a fixed 0.5
 * s interval duration tolerance; the default subclass asks for dummy values on too-long intervals
 * and returns display values unchanged.
 */
namespace Elsalix.PowerView.Presentation
{
    public abstract class ProcessingOptions
    {
        public static ProcessingOptions Default = new DefaultProcessingOptions();

        public double IntervalDurationToleranceInSeconds
        {
            get { return 0.5; }
        }

        public class DefaultProcessingOptions : ProcessingOptions
        {
            public override bool InsertDummyValueIfIntervalTimeSpanTooLong
            {
                get { return true; }
            }

            public override double GetSafeDisplayValue(double originalValue)
            {
                return originalValue;
            }
        }

        public abstract bool InsertDummyValueIfIntervalTimeSpanTooLong { get; }

        public abstract double GetSafeDisplayValue(double originalValue);
    }
}
