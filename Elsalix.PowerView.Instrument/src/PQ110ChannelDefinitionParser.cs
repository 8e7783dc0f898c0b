using System.Linq;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    /// <summary>
    /// Extends the PQ100 channel mapping with frequency channels and with the harmonic layout that
    /// depends on which channel groups were selected.
    /// </summary>
    internal class PQ110ChannelDefinitionParser : PQ100ChannelDefinitionParser
    {
        private readonly PQRecordProperties _properties;

        public PQ110ChannelDefinitionParser(PQRecordProperties properties,
                                            PQRecordSetting settings,
                                            IQuantityLookupTables lookupTables) :
            base(settings, lookupTables)
        {
            _properties = properties;
        }

        public override QuantityInfo GetPhaseQuantityInfo(int bitIndex, int phaseNo)
        {
            // Bits 12 and 13 map to frequency index 1 and 2 (bitIndex - 11); every other bit keeps
            // the PQ100 mapping.
            if (bitIndex == 12 || bitIndex == 13)
            {
                int freqNo = bitIndex - 11;
                AdditionalQuantityInfo additional =
                    new AdditionalQuantityInfo().SetFrequencyIndex(freqNo);
                return new QuantityInfo(QuantityType.Frequency, _phaseType, phaseNo, additional);
            }
            else
            {
                return base.GetPhaseQuantityInfo(bitIndex, phaseNo);
            }
        }

        /// <summary>
        /// Following code was developed based on
        /// the knowledge that PQ110 has 32 + 1 voltage
        /// harmonics descriptors for LN and 32 + 1 for LL
        /// 
        /// If that should ever change this code won't work
        ///   anymore
        /// </summary>
        public override QuantityInfo GetVoltageHarmonicQuantityInfo(int phaseNo, int harmonicNo)
        {
            const RecordSubType includeHarmLN =
                RecordSubType.RecordingLineToLineHarmonicChannels;
            const RecordSubType includeHarmLNLL = RecordSubType.Harmonics |
                                                  RecordSubType.RecordingLineToLineHarmonicChannels;

            if (_properties.OnlyVoltageHarmonicsIncludedInRecording)
            {
                // When only voltage harmonics are included in interharmonics
                //      recordings, the remote voltage descriptor order suffices
                // This is because ALL descriptors from 33 to 64 correspond
                //      to voltage-only harmonics
                return base.GetVoltageHarmonicQuantityInfo(phaseNo, harmonicNo);
            }

            // Both harmonic groups selected: harmonic numbers 1 to 32 keep the base mapping, and
            // 33 and above are line-to-line, renumbered from 1 (33 becomes LL harmonic 1).
            if ((_properties.SelectedChannelGroups & includeHarmLNLL) == includeHarmLNLL)
            {
                if (harmonicNo <= 32)
                {
                    return base.GetVoltageHarmonicQuantityInfo(phaseNo, harmonicNo);
                }
                else
                {
                    // When harmonics are recorded in L-L mode, the remote voltage
                    //      descriptor order perfectly corresponds to the voltage
                    //      harmonics descriptors when record subtype is
                    //      PN_HARMONIC. For the rest of the records (containing
                    //      voltage and current harmonics), there is an additional
                    //      55 directors for current harmonics in L-N mode.
                    // This means that for voltage harmonic measurementsee
                    //      subsequently from 33 to 65, one should treat
                    //      harmonics normally (as they would appear in harmonic
                    //      records) but for measurements 33 and below, one should
                    //      treat them as LL measurements when the recordSubType
                    //      is set to 24
                    return new QuantityInfo(QuantityType.VOLTAGE_ANGLE_HARMONIC_LL,
                                            _phaseType, phaseNo, IntervalType.THREE_SECONDS,
                                            harmonicNo - 32, false);
                }
            }
            else if ((_properties.SelectedChannelGroups & includeHarmLN) == includeHarmLN)
            {
                return new QuantityInfo(QuantityType.VOLTAGE_ANGLE_HARMONIC_LL,
                                        _phaseType, phaseNo, IntervalType.THREE_SECONDS,
                                        harmonicNo, false);
            }
            else
            {
                return base.GetVoltageHarmonicQuantityInfo(phaseNo, harmonicNo);
            }
        }

        /// <summary>
        /// Refer to the remark above when viewing GetVoltageHarmonicQuantityInfo
        /// </summary>
        public override QuantityInfo GetCurrentHarmonicQuantityInfo(int phaseNo, int harmonicNo)
        {
            const RecordSubType includeHarmLN =
                RecordSubType.RecordingLineToLineHarmonicChannels;
            const RecordSubType includeHarmLNLL = RecordSubType.Harmonics |
                                                  RecordSubType.RecordingLineToLineHarmonicChannels;

            if (_properties.OnlyVoltageHarmonicsIncludedInRecording)
            {
                // When only voltage harmonics are included in interharmonics
                //      recordings, the remote parsed descriptor order should not
                //      be used for calculating the current harmonics. This is because 
                //      all descriptors from 33 to 64 correspond to voltage-only
                //      harmonics
                return new QuantityInfo(QuantityType.VOLTAGE_ANGLE_HARMONIC_LL,
                                        _phaseType, phaseNo, IntervalType.THREE_SECONDS,
                                        harmonicNo, false);
            }

            // Same split as for voltage: 1 to 32 go to the base mapping, and 33 and above become
            // LL current harmonics numbered from 1.
            if ((_properties.SelectedChannelGroups & includeHarmLNLL) == includeHarmLNLL)
            {
                if (harmonicNo <= 32)
                {
                    return base.GetCurrentHarmonicQuantityInfo(phaseNo, harmonicNo);
                }
                else
                {
                    // When harmonics are recorded in L-L mode, the remote voltage
                    //      descriptor order perfectly corresponds to the voltage
                    //      harmonics descriptors when record subtype is
                    //      PN_HARMONIC. For the rest of the records (containing
                    //      voltage and current harmonics), there is an additional
                    //      55 directors for current harmonics in L-N mode.
                    // This means that for voltage harmonic measurementsee
                    //      subsequently from 33 to 65, one should treat
                    //      harmonics normally (as they would appear in harmonic
                    //      records) but for measurements 33 and below, one should
                    //      treat them as LL measurements when the recordSubType
                    //      is set to 24
                    return new QuantityInfo(QuantityType.CURRENT_ANGLE_HARMONIC_LL,
                                            _phaseType, phaseNo, IntervalType.THREE_SECONDS,
                                            harmonicNo - 32, false);
                }
            }
            else if ((_properties.SelectedChannelGroups & includeHarmLN) == includeHarmLN)
            {
                return new QuantityInfo(QuantityType.CURRENT_ANGLE_HARMONIC_LL,
                                        _phaseType, phaseNo, IntervalType.THREE_SECONDS,
                                        harmonicNo, false);
            }
            else
            {
                return base.GetCurrentHarmonicQuantityInfo(phaseNo, harmonicNo);
            }
        }
    }
}
