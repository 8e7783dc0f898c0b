/*
 * Declares BuildFilter plus a read-only Guid and an integer filter version.
 */
using System;

namespace Elsalix.PowerView.Presentation.Export
{
    public interface IExportFilterBuilder
    {
        ExportFilter BuildFilter();

        Guid MyGuid { get; }

        int FilterVersion { get; }
    }
}
