/*
 * Converts a sequence into a DataTable with one column per property that TypeDescriptor reports
 * for the declared type T, not each item's runtime type, and one row per item.
 */
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;

namespace Elsalix.PowerView.Common
{
    public class DataTableHelper
    {

        public static DataTable ConvertToDataTable<T>(IEnumerable<T> data)
        {
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(typeof(T));

            DataTable table = new DataTable();
            foreach (PropertyDescriptor prop in properties)
            {
                // DataColumn does not accept Nullable<T>, so an int? property gets an int column.
                table.Columns.Add(prop.Name, System.Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
            }

            foreach (T item in data)
            {
                DataRow row = table.NewRow();
                foreach (PropertyDescriptor prop in properties)
                {
                    // Null property values are stored as DBNull.Value.
                    row[prop.Name] = prop.GetValue(item) ?? System.DBNull.Value;
                }

                table.Rows.Add(row);
            }

            return table;
        }
    }
}
