/*
 * Builds a three-phase export filter preset: BuildFilter adds 15 elements to the filter created in
 * the constructor and returns that same instance. Voltage and current use Avg, and voltage THD and
 * current THD use Min, all with Unit.None and PhaseType.Phase per phase, followed by two THD
 * totals under PhaseType.Totals with phase number 0.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.Export.FilterBuilder
{
    internal class Valvatec3PhaseExportFilterBuilder : IExportFilterBuilder
    {
        private readonly ExportFilter _eFilter;
        public int FilterVersion { get; }

        public Guid MyGuid { get; } = new Guid("85D41B4D-6CC1-4A52-A851-85D85FF8C2FC");

        public Valvatec3PhaseExportFilterBuilder(string name)
        {
            _eFilter = new ExportFilter(name, MyGuid) {Version = FilterVersion};
        }

        public ExportFilter BuildFilter()
        {
            FilterElement fe;
            for (var i = 1; i <= 3; i++)
            {
                fe = new FilterElementBuilder().WithQuantity(QuantityType.Voltage).WithIntervalType(BasicIntervalType.Avg).WithUnit(Unit.None).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fe);
            }
            // Current starts at phase number 0, not 1, so this loop adds four elements (phase
            // numbers 0, 1, 2, 3) while the voltage loop adds three; the phase 0 current stays
            // under PhaseType.Phase.
            for (var i = 0; i <= 3; i++)
            {
                fe = new FilterElementBuilder().WithQuantity(QuantityType.Current).WithIntervalType(BasicIntervalType.Avg).WithUnit(Unit.None).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fe);
            }
            for (var i = 1; i <= 3; i++)
            {
                fe = new FilterElementBuilder().WithQuantity(QuantityType.VoltageTHD).WithIntervalType(BasicIntervalType.Min).WithUnit(Unit.None).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fe);
            }
            for (var i = 1; i <= 3; i++)
            {
                fe = new FilterElementBuilder().WithQuantity(QuantityType.CurrentTHD).WithIntervalType(BasicIntervalType.Min).WithUnit(Unit.None).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fe);
            }
            // The THD totals come after all per-phase THD elements and use PhaseType.Totals with
            // phase number 0, the only entries here that are not PhaseType.Phase.
            fe = new FilterElementBuilder().WithQuantity(QuantityType.VoltageTHD).WithIntervalType(BasicIntervalType.Min).WithUnit(Unit.None).WithPhase(PhaseType.Totals).WithPhaseNo(0).Build();
            _eFilter.AddFilterElement(fe);
            fe = new FilterElementBuilder().WithQuantity(QuantityType.CurrentTHD).WithIntervalType(BasicIntervalType.Min).WithUnit(Unit.None).WithPhase(PhaseType.Totals).WithPhaseNo(0).Build();
            _eFilter.AddFilterElement(fe);
            return _eFilter;
        }
    }
}
