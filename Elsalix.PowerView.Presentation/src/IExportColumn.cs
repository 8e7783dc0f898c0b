/*
 * One export column, holding its raw values plus descriptive column information.
 */
namespace Elsalix.PowerView.Presentation
{
    public interface IExportColumn
    {
        object[] Values { get; }

        IDataColumnInfo Info { get; }
    }
}
