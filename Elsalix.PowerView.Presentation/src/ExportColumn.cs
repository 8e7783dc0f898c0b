/*
 * Pairs a column's metadata with its row values for export. The array is kept as given, so later
 * changes by the caller show through Values.
 */
namespace Elsalix.PowerView.Presentation
{
    public class ExportColumn : IExportColumn
    {
        private readonly object[] _values;
        private readonly IDataColumnInfo _info;

        public ExportColumn(IDataColumnInfo info, object[] values)
        {
            _values = values;
            _info = info;
        }

        #region IExportColumn Members

        public object[] Values
        {
            get { return _values; }
        }

        public IDataColumnInfo Info
        {
            get { return _info; }
        }
        #endregion
    }
}
