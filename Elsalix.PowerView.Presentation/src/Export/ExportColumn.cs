/*
 * Carries one column of export data as a pair: its values and the info that describes them. Both
 * are set once in the constructor and read through the export column interface.
 */
using Elsalix.PowerView.Presentation.ClassLocalization;

namespace Elsalix.PowerView.Presentation.Export
{
    public class ExportColumn : IExportColumn
    {
        public ExportColumn(IDataColumnInfo info, object[] values)
        {
            Values = values;
            Info = info;
        }

        public object[] Values { get; }
        public IDataColumnInfo Info { get; }
    }
}
