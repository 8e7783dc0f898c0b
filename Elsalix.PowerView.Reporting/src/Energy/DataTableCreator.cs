/*
 * Turns a list of values and a matching list of timestamps into a DataTable with Interval, Value,
 * Tag and Index columns, one row per value; CreateDataTablePrimitive builds the empty schema and
 * FillDataTable adds the rows.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Elsalix.PowerView.Reporting.Energy
{
    public class DataTableCreator<T>
    {
        private readonly string _tableName;

        public DataTableCreator(string tableName)
        {
            _tableName = tableName;
        }

        internal DataTable CreateDataTable(IList<T> result, DateTime[] originalDateTime, bool includeValue)
        {
            return FillDataTable(CreateDataTablePrimitive(), result, originalDateTime, includeValue);
        }

        private DataTable CreateDataTablePrimitive()
        {
            return new DataTable(_tableName)
            {
                Columns =
                {
                    {"Interval", typeof (DateTime)},
                    {"Value", typeof (float)},
                    {"Tag", typeof (string)},
                    {"Index", typeof (int)}
                }
            };
        }

        private static DataTable FillDataTable(DataTable dataTable,
            IList<T> result,
            IList<DateTime> originalDateTime,
            bool includeValue)
        {
            // Rows follow result, and originalDateTime must hold at least result.Count entries,
            // since entry i supplies the Interval of row i.
            for (var i = 0; i < result.Count; i++)
            {
                var row = dataTable.NewRow();
                row["Interval"] = originalDateTime[i];
                row["Value"] = result[i];
                // With includeValue, Tag holds the value with two decimals in the current culture,
                // e.g. 1234.5 gives "1,234.50" under en-US; otherwise Tag is empty.
                row["Tag"] = includeValue ? $"{result[i]:n2}" : "";
                // Index is 1-based, so the first row gets 1.
                row["Index"] = i + 1;
                dataTable.Rows.Add(row);
            }
            return dataTable;
        }
    }
}
