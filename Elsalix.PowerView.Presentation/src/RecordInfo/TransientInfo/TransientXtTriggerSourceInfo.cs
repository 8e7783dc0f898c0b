/*
 * Describes the transient trigger of a PowerQXT record from one TransientTriggerChannel code. The
 * code combines the line (L1, L2, L3 or N), the quantity (voltage or current) and the mode (DC
 * level or envelope). Private helpers decode it into a phase number, a quantity, a unit and the
 * matching threshold from the transient settings. The public methods combine these with the
 * appendix into labels and values. The Show flags are false for UNDEF and MANUAL_TRIG, so callers
 * that honour them skip the channel and value methods for those codes.
 */
using System;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.PV;

namespace Elsalix.PowerView.Presentation.RecordInfo.TransientInfo
{
    internal class TransientXtTriggerSourceInfo : ITransientTriggerSourceInfo
    {
        private readonly PQRecordProperties _pqProps;
        private readonly IAppendix _appendix;
        /// <summary>
        /// This channel is copied from TriggerSourcePVXt in the first constructor and passed in
        /// directly by the second; every decoding helper switches on it.
        /// </summary>
        private readonly TransientTriggerChannel _channel;

        /// <summary>
        /// Both flags use the same rule and read the record rather than _channel; with the first
        /// constructor the two hold the same code.
        /// </summary>
        public bool ShowTriggerChannel => _pqProps.AdvancedProperties.TriggerSourcePVXt != TransientTriggerChannel.UNDEF && _pqProps.AdvancedProperties.TriggerSourcePVXt != TransientTriggerChannel.MANUAL_TRIG;

        public bool ShowTriggerValue => _pqProps.AdvancedProperties.TriggerSourcePVXt != TransientTriggerChannel.UNDEF && _pqProps.AdvancedProperties.TriggerSourcePVXt != TransientTriggerChannel.MANUAL_TRIG;

        public TransientXtTriggerSourceInfo(PQRecordProperties pqProps, IAppendix appendix)
        {
            _pqProps = pqProps;
            _appendix = appendix;
            _channel = pqProps.AdvancedProperties.TriggerSourcePVXt;
        }

        /// <summary>
        /// Builds from a bare channel without record properties. GetTriggerSource and
        /// GetTriggerChannel use only the channel and the appendix, while the Show flags and both
        /// value methods read _pqProps.
        /// </summary>
        public TransientXtTriggerSourceInfo(TransientTriggerChannel channel, IAppendix appendix)
        {
            _appendix = appendix;
            _channel = channel;
        }

        public string GetMaximumTriggerValue()
        {
            // The maximum comes from TriggeredChannelMaxValue, with the unit of the channel's
            // quantity. For UNDEF the unit lookup throws, which ShowTriggerValue keeps callers
            // from reaching.
            return Localization.GetValueWithUnit(_pqProps.AdvancedProperties.TriggeredChannelMaxValue, GetUnitFromChannel());
        }

