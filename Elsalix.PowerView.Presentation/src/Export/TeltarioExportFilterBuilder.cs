/*
 * Builds a fixed export filter of 52 elements for one named export, all in absolute units. The
 * constructor creates a single ExportFilter. BuildFilter fills it by calling six private steps in
 * a set order: phase voltages, line-to-line voltages, currents, frequency, active power and active
 * energy, so the element order follows that call order. Each step creates elements with the fluent
 * FilterElementBuilder, choosing quantity, interval, unit, phase type and phase number, and
 * appends them to the shared filter.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.Export
{
    class TeltarioExportFilterBuilder : IExportFilterBuilder
    {
        /// <summary>
        /// The one filter instance that every Build step appends to and that BuildFilter returns;
        /// it is created once per builder.
        /// </summary>
        private readonly ExportFilter _eFilter;

        /// <summary>
        /// Never assigned in this class, so it stays 0 and the constructor stamps version 0 on the
        /// filter.
        /// </summary>
        public int FilterVersion { get; private set; }

        /// <summary>
        /// Fixed identifier handed to the ExportFilter constructor together with the export name.
        /// </summary>
        public Guid MyGuid { get; private set; } = new Guid("95e6a12e-af8a-4d7c-9a2d-4b7f010ced15");

        public TeltarioExportFilterBuilder(string name)
        {
            // The filter gets this builder's Guid and version 0, and IsDateTimeSplit is set to
            // true, which the other builder in this document leaves unset.
            _eFilter = new ExportFilter(name, MyGuid) { IsDateTimeSplit = true, Version = FilterVersion };
        }

        /// <summary>
        /// Appends 12 + 9 + 12 + 3 + 12 + 4 = 52 elements and returns the same filter object. A
        /// second call runs the steps again on that same object rather than building a new one.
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

        private void BuildActiveEnergy()
        {
            FilterElement filterElement;

            // Energy uses only the 10-minute interval, whereas the power and current steps each
            // add three intervals per phase.
            for (int phaseNum = 1; phaseNum <= 3; phaseNum++)
            {
                filterElement = new FilterElementBuilder().
                    WithQuantity(QuantityType.ActiveEnergyPositive).
                    WithIntervalType(BasicIntervalType.Interval10Min).
                    WithUnit(Unit.Absolute).
                    WithPhase(PhaseType.Line).
                    WithPhaseNo(phaseNum).
                    Build();
                _eFilter.AddFilterElement(filterElement);
            }

            // The system-wide total uses PhaseType.SystemPhase with phase number 0.
            filterElement = new FilterElementBuilder().
                WithQuantity(QuantityType.ActiveEnergyPositive).
                WithIntervalType(BasicIntervalType.Interval10Min).
                WithUnit(Unit.Absolute).
                WithPhase(PhaseType.SystemPhase).
                WithPhaseNo(0).
                Build();
            _eFilter.AddFilterElement(filterElement);
        }

        private void BuildActivePower()
        {
            FilterElement filterElement;

            // Within each line the intervals are appended in the order 3 s, 10 min, 150 cycles,
            // and that order carries into the filter.
            for (int phaseNum = 1; phaseNum <= 3; phaseNum++)
            {
                filterElement = new FilterElementBuilder().
                    WithQuantity(QuantityType.ActivePower).
                    WithIntervalType(BasicIntervalType.Interval3s).
                    WithUnit(Unit.Absolute).
                    WithPhase(PhaseType.Line).
                    WithPhaseNo(phaseNum).
                    Build();
                _eFilter.AddFilterElement(filterElement);

                filterElement = new FilterElementBuilder().
                    WithQuantity(QuantityType.ActivePower).
                    WithIntervalType(BasicIntervalType.Interval10Min).
                    WithUnit(Unit.Absolute).
                    WithPhase(PhaseType.Line).
                    WithPhaseNo(phaseNum).
                    Build();
                _eFilter.AddFilterElement(filterElement);

                filterElement = new FilterElementBuilder().
                    WithQuantity(QuantityType.ActivePower).
                    WithIntervalType(BasicIntervalType.Interval150Cycles).
                    WithUnit(Unit.Absolute).
                    WithPhase(PhaseType.Line).
                    WithPhaseNo(phaseNum).
                    Build();
                _eFilter.AddFilterElement(filterElement);
            }

            // The system elements repeat the three per-line intervals, using SystemPhase and phase
            // number 0.
            filterElement = new FilterElementBuilder().
                WithQuantity(QuantityType.ActivePower).
                WithIntervalType(BasicIntervalType.Interval3s).
                WithUnit(Unit.Absolute).
                WithPhase(PhaseType.SystemPhase).
                WithPhaseNo(0).
                Build();
            _eFilter.AddFilterElement(filterElement);

            filterElement = new FilterElementBuilder().
                WithQuantity(QuantityType.ActivePower).
                WithIntervalType(BasicIntervalType.Interval10Min).
                WithUnit(Unit.Absolute).
                WithPhase(PhaseType.SystemPhase).
                WithPhaseNo(0).
                Build();
            _eFilter.AddFilterElement(filterElement);

            filterElement = new FilterElementBuilder().
                WithQuantity(QuantityType.ActivePower).
                WithIntervalType(BasicIntervalType.Interval150Cycles).
                WithUnit(Unit.Absolute).
                WithPhase(PhaseType.SystemPhase).
                WithPhaseNo(0).
                Build();
            _eFilter.AddFilterElement(filterElement);
        }

        /// <summary>
        /// Adds three frequency elements, all system-wide, at 3 s, 1 min and 150 cycles. Frequency
        /// takes a 1-minute interval where every other step here uses 10 minutes.
        /// </summary>
        private void BuildFrequency()
        {
            FilterElement filterElement;

            filterElement = new FilterElementBuilder().
                WithQuantity(QuantityType.Frequency).
                WithIntervalType(BasicIntervalType.Interval3s).
                WithUnit(Unit.Absolute).
                WithPhase(PhaseType.SystemPhase).
                WithPhaseNo(0).
                Build();
            _eFilter.AddFilterElement(filterElement);

            filterElement = new FilterElementBuilder().
                WithQuantity(QuantityType.Frequency).
                WithIntervalType(BasicIntervalType.Interval1Min).
                WithUnit(Unit.Absolute).
                WithPhase(PhaseType.SystemPhase).
                WithPhaseNo(0).
                Build();
            _eFilter.AddFilterElement(filterElement);

            filterElement = new FilterElementBuilder().
                WithQuantity(QuantityType.Frequency).
                WithIntervalType(BasicIntervalType.Interval150Cycles).
                WithUnit(Unit.Absolute).
                WithPhase(PhaseType.SystemPhase).
                WithPhaseNo(0).
                Build();
            _eFilter.AddFilterElement(filterElement);
        }

        private void BuildCurrents()
        {
            FilterElement filterElement;

            for (int phaseNum = 1; phaseNum <= 3; phaseNum++)
            {
                filterElement = new FilterElementBuilder().
                    WithQuantity(QuantityType.CurrentRMS).
                    WithIntervalType(BasicIntervalType.Interval3s).
                    WithUnit(Unit.Absolute).
                    WithPhase(PhaseType.Line).
                    WithPhaseNo(phaseNum).
                    Build();
                _eFilter.AddFilterElement(filterElement);

                filterElement = new FilterElementBuilder().
                    WithQuantity(QuantityType.CurrentRMS).
                    WithIntervalType(BasicIntervalType.Interval10Min).
                    WithUnit(Unit.Absolute).
                    WithPhase(PhaseType.Line).
                    WithPhaseNo(phaseNum).
                    Build();
                _eFilter.AddFilterElement(filterElement);

                filterElement = new FilterElementBuilder().
                    WithQuantity(QuantityType.CurrentRMS).
                    WithIntervalType(BasicIntervalType.Interval150Cycles).
                    WithUnit(Unit.Absolute).
                    WithPhase(PhaseType.Line).
                    WithPhaseNo(phaseNum).
                    Build();
                _eFilter.AddFilterElement(filterElement);
            }

            // The last three current elements keep PhaseType.Line but use phase number 0. Power
            // and energy instead switch to SystemPhase for their phase-0 entries.
            filterElement = new FilterElementBuilder().
                WithQuantity(QuantityType.CurrentRMS).
                WithIntervalType(BasicIntervalType.Interval3s).
                WithUnit(Unit.Absolute).
                WithPhase(PhaseType.Line).
                WithPhaseNo(0).
                Build();
            _eFilter.AddFilterElement(filterElement);

            filterElement = new FilterElementBuilder().
                WithQuantity(QuantityType.CurrentRMS).
                WithIntervalType(BasicIntervalType.Interval10Min).
                WithUnit(Unit.Absolute).
                WithPhase(PhaseType.Line).
                WithPhaseNo(0).
                Build();
            _eFilter.AddFilterElement(filterElement);

            filterElement = new FilterElementBuilder().
                WithQuantity(QuantityType.CurrentRMS).
                WithIntervalType(BasicIntervalType.Interval150Cycles).
                WithUnit(Unit.Absolute).
                WithPhase(PhaseType.Line).
                WithPhaseNo(0).
                Build();
            _eFilter.AddFilterElement(filterElement);
        }

        /// <summary>
        /// Adds nine RMS voltage elements for line-to-line pairs 1 to 3 at 3 s, 10 min and 150
        /// cycles. Unlike the phase voltage and current steps, it adds no phase-0 entry.
        /// </summary>
        private void BuildLineVoltages()
        {
            for (int phaseNum = 1; phaseNum <= 3; phaseNum++)
            {
                FilterElement filterElement = new FilterElementBuilder().
                    WithQuantity(QuantityType.RMS).
                    WithIntervalType(BasicIntervalType.Interval3s).
                    WithUnit(Unit.Absolute).
                    WithPhase(PhaseType.LineLine).
                    WithPhaseNo(phaseNum).
                    Build();
                _eFilter.AddFilterElement(filterElement);

                filterElement = new FilterElementBuilder().
                    WithQuantity(QuantityType.RMS).
                    WithIntervalType(BasicIntervalType.Interval10Min).
                    WithUnit(Unit.Absolute).
                    WithPhase(PhaseType.LineLine).
                    WithPhaseNo(phaseNum).
                    Build();
                _eFilter.AddFilterElement(filterElement);

                filterElement = new FilterElementBuilder().
                    WithQuantity(QuantityType.RMS).
                    WithIntervalType(BasicIntervalType.Interval150Cycles).
                    WithUnit(Unit.Absolute).
                    WithPhase(PhaseType.LineLine).
                    WithPhaseNo(phaseNum).
                    Build();
                _eFilter.AddFilterElement(filterElement);
            }
        }

        private void BuildPhaseVoltages()
        {
            FilterElement filterElement;

            // Each line gets three elements in the order 3 s, 10 min, 150 cycles, giving nine
            // elements across the loop.
            for (int phaseNum = 1; phaseNum <= 3; phaseNum++)
            {
                filterElement = new FilterElementBuilder().
                    WithQuantity(QuantityType.RMS).
                    WithIntervalType(BasicIntervalType.Interval3s).
                    WithUnit(Unit.Absolute).
                    WithPhase(PhaseType.Line).
                    WithPhaseNo(phaseNum).
                    Build();
                _eFilter.AddFilterElement(filterElement);

                filterElement = new FilterElementBuilder().
                    WithQuantity(QuantityType.RMS).
                    WithIntervalType(BasicIntervalType.Interval10Min).
                    WithUnit(Unit.Absolute).
                    WithPhase(PhaseType.Line).
                    WithPhaseNo(phaseNum).
                    Build();
                _eFilter.AddFilterElement(filterElement);

                filterElement = new FilterElementBuilder().
                    WithQuantity(QuantityType.RMS).
                    WithIntervalType(BasicIntervalType.Interval150Cycles).
                    WithUnit(Unit.Absolute).
                    WithPhase(PhaseType.Line).
                    WithPhaseNo(phaseNum).
                    Build();
                _eFilter.AddFilterElement(filterElement);
            }

            // Like the current step, the phase-0 entries keep PhaseType.Line rather than
            // SystemPhase.
            filterElement = new FilterElementBuilder().
                WithQuantity(QuantityType.RMS).
                WithIntervalType(BasicIntervalType.Interval3s).
                WithUnit(Unit.Absolute).
                WithPhase(PhaseType.Line).
                WithPhaseNo(0).
                Build();
            _eFilter.AddFilterElement(filterElement);

            filterElement = new FilterElementBuilder().
                WithQuantity(QuantityType.RMS).
                WithIntervalType(BasicIntervalType.Interval10Min).
                WithUnit(Unit.Absolute).
                WithPhase(PhaseType.Line).
                WithPhaseNo(0).
                Build();
            _eFilter.AddFilterElement(filterElement);

            filterElement = new FilterElementBuilder().
                WithQuantity(QuantityType.RMS).
                WithIntervalType(BasicIntervalType.Interval150Cycles).
                WithUnit(Unit.Absolute).
                WithPhase(PhaseType.Line).
                WithPhaseNo(0).
                Build();
            _eFilter.AddFilterElement(filterElement);
        }

    }
}
