/*
 * Groups the interval series of one quantity into an optional RmsMin/RmsMax pair plus a list of
 * other intervals sorted by priority. It also tracks the lowest finite minimum and highest finite
 * maximum across all of them. Construction sorts measurements into those slots, moves a lone min
 * or max into the others, sorts them, and computes the range. GetAllIntervals gives a cached
 * min-others-max list that range calculation, lookup and filtering build on. FilterByIntervalType
 * caches one filtered copy. InvalidateCache clears the series caches, that copy and the range, so
 * the range is recomputed on the next read.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.TreeModel
{
    public class MultipleIntervals
    {
        public IEnumerable<ValueMeasurement.ValueMeasurement> OtherIntervals => _otherIntervals;
        public ValueMeasurement.ValueMeasurement MinInterval { get; }
        public ValueMeasurement.ValueMeasurement MaxInterval { get; }

        /// <summary>
        /// The filter this set was built with. FilterByIntervalType compares the cached copy's
        /// filter against the request to decide whether to rebuild.
        /// </summary>
        private readonly IntervalType _intervalTypeFilter;
        
        /// <summary>
        /// NaN marks the range as stale, which happens after InvalidateCache; reading either bound
        /// then recomputes both.
        /// </summary>
        public double MinValue
        {
            get {
                if (double.IsNaN(_minValue))
                {
                    RecalculateMinMax();
                }
                return _minValue;
            }
        }
        public double MaxValue
        {
            get
            {
                if (double.IsNaN(_maxValue))
                {
                    RecalculateMinMax();
                }
                return _maxValue;
            }
        }

        /// <summary>
        /// Every interval outside a complete RmsMin/RmsMax pair, ordered by
        /// PQConversion.GetPriority once construction finishes.
        /// </summary>
        private readonly SmartQUList<ValueMeasurement.ValueMeasurement> _otherIntervals = new SmartQUList<ValueMeasurement.ValueMeasurement>();

        private double _minValue = double.NaN;
        private double _maxValue = double.NaN;

        public QuantityInfo QuantityInfo { get; }



        /// <summary>
        /// Builds from existing measurements, keeping only those that pass intervalFilter.
        /// </summary>
        public MultipleIntervals(QuantityInfo quantityInfo, IEnumerable<ValueMeasurement.ValueMeasurement> list, IntervalType intervalFilter = IntervalType.All)
        {
            foreach (var meas in list)
            {
                if (meas.IsIntervalType(intervalFilter))
                {
                    // A later RmsMin or RmsMax replaces an earlier one in its slot, and the
                    // earlier one is dropped.
                    if (meas.IntervalType == IntervalType.RmsMin)
                    {
                        MinInterval = meas;
                    }
                    else if (meas.IntervalType == IntervalType.RmsMax)
                    {
                        MaxInterval = meas;
                    }
                    else
                    {
                        _otherIntervals.Add(meas);
                    }
                }
            }

            // A lone min or max is moved into the other intervals, so MinInterval and MaxInterval
            // end up both set or both null. For example, with only an RmsMax it joins the others
            // and MaxInterval becomes null.
            if (MinInterval == null)
            {
                if (MaxInterval != null)
                {
                    _otherIntervals.Add(MaxInterval);
                    MaxInterval = null;
                }
            }
            else if (MaxInterval == null && MinInterval != null)
            {
                _otherIntervals.Add(MinInterval);
                MinInterval = null;
            }

            // The comparison subtracts the two priorities, so a lower GetPriority value sorts
            // first.
            _otherIntervals.Sort((a, b) =>
                PQConversion.GetPriority(a.IntervalType) - PQConversion.GetPriority(b.IntervalType));

            // Must come after the slot changes above, because it calls GetAllIntervals, which
            // caches its list from the slots on first use.
            RecalculateMinMax();

            // The filter cache starts as this instance, so a request for this set's own filter
            // returns this instance.
            FilteredData = this;
            QuantityInfo = quantityInfo;
            _intervalTypeFilter = intervalFilter;
        }
        /// <summary>
        /// Builds from a new list while keeping the source's quantity info and interval filter.
        /// </summary>
        public MultipleIntervals(MultipleIntervals multipleIntervals, IEnumerable<ValueMeasurement.ValueMeasurement> list) : this(multipleIntervals.QuantityInfo, list, multipleIntervals._intervalTypeFilter)
        {}

        public MultipleIntervals(ISupportQuantityInfo channel, IEnumerable<ValueMeasurement.ValueMeasurement> list, IntervalType intervalFilter) : this (channel.QuantityInfo, list, intervalFilter) { }
        /// <summary>
        /// Re-runs the main constructor over this set's own intervals with a new filter.
        /// FilterByIntervalType uses it.
        /// </summary>
        private MultipleIntervals(MultipleIntervals multipleIntervals, IntervalType intervalFilter = IntervalType.All) : 
            this(multipleIntervals.QuantityInfo, multipleIntervals.GetAllIntervals(), intervalFilter)
        {}

        /// <summary>
        /// Builds from a PQ channel. Each raw measurement that passes the filter is wrapped in a
        /// ValueMeasurement with the channel's flags. The same pairing, sorting and range steps as
        /// the list constructor follow.
        /// </summary>
        public MultipleIntervals(PQChannel channel, IntervalType intervalFilter = IntervalType.All)
        {
            // The flags provider comes from the record that owns the channel and is asked for
            // flags once per wrapped measurement.
            var fp = channel.ParentRecord.ParentPQDataSingleRecord.FlagsProvider;
            foreach (var meas in channel.GetAllMeasurements())
            {
                if (meas.IsIntervalType(intervalFilter))
                {
                    if (meas.IntervalType == IntervalType.RmsMin)
                    {
                        MinInterval = new ValueMeasurement.ValueMeasurement(meas, fp.GetFlags(channel.QuantityInfo));
                    }
                    else if (meas.IntervalType == IntervalType.RmsMax)
                    {
                        MaxInterval = new ValueMeasurement.ValueMeasurement(meas, fp.GetFlags(channel.QuantityInfo));
                    }
                    else
                    {
                        _otherIntervals.Add(new ValueMeasurement.ValueMeasurement(meas,
                            fp.GetFlags(channel.QuantityInfo)));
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
            else if (MaxInterval == null && MinInterval != null)
            {
                _otherIntervals.Add(MinInterval);
                MinInterval = null;
            }

            _otherIntervals.Sort((a, b) =>
                PQConversion.GetPriority(a.IntervalType) - PQConversion.GetPriority(b.IntervalType));

            RecalculateMinMax();

            FilteredData = this;
            QuantityInfo = channel.QuantityInfo;
            _intervalTypeFilter = intervalFilter;
        }

        /// <summary>
        /// Keeps the lowest finite Min and highest finite Max over all intervals and skips
        /// non-finite bounds. For example, intervals with (Min, Max) of (2, 8) and (NaN, 10) give 2
        /// and 10.
        /// </summary>
        private void RecalculateMinMax()
        {
            // Any finite value replaces these starting values. If no interval has a finite bound,
            // they stay, MinValue is then above MaxValue, and neither is NaN, so the getters do
            // not recompute.
            _minValue = double.MaxValue;
            _maxValue = double.MinValue;

            foreach (var interval in GetAllIntervals())
            {
                var intervalMin = interval.Min;
                var intervalMax = interval.Max;

                if (intervalMin.IsFinite() && _minValue > intervalMin)
                {
                    _minValue = intervalMin;
                }

                if (intervalMax.IsFinite() && _maxValue < intervalMax)
                {
                    _maxValue = intervalMax;
                }
            }
        }

        /// <summary>
        /// Returns the cached set when its filter equals the request; otherwise it builds and
        /// caches a new filtered copy. Only one copy is kept, so once another filter has been
        /// requested, asking for this set's own filter builds a copy instead of returning this
        /// instance.
        /// </summary>
        public MultipleIntervals FilterByIntervalType(IntervalType intervalTypeFilter)
        {
            if (FilteredData == null || FilteredData._intervalTypeFilter != intervalTypeFilter)
            {
                // The copy starts from intervals that already passed this set's filter, so it can
                // only narrow the selection.
                FilteredData = new MultipleIntervals(this, intervalTypeFilter);
            }
            return FilteredData;
        }

        private MultipleIntervals FilteredData;
        /// <summary>
        /// Ordered list built on the first GetAllIntervals call and returned from then on;
        /// InvalidateCache does not rebuild it.
        /// </summary>
        private List<ValueMeasurement.ValueMeasurement> _allData;

        /// <summary>
        /// Order is MinInterval, then the sorted others, then MaxInterval. The same list instance
        /// is returned every time, so changes a caller makes to it change this set's contents.
        /// </summary>
        public List<ValueMeasurement.ValueMeasurement> GetAllIntervals()
        {
            if (_allData != null)
            {
                return _allData;
            }

            _allData = new List<ValueMeasurement.ValueMeasurement>();

            if (MinInterval != null)
            {
                _allData.Add(MinInterval);
            }

            _allData.AddRange(_otherIntervals);

            if (MaxInterval != null)
            {
                _allData.Add(MaxInterval);
            }

            return _allData;
        }

        /// <summary>
        /// Returns the first interval whose type matches exactly, in min-others-max order, or null
        /// if none does.
        /// </summary>
        public ValueMeasurement.ValueMeasurement GetInterval(IntervalType intervalType)
        {
            return GetAllIntervals().Find(meas => meas.IntervalType == intervalType);
        }

        /// <summary>
        /// Prefers MinInterval, then MaxInterval, then the first of the sorted others, and returns
        /// null for an empty set.
        /// </summary>
        public ValueMeasurement.ValueMeasurement GetAnyInterval()
        {
            if (MinInterval != null)
            {
                return MinInterval;
            }

            if (MaxInterval != null)
            {
                return MaxInterval;
            }

            if (_otherIntervals.Count > 0)
            {
                return _otherIntervals[0];
            }

            return null;
        }

        /// <summary>
        /// Clears every series cache and passes the call on to a separate filtered copy. It resets
        /// both bounds to NaN, so the next MinValue or MaxValue read recomputes them.
        /// </summary>
        public void InvalidateCache()
        {
            foreach (var meas in _otherIntervals)
            {
                meas.InvalidateCache();
            }

            // The != this check stops endless recursion while the filter cache still points at
            // this instance.
            if (FilteredData != null && FilteredData != this)
            {
                FilteredData.InvalidateCache();
            }

            MinInterval?.InvalidateCache();

            MaxInterval?.InvalidateCache();

            _minValue = double.NaN;
            _maxValue = double.NaN;
        }
    }
}
