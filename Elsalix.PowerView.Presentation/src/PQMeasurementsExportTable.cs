/*
 * Builds a table for exporting measurements. Time columns come first, then one column of doubles
 * per measurement. The timestamp's fractional-second precision is chosen from the time axis's
 * median interval duration before the time columns are added. Both inputs must be non-null;
 * otherwise an ArgumentNullException is thrown without a parameter name.
 */
using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.Presentation
{
    public class PQMeasurementsExportTable : IExportTable
    {
        private readonly List<IExportColumn> _columns;

        public PQMeasurementsExportTable(TimeMeasurement timeAxis, bool isDateSplit, IEnumerable<ValueMeasurement> measurements) 
            : this(timeAxis, isDateSplit, measurements, Localization.ExportTableMeasurements)
        {
        }

        public PQMeasurementsExportTable(TimeMeasurement timeAxis, bool isDateSplit, IEnumerable<ValueMeasurement> measurements, string name)
        {
            if (timeAxis == null || measurements == null)
            {
                throw new ArgumentNullException();
            }
            Name = name;
            _columns = new List<IExportColumn>();
            String longDateWithMs = Localization.LongDateTimeWithMs;

            // The precision is only widened when there are timestamps. A median interval below
            // 0.001 turns "fff" into "ffffff", and a value between 0.001 and 0.005 turns it into
            // "ffff"; for example, 0.002 gives four digits. Larger intervals keep the localized
            // format. Replace has no effect if that format lacks "fff".
            if (timeAxis.DefaultData.Length > 0)
            {
                if (timeAxis.MedianIntervalDuration < 0.001)
                {
                    longDateWithMs = longDateWithMs.Replace("fff", "ffffff");
                }
                else if (timeAxis.MedianIntervalDuration < 0.005)
                {
                    longDateWithMs = longDateWithMs.Replace("fff", "ffff");
                }
            }

            AddTimeColumns(timeAxis, isDateSplit, longDateWithMs);

            AddMeasurementColumns(measurements);
        }

        private void AddMeasurementColumns(IEnumerable<ValueMeasurement> measurements)
        {
            //add value cols
            foreach (ValueMeasurement vm in measurements)
            {
                // The row count comes from Data.Count, while the values are read from Array and
                // each one is cast to double.
                int len = vm.Data.Count;
                object[] colData = new object[len];
                for (int i = 0; i < len; i++)
                {
                    colData[i] = (double)vm.Array[i];
                }
                _columns.Add(new ExportColumn(new SimpleDataColumnInfo(vm.Name, FieldAlignment.Right, TypeCode.Double), colData));
            }
        }

        private void AddTimeColumns(TimeMeasurement timeAxis, bool isDateSplit, string timeFormat)
        {
            //add time cols
            if (isDateSplit)
            {
                _columns.Add(new ExportColumn(new DataColumnInfo("UTCDate", FieldAlignment.Left, "yyyy-MM-dd", TypeCode.DateTime, ColumnInfoOptions.None), timeAxis.DefaultData.ToObjectArray("d")));
                _columns.Add(new ExportColumn(new DataColumnInfo("UTCTime", FieldAlignment.Left, "HH:mm:ss.fff", TypeCode.DateTime, ColumnInfoOptions.None), timeAxis.DefaultData.ToObjectArray("HH:mm:ss")));
            }
            else
            {
                _columns.Add(new ExportColumn(new DataColumnInfo("UTCTime", FieldAlignment.Left, timeFormat, TypeCode.DateTime, ColumnInfoOptions.None), timeAxis.DefaultData.ToObjectArray()));
            }
        }


        public string Name { get; private set; }

        public IList<IExportColumn> Columns
        {
            get { return _columns; }
        }
    }
}
