/*
 * Generic variant in which the first column is any sequence of T, labelled with timeAxisName and
 * typed by T's TypeCode. It is followed by one column of doubles per measurement, taken from the
 * measurement's DefaultData. Null inputs throw an ArgumentNullException. No precision handling is
 * done.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Presentation
{
    public class PQMeasurementsExportTable<T> : IExportTable
    {
        private readonly List<IExportColumn> _columns;

        public PQMeasurementsExportTable(IEnumerable<T> timeAxis, IEnumerable<ValueMeasurement> measurements, String timeAxisName, String tableName)
        {
            if (timeAxis == null || measurements == null)
            {
                throw new ArgumentNullException();
            }
            Name = tableName;
            _columns = new List<IExportColumn>();

            // For example, T of DateTime gives TypeCode.DateTime, double gives TypeCode.Double,
            // and any class type gives TypeCode.Object.
            TypeCode tc = Type.GetTypeCode(typeof (T));
            
            _columns.Add( new ExportColumn(new SimpleDataColumnInfo(timeAxisName,
              FieldAlignment.Left, tc), GetObjectArray(timeAxis)));

            //add value cols
            foreach (ValueMeasurement vm in measurements)
                _columns.Add(new ExportColumn(new SimpleDataColumnInfo(vm.Name, FieldAlignment.Right, TypeCode.Double), vm.DefaultData.ToObjectArray()));

        }

        /// <summary>
        /// Enumerates the axis once and boxes each value into an object array. The 128 is only the
        /// initial capacity.
        /// </summary>
        private object[] GetObjectArray(IEnumerable<T> timeAxis)
        {
            List<Object> enumerable = new List<object>(128);
            foreach (T value in timeAxis)
            {
                enumerable.Add(value);
            }
            return enumerable.ToArray();

        }

        #region IExportTable Members

        public string Name { get; private set; }

        public IList<IExportColumn> Columns
        {
            get { return _columns; }
        }
        #endregion

    }
}
