/*
 * Chooses the Inrush info builder for a record. Records from a PowerQXT instrument, or with
 * normalized instrument id 5, get InrushRecordInfoXt unless their subtype is SwellSupply. Those
 * records and all others get InrushRecordInfo, with waveform trigger info chosen by the normalized
 * file version.
 */
using Elsalix.PowerView.Presentation.RecordInfo.Interfaces;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.RecordInfo.InrushInfo
{
    internal class InrushRecordInfoFactory
    {
        public IRecordInfoGroup Get(PQRecordProperties pqProps)
        {
            if (pqProps.ActualInstrumentUsed.InstrumentModel == PVInstrument.PowerQXT ||
                pqProps.FileVersionNormalized.InstrumentId == 5)
            {
                if (pqProps.SubType != PQRecordSetting.RecordSubType.SwellSupply)
                {
                    return new InrushRecordInfoXt(pqProps);
                }
            }

            var factory = new WaveformTriggerInfoFactory();
            var info = factory.GetTriggerInfo(pqProps.FileVersionNormalized);
            return new InrushRecordInfo(pqProps, info);
        }
    }
}
