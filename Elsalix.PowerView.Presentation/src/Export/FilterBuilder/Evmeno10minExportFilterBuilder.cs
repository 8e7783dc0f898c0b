/*
 * Builds one fixed export filter of quantity elements for a 10-minute report. The constructor
 * creates the ExportFilter with its name, identifier and version, and BuildFilter then fills that
 * same filter and returns it. Each element is made by a fresh FilterElementBuilder chain that sets
 * the quantity, interval type, unit, phase kind, phase number and, for harmonics, the harmonic
 * number. Elements are added in fixed groups: RMS values, flicker, voltage emergency and reactive
 * power, with per-phase entries 1 to 3 first and a phase-0 entry after them.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.Export.FilterBuilder
{
    /// <summary>
    /// Builds the fixed export filter for the Evmeno 10-minute report.
    /// </summary>
    public class Evmeno10minExportFilterBuilder : IExportFilterBuilder
    {
        /// <summary>
        /// The only filter instance this builder uses. BuildFilter adds to it and returns it, so
        /// the elements from every call build up on this one object.
        /// </summary>
        private readonly ExportFilter _eFilter;
        /// <summary>
        /// This fixed identifier goes to the ExportFilter constructor. Property initializers run
        /// before the constructor body, so MyGuid and FilterVersion already hold their values when
        /// the constructor reads them.
        /// </summary>
        public Guid MyGuid { get; } = new Guid("65972819-1B74-48C4-8AB1-1B04891B3B71");
        public int FilterVersion { get; } = 1;

        /// <summary>
        /// The name defaults to an empty string and is passed unchanged to ExportFilter together
        /// with MyGuid. The filter's Version is copied from FilterVersion, which is 1.
        /// </summary>
        public Evmeno10minExportFilterBuilder(string name="")
        {
            _eFilter = new ExportFilter(name, MyGuid)
            {
                Version = this.FilterVersion
            };
        }

        /// <summary>
        /// Makes 231 calls to AddFilterElement in a fixed order: 3 RMS, 4 dip, 153 phase harmonics,
        /// 51 phase-0 harmonics, 8 flicker, 8 over- and undershoot, and 4 reactive power. Any code
        /// that reads the filter by position depends on this order.
        /// </summary>
        public ExportFilter BuildFilter()
        {
            // This variable is reused for every element, and each Build result is added before the
            // variable is overwritten.
            FilterElement fElement;

            #region RMS values
            //RMS-D
            for (int i = 1; i <= 3; i++)
            {
                fElement = new FilterElementBuilder().WithQuantity(QuantityType.Voltage)
                    .WithIntervalType(BasicIntervalType.Avg)
                    .WithUnit(Unit.Volts).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fElement);
            }
            for (int i = 1; i <= 3; i++)
            {
                // Dip elements use Unit.Volts, Max interval and single phases 1..3; phase 0 is added
                // separately after the loop.
                fElement = new FilterElementBuilder().WithQuantity(QuantityType.VoltageDip)
                    .WithIntervalType(BasicIntervalType.Max)
                    .WithUnit(Unit.Volts).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fElement);
            }
            fElement = new FilterElementBuilder().WithQuantity(QuantityType.VoltageDip)
                    .WithIntervalType(BasicIntervalType.Max)
                    .WithUnit(Unit.Volts).WithPhase(PhaseType.Phase).WithPhaseNo(0).Build();
                _eFilter.AddFilterElement(fElement);
            //I rms
            for (int i = 1; i <= 3; i++)
            {
                // The inclusive bound gives harmonic numbers 0 to 50, so each phase gets 51
                // elements. Over phases 1 to 3 that is 3 × 51 = 153 additions.
                for (int j = 0; j <= 50; j++)
                {
                    fElement = new FilterElementBuilder().WithQuantity(QuantityType.Harmonics)
                        .WithIntervalType(BasicIntervalType.Avg)
                        .WithUnit(Unit.Amps)
                        .WithPhase(PhaseType.Phase)
                        .WithPhaseNo(i)
                        .WithHarmonicNo(j)
                        .Build();
                    _eFilter.AddFilterElement(fElement);
                }
            }
            //I rms (N)
            for (int j = 0; j <= 50; j++)
            {
                // This loop has the same 0 to 50 harmonic range as the loop above, but with phase
                // number 0, so it adds 51 more elements.
                fElement = new FilterElementBuilder().WithQuantity(QuantityType.Harmonics)
                    .WithIntervalType(BasicIntervalType.Avg)
                    .WithUnit(Unit.Amps)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(0)
                    .WithHarmonicNo(j)
                    .Build();
                _eFilter.AddFilterElement(fElement);
            }
            #endregion RMS values
            #region Flicker
            for (int i = 1; i <= 3; i++)
            {
                fElement = new FilterElementBuilder().WithQuantity(QuantityType.FlickerPLT)
                    .WithIntervalType(BasicIntervalType.Avg)
                    .WithUnit(Unit.Volts).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fElement);
            }
            for (int i = 1; i <= 3; i++)
            {
                fElement = new FilterElementBuilder().WithQuantity(QuantityType.FlickerPST)
                    .WithIntervalType(BasicIntervalType.Avg)
                    .WithUnit(Unit.Volts).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fElement);
            }
            // The totals entries use PhaseType.Totals with phase number 0 and come after all six
            // per-phase flicker elements. PLT is added before PST, just as in the per-phase loops.
            fElement = new FilterElementBuilder().WithQuantity(QuantityType.FlickerPLT)
                .WithIntervalType(BasicIntervalType.Avg)
                .WithUnit(Unit.Volts).WithPhase(PhaseType.Totals).WithPhaseNo(0).Build();
            _eFilter.AddFilterElement(fElement);
            fElement = new FilterElementBuilder().WithQuantity(QuantityType.FlickerPST)
                .WithIntervalType(BasicIntervalType.Avg)
                .WithUnit(Unit.Volts).WithPhase(PhaseType.Totals).WithPhaseNo(0).Build();
            _eFilter.AddFilterElement(fElement);

            #endregion Flicker
            #region Voltage Emergency
            for (int i = 1; i <= 3; i++)
            {
                fElement = new FilterElementBuilder().WithQuantity(QuantityType.VoltageUndershoot)
                    .WithIntervalType(BasicIntervalType.Avg)
                    .WithUnit(Unit.Volts).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fElement);
            }

            for (int i = 1; i <= 3; i++)
            {
                fElement = new FilterElementBuilder().WithQuantity(QuantityType.VoltageOvershoot)
                    .WithIntervalType(BasicIntervalType.Avg)
                    .WithUnit(Unit.Volts).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fElement);
            }
            // Like the flicker totals, the undershoot and overshoot totals use PhaseType.Totals
            // with phase 0, and undershoot comes first.
            fElement = new FilterElementBuilder().WithQuantity(QuantityType.VoltageUndershoot)
                .WithIntervalType(BasicIntervalType.Avg)
                .WithUnit(Unit.Volts).WithPhase(PhaseType.Totals).WithPhaseNo(0).Build();
            _eFilter.AddFilterElement(fElement);
            fElement = new FilterElementBuilder().WithQuantity(QuantityType.VoltageOvershoot)
                .WithIntervalType(BasicIntervalType.Avg)
                .WithUnit(Unit.Volts).WithPhase(PhaseType.Totals).WithPhaseNo(0).Build();
            _eFilter.AddFilterElement(fElement);

            #endregion Voltage Emergency
            #region Reactive Power
            for (int i = 1; i <= 3; i++)
            {
                fElement = new FilterElementBuilder().WithQuantity(QuantityType.ReactivePower)
                    .WithIntervalType(BasicIntervalType.Avg)
                    .WithUnit(Unit.Volts).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fElement);
            }
            // Phase number 0 is added after phases 1 to 3. Unlike the totals entries, it keeps
            // PhaseType.Phase.
            fElement = new FilterElementBuilder().WithQuantity(QuantityType.ReactivePower)
                    .WithIntervalType(BasicIntervalType.Avg)
                    .WithUnit(Unit.Volts).WithPhase(PhaseType.Phase).WithPhaseNo(0).Build();
            _eFilter.AddFilterElement(fElement);

            #endregion Reactive Power
            // Returns the instance created in the constructor, not a copy, so the caller and this
            // builder share the same object.
            return _eFilter;
        }


    }
}
