/*
 * Builds an export table from a time axis and a set of measurements. The time columns come first,
 * as one combined date-time column or separate date and time columns. They are followed by one
 * right-aligned numeric column per measurement, named by its plain-text symbol, phase, unit and
 * interval. The fractional-second precision of the time format is widened when the median interval
 * between samples is very short.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.TreeModel.ValueMeasurement;

namespace Elsalix.PowerView.Presentation.Export
{
    public class PQMeasurementsExportTable : IExportTable
    {
        private readonly List<IExportColumn> _columns;

        public PQMeasurementsExportTable(TimeMeasurement timeAxis, bool isDateSplit, IEnumerable<ValueMeasurement> measurements) : this(timeAxis, isDateSplit, measurements, Localization.ExportTableMeasurements) { }

        public PQMeasurementsExportTable(TimeMeasurement timeAxis, bool isDateSplit, IEnumerable<ValueMeasurement> measurements, string name)
        {
            if (timeAxis == null || measurements == null)
            {
                // Both inputs are checked before any state is set, so a null input leaves nothing
                // half built.
                throw new ArgumentNullException();
            }

            Name = name;
            _columns = new List<IExportColumn>();

            var timeFormat = Localization.LongDateTimeWithMs;

            // A median interval below 0.001 widens the three fraction digits to seven. One below
            // 0.005 widens them to four. For example, 0.0002 gives seven digits, 0.003 gives four
            // and 0.01 keeps three. An empty time axis always keeps the default format. The
            // replacement has no effect if the localized format has no "fff".
            if (timeAxis.DefaultData.Length > 0)
            {
                if (timeAxis.MedianIntervalDuration < 0.001)
                {
                    timeFormat = timeFormat.Replace("fff", "fffffff");
                }
                else if (timeAxis.MedianIntervalDuration < 0.005)
                {
                    timeFormat = timeFormat.Replace("fff", "ffff");
                }
            }

            AddTimeColumns(timeAxis, isDateSplit, timeFormat);
            AddMeasurementColumns(measurements);
        }


        private void AddMeasurementColumns(IEnumerable<ValueMeasurement> measurements)
        {
            foreach (var measurement in measurements)
            {
                var valuesLength = measurement.Data.Count;
                var values = new object[valuesLength];
                for (var i = 0; i < valuesLength; i++)
                {
                    // Each value is cast to double, which matches the Double type code declared
                    // for the column.
                    values[i] = (double)measurement.Array[i];
                }

                var symbolName = Localization.GetSymbolPhaseUnitInterval(measurement,
                        DisplayFormatting.PlainText);

                _columns.Add(
                    new ExportColumn(
                        new SimpleDataColumnInfo(symbolName, FieldAlignment.Right, System.TypeCode.Double),
                        values));
            }
        }

        private void AddTimeColumns(TimeMeasurement timeAxis, bool isDateSplit, string timeFormat)
        {
            if (isDateSplit)
            {
                _columns.Add(new ExportColumn(new DataColumnInfo("UTCDate", FieldAlignment.Left, "yyyy-MM-dd", System.TypeCode.DateTime, ColumnInfoOptions.None), timeAxis.DefaultData.ToObjectArray("d")));
                // The seven-digit check has to come first, because a seven-digit format also
                // contains "ffff". This keeps the separate time column at the precision chosen in
                // the constructor.
                var splitTimeFormat = "HH:mm:ss." + (timeFormat.Contains("fffffff") ? "fffffff" : timeFormat.Contains("ffff") ? "ffff" : "fff");
                _columns.Add(new ExportColumn(new DataColumnInfo("UTCTime", FieldAlignment.Left, splitTimeFormat, System.TypeCode.DateTime, ColumnInfoOptions.None), timeAxis.DefaultData.ToObjectArray(splitTimeFormat)));
            }
            else
            {
                _columns.Add(new ExportColumn(new DataColumnInfo("UTCTime", FieldAlignment.Left, timeFormat, System.TypeCode.DateTime, ColumnInfoOptions.None), timeAxis.DefaultData.ToObjectArray()));
            }
        }

        public string Name { get; }

        public IList<IExportColumn> Columns
        {
            get { return _columns; }
        }
    }
}
