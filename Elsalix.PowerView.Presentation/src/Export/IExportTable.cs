/*
 * Names one exported table and lists its IExportColumn entries in index order.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.Presentation.Export
{
    public interface IExportTable
    {
        string Name { get; }
        IList<IExportColumn> Columns { get; }        
    }
}
