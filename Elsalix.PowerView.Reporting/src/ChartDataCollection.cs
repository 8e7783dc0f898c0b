/*
 * Turns one record's time axis and one measurement into ChartDataRow items, one per timestamp,
 * while tracking the smallest and largest value. A missing measurement yields all-NaN values,
 * which become rows with a null Value. GetSuggestedAxisRange then pads Min and Max into a chart
 * axis range.
 */
using System;
using System.Collections;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting
{
    public class ChartDataCollection : CollectionBase
    {
        private readonly DateTime[] _times;
        private readonly float[] _values;
        private readonly float _min;
        private readonly float _max;
        public DateTime[] Times { get { return _times; } }
        public float[] Values { get { return _values; } }

        public ChartDataCollection(PQDataSingleRecord rec, PQMeasurement meas)
        {
            _times = rec.PQTimeAxis.ActualDateTime;
            // Values are indexed by time position, so the measurement array needs at least as many
            // entries as the time axis.
            _values = meas != null
                ? meas.AsArray
                : Enumerable.Repeat(float.NaN, _times.Length)
                    .ToArray();
            _min = float.NaN;
            _max = float.NaN;
            for (var i = 0; i < _times.Length; i++)
            {
                var value = _values[i];
                var item = new ChartDataRow { Time = _times[i], Value = float.IsNaN(value) ? (float?) null : value};
                Add(item);
                // NaN never wins a comparison, so NaN samples are skipped once a real value is
                // stored; Min and Max stay NaN only when every sample is NaN.
                if (value < _min || float.IsNaN(_min)) _min = value;
                if (value > _max || float.IsNaN(_max)) _max = value;
            }
        }

        public float Min { get { return _min; } }
        public float Max { get { return _max; } }

        public Range<float> GetSuggestedAxisRange()
        {
            double rangeMin = _min;
            double rangeMax = _max;

            if (double.IsInfinity(rangeMin) || rangeMin == double.MinValue || double.IsNaN(rangeMin)
                || double.IsInfinity(rangeMax) || rangeMax == double.MinValue || double.IsNaN(rangeMax))
                return new Range<float>(0, 1);

            if (rangeMax < rangeMin) rangeMax = rangeMin; // At least the same values on the axes

            // Padding is a fifth of the spread, e.g. min 10 and max 20 give 2 and the range 8 to
            // 22.
            double arrows = (rangeMax - rangeMin) / 5.0;
            // "smart" labeling based on value of arrows
            if (arrows < 0.01)
            {
                // A flat or near-flat series falls back to a step sized by the magnitude of the
                // maximum, e.g. min = max = 5 gives a step of 1 and the range 4 to 6.
                double wd = Math.Abs(rangeMax);
                if (wd > 0)
                {
                    if (wd < 0.5) arrows = wd;
                    else if (wd < 100) arrows = 1;
                    else if (wd < 500) arrows = 10;
                    else arrows = 50;
                }
                else
                {
                    arrows = 1;
                }
            }

            // A zero bound is pushed out by a fixed 0.1 instead of the step, so an all-zero series
            // gives -0.1 to 0.1.
            if (rangeMax == 0)
                rangeMax = 0.1;
            else
                rangeMax += arrows;
            if (rangeMin == 0)
                rangeMin = -0.1;
            else
                rangeMin -= arrows;

            return new Range<float>((float)rangeMin, (float)rangeMax);
        }

        public void Add(ChartDataRow h)
        {
            List.Add(h);
        }
        public void AddRange(ChartDataRow[] h)
        {
            InnerList.AddRange(h);
        }
        public bool Contains(ChartDataRow h)
        {
            return List.Contains(h);
        }
        public int IndexOf(ChartDataRow h)
        {
            return List.IndexOf(h);
        }
        public void Insert(int index, ChartDataRow h)
        {
            List.Insert(index, h);
        }
        public void Remove(ChartDataRow h)
        {
            List.Remove(h);
        }
    }
}
