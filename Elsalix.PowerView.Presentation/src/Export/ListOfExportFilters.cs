/*
 * A serializable list of export filters keyed by Guid. It offers lookup, add-or-update and removal
 * by identity.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.Presentation.Export
{
    [Serializable]
    public class ListOfExportFilters : IListOfExportFilters
    {
        public List<ExportFilter> FilterList { get; set; }

        public ListOfExportFilters()
        {
            FilterList = new List<ExportFilter>();
        }

        public void AddOrUpdate(IEnumerable<ExportFilter> filters)
        {
            foreach (var filter in filters)
            {
                AddOrUpdate(filter);
            }
        }

        public ExportFilter GetByGuid(Guid guid)
        {
            return FilterList.FirstOrDefault(x => x.Guid == guid);
        }

        /// <summary>
        /// If no filter has the incoming Guid, the incoming one is added. If one exists, it is
        /// replaced only when the incoming Version is strictly higher. For example, a stored
        /// version of 2 is replaced by 3 but kept against 2 or 1. A replaced filter moves to the
        /// end of the list. When nothing is found, the comparison with a null version is false, so
        /// only the second branch runs.
        /// </summary>
        public void AddOrUpdate(ExportFilter filter)
        {
            var existingFilter = FilterList.FirstOrDefault(x => x.Guid == filter.Guid);

            if (filter.Version > existingFilter?.Version)
            {
                FilterList.Remove(existingFilter);
                FilterList.Add(filter);
            }

            if (existingFilter == null)
            {
                FilterList.Add(filter);
            }
        }

        public void Remove(ExportFilter filter)
        {
            // Matches by Guid, not by reference, and removes every entry with that Guid.
            FilterList.RemoveAll(x => x.Guid == filter.Guid);
        }

        public void RemoveByGuid(Guid guid)
        {
            FilterList.RemoveAll(x => x.Guid == guid);
        }
    }
}
