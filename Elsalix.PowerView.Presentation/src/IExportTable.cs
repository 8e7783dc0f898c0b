/*
 * A named export table holding an ordered, indexable list of columns.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.Presentation
{
    public interface IExportTable
    {
        string Name { get; }

        IList<IExportColumn> Columns { get; }
    }
}
