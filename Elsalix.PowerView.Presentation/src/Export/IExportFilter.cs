/*
 * Describes a named, versioned export filter identified by a Guid. It holds a settable list of
 * FilterElement entries with add and remove methods, plus a date-time split flag.
 */
using System.Collections.Generic;
using System;

namespace Elsalix.PowerView.Presentation.Export
{
    public interface IExportFilter
    {
        List<FilterElement> ListOfFilterElements { get; set; }

        Guid Guid { get; set; }

        int Version { get; set; }

        string Name { get; set; }

        bool IsDateTimeSplit { set; get; }

        void AddFilterElement(FilterElement filter);

        void RemoveFilterElement(FilterElement filter);
    }
}
