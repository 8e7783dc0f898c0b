/*
 * Builds a export filter preset: one ExportFilter, created in the constructor with IsDateTimeSplit
 * set, which BuildFilter fills with voltage, current, frequency, active power and active energy
 * elements and then returns. Each private Build method appends its elements straight to the shared
 * _eFilter, so the call order in BuildFilter sets the order in which elements are added. Every
 * element uses Unit.None; phase-resolved quantities run phase numbers 1 to 3 and most then add a
 * block for phase number 0. One BuildFilter call makes 52 AddFilterElement calls, and calling it
 * again repeats them on the same instance it returned before.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.Export.FilterBuilder
{
    internal class TeltarioExportFilterBuilder : IExportFilterBuilder
    {
        /// <summary>
        /// The single filter every Build method writes into; being readonly it is never replaced,
        /// so BuildFilter always returns this same object.
        /// </summary>
        private readonly ExportFilter _eFilter;
        public int FilterVersion { get; }

        public Guid MyGuid { get; } = new Guid("95e6a12e-af8a-4d7c-9a2d-4b7f010ced15");

        public TeltarioExportFilterBuilder(string name)
        {
            // FilterVersion is a getter-only property that nothing assigns, so Version is set to
            // 0; MyGuid already holds its GUID here because property initializers run before the
            // constructor body.
            _eFilter = new ExportFilter(name, MyGuid) {IsDateTimeSplit = true, Version = FilterVersion};
        }

        /// <summary>
        /// These calls run in the order the elements are added: 12 phase voltage, 9 line voltage,
        /// 12 current, 3 frequency, 12 active power and 4 active energy elements, 52 in all.
        /// </summary>
        public ExportFilter BuildFilter()
        {
            BuildPhaseVoltages();
            BuildLineVoltages();
            BuildCurrents();
            BuildFrequency();
            BuildActivePower();
            BuildActiveEnergy();
            
            return _eFilter;
        }

        /// <summary>
        /// Adds Avg active energy for phases 1 to 3 and one Avg total under PhaseType.Totals with
        /// phase number 0, four elements in all; unlike active power there are no None or Max
        /// entries.
        /// </summary>
        private void BuildActiveEnergy()
        {
            FilterElement fe;
            for (var i = 1; i <= 3; i++)
            {
                fe = new FilterElementBuilder().WithQuantity(QuantityType.ActiveEnergy).WithIntervalType(BasicIntervalType.Avg).WithUnit(Unit.None).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fe);
            }
            fe = new FilterElementBuilder().WithQuantity(QuantityType.ActiveEnergy).WithIntervalType(BasicIntervalType.Avg).WithUnit(Unit.None).WithPhase(PhaseType.Totals).WithPhaseNo(0).Build();
            _eFilter.AddFilterElement(fe);
        }

        /// <summary>
        /// Adds None, Avg and Max active power for each of phases 1 to 3, in that order per phase,
        /// then the same three interval types for the total under PhaseType.Totals with phase
        /// number 0: 12 elements.
        /// </summary>
        private void BuildActivePower()
        {
            FilterElement fe;
            for (var i = 1; i <= 3; i++)
            {
                fe = new FilterElementBuilder().WithQuantity(QuantityType.ActivePower).WithIntervalType(BasicIntervalType.None).WithUnit(Unit.None).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fe);
                fe = new FilterElementBuilder().WithQuantity(QuantityType.ActivePower).WithIntervalType(BasicIntervalType.Avg).WithUnit(Unit.None).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fe);
                fe = new FilterElementBuilder().WithQuantity(QuantityType.ActivePower).WithIntervalType(BasicIntervalType.Max).WithUnit(Unit.None).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fe);
            }
            // The chain matches the one in the loop except for the phase type and number, so only
            // PhaseType.Totals and phase number 0 tell these totals apart from the per-phase
            // elements.
            fe = new FilterElementBuilder().WithQuantity(QuantityType.ActivePower).WithIntervalType(BasicIntervalType.None).WithUnit(Unit.None).WithPhase(PhaseType.Totals).WithPhaseNo(0).Build();
            _eFilter.AddFilterElement(fe);
            fe = new FilterElementBuilder().WithQuantity(QuantityType.ActivePower).WithIntervalType(BasicIntervalType.Avg).WithUnit(Unit.None).WithPhase(PhaseType.Totals).WithPhaseNo(0).Build();
            _eFilter.AddFilterElement(fe);
            fe = new FilterElementBuilder().WithQuantity(QuantityType.ActivePower).WithIntervalType(BasicIntervalType.Max).WithUnit(Unit.None).WithPhase(PhaseType.Totals).WithPhaseNo(0).Build();
            _eFilter.AddFilterElement(fe);
        }

        /// <summary>
        /// Frequency has no per-phase entries, only three totals with phase number 0 using None,
        /// Min and Max; this is the only place this preset asks for Min.
        /// </summary>
        private void BuildFrequency()
        {
            FilterElement fe;
            fe = new FilterElementBuilder().WithQuantity(QuantityType.Frequency).WithIntervalType(BasicIntervalType.None).WithUnit(Unit.None).WithPhase(PhaseType.Totals).WithPhaseNo(0).Build();
            _eFilter.AddFilterElement(fe);
            fe = new FilterElementBuilder().WithQuantity(QuantityType.Frequency).WithIntervalType(BasicIntervalType.Min).WithUnit(Unit.None).WithPhase(PhaseType.Totals).WithPhaseNo(0).Build();
            _eFilter.AddFilterElement(fe);
            fe = new FilterElementBuilder().WithQuantity(QuantityType.Frequency).WithIntervalType(BasicIntervalType.Max).WithUnit(Unit.None).WithPhase(PhaseType.Totals).WithPhaseNo(0).Build();
            _eFilter.AddFilterElement(fe);
        }

        /// <summary>
        /// Adds None, Avg and Max current for phases 1 to 3, grouped by phase, so phase 1's three
        /// elements are added before phase 2's.
        /// </summary>
        private void BuildCurrents()
        {
            FilterElement fe;
            for (var i = 1; i <= 3; i++)
            {
                fe = new FilterElementBuilder().WithQuantity(QuantityType.Current).WithIntervalType(BasicIntervalType.None).WithUnit(Unit.None).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fe);
                fe = new FilterElementBuilder().WithQuantity(QuantityType.Current).WithIntervalType(BasicIntervalType.Avg).WithUnit(Unit.None).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fe);
                fe = new FilterElementBuilder().WithQuantity(QuantityType.Current).WithIntervalType(BasicIntervalType.Max).WithUnit(Unit.None).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fe);
            }
            // Phase number 0 is kept as PhaseType.Phase rather than Combined, unlike power and
            // energy. This adds three more current elements after the three phases.
            fe = new FilterElementBuilder().WithQuantity(QuantityType.Current).WithIntervalType(BasicIntervalType.None).WithUnit(Unit.None).WithPhase(PhaseType.Phase).WithPhaseNo(0).Build();
            _eFilter.AddFilterElement(fe);
            fe = new FilterElementBuilder().WithQuantity(QuantityType.Current).WithIntervalType(BasicIntervalType.Avg).WithUnit(Unit.None).WithPhase(PhaseType.Phase).WithPhaseNo(0).Build();
            _eFilter.AddFilterElement(fe);
            fe = new FilterElementBuilder().WithQuantity(QuantityType.Current).WithIntervalType(BasicIntervalType.Max).WithUnit(Unit.None).WithPhase(PhaseType.Phase).WithPhaseNo(0).Build();
            _eFilter.AddFilterElement(fe);
        }

        /// <summary>
        /// Line voltages use PhaseType.Line with phase numbers 1 to 3 only; unlike phase voltages
        /// there is no phase number 0 block, so this adds nine elements.
        /// </summary>
        private void BuildLineVoltages()
        {
            for (var i = 1; i <= 3; i++)
            {
                var fe =
                    new FilterElementBuilder().WithQuantity(QuantityType.Voltage).WithIntervalType(
                        BasicIntervalType.None)
                        .WithUnit(Unit.None)
                        .WithPhase(PhaseType.Line)
                        .WithPhaseNo(i)
                        .Build();
                _eFilter.AddFilterElement(fe);
                fe =
                    new FilterElementBuilder().WithQuantity(QuantityType.Voltage).WithIntervalType(
                        BasicIntervalType.Avg)
                        .WithUnit(Unit.None)
                        .WithPhase(PhaseType.Line)
                        .WithPhaseNo(i)
                        .Build();
                _eFilter.AddFilterElement(fe);
                fe =
                    new FilterElementBuilder().WithQuantity(QuantityType.Voltage).WithIntervalType(BasicIntervalType.Max)
                        .WithUnit(Unit.None)
                        .WithPhase(PhaseType.Line)
                        .WithPhaseNo(i)
                        .Build();
                _eFilter.AddFilterElement(fe);
            }
        }

        /// <summary>
        /// Runs first in BuildFilter, so its 12 elements are the first ones added: None, Avg and
        /// Max voltage for phases 1 to 3 under PhaseType.Phase, then phase number 0.
        /// </summary>
        private void BuildPhaseVoltages()
        {
            FilterElement fe;
            for (var i = 1; i <= 3; i++)
            {
                fe = new FilterElementBuilder().WithQuantity(QuantityType.Voltage).WithIntervalType(BasicIntervalType.None).WithUnit(Unit.None).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fe);
                fe = new FilterElementBuilder().WithQuantity(QuantityType.Voltage).WithIntervalType(BasicIntervalType.Avg).WithUnit(Unit.None).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fe);
                fe = new FilterElementBuilder().WithQuantity(QuantityType.Voltage).WithIntervalType(BasicIntervalType.Max).WithUnit(Unit.None).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fe);
            }
            // The phase number 0 block stays under PhaseType.Phase, as for currents, rather than
            // the PhaseType.Totals used by power, energy and frequency.
            fe = new FilterElementBuilder().WithQuantity(QuantityType.Voltage).WithIntervalType(BasicIntervalType.None).WithUnit(Unit.None).WithPhase(PhaseType.Phase).WithPhaseNo(0).Build();
            _eFilter.AddFilterElement(fe);
            fe = new FilterElementBuilder().WithQuantity(QuantityType.Voltage).WithIntervalType(BasicIntervalType.Avg).WithUnit(Unit.None).WithPhase(PhaseType.Phase).WithPhaseNo(0).Build();
            _eFilter.AddFilterElement(fe);
            fe = new FilterElementBuilder().WithQuantity(QuantityType.Voltage).WithIntervalType(BasicIntervalType.Max).WithUnit(Unit.None).WithPhase(PhaseType.Phase).WithPhaseNo(0).Build();
            _eFilter.AddFilterElement(fe);
        }
    }
}
