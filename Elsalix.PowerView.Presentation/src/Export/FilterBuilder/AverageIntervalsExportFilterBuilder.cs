/*
 * Builds an export filter preset holding one element that sets only the Avg interval type, leaving
 * quantity, unit and phase unset on its FilterElementBuilder.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.Export.FilterBuilder
{
    internal class AverageIntervalsExportFilterBuilder : IExportFilterBuilder
    {
        
        private readonly ExportFilter _exportFilter;
        public int FilterVersion { get; }
        
        public Guid MyGuid { get; } = new Guid("7647961F-E3E3-4C84-8A28-DEEAB2E32BAE");

        public AverageIntervalsExportFilterBuilder(string name)
        {
            // Version is 0 because FilterVersion is never assigned; MyGuid is already set here
            // since property initializers run before the constructor body.
            _exportFilter = new ExportFilter(name, MyGuid) {Version = FilterVersion};
        }
        
        public ExportFilter BuildFilter()
        {
            var fe = new FilterElementBuilder().WithIntervalType(BasicIntervalType.Avg).Build();
            _exportFilter.AddFilterElement(fe);
            
            return _exportFilter;
        }
    }
}
