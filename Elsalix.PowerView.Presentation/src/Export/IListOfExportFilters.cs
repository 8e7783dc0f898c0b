/*
 * Manages a settable list of ExportFilter objects: bulk add-or-update, removal by instance or by
 * Guid, and lookup by Guid.
 */
using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.Presentation.Export
{
    public interface IListOfExportFilters
    {
        List<ExportFilter> FilterList { get; set; }
        void AddOrUpdate(IEnumerable<ExportFilter> filters);
        void Remove(ExportFilter filter);
        void RemoveByGuid(Guid guid);
        ExportFilter GetByGuid(Guid guid);
    }
}
