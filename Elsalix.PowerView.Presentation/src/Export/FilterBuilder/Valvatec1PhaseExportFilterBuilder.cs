/*
 * Builds a single-phase export filter preset: BuildFilter adds four elements, all for phase 1
 * under PhaseType.Phase with Unit.None, to the filter made in the constructor and returns it.
 * Voltage and current are taken as Avg, while voltage THD and current THD are taken as Min.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.Export.FilterBuilder
{
    internal class Valvatec1PhaseExportFilterBuilder : IExportFilterBuilder
    {
        private readonly ExportFilter _eFilter;
        public int FilterVersion { get; }

        public Guid MyGuid { get; } = new Guid("E7E1EBB3-C012-4563-B375-18E6C279DE91");

        public Valvatec1PhaseExportFilterBuilder(string name)
        {
            // FilterVersion is never set, so the filter version is zero. Dates are not split,
            // unlike the Teltario preset.
            _eFilter = new ExportFilter(name, MyGuid) { Version = FilterVersion };
        }

        /// <summary>
        /// There is no loop and no phase number 0 or totals entry; each call repeats the four
        /// AddFilterElement calls on the same filter instance it returns.
        /// </summary>
        public ExportFilter BuildFilter()
        {
            var fe = new FilterElementBuilder().WithQuantity(QuantityType.Voltage).WithIntervalType(BasicIntervalType.Avg).WithUnit(Unit.None).WithPhase(PhaseType.Phase).WithPhaseNo(1).Build();
            _eFilter.AddFilterElement(fe);
            fe = new FilterElementBuilder().WithQuantity(QuantityType.Current).WithIntervalType(BasicIntervalType.Avg).WithUnit(Unit.None).WithPhase(PhaseType.Phase).WithPhaseNo(1).Build();
            _eFilter.AddFilterElement(fe);
            fe = new FilterElementBuilder().WithQuantity(QuantityType.VoltageTHD).WithIntervalType(BasicIntervalType.Min).WithUnit(Unit.None).WithPhase(PhaseType.Phase).WithPhaseNo(1).Build();
            _eFilter.AddFilterElement(fe);
            fe = new FilterElementBuilder().WithQuantity(QuantityType.CurrentTHD).WithIntervalType(BasicIntervalType.Min).WithUnit(Unit.None).WithPhase(PhaseType.Phase).WithPhaseNo(1).Build();
            _eFilter.AddFilterElement(fe);
            return _eFilter;
        }
    }
}
