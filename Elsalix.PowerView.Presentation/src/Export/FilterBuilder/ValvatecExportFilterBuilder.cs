/*
 * Builds one predefined export filter: a fixed, ordered list of filter elements. Each element
 * names a quantity, interval type, unit, phase kind and phase number, and sometimes a harmonic
 * number. The filter is created in the constructor under a fixed Guid and version, and BuildFilter
 * fills it in one pass and returns it. It holds 182 elements: 13 single and per-phase values, then
 * 26 voltage-harmonic and 26 current-harmonic elements for each of phases 1 to 3, then 13 power
 * elements.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.Export.FilterBuilder
{
    internal class ValvatecExportFilterBuilder: IExportFilterBuilder
    {
        private readonly ExportFilter _eFilter;
        /// <summary>
        /// Fixed identifier passed to the ExportFilter; FilterVersion goes into its Version
        /// property.
        /// </summary>
        public Guid MyGuid { get; } = new Guid("2560034e-b090-45b5-80d4-5ddf21400468");
        public int FilterVersion { get; } = 3;

        public ValvatecExportFilterBuilder(string name)
        {
            // Property initializers run before the constructor body, so MyGuid and FilterVersion
            // are already set here.
            _eFilter = new ExportFilter(name, MyGuid) { Version = FilterVersion };
        }

        /// <summary>
        /// Appends to the filter made in the constructor and returns that same object, so a second
        /// call on one builder adds all 182 elements again; PredefinedExportFilters makes a new
        /// builder for each enumeration.
        /// </summary>
        public ExportFilter BuildFilter()
        {
            FilterElement tmpFElement;

            //Urms -> 1,2,3
            for (int i = 1; i <= 3; i++)
            {
                // Phase numbers 1 to 3, giving three elements, all with the Max interval.
                tmpFElement = new FilterElementBuilder()
                    .WithQuantity(QuantityType.Voltage)
                    .WithIntervalType(BasicIntervalType.Max)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(i)
                    .Build();
                _eFilter.AddFilterElement(tmpFElement);
            }

            //Irms -> 0,1,2,3
            for (int i = 0; i <= 3; i++)
            {
                // Phase numbers 0 to 3 here, giving four elements, unlike the voltage loop above.
                tmpFElement = new FilterElementBuilder()
                    .WithQuantity(QuantityType.Current)
                    .WithIntervalType(BasicIntervalType.Max)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(i)
                    .Build();
                _eFilter.AddFilterElement(tmpFElement);
            }
            // The next six elements use PhaseType.Totals with phase number 0; the first four use
            // Max, and FadLoss and RotLoss use Avg.
            tmpFElement = new FilterElementBuilder()
                .WithQuantity(QuantityType.Frequency)
                .WithIntervalType(BasicIntervalType.Max)
                .WithUnit(Unit.Volts)
                .WithPhase(PhaseType.Totals)
                .WithPhaseNo(0)
                .Build();
            _eFilter.AddFilterElement(tmpFElement);
            tmpFElement = new FilterElementBuilder()
                .WithQuantity(QuantityType.ADC_Urms12_AU)
                .WithIntervalType(BasicIntervalType.Max)
                .WithUnit(Unit.Volts)
                .WithPhase(PhaseType.Totals)
                .WithPhaseNo(0)
                .Build();
            _eFilter.AddFilterElement(tmpFElement);
            tmpFElement = new FilterElementBuilder()
                .WithQuantity(QuantityType.ADC_Urms43_AU)
                .WithIntervalType(BasicIntervalType.Max)
                .WithUnit(Unit.Volts)
                .WithPhase(PhaseType.Totals)
                .WithPhaseNo(0)
                .Build();
            _eFilter.AddFilterElement(tmpFElement);
            tmpFElement = new FilterElementBuilder()
                .WithQuantity(QuantityType.II)
                .WithIntervalType(BasicIntervalType.Max)
                .WithUnit(Unit.Volts)
                .WithPhase(PhaseType.Totals)
                .WithPhaseNo(0)
                .Build();
            _eFilter.AddFilterElement(tmpFElement);
            tmpFElement = new FilterElementBuilder()
                .WithQuantity(QuantityType.FadLoss)
                .WithIntervalType(BasicIntervalType.Avg)
                .WithUnit(Unit.Volts)
                .WithPhase(PhaseType.Totals)
                .WithPhaseNo(0)
                .Build();
            _eFilter.AddFilterElement(tmpFElement);
            tmpFElement = new FilterElementBuilder()
                .WithQuantity(QuantityType.RotLoss)
                .WithIntervalType(BasicIntervalType.Avg)
                .WithUnit(Unit.Volts)
                .WithPhase(PhaseType.Totals)
                .WithPhaseNo(0)
                .Build();
            _eFilter.AddFilterElement(tmpFElement);
            for (int phase = 1; phase <= 3; phase++)
            {
                // For each phase, one THDFund element with the Avg interval and percent unit, then
                // its 25 harmonic elements, so 26 per phase and 78 in all.
                tmpFElement = new FilterElementBuilder()
                    .WithQuantity(QuantityType.THDFund)
                    .WithIntervalType(BasicIntervalType.Avg)
                    .WithUnit(Unit.Percent)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(phase)
                    .Build();
                _eFilter.AddFilterElement(tmpFElement);

                //Uh02 - Uh25 for all phases
                for (int h = 1; h <= 25; h++)
                {
                    // Harmonic numbers 1 to 25 are passed as they are to WithHarmonicNo.
                    tmpFElement = new FilterElementBuilder()
                        .WithQuantity(QuantityType.UHarm2_25)
                        .WithIntervalType(BasicIntervalType.Max)
                        .WithUnit(Unit.Volts)
                        .WithPhase(PhaseType.Phase)
                        .WithPhaseNo(phase)
                        .WithHarmonicNo(h)
                        .Build();
                    _eFilter.AddFilterElement(tmpFElement);
                }

            }
            for (int phase = 1; phase <= 3; phase++)
            {
                // Same layout as the voltage loop above, but OtherTHD uses Max; 26 elements per
                // phase.
                tmpFElement = new FilterElementBuilder()
                    .WithQuantity(QuantityType.OtherTHD)
                    .WithIntervalType(BasicIntervalType.Max)
                    .WithUnit(Unit.Percent)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(phase)
                    .Build();
                _eFilter.AddFilterElement(tmpFElement);


                //Ih02 - Ih25 for all phases
                for (int h = 1; h <= 25; h++)
                {
                    tmpFElement = new FilterElementBuilder()
                        .WithQuantity(QuantityType.IHarm2_25)
                        .WithIntervalType(BasicIntervalType.Max)
                        .WithUnit(Unit.Volts)
                        .WithPhase(PhaseType.Phase)
                        .WithPhaseNo(phase)
                        .WithHarmonicNo(h)
                        .Build();
                    _eFilter.AddFilterElement(tmpFElement);
                }
            }
            // A single totals element with the Avg interval; each of the three loops after it adds
            // four elements for phase numbers 0 to 3, all with Max.
            tmpFElement = new FilterElementBuilder()
                .WithQuantity(QuantityType.ActivePower)
                .WithIntervalType(BasicIntervalType.Avg)
                .WithUnit(Unit.Volts)
                .WithPhase(PhaseType.Totals)
                .WithPhaseNo(0)
                .Build();
            _eFilter.AddFilterElement(tmpFElement);
            for (int phase = 0; phase <= 3; phase++)
            {
                tmpFElement = new FilterElementBuilder()
                    .WithQuantity(QuantityType.P_Fund)
                    .WithIntervalType(BasicIntervalType.Max)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(phase)
                    .Build();
                _eFilter.AddFilterElement(tmpFElement);
            }
            for (int phase = 0; phase <= 3; phase++)
            {
                tmpFElement = new FilterElementBuilder()
                    .WithQuantity(QuantityType.P_Harms)
                    .WithIntervalType(BasicIntervalType.Max)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(phase)
                    .Build();
                _eFilter.AddFilterElement(tmpFElement);
            }
            for (int phase = 0; phase <= 3; phase++)
            {
                tmpFElement = new FilterElementBuilder()
                    .WithQuantity(QuantityType.ReactivePower)
                    .WithIntervalType(BasicIntervalType.Max)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(phase)
                    .Build();
                _eFilter.AddFilterElement(tmpFElement);
            }
            // Returns the filter held by this builder, not a copy.
            return _eFilter;
        }
    }
}
