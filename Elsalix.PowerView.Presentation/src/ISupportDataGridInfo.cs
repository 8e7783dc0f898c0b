/*
 * Implemented by types that can supply a DataGridInfo for a data grid.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public interface ISupportDataGridInfo
    {
        DataGridInfo DataGridInfo { get; }
    }
}