        /// <summary>
        /// DC codes map to the LEVEL text and ENV codes to the ENVELOPE text, each followed by the
        /// channel label. Voltage and current codes differ only through that label. For example,
        /// TRG_L2_IREF_ENV gives the envelope text plus the current symbol and appendix for phase
        /// 2. MANUAL_TRIG gives the manual text with no channel. UNDEF and unknown codes give "not
        /// available" without calling GetTriggerChannel, so this method does not throw for them.
        /// </summary>
        public string GetTriggerSource(bool showChannel)
        {
            string title;
            switch (_channel)
            {
                case TransientTriggerChannel.TRG_L1_UREF_DC:
                case TransientTriggerChannel.TRG_L2_UREF_DC:
                case TransientTriggerChannel.TRG_L3_UREF_DC:
                case TransientTriggerChannel.TRG_N_UREF_DC:
                    title = Localization.GetString("PVTriggerSourceLEVEL") + " " + GetTriggerChannel(showChannel);
                    break;
                case TransientTriggerChannel.TRG_L1_UREF_ENV:
                case TransientTriggerChannel.TRG_L2_UREF_ENV:
                case TransientTriggerChannel.TRG_L3_UREF_ENV:
                case TransientTriggerChannel.TRG_N_UREF_ENV:
                    title = Localization.GetString("PVTriggerSourceENVELOPE") + " " + GetTriggerChannel(showChannel);
                    break;
                case TransientTriggerChannel.TRG_L1_IREF_DC:
                case TransientTriggerChannel.TRG_L2_IREF_DC:
                case TransientTriggerChannel.TRG_L3_IREF_DC:
                case TransientTriggerChannel.TRG_N_IREF_DC:
                    title = Localization.GetString("PVTriggerSourceLEVEL") + " " + GetTriggerChannel(showChannel);
                    break;
                case TransientTriggerChannel.TRG_L1_IREF_ENV:
                case TransientTriggerChannel.TRG_L2_IREF_ENV:
                case TransientTriggerChannel.TRG_L3_IREF_ENV:
                case TransientTriggerChannel.TRG_N_IREF_ENV:
                    title = Localization.GetString("PVTriggerSourceENVELOPE") + " " + GetTriggerChannel(showChannel);
                    break;
                case TransientTriggerChannel.MANUAL_TRIG:
                    title = Localization.GetString("PVTriggerSourceMANUAL");
                    break;
                default:
                    title = Localization.NotAvailable;
                    break;
            }

            return title;
        }

        /// <summary>
        /// The label is the quantity symbol followed by the appendix for that quantity and phase.
        /// For UNDEF it throws ArgumentOutOfRangeException through GetQuantityFromChannel; for
        /// MANUAL_TRIG it passes QuantityType.None and int.MaxValue to the appendix.
        /// </summary>
        public string GetTriggerChannel(bool showPhaseNo)
        {
            return Localization.GetSymbolOnly(GetQuantityFromChannel()) +
                   _appendix.GetAppendix(GetQuantityFromChannel(), GetPhaseNumberFromChannel(), showPhaseNo);
        }

        public string GetTriggerValue()
        {
            // The threshold is formatted with its quantity's default unit; for example,
            // TRG_N_UREF_DC shows LevelUn in the voltage unit.
            return Localization.GetValueWithUnit(GetValueFromChannel(), GetUnitFromChannel());
        }

        /// <summary>
        /// N codes map to 0, the same number TransientRecordInfoXt uses for its neutral rows.
        /// UNDEF, MANUAL_TRIG and unknown codes map to int.MaxValue, outside the 0 to 3 range.
        /// </summary>
        private int GetPhaseNumberFromChannel()
        {
            switch (_channel)
            {
                case TransientTriggerChannel.TRG_L1_UREF_DC:
                case TransientTriggerChannel.TRG_L1_UREF_ENV:
                case TransientTriggerChannel.TRG_L1_IREF_DC:
                case TransientTriggerChannel.TRG_L1_IREF_ENV:
                    return 1;
                case TransientTriggerChannel.TRG_L2_UREF_DC:
                case TransientTriggerChannel.TRG_L2_UREF_ENV:
                case TransientTriggerChannel.TRG_L2_IREF_DC:
                case TransientTriggerChannel.TRG_L2_IREF_ENV:
                    return 2;
                case TransientTriggerChannel.TRG_L3_UREF_DC:
                case TransientTriggerChannel.TRG_L3_UREF_ENV:
                case TransientTriggerChannel.TRG_L3_IREF_DC:
                case TransientTriggerChannel.TRG_L3_IREF_ENV:
                    return 3;
                case TransientTriggerChannel.TRG_N_UREF_DC:
                case TransientTriggerChannel.TRG_N_UREF_ENV:
                case TransientTriggerChannel.TRG_N_IREF_DC:
                case TransientTriggerChannel.TRG_N_IREF_ENV:
                    return 0;
                case TransientTriggerChannel.UNDEF:
                case TransientTriggerChannel.MANUAL_TRIG:
                default:
                    return int.MaxValue;
            }
        }

