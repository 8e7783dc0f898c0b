/*
 * Declares a single method that yields a sequence of ExportFilter instances.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.Presentation.Export.FilterBuilder
{
    public interface IPredefinedFilters
    {
        IEnumerable<ExportFilter> GetFilters();
    }
}
