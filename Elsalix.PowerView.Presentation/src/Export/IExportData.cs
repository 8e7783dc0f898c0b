/*
 * Describes one export result: a name, a description and a sequence of IExportTable objects.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.Presentation.Export
{
    public interface IExportData
    {
        string Name { get; }
        string Description { get; }
        IEnumerable<IExportTable> Tables { get; }        
    }
}
