/*
 * Builds an export table whose first column comes from any enumerable axis of element type T. Each
 * measurement then adds a right-aligned Double column named by its plain-text symbol. The first
 * column's type code comes from T.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.Presentation.TreeModel.ValueMeasurement;
using System;

namespace Elsalix.PowerView.Presentation.Export
{
    public class PQMeasurementsExportTable<T> : IExportTable
    {
        private readonly List<IExportColumn> _columns;

        public PQMeasurementsExportTable(IEnumerable<T> timeAxis, IEnumerable<ValueMeasurement> measurements, string timeAxisName, string tableName)
        {
            if (timeAxis == null || measurements == null)
            {
                throw new ArgumentNullException();
            }

            Name = tableName;
            _columns = new List<IExportColumn>();

            // The type code is taken from T alone. For example, double gives Double, DateTime
            // gives DateTime, and most other types give Object.
            var typeCode = System.Type.GetTypeCode(typeof(T));

            _columns.Add(new ExportColumn(new SimpleDataColumnInfo(timeAxisName, FieldAlignment.Left, typeCode), GetObjectArray(timeAxis)));

            foreach (var measurement in measurements)
            {
                var symbolName = Localization.GetSymbolPhaseUnitInterval(measurement,
                       DisplayFormatting.PlainText);

                _columns.Add(
                    new ExportColumn(
                        new SimpleDataColumnInfo(symbolName, FieldAlignment.Right, System.TypeCode.Double),
                        measurement.DefaultData.ToObjectArray()));
            }
        }

        /// <summary>
        /// Enumerates the axis once into a list, then returns the list as an array, so a lazy
        /// sequence is evaluated only here.
        /// </summary>
        private object[] GetObjectArray(IEnumerable<T> timeAxis)
        {
            List<object> resultArray = new List<object>(128);

            foreach (var timeAxisElement in timeAxis)
            {
                resultArray.Add(timeAxisElement);
            }

            return resultArray.ToArray();
        }

        public string Name { get; }

        public IList<IExportColumn> Columns
        {
            get { return _columns; }
        }
    }
}
