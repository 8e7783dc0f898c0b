/*
 * Splits a channel's measurements into a minimum interval, a maximum interval and the other
 * intervals, keeping only those that pass an interval-type filter. Both constructor paths sort the
 * other intervals by priority and compute the overall value range at once. The range is cached in
 * NaN-guarded fields, and the combined list is built once and reused. FilterByIntervalType
 * memoises one filtered copy, and InvalidateCache passes down to every held measurement and to
 * that copy before resetting the range. SameAxisMultipleIntervals regroups one set into sets that
 * share a unit.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    /// <summary>
    /// Unpack and search by interval etc.
    /// </summary>
    public class MultipleIntervals
    {
        /// <summary>
        /// The filter these intervals were selected with. The list-taking copy constructor reuses
        /// it, and FilterByIntervalType compares against it.
        /// </summary>
        private readonly IntervalType _intervalTypeFilter;

        /// <summary>
        /// The last filtered view handed out. It starts as this instance, so asking for the
        /// construction filter returns the same object.
        /// </summary>
        private MultipleIntervals _filteredData;
        /// <summary>
        /// The combined list in the order minimum, others, maximum. It is built on the first
        /// GetAllIntervals call and returned unchanged on every later call, including after
        /// InvalidateCache.
        /// </summary>
        private List<ValueMeasurement> _allData;
        private readonly SmartQUList<ValueMeasurement> _otherIntervals = new SmartQUList<ValueMeasurement>();
        /// <summary>
        /// NaN marks the range as not yet computed; InvalidateCache sets it back to NaN.
        /// </summary>
        private double _minValue = Double.NaN;
        private double _maxValue = Double.NaN;

        public List<ValueMeasurement> OtherIntervals => _otherIntervals;
        public ValueMeasurement MinInterval { get; }
        public ValueMeasurement MaxInterval { get; }
        public double MinValue
        {
            get
            {
                if (Double.IsNaN(_minValue))
                    RecalculateMinMax();
                return _minValue;
            }
        }
        public double MaxValue
        {
            get
            {
                if (Double.IsNaN(_maxValue))
                    RecalculateMinMax();
                return _maxValue;
            }
        }

        public QuantityInfo QuantityInfo { get; }

        /// <summary>
        /// Keeps the source set's quantity and filter but takes a new list;
        /// SameAxisMultipleIntervals uses this for each unit group.
        /// </summary>
        public MultipleIntervals(MultipleIntervals multipleIntervals, List<ValueMeasurement> list) 
            : this(multipleIntervals.QuantityInfo, list, multipleIntervals._intervalTypeFilter)
        {
        }

        public MultipleIntervals(PQChannel channel, List<ValueMeasurement> list, IntervalType intervalFilter) 
            : this(channel.QuantityInfo, list, intervalFilter)
        {            
        }

        public MultipleIntervals(QuantityInfo quantityInfo, List<ValueMeasurement> list, IntervalType intervalFilter)
        {
            foreach (ValueMeasurement valueMeasurement in list)
            {
                if (valueMeasurement.IsIntervalType(intervalFilter))
                {
                    // If several measurements of one of these types pass the filter, the last one
                    // seen wins.
                    if (valueMeasurement.IntervalType == IntervalType.Minimal)
                    {
                        MinInterval = valueMeasurement;
                    }
                    else if (valueMeasurement.IntervalType == IntervalType.Maximal)
                    {
                        MaxInterval = valueMeasurement;
                    }
                    else
                    {
                        _otherIntervals.Add(valueMeasurement);
                    }
                }
            }

            // Minimum and maximum are kept only as a pair, and a lone one is moved among the other
            // intervals. For example, a set with only a maximum has MaxInterval null and the
            // maximum in OtherIntervals.
            if (MinInterval == null)
            {
                if (MaxInterval != null)
                {
                    _otherIntervals.Add(MaxInterval);
                    MaxInterval = null;
                }
            }
            else if (MaxInterval == null)
            {
                if (MinInterval != null)
                {
                    _otherIntervals.Add(MinInterval);
                    MinInterval = null;
                }
            }

            // Orders by ascending priority value, comparing by subtracting the two priorities cast
            // to int.
            _otherIntervals.Sort((a, b) => (int) a.IntervalType.GetPriority() - (int) b.IntervalType.GetPriority());

            // Runs before QuantityInfo is set, and fills the combined list as a side effect
            // through GetAllIntervals.
            RecalculateMinMax();

            _filteredData = this;

            QuantityInfo = quantityInfo;
            _intervalTypeFilter = intervalFilter;
        }

        public MultipleIntervals(MultipleIntervals multipleIntervals, IntervalType intervalFilter = IntervalType.ALL)
            : this(multipleIntervals.QuantityInfo, 
                    multipleIntervals.GetAllIntervals(), 
                    intervalFilter)
        {            
        }

        /// <summary>
        /// Makes the same split as the list constructor, but wraps each of the channel's
        /// measurements in a new ValueMeasurement.
        /// </summary>
        public MultipleIntervals(PQChannel channel, IntervalType intervalFilter = IntervalType.ALL)
        {
            foreach (PQMeasurement pqMeasurement in channel.GetAllMeasurements())
            {
                if (pqMeasurement.IsIntervalType(intervalFilter))
                {
                    if (pqMeasurement.IntervalType == IntervalType.Minimal)
                    {
                        MinInterval = new ValueMeasurement(pqMeasurement);
                    }
                    else if (pqMeasurement.IntervalType == IntervalType.Maximal)
                    {
                        MaxInterval = new ValueMeasurement(pqMeasurement);
                    }
                    else
                    {
                        _otherIntervals.Add(new ValueMeasurement(pqMeasurement));
                    }
                }
            }

            if (MinInterval == null)
            {
                if (MaxInterval != null)
                {
                    _otherIntervals.Add(MaxInterval);
                    MaxInterval = null;
                }
            }
            else if (MaxInterval == null)
            {
                if (MinInterval != null)
                {
                    _otherIntervals.Add(MinInterval);
                    MinInterval = null;
                }
            }

            _otherIntervals.Sort((a, b) => (int) a.IntervalType.GetPriority() - (int) b.IntervalType.GetPriority());

            RecalculateMinMax();

            _filteredData = this;

            QuantityInfo = channel.QuantityInfo;
            _intervalTypeFilter = intervalFilter;
        }

        /// <summary>
        /// Go through all intervals and calculate MIN/MAX
        /// </summary>
        private void RecalculateMinMax()
        {
            // The extremes start inverted so any finite value replaces them, and non-finite values
            // are skipped. For example, intervals with Min values 2 and NaN give a minimum of 2.
            // If no interval has a finite value, the range stays at MaxValue..MinValue; that is
            // not NaN, so it is not recomputed on read.
            _minValue = Double.MaxValue;
            _maxValue = Double.MinValue;

            foreach (var interval in GetAllIntervals())
            {
                double min = interval.Min;
                double max = interval.Max;
                if (min.IsFinite() && _minValue > min)
                    _minValue = min;
                if (max.IsFinite() && _maxValue < max)
                    _maxValue = max;
            }
        }

        public MultipleIntervals FilterByIntervalType(IntervalType intervalTypeFilter)
        {
            // Only one filtered copy is memoised, so alternating between two filters builds a new
            // copy each time. The copy is built from this instance's already filtered intervals,
            // so it can only narrow them.
            if (_filteredData == null || _filteredData._intervalTypeFilter != intervalTypeFilter)
                _filteredData = new MultipleIntervals(this, intervalTypeFilter);
            return _filteredData;
        }

        /// <summary>
        /// List all available
        /// </summary>
        /// <returns></returns>
        public List<ValueMeasurement> GetAllIntervals()
        {
            if (_allData != null)
                return _allData;

            _allData = new List<ValueMeasurement>();
            if (MinInterval != null)
                _allData.Add(MinInterval);
            _allData.AddRange(_otherIntervals);
            if (MaxInterval != null)
                _allData.Add(MaxInterval);

            return _allData;
        }

        public ValueMeasurement GetInterval(IntervalType intervalType)
        {
            // Returns the first interval of exactly that type in the combined order, or null when
            // none matches.
            return GetAllIntervals().Find(meas => meas.IntervalType == intervalType);
        }

        /// <summary>
        /// Gets any interval, primarily used to get basic channel info
        /// </summary>
        /// <returns>Any measurement</returns>
        public ValueMeasurement GetAnyInterval()
        {
            // Prefers the minimum, then the maximum, then the first interval after the priority
            // sort. Returns null only when the set holds nothing.
            if (MinInterval != null)
                return MinInterval;
            if (MaxInterval != null)
                return MaxInterval;
            
            return _otherIntervals.Count > 0 ? _otherIntervals[0] : null;
        }

        public void InvalidateCache()
        {
            foreach (var valueMeasurement in _otherIntervals)
            {
                valueMeasurement.InvalidateCache();
            }
            // Skips the filtered copy when it is this instance, which would otherwise recurse
            // without end.
            if (_filteredData != null && _filteredData != this)
                _filteredData.InvalidateCache();
            MinInterval?.InvalidateCache();
            MaxInterval?.InvalidateCache();

            // Resetting to NaN makes the next MinValue or MaxValue read recompute the range.
            _minValue = Double.NaN;
            _maxValue = Double.NaN;
        }
    }

    /// <summary>
    /// One set of intervals that share a unit.
    /// </summary>
    public class SameAxisMultipleIntervals : MultipleIntervals, ISupportQuantityUnit
    {
        protected SameAxisMultipleIntervals(MultipleIntervals multipleIntervals, List<ValueMeasurement> list, UnitInfo unitInfo)
            : base(multipleIntervals, list)
        {
            UnitInfo = unitInfo;
        }

        public static List<SameAxisMultipleIntervals> GetListOfSameAxisMultipleIntervals(MultipleIntervals multipleIntervals)
        {
            // Groups the parent set's intervals by comparing their UnitInfo values with ==.
            var groupped = GroupByCriteria<ValueMeasurement>.GroupItemsIntoLists(
                multipleIntervals.GetAllIntervals(),
                (a, b) => a.UnitInfo == b.UnitInfo
            );

            var returnValue = new List<SameAxisMultipleIntervals>();
            foreach (var item in groupped)
            {
                // Each group reuses the parent's quantity and filter, and takes its unit from the
                // group's first item.
                returnValue.Add(new SameAxisMultipleIntervals(multipleIntervals, item, item[0].UnitInfo));
            }
            return returnValue;
        }

        /// <summary>
        /// Measurement quantity and unit information.
        /// </summary>
        public UnitInfo UnitInfo { get; }

        public override string ToString()
        {
            return $"SameAxisMultipleIntervals ({QuantityInfo}, {UnitInfo})";
        }
    }
}
