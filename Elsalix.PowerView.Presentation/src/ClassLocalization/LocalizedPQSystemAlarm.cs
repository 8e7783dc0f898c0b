/*
 * Describes system alarm rows (id, timestamp, description and message) for grids and export, using
 * a column list built once and shared statically by all instances.
 */
using System;
using Elsalix.PowerView.Presentation.PQProperties;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.ClassLocalization
{
    /// <summary>
    /// Class for presentation of sys event with localized names
    /// </summary>
    public class LocalizedPQSystemAlarm : ISupportDataGridInfo
    {
        /// <summary>
        /// Static cache filled by an instance method on first read; every instance then returns the
        /// same list.
        /// </summary>
        private static DataGridInfo _columnInfoList = null;

        public int    Id          { get; set; }
        public DateTime TimeStamp   { get; set; }
        public string Description { get; set; }
        public string Message     { get; set; }

        public virtual DataGridInfo DataGridInfo
        {
            get
            {
                if (_columnInfoList == null)
                {
                   _columnInfoList = GetColumnInfoList();
                }
                return _columnInfoList;
            }
        }

        private DataGridInfo GetColumnInfoList()
        {
            // In the DataGridInfo constructor Id becomes the provisional default sort column.
            // Description carries DefaultForSorting, so it replaces Id and the scan stops, which
            // means Message's DefaultForSorting flag never takes effect. Timestamps render through
            // DateConverter.
            return new DataGridInfo
            (
                  new DataColumnInfo(nameof(Id), FieldAlignment.Center, System.TypeCode.Int32, ColumnInfoOptions.Sort)

                , new DataColumnInfo(nameof(TimeStamp), FieldAlignment.Center, System.TypeCode.String,
                    new DateConverter(), ColumnInfoOptions.Sort | ColumnInfoOptions.Filter)

                , new DataColumnInfo(nameof(Description), FieldAlignment.Center, System.TypeCode.String,
                    ColumnInfoOptions.Sort | ColumnInfoOptions.DefaultForSorting)

                , new DataColumnInfo(nameof(Message), FieldAlignment.Center, System.TypeCode.String,
                    ColumnInfoOptions.Sort | ColumnInfoOptions.DefaultForSorting)
            );
        }
    }
}
