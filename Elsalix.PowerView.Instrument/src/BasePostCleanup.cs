/*
 * Removes channels after processing: Line-phase channels from waveform snapshots with Dephase
 * wiring, and signaling channels below frequency 10 from all other records.
 */
using Elsalix.PowerView.Connections;

namespace Elsalix.PowerView.Instrument
{
    internal class BasePostCleanup : IPostProcessing
    {
        protected void RemoveCalculatedLineVoltageWaveforms(PQ.PQDataSingleRecord pqDataSingleRecord)
        {
            if (!pqDataSingleRecord.IsRecordWaveformSnapshot)
            {
                return;
            }

            if (pqDataSingleRecord.PQRecordProperties.ActualSettingsUsed.WiringConfiguration == PQ.WiringConfiguration.Dephase)
            {
                // With Dephase wiring, every channel whose phase type is Line is dropped, whatever
                // its quantity.
                pqDataSingleRecord.PQRecord.RemoveChannels(qInfo => qInfo.PhaseType == PQ.PhaseType.Line);
            }
        }

        protected void RemoveInvalidSignalingChannels(PQ.PQDataSingleRecord pqDataSingleRecord)
        {
            if (pqDataSingleRecord.IsRecordWaveformSnapshot)
            {
                return;
            }

            // Only signaling channels with a frequency below 10 are dropped; other quantities are
            // kept regardless of their additional info.
            pqDataSingleRecord.PQRecord.RemoveChannels(qInfo => qInfo.QuantityType == PQ.QuantityType.Signaling && qInfo.AdditionalInfo.SignalingFrequency < 10);
        }

        public void Process(PQ.PQDataSingleRecord pqDataSingleRecord)
        {
            // The two steps act on opposite record kinds, so at most one of them removes anything
            // per call.
            RemoveCalculatedLineVoltageWaveforms(pqDataSingleRecord);
            RemoveInvalidSignalingChannels(pqDataSingleRecord);
        }
    }
}
