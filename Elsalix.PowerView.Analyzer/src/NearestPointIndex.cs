/*
 * Finds the index of the time-axis sample closest to a given value. A double is compared against
 * the axis array, which holds OLE dates, or fraction intervals when the axis displays fractions. A
 * DateTime is compared by ticks against the actual date times.
 */
using System;
using System.Linq;

namespace Elsalix.PowerView.Analyzer
{
    public class NearestPointIndex : INearestPointIndex
    {
        readonly TimeAxis _listOfTimes;

        public NearestPointIndex(TimeAxis listOfTimes)
        {
            _listOfTimes = listOfTimes;
        }

        public int GetIndex(double current)
        {
            var points = GetTimeArray();
            var target = current;
            // Linear scan in which an empty array throws on points[0]. On ties the earlier index
            // wins because only a strictly smaller difference replaces it. For example, points 1
            // and 3 with target 2 give index 0.
            var minDiff = Math.Abs(points[0] - target);
            var minIndex = 0;
            for (var i = 1; i < points.Length; i++)
            {
                var diff = Math.Abs(points[i] - target);
                if (diff < minDiff)
                {
                    minDiff = diff;
                    minIndex = i;
                }
            }
            return minIndex;
        }

        public double[] GetTimeArray()
        {
            var values = _listOfTimes.Time.AsOLEDateTimeArray;
            if (_listOfTimes.Time.ShouldDisplayFractions)
            {
                values = _listOfTimes.Time.AsIntervalsInFractions;
            }
            return values;
        }

        public int GetIndex(DateTime current)
        {
            var nearest = _listOfTimes.Time.ActualDateTime.MinBy(t => Math.Abs((t - current).Ticks));
            // IndexOf returns the first match, so duplicate times map to the earliest index.
            return _listOfTimes.Time.ActualDateTime.IndexOf(nearest);
        }
    }
}
