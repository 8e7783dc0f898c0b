/*
 * Chooses the Transient info builder and its trigger source helper for a record. PowerQXT
 * instruments get the XT builder and XT trigger source info, which share one appendix built from
 * SelectTransientNGND. Other instruments get TransientRecordInfo with either the obsolete or the
 * current trigger source info, each using a new TriggerParser.
 */
using Elsalix.PowerView.Presentation.RecordInfo.Interfaces;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.RecordInfo.TransientInfo
{
    internal class TransientRecordInfoFactory
    {
        public IRecordInfoGroup Get(PQRecordProperties pqProps)
        {
            ITransientTriggerSourceInfo triggerSourceInfo;
            if (pqProps.ActualInstrumentUsed.InstrumentModel == PVInstrument.PowerQXT)
            {
                var factory = new NGndAppendixFactory();
                // The same appendix instance goes to both the trigger source info and the record
                // info, so their channel labels agree.
                var appendix = factory.Get(pqProps.ActualSettingsUsed.SelectTransientNGND);
                triggerSourceInfo = new TransientXtTriggerSourceInfo(pqProps, appendix);
                return new TransientRecordInfoXt(pqProps, appendix, triggerSourceInfo);
            }
            else
            {
                var triggerParser = new TriggerParser();
                // && binds tighter than ||, so the obsolete variant is chosen for instrument id 1
                // with firmware below 9, or instrument id 2 with firmware below 2. For example, id
                // 1 with firmware 8 is obsolete, id 2 with firmware 2 is current, and any other id
                // is always current.
                if (pqProps.ActualInstrumentUsed.FileVersionNormalized.InstrumentId == 1 &&
                    pqProps.ActualInstrumentUsed.FileVersionNormalized.FirmwareId < 9 ||
                    pqProps.ActualInstrumentUsed.FileVersionNormalized.InstrumentId == 2 &&
                    pqProps.ActualInstrumentUsed.FileVersionNormalized.FirmwareId < 2)
                {
                    triggerSourceInfo = new TransientTriggerSourceInfoObsolete(pqProps, triggerParser);
                }
                else
                {
                    triggerSourceInfo = new TransientTriggerSourceInfo(pqProps, triggerParser);
                }
                return new TransientRecordInfo(triggerSourceInfo);
            }
        }
    }
}
