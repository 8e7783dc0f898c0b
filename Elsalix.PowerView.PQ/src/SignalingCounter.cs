/*
 * Holds a quantity together with two counts of 3-second intervals: those outside the limit and the
 * total.
 */
namespace Elsalix.PowerView.PQ
{
    public class SignalingCounter
    {
        private readonly QuantityInfo _quantity;
        private readonly int _numberOf3sIntervalsOutsideLimit;
        private readonly int _totalNumberOf3sIntervals;

        public QuantityInfo Quantity
        {
            get { return _quantity; }
        }

        public int NumberOf3sIntervalsOutsideLimit
        {
            get { return _numberOf3sIntervalsOutsideLimit; }
        }

        public int TotalNumberOf3sIntervals
        {
            get { return _totalNumberOf3sIntervals; }
        }

        /// <summary>
        /// The counts are stored as passed, and any ratio between them is left to the caller.
        /// </summary>
        public SignalingCounter(QuantityInfo quantity, int outsideLimitCounter, int totalCounter)
        {
            _quantity = quantity;
            _numberOf3sIntervalsOutsideLimit = outsideLimitCounter;
            _totalNumberOf3sIntervals = totalCounter;
        }

    }
}
