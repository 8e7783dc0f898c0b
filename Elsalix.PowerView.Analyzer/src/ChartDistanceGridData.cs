/*
 * Turns a chart's distance measurement into grid rows: for every channel shown and every value
 * interval it holds, one row with the values at both markers, their signed difference, and the
 * minimum, maximum and average between them. ChartDistanceDataAdapter keeps the channels and
 * measurement given at construction and reads them afresh on each GetData call. GetData hands each
 * non-empty value array to CreateRow, which clamps the markers into the array and formats every
 * figure with the interval's unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel.ValueMeasurement;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// One row of the marked-measurement grid: a chart channel's values at the two markers, their
    /// difference, and the minimum, maximum and average between the markers.
    /// </summary>
    public class ChartDistanceGridData
    {
        public string Channel { get; set; }
        public string Marker1 { get; set; }
        public string Marker2 { get; set; }
        public string Difference { get; set; }
        public string Minimum { get; set; }
        public string Maximum { get; set; }
        public string Average { get; set; }
    }

    /// <summary>
    /// Builds the marked-measurement rows from the channels shown in a chart and the two marker
    /// indexes of its distance measurement.
    /// </summary>
    internal class ChartDistanceDataAdapter
    {
        private readonly IEnumerable<ChannelAxis> _channels;
        private readonly ChartDistanceMeasurement _measurement;

        public ChartDistanceDataAdapter(IEnumerable<ChannelAxis> channels, ChartDistanceMeasurement measurement)
        {
            _channels = channels;
            _measurement = measurement;
        }

        /// <summary>
        /// Returns an empty list, never null, when the channels or the measurement are missing or
        /// the markers are not valid. Intervals whose array is null or empty produce no row.
        /// </summary>
        public IList<ChartDistanceGridData> GetData()
        {
            var rows = new List<ChartDistanceGridData>();
            if (_channels == null || _measurement == null || !_measurement.AreMarkersValid)
                return rows;

            int marker1 = _measurement.Marker1.Value;
            int marker2 = _measurement.Marker2.Value;
            foreach (ChannelAxis channel in _channels)
            {
                foreach (ValueMeasurement measurement in channel.Intervals.GetAllIntervals())
                {
                    float[] values = measurement.Array;
                    if (values == null || values.Length == 0)
                        continue;
                    rows.Add(CreateRow(measurement, values, marker1, marker2));
                }
            }
            return rows;
        }

        private static ChartDistanceGridData CreateRow(ValueMeasurement measurement, float[] values, int marker1, int marker2)
        {
            // Markers may come in either order and may lie outside the array. With 100 values and
            // markers 120 and 30, first is 30 and last is 99. Marker1 then shows values[99],
            // Marker2 shows values[30], and Difference is values[30] minus values[99].
            int first = Clamp(Math.Min(marker1, marker2), values.Length);
            int last = Clamp(Math.Max(marker1, marker2), values.Length);
            double value1 = values[Clamp(marker1, values.Length)];
            double value2 = values[Clamp(marker2, values.Length)];

            var range = new List<double>();
            // NaN samples are left out of the range, so when every sample between the markers is
            // NaN the minimum, maximum and average cells are empty strings.
            for (int i = first; i <= last; i++)
            {
                if (!float.IsNaN(values[i]))
                    range.Add(values[i]);
            }

            var unit = measurement.UnitInfo;
            return new ChartDistanceGridData
            {
                Channel = measurement.Name,
                Marker1 = Localization.GetValueWithUnit(value1, unit),
                Marker2 = Localization.GetValueWithUnit(value2, unit),
                Difference = Localization.GetValueWithUnit(value2 - value1, unit),
                Minimum = range.Count > 0 ? Localization.GetValueWithUnit(range.Min(), unit) : string.Empty,
                Maximum = range.Count > 0 ? Localization.GetValueWithUnit(range.Max(), unit) : string.Empty,
                Average = range.Count > 0 ? Localization.GetValueWithUnit(range.Average(), unit) : string.Empty
            };
        }

        /// <summary>
        /// Callers must pass a length of at least 1, because a length of 0 would give -1. GetData
        /// skips empty arrays before they reach here.
        /// </summary>
        private static int Clamp(int index, int length)
        {
            return Math.Max(0, Math.Min(index, length - 1));
        }
    }
}