        /// <summary>
        /// The three phases share one threshold per quantity and mode, while neutral has its own.
        /// So L1, L2 and L3 current DC all report LevelI, and N current DC reports LevelIn. Codes
        /// without a threshold give NaN rather than throwing.
        /// </summary>
        private double GetValueFromChannel()
        {
            switch (_channel)
            {
                case TransientTriggerChannel.TRG_L1_IREF_DC:
                case TransientTriggerChannel.TRG_L2_IREF_DC:
                case TransientTriggerChannel.TRG_L3_IREF_DC:
                    return _pqProps.ActualSettingsUsed.TransientSettings.LevelI;
                case TransientTriggerChannel.TRG_N_IREF_DC:
                    return _pqProps.ActualSettingsUsed.TransientSettings.LevelIn;
                case TransientTriggerChannel.TRG_L1_IREF_ENV:
                case TransientTriggerChannel.TRG_L2_IREF_ENV:
                case TransientTriggerChannel.TRG_L3_IREF_ENV:
                    return _pqProps.ActualSettingsUsed.TransientSettings.EnvI;
                case TransientTriggerChannel.TRG_N_IREF_ENV:
                    return _pqProps.ActualSettingsUsed.TransientSettings.EnvIn;
                case TransientTriggerChannel.TRG_L1_UREF_DC:
                case TransientTriggerChannel.TRG_L2_UREF_DC:
                case TransientTriggerChannel.TRG_L3_UREF_DC:
                    return _pqProps.ActualSettingsUsed.TransientSettings.LevelU;
                case TransientTriggerChannel.TRG_N_UREF_DC:
                    return _pqProps.ActualSettingsUsed.TransientSettings.LevelUn;
                case TransientTriggerChannel.TRG_L1_UREF_ENV:
                case TransientTriggerChannel.TRG_L2_UREF_ENV:
                case TransientTriggerChannel.TRG_L3_UREF_ENV:
                    return _pqProps.ActualSettingsUsed.TransientSettings.EnvU;
                case TransientTriggerChannel.TRG_N_UREF_ENV:
                    return _pqProps.ActualSettingsUsed.TransientSettings.EnvUn;
                case TransientTriggerChannel.UNDEF:
                case TransientTriggerChannel.MANUAL_TRIG:
                default:
                    return double.NaN;
            }
        }

        /// <summary>
        /// The unit follows the decoded quantity, so this throws for UNDEF just as
        /// GetQuantityFromChannel does.
        /// </summary>
        private Unit GetUnitFromChannel()
        {
            return PQConversion.GetDefaultUnit(GetQuantityFromChannel());
        }

        /// <summary>
        /// UNDEF breaks out of the switch and reaches the throw, as unknown codes do. MANUAL_TRIG
        /// maps to QuantityType.None instead of throwing.
        /// </summary>
        private QuantityType GetQuantityFromChannel()
        {
            switch (_channel)
            {
                case TransientTriggerChannel.UNDEF:
                    break;
                case TransientTriggerChannel.TRG_L1_UREF_DC:
                case TransientTriggerChannel.TRG_L2_UREF_DC:
                case TransientTriggerChannel.TRG_L3_UREF_DC:
                case TransientTriggerChannel.TRG_N_UREF_DC:
                case TransientTriggerChannel.TRG_L1_UREF_ENV:
                case TransientTriggerChannel.TRG_L2_UREF_ENV:
                case TransientTriggerChannel.TRG_L3_UREF_ENV:
                case TransientTriggerChannel.TRG_N_UREF_ENV:
                    return QuantityType.Voltage;
                case TransientTriggerChannel.TRG_L1_IREF_DC:
                case TransientTriggerChannel.TRG_L2_IREF_DC:
                case TransientTriggerChannel.TRG_L3_IREF_DC:
                case TransientTriggerChannel.TRG_N_IREF_DC:
                case TransientTriggerChannel.TRG_L1_IREF_ENV:
                case TransientTriggerChannel.TRG_L2_IREF_ENV:
                case TransientTriggerChannel.TRG_L3_IREF_ENV:
                case TransientTriggerChannel.TRG_N_IREF_ENV:
                    return QuantityType.Current;
                case TransientTriggerChannel.MANUAL_TRIG:
                    return QuantityType.None;
            }

            // The exception carries the offending channel value for UNDEF and for any code not
            // listed above.
            throw new ArgumentOutOfRangeException(nameof(_channel), _channel, null);
        }
    }
}
