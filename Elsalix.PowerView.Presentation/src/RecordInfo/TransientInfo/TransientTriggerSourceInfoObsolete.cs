/*
 * Describes the transient trigger for non-XT records whose firmware the factory treats as older.
 * Unlike the current variant, it keeps the record and reads its properties on every call. It casts
 * the channel to TrigChannel rather than TransientTrigChannel, and it always labels the trigger
 * value in amps.
 */
using Elsalix.PowerView.Presentation.RecordInfo.Interfaces;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.PV;

namespace Elsalix.PowerView.Presentation.RecordInfo.TransientInfo
{
    internal class TransientTriggerSourceInfoObsolete : ITransientTriggerSourceInfo
    {
        private readonly PQRecordProperties _pqProps;
        private readonly ITriggerParser _triggerParser;

        public bool ShowTriggerChannel => _pqProps.AdvancedProperties.TriggerSourcePV != PVTriggerEnum.MANUAL && _pqProps.AdvancedProperties.TriggerSourcePV != PVTriggerEnum.DVRMS;

        /// <summary>
        /// The value row is shown for every source, including MANUAL and DVRMS.
        /// </summary>
        public bool ShowTriggerValue => true;

        public string GetMaximumTriggerValue()
        {
            throw new System.NotSupportedException();
        }


        public TransientTriggerSourceInfoObsolete(PQRecordProperties pqDataProperties, ITriggerParser triggerParser)
        {
            _pqProps = pqDataProperties;
            _triggerParser = triggerParser;
        }

        public string GetTriggerSource(bool showPhaseNo)
        {
            if (_pqProps.AdvancedProperties.TriggerSourcePV == PVTriggerEnum.MANUAL)
            {
                return Localization.NotAvailable;
            }

            // The source name comes from GetPVTriggerSource, the same helper InrushRecordInfo
            // uses.
            return Localization.GetPVTriggerSource(_pqProps.AdvancedProperties.TriggerSourcePV);
        }

        public string GetTriggerChannel(bool showPhaseNo)
        {
            // A DVRMS channel shows "not available"; any other channel is parsed by its
            // TrigChannel name.
            var channel = (TrigChannel)_pqProps.AdvancedProperties.TriggerChannel;
            if (channel == TrigChannel.DVRMS)
            {
                return Localization.NotAvailable;
            }

            return _triggerParser.Parse(channel.ToString());
        }

        public string GetTriggerValue()
        {
            return Localization.GetValueWithUnit(_pqProps.AdvancedProperties.TriggerValue, Unit.Amps);
        }
    }
}
