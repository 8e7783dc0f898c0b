/*
 * Pairs a column's raw object values with its IDataColumnInfo description.
 */
using Elsalix.PowerView.Presentation.ClassLocalization;

namespace Elsalix.PowerView.Presentation.Export
{
    public interface IExportColumn
    {
        object[] Values { get; }
        IDataColumnInfo Info { get; }
    }
}
