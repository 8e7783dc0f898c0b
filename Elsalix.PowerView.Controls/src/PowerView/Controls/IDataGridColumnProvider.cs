/*
 * Lets an internal type supply its own set of DataGridView columns.
 */
using System.Windows.Forms;

namespace Elsalix.PowerView.Controls
{
    interface IDataGridColumnProvider
    {
        /// <summary>
        /// Each call returns an array of column objects built by the implementation.
        /// </summary>
        DataGridViewColumn[] CreateDataGridColumns();
    }
}
