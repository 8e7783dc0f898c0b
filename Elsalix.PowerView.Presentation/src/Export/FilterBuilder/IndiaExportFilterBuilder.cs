/*
 * Builds the India report's export filter as one fixed list of FilterElements. The constructor
 * creates a single ExportFilter carrying the given name, the fixed GUID and FilterVersion.
 * BuildFilter then adds elements to it block by block, each from a fresh FilterElementBuilder
 * chain that sets quantity, interval type, unit, phase type, phase number and, for the harmonic
 * blocks, an order. Counting the loops, one BuildFilter call makes 1181 AddFilterElement calls: 81
 * for the per-phase quantities, 700 harmonics and 400 interharmonics. The constructor must run
 * first, and because the filter is never reset, a second BuildFilter call adds the whole list
 * again.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.Export.FilterBuilder
{
    /// <summary>
    /// Builds the fixed export filter for the India report: one FilterElement for each quantity,
    /// interval type, unit, phase and harmonic order combination that gets exported.
    /// </summary>
    class IndiaExportFilterBuilder : IExportFilterBuilder
    {
        /// <summary>
        /// A single filter instance is created in the constructor and filled by BuildFilter, so
        /// every BuildFilter call adds its elements to the same filter again.
        /// </summary>
        private readonly ExportFilter _eFilter;
        /// <summary>
        /// The fixed GUID is the identity this filter is created with; changing it makes the filter
        /// a different one from any that already carry this GUID.
        /// </summary>
        public Guid MyGuid { get; } = new Guid("B052EC13-766E-43CE-8537-E35DA6502096");
        /// <summary>
        /// Copied into ExportFilter.Version when the filter is constructed; keep it in step with
        /// any change to the element list below.
        /// </summary>
        public int FilterVersion { get; } = 6;

        /// <summary>
        /// Unlike the Evmeno builder, this constructor has no default for name, so every caller
        /// must supply one, and it is passed to ExportFilter as given. The class has no access
        /// modifier, so it is internal to its assembly.
        /// </summary>
        public IndiaExportFilterBuilder(string name)
        {
            // The object initializer sets Version after the ExportFilter constructor returns.
            // FilterVersion already holds 6 by then, because auto-property initializers run before
            // the constructor body.
            _eFilter = new ExportFilter(name, MyGuid)
            {
                Version = this.FilterVersion
            };
        }

        /// <summary>
        /// Adds every element in a fixed order (power, reactive power, dips, power factor, current,
        /// voltage, frequency, THD, unbalance, demand THD, flicker, deviation, harmonics,
        /// interharmonics) and returns the shared filter instance.
        /// </summary>
        public ExportFilter BuildFilter()
        {
            // One variable is reused for every element. Each assignment comes from a new
            // FilterElementBuilder, so no setting from one element carries into the next.
            FilterElement fElement;


            #region Power
            //Power P
            for (int i = 0; i <= 3; i++)
            {
                // Phase numbers 0 to 3 give four single-phase elements; the phase-to-phase loop
                // that follows starts at 1, so phase 0 appears only for Single.
                fElement = new FilterElementBuilder().WithQuantity(QuantityType.ActivePower)
                    .WithIntervalType(BasicIntervalType.Avg)
                    .WithUnit(Unit.Volts).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                // Within each block the loop order fixes where elements land: here phase numbers
                // 0, 1, 2 and 3 are added in that order, before any PhaseType.Line element.
                _eFilter.AddFilterElement(fElement);
            }
            // PhaseType.Line elements use phase numbers 1..3 only, so active power ends with 4 + 3
            // = 7 elements.
            for (int i = 1; i <= 3; i++)
            {
                fElement = new FilterElementBuilder().WithQuantity(QuantityType.ActivePower)
                    .WithIntervalType(BasicIntervalType.Avg)
                    .WithUnit(Unit.Volts).WithPhase(PhaseType.Line).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fElement);
            }

            #endregion Power
            #region ReactivePower  
            // Reactive power has no PhaseType.Line loop, only phase numbers 0..3 under
            // PhaseType.Phase, which gives 4 elements.
            for (int i = 0; i <= 3; i++)
            {
                fElement = new FilterElementBuilder().WithQuantity(QuantityType.ReactivePower)
                    .WithIntervalType(BasicIntervalType.Avg)
                    .WithUnit(Unit.Volts).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fElement);
            }
            #endregion ReactivePower
            #region VoltageDip
            // Dips are taken as Max and are added for both V and A, each with Single phases 0..3
            // and PhaseToPhase 1..3, which makes 14 dip elements.
            for (int i = 0; i <= 3; i++)
            {
                // The dip elements are the first in this method built with BasicIntervalType.Max
                // instead of Avg; the Current block is the only other one that uses Max.
                fElement = new FilterElementBuilder().WithQuantity(QuantityType.VoltageDip)
                    .WithIntervalType(BasicIntervalType.Max)
                    .WithUnit(Unit.Volts).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fElement);
            }
            for (int i = 1; i <= 3; i++)
            {
                fElement = new FilterElementBuilder().WithQuantity(QuantityType.VoltageDip)
                    .WithIntervalType(BasicIntervalType.Max)
                    .WithUnit(Unit.Volts).WithPhase(PhaseType.Line).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fElement);
            }
            for (int i = 0; i <= 3; i++)
            {
                // The quantity stays VoltageDip in these Amps loops, so the two dip groups differ
                // only in their unit setting.
                fElement = new FilterElementBuilder().WithQuantity(QuantityType.VoltageDip)
                    .WithIntervalType(BasicIntervalType.Max)
                    .WithUnit(Unit.Amps).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fElement);
            }
            for (int i = 1; i <= 3; i++)
            {
                fElement = new FilterElementBuilder().WithQuantity(QuantityType.VoltageDip)
                    .WithIntervalType(BasicIntervalType.Max)
                    .WithUnit(Unit.Amps).WithPhase(PhaseType.Line).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fElement);
            }

            #endregion VoltageDip
            #region PowerFactor λ
            // PF λ
            for (int i = 0; i <= 3; i++)
            {
                // Power factor is added once with Unit.Volts and once with Unit.Amps, each for phases
                // 0..3.
                fElement = new FilterElementBuilder().WithQuantity(QuantityType.PowerFactor)
                    .WithIntervalType(BasicIntervalType.Avg)
                    .WithUnit(Unit.Volts).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fElement);
            }
            // This loop matches the previous one in quantity, interval, phase type and phase
            // numbers; only Unit.Amps differs. Each phase number 0..3 therefore gets two power
            // factor elements, 8 in all.
            for (int i = 0; i <= 3; i++)
            {
                fElement = new FilterElementBuilder().WithQuantity(QuantityType.PowerFactor)
                    .WithIntervalType(BasicIntervalType.Avg)
                    .WithUnit(Unit.Amps).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fElement);
            }
            #endregion PowerFactor λ
            #region Current
            // Current is taken as Max, not Avg, with Unit.Amps over phase numbers 0..3, which
            // gives four elements.
            for (int i = 0; i <= 3; i++)
            {
                fElement = new FilterElementBuilder().WithQuantity(QuantityType.Current)
                    .WithIntervalType(BasicIntervalType.Max)
                    .WithUnit(Unit.Amps).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fElement);
            }
            #endregion Current
            #region Voltage
            // Voltage uses Avg, Unit.Volts and PhaseType.Phase over phase numbers 0..3, and adds
            // four elements, just as the Current block does.
            for (int i = 0; i <= 3; i++)
            {
                fElement = new FilterElementBuilder().WithQuantity(QuantityType.Voltage)
                    .WithIntervalType(BasicIntervalType.Avg)
                    .WithUnit(Unit.Volts).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fElement);
            }
            #endregion Voltage
            #region Frequency
            // Frequency elements carry Unit.Volts and are built with the same settings as the
            // Voltage block, apart from the quantity.
            for (int i = 0; i <= 3; i++)
            {
                fElement = new FilterElementBuilder().WithQuantity(QuantityType.Frequency)
                    .WithIntervalType(BasicIntervalType.Avg)
                    .WithUnit(Unit.Volts).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fElement);
            }
            #endregion Frequency
            #region Voltage Total Harmonic Distortion
            // Each of the following quantity groups uses Single phases 1..3 plus one Multi element
            // at phase number 0, which makes four elements per quantity.
            for (int i = 1; i <= 3; i++)
            {
                fElement = new FilterElementBuilder().WithQuantity(QuantityType.VoltageTHD)
                    .WithIntervalType(BasicIntervalType.Avg)
                    .WithUnit(Unit.Volts).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fElement);
            }
            // The aggregate element uses PhaseType.Totals with phase number 0. It comes directly
            // after its three phase elements and before the next quantity starts.
            fElement = new FilterElementBuilder().WithQuantity(QuantityType.VoltageTHD)
                .WithIntervalType(BasicIntervalType.Avg)
                .WithUnit(Unit.Volts).WithPhase(PhaseType.Totals).WithPhaseNo(0).Build();
            _eFilter.AddFilterElement(fElement);
            #endregion Voltage Total Harmonic Distortion
            #region Current Total Harmonic Distortion
            for (int i = 1; i <= 3; i++)
            {
                // CurrentTHD elements are built with Unit.Volts, the same unit as the VoltageTHD
                // block, so only the quantity tells the two groups apart.
                fElement = new FilterElementBuilder().WithQuantity(QuantityType.CurrentTHD)
                    .WithIntervalType(BasicIntervalType.Avg)
                    .WithUnit(Unit.Volts).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fElement);
            }
            fElement = new FilterElementBuilder().WithQuantity(QuantityType.CurrentTHD)
                .WithIntervalType(BasicIntervalType.Avg)
                .WithUnit(Unit.Volts).WithPhase(PhaseType.Totals).WithPhaseNo(0).Build();
            _eFilter.AddFilterElement(fElement);
            #endregion Current Total Harmonic Distortion
            #region Voltage Unbalance
            for (int i = 1; i <= 3; i++)
            {
                fElement = new FilterElementBuilder().WithQuantity(QuantityType.VoltageUnsymmetry)
                    .WithIntervalType(BasicIntervalType.Avg)
                    .WithUnit(Unit.Volts).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fElement);
            }
            fElement = new FilterElementBuilder().WithQuantity(QuantityType.VoltageUnsymmetry)
                .WithIntervalType(BasicIntervalType.Avg)
                .WithUnit(Unit.Volts).WithPhase(PhaseType.Totals).WithPhaseNo(0).Build();
            _eFilter.AddFilterElement(fElement);
            #endregion Voltage Unbalance
            #region Voltage Demand Total Harmonic Distortion
            for (int i = 1; i <= 3; i++)
            {
                // The demand THD blocks for voltage and current both use Unit.Volts, as the THD
                // blocks above do.
                fElement = new FilterElementBuilder().WithQuantity(QuantityType.VoltageDemandThd)
                    .WithIntervalType(BasicIntervalType.Avg)
                    .WithUnit(Unit.Volts).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fElement);
            }
            fElement = new FilterElementBuilder().WithQuantity(QuantityType.VoltageDemandThd)
                .WithIntervalType(BasicIntervalType.Avg)
                .WithUnit(Unit.Volts).WithPhase(PhaseType.Totals).WithPhaseNo(0).Build();
            _eFilter.AddFilterElement(fElement);
            #endregion Voltage Demand Total Harmonic Distortion
            #region Current Demand Total Harmonic Distortion
            for (int i = 1; i <= 3; i++)
            {
                fElement = new FilterElementBuilder().WithQuantity(QuantityType.CurrentDemandThd)
                    .WithIntervalType(BasicIntervalType.Avg)
                    .WithUnit(Unit.Volts).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fElement);
            }
            fElement = new FilterElementBuilder().WithQuantity(QuantityType.CurrentDemandThd)
                .WithIntervalType(BasicIntervalType.Avg)
                .WithUnit(Unit.Volts).WithPhase(PhaseType.Totals).WithPhaseNo(0).Build();
            _eFilter.AddFilterElement(fElement);
            #endregion Current Demand Total Harmonic Distortion
            #region Flicker
            for (int i = 1; i <= 3; i++)
            {
                fElement = new FilterElementBuilder().WithQuantity(QuantityType.FlickerPLT)
                    .WithIntervalType(BasicIntervalType.Avg)
                    .WithUnit(Unit.Volts).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fElement);
            }
            // Plt's Totals element sits between its own phase elements and the Pst block, so each
            // flicker quantity forms a run of four consecutive elements.
            fElement = new FilterElementBuilder().WithQuantity(QuantityType.FlickerPLT)
                .WithIntervalType(BasicIntervalType.Avg)
                .WithUnit(Unit.Volts).WithPhase(PhaseType.Totals).WithPhaseNo(0).Build();
            _eFilter.AddFilterElement(fElement);
            // Plt and Pst use the same layout: three single phases plus one Multi element.
            for (int i = 1; i <= 3; i++)
            {
                fElement = new FilterElementBuilder().WithQuantity(QuantityType.FlickerPST)
                    .WithIntervalType(BasicIntervalType.Avg)
                    .WithUnit(Unit.Volts).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fElement);
            }
            fElement = new FilterElementBuilder().WithQuantity(QuantityType.FlickerPST)
                .WithIntervalType(BasicIntervalType.Avg)
                .WithUnit(Unit.Volts).WithPhase(PhaseType.Totals).WithPhaseNo(0).Build();
            _eFilter.AddFilterElement(fElement);
            #endregion Flicker
            #region Voltage Deviation
            for (int i = 1; i <= 3; i++)
            {
                // Undershoot and overshoot each form a run of three phase elements followed by a
                // Totals element, so this region adds 8 elements and brings the per-phase total to
                // 81.
                fElement = new FilterElementBuilder().WithQuantity(QuantityType.VoltageUndershoot)
                    .WithIntervalType(BasicIntervalType.Avg)
                    .WithUnit(Unit.Volts).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fElement);
            }
            fElement = new FilterElementBuilder().WithQuantity(QuantityType.VoltageUndershoot)
                .WithIntervalType(BasicIntervalType.Avg)
                .WithUnit(Unit.Volts).WithPhase(PhaseType.Totals).WithPhaseNo(0).Build();
            _eFilter.AddFilterElement(fElement);
            for (int i = 1; i <= 3; i++)
            {
                fElement = new FilterElementBuilder().WithQuantity(QuantityType.VoltageOvershoot)
                    .WithIntervalType(BasicIntervalType.Avg)
                    .WithUnit(Unit.Volts).WithPhase(PhaseType.Phase).WithPhaseNo(i).Build();
                _eFilter.AddFilterElement(fElement);
            }
            fElement = new FilterElementBuilder().WithQuantity(QuantityType.VoltageOvershoot)
                .WithIntervalType(BasicIntervalType.Avg)
                .WithUnit(Unit.Volts).WithPhase(PhaseType.Totals).WithPhaseNo(0).Build();
            _eFilter.AddFilterElement(fElement);
            #endregion Voltage Deviation
            #region Harmonics
            // Harmonic orders run from 1 to 50 here. The Evmeno filter also starts at order 0,
            // so the two exports differ in their lowest order.
            for (int phase = 1; phase <= 3; phase++)
            {
                // Each phase adds 50 elements, so the PhaseToPhase V block adds 3 × 50 = 150
                // elements and the A block adds another 150.
                for (int i = 1; i <= 50; i++)
                {
                    // In these harmonic loops the outer variable is the phase number and i is the
                    // harmonic order. This is the reverse of the loops further down, where i is
                    // the phase number and j the order.
                    fElement = new FilterElementBuilder().WithQuantity(QuantityType.Harmonics)
                        .WithIntervalType(BasicIntervalType.Avg)
                        .WithUnit(Unit.Volts)
                        .WithPhase(PhaseType.Line)
                        .WithPhaseNo(phase)
                        .WithHarmonicNo(i)
                        .Build();
                    _eFilter.AddFilterElement(fElement);
                }
            }
            for (int phase = 1; phase <= 3; phase++)
            {
                for (int i = 1; i <= 50; i++)
                {
                    // This is the same 150-element PhaseType.Line sweep with Unit.Amps. Every
                    // Volts order for phases 1..3 is added before any Amps order.
                    fElement = new FilterElementBuilder().WithQuantity(QuantityType.Harmonics)
                        .WithIntervalType(BasicIntervalType.Avg)
                        .WithUnit(Unit.Amps)
                        .WithPhase(PhaseType.Line)
                        .WithPhaseNo(phase)
                        .WithHarmonicNo(i)
                        .Build();
                    _eFilter.AddFilterElement(fElement);
                }
            }
            // Single-phase harmonics include phase number 0, which gives 4 × 50 = 200 elements per
            // unit.
            for (int i = 0; i <= 3; i++)
            {
                for (int j = 1; j <= 50; j++)
                {
                    // PhaseType.Phase harmonics start at phase number 0, unlike the PhaseType.Line
                    // blocks above. Phase 0 orders 1..50 come first and then phase 1, so phase 3,
                    // order 50 is the last Volts element.
                    fElement = new FilterElementBuilder().WithQuantity(QuantityType.Harmonics)
                        .WithIntervalType(BasicIntervalType.Avg)
                        .WithUnit(Unit.Volts)
                        .WithPhase(PhaseType.Phase)
                        .WithPhaseNo(i)
                        .WithHarmonicNo(j)
                        .Build();
                    _eFilter.AddFilterElement(fElement);
                }
            }
            for (int i = 0; i <= 3; i++)
            {
                for (int j = 1; j <= 50; j++)
                {
                    // After this block the harmonic region holds 150 + 150 + 200 + 200 = 700
                    // elements.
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
            #endregion Harmonics
            #region Interharmonics
            // Interharmonics use the same phase and order ranges as single-phase harmonics: 200
            // elements for V and 200 for A.
            for (int i = 0; i <= 3; i++)
            {
                for (int j = 1; j <= 50; j++)
                {
                    // Interharmonic elements reuse WithHarmonicNo for their order j, so they
                    // differ from the matching harmonic elements only in quantity.
                    fElement = new FilterElementBuilder().WithQuantity(QuantityType.InterHarmonic)
                        .WithIntervalType(BasicIntervalType.Avg)
                        .WithUnit(Unit.Volts)
                        .WithPhase(PhaseType.Phase)
                        .WithPhaseNo(i)
                        .WithHarmonicNo(j)
                        .Build();
                    _eFilter.AddFilterElement(fElement);
                }
            }
            for (int i = 0; i <= 3; i++)
            {
                for (int j = 1; j <= 50; j++)
                {
                    // This Amps block is added last, so its phase 3, order 50 element ends the
                    // 1181-element list.
                    fElement = new FilterElementBuilder().WithQuantity(QuantityType.InterHarmonic)
                        .WithIntervalType(BasicIntervalType.Avg)
                        .WithUnit(Unit.Amps)
                        .WithPhase(PhaseType.Phase)
                        .WithPhaseNo(i)
                        .WithHarmonicNo(j)
                        .Build();
                    _eFilter.AddFilterElement(fElement);
                }
            }
            #endregion Interharmonics
            // The returned object is the builder's own field, not a copy, so callers share it.
            return _eFilter;
        }


    }
}
