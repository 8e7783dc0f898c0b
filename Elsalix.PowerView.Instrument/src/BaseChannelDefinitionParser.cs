/*
 * Translates an index into the quantity lookup tables into a QuantityInfo that says which quantity
 * a channel carries and how its phase is labelled. The constructor reads the wiring configuration
 * once into _phaseType. That value then decides the labelling of phase quantities and harmonic
 * voltages, while currents keep per-phase labels. Quantities in the user category lose their phase
 * information. Every method is virtual, so subclasses can change any single mapping.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    internal class BaseChannelDefinitionParser : IChannelDefinitionParser
    {
        protected readonly PQRecordSetting _recordSettings;
        protected readonly IQuantityLookupTables _lookupTables;
        /// <summary>
        /// Set only in the constructor: Abc for one-wire wiring, Phase for any other configuration.
        /// </summary>
        protected readonly PhaseType _phaseType;

        public BaseChannelDefinitionParser(PQRecordSetting recordSettings, IQuantityLookupTables lookupTables)
        {
            _recordSettings = recordSettings;
            _lookupTables = lookupTables;
            _phaseType = recordSettings.WiringConfiguration == WiringConfiguration.OneWire ? PhaseType.Abc : PhaseType.Phase;
        }

        public virtual QuantityInfo GetTotalsQuantityInfo(int bitIndex)
        {
            // bitIndex indexes the Totals table directly, so an index outside the table throws;
            // totals never carry a phase.
            return new QuantityInfo(_lookupTables.Totals[bitIndex], PhaseType.Undefined);
        }

        public virtual QuantityInfo GetPhaseQuantityInfo(int bitIndex, int phaseNo)
        {
            QuantityType quantityType = _lookupTables.PhaseQuantity[bitIndex];
            PhaseType phaseType;

            // In Abc mode, currents stay labelled per phase and every other quantity becomes Abc;
            // in Phase mode, the per-index PhaseType table decides.
            if (_phaseType == PhaseType.Abc)
            {
                phaseType = quantityType == QuantityType.Current ? PhaseType.Phase : PhaseType.Abc;
            }
            else
            {
                phaseType = _lookupTables.PhaseType[bitIndex];
            }

            // The user category overrides the phase chosen above: the phase becomes Undefined and
            // the caller's phaseNo is replaced by 0.
            if (PQConversion.GetQuantityCategory(quantityType) == QuantityCategory.User)
            {
                phaseType = PhaseType.Undefined;
                phaseNo = 0;
            }

            return new QuantityInfo(quantityType, phaseType, phaseNo);
        }

        /// <summary>
        /// Get the quantity info for the phase-harmonic voltage defined by the
        /// parameters [phaseNo] and [harmonicNo].
        /// </summary>
        public virtual QuantityInfo GetVoltageHarmonicQuantityInfo(int phaseNo, int harmonicNo)
        {
            // Harmonic voltages follow the wiring-derived _phaseType, so one-wire records label
            // them Abc.
            return new QuantityInfo(QuantityType.H_Voltage, _phaseType, phaseNo, IntervalType.Undefined, harmonicNo);
        }

        /// <summary>
        /// Get the quantity info for the phase-harmonic curren defined by the
        /// parameters [phaseNo] and [harmonicNo].
        /// </summary>
        public virtual QuantityInfo GetCurrentHarmonicQuantityInfo(int phaseNo, int harmonicNo)
        {
            // Harmonic currents are always Phase, whatever the wiring, in line with
            // GetPhaseQuantityInfo.
            return new QuantityInfo(QuantityType.H_Current, PhaseType.Phase, phaseNo, IntervalType.Undefined, harmonicNo);
        }

    }
}
