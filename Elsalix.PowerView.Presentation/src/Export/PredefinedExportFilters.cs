/*
 * Supplies the fixed list of nine predefined export filters, each made by its own builder under a
 * localized name. The method is an iterator, so builders run only as items are enumerated, and
 * each enumeration creates fresh filter objects.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.Presentation.Export.FilterBuilder;


namespace Elsalix.PowerView.Presentation.Export
{
    public class PredefinedExportFilters : IPredefinedFilters
    {
        public IEnumerable<ExportFilter> GetFilters()
        {
            // The first entry is a plain filter with Guid.Empty and no elements added here.
            yield return new ExportFilter(Localization.GetString("ExportFilterNone"), Guid.Empty);
            // Callers receive the filters in the order of these yields.
            yield return new ValvatecExportFilterBuilder(Localization.GetString("ExportFilterJordan4w")).BuildFilter();
            yield return new TeltarioExportFilterBuilder(Localization.GetString("ExportFilterTeltario")).BuildFilter();
            yield return new IndiaExportFilterBuilder(Localization.GetString("ExportFilterIndia")).BuildFilter();
            yield return new AverageIntervalsExportFilterBuilder(Localization.GetString("ExportFilterAverage")).BuildFilter();
            yield return new Valvatec1PhaseExportFilterBuilder(Localization.GetString("ExportFilterValvatec1phase")).BuildFilter();
            yield return new Valvatec3PhaseExportFilterBuilder(Localization.GetString("ExportFilterValvatec3phase")).BuildFilter();
            yield return new Evmeno10minExportFilterBuilder(Localization.GetString("ExportFilterEvmeno10m")).BuildFilter();
            yield return new Evmeno15minExportFilterBuilder(Localization.GetString("ExportFilterEvmeno15m")).BuildFilter();
        }
    }
}
