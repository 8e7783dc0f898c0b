/*
 * Holds settings for data node calculations. Default is a DefaultProcessingOptions, which inserts
 * dummy values for intervals that are too long and returns display values unchanged.
 */
namespace Elsalix.PowerView.Presentation.TreeModel
{
    /// <summary>
    /// Defines calculation states for the data node.
    /// </summary>
    public abstract class ProcessingOptions
    {
        /// <summary>
        /// Static and not readonly, so an assignment replaces the instance for every user.
        /// </summary>
        public static ProcessingOptions Default = new DefaultProcessingOptions();

        public abstract bool InsertDummyValueIfIntervalTimeSpanTooLong { get; }

        public double IntervalDurationToleranceInSeconds
        {
            // A fixed half-second tolerance for every subclass, since the property is not virtual.
            get { return 0.5; }
        }

        public abstract double GetSafeDisplayValue(double originalValue);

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
    }
}
