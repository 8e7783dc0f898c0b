/*
 * A named, described export package made of the tables to be written out.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.Presentation
{
    public interface IExportData
    {
        string Name { get; }

        string Description { get; }

        IEnumerable<IExportTable> Tables { get; }
    }
}
