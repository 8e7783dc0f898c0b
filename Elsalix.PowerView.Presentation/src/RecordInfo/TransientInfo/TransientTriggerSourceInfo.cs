/*
 * Describes the transient trigger for non-XT records whose firmware the factory treats as current.
 * The constructor copies the trigger source, channel and value out of the record. The channel's
 * enum name is what the parser turns into both the condition text and the unit of the trigger
 * value. MANUAL and DVRMS sources hide both the channel row and the value row.
 */
using System;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation.RecordInfo.Interfaces;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.PV;

namespace Elsalix.PowerView.Presentation.RecordInfo.TransientInfo
{
    internal class TransientTriggerSourceInfo : ITransientTriggerSourceInfo
    {
        private readonly ITriggerParser _triggerParser;
        private readonly TransientTrigChannel _trigChannel;
        private readonly PVTriggerEnum _triggerSource;
        private readonly double _value;

        public bool ShowTriggerChannel => _triggerSource != PVTriggerEnum.MANUAL && _triggerSource != PVTriggerEnum.DVRMS;

        public bool ShowTriggerValue => _triggerSource != PVTriggerEnum.MANUAL && _triggerSource != PVTriggerEnum.DVRMS;

        public string GetMaximumTriggerValue()
        {
            // The factory pairs this class only with TransientRecordInfo, never with
            // TransientRecordInfoXt, which is the class shown calling this method.
            throw new NotSupportedException();
        }

        public TransientTriggerSourceInfo(PQRecordProperties pqDataProperties, ITriggerParser triggerParser)
        {
            // The raw channel number is cast to TransientTrigChannel, and its enum name is the key
            // passed to the parser in both GetTriggerChannel and GetTriggerValue.
            _trigChannel = (TransientTrigChannel) pqDataProperties.AdvancedProperties.TriggerChannel;
            _triggerSource = pqDataProperties.AdvancedProperties.TriggerSourcePV;
            _value = pqDataProperties.AdvancedProperties.TriggerValue;
            _triggerParser = triggerParser;
        }

        /// <summary>
        /// showPhaseNo is ignored here.
        /// </summary>
        public string GetTriggerSource(bool showPhaseNo)
        {
            if (_triggerSource == PVTriggerEnum.MANUAL)
            {
                return Localization.NotAvailable;
            }
            return GetTriggerSource();
        }

        public string GetTriggerChannel(bool showPhaseNo)
        {
            if (_trigChannel == TransientTrigChannel.DVRMS)
            {
                return Localization.NotAvailable;
            }
            return _triggerParser.Parse(_trigChannel.ToString());
        }

        public string GetTriggerValue()
        {
            // The unit comes from the parser for the same channel name, not from the trigger
            // source.
            return Localization.GetValueWithUnit(_value, _triggerParser.GetUnit(_trigChannel.ToString()));
        }

        private string GetTriggerSource()
        {
            switch (_triggerSource)
            {
                // LEV and ENVELOPE both show "Level". Other sources look up "PVTriggerSource"
                // followed by EnumHelper's text for the source; MANUAL never gets here because the
                // public overload returns earlier.
                case PVTriggerEnum.LEV:
                case PVTriggerEnum.ENVELOPE:
                    return Localization.GetString("Level");
                default:
                    return Localization.GetString("PVTriggerSource" + EnumHelper<PVTriggerEnum>.ToString(_triggerSource));
            }
        }
    }
}
