/*
 * Builds line-to-line voltage waveforms for waveform snapshot records. Process collects the phase
 * 1 to 3 voltage measurements into an array indexed by phase number. GetLineChannels subtracts
 * them sample by sample, and the three resulting Line channels are added to the record.
 */
using System.Collections.Generic;

using Elsalix.PowerView.Common;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    internal class BaseLineValues : IPostProcessing
    {
        /// <summary>
        /// Expects slots 1 to 3 to be filled, with slot 0 unused. Phase 1's quantity and unit info
        /// serve as the template for all three outputs, and l2 and l3 must hold at least as many
        /// samples as l1.
        /// </summary>
        protected virtual List<PQChannel> GetLineChannels(PQMeasurement[] pqRecordVoltageChannel)
        {
            var quantityInfoTemplate = pqRecordVoltageChannel[1].ParentChannel.QuantityInfo.SetPhaseType(PhaseType.Line);
            var unitInfoTemplate = pqRecordVoltageChannel[1].UnitInfo;
            var l1 = pqRecordVoltageChannel[1].AsArray;
            var l2 = pqRecordVoltageChannel[2].AsArray;
            var l3 = pqRecordVoltageChannel[3].AsArray;
            int length = l1.Length;

            float[] l1l2 = new float[length];
            float[] l2l3 = new float[length];
            float[] l3l1 = new float[length];

            for (int i = 0; i < length; i++)
            {
                l1l2[i] = l1[i] - l2[i];
                l2l3[i] = l2[i] - l3[i];
                l3l1[i] = l3[i] - l1[i];
            }

            List<PQChannel> chans = new List<PQChannel>(3);
            // Phase number 1 is L1 - L2, 2 is L2 - L3 and 3 is L3 - L1.
            chans.Add(new PQChannel(quantityInfoTemplate.SetPhaseNumber(1), new PQMeasurement(IntervalType.Normal, unitInfoTemplate, l1l2)));
            chans.Add(new PQChannel(quantityInfoTemplate.SetPhaseNumber(2), new PQMeasurement(IntervalType.Normal, unitInfoTemplate, l2l3)));
            chans.Add(new PQChannel(quantityInfoTemplate.SetPhaseNumber(3), new PQMeasurement(IntervalType.Normal, unitInfoTemplate, l3l1)));

            return chans;
        }

        public void Process(PQDataSingleRecord pqDataSingleRecord)
        {
            Log.DebugWriteLine(this, "Calculating line values");

            if (!pqDataSingleRecord.IsRecordWaveformSnapshot)
            {
                return;
            }

            PQMeasurement[] voltageChannels = new PQMeasurement[4];
            pqDataSingleRecord.PQRecord
                .GetMeasurements(QuantityType.Voltage, PhaseType.Phase)
                .ExecuteForAll(meas => voltageChannels[meas.ParentChannel.QuantityInfo.PhaseNumber] = meas);

            // Each phase is looked up again and its first measurement replaces the slot; if any of
            // phases 1 to 3 has none, no line channels are added.
            for (int i = 1; i < 4; i++)
            {
                var measList = pqDataSingleRecord.PQRecord.GetMeasurements(QuantityType.Voltage, PhaseType.Phase, i);
                if (measList.Count == 0)
                {
                    return;
                }
                voltageChannels[i] = measList[0];
            }

            GetLineChannels(voltageChannels).ForEach(pqChan => pqDataSingleRecord.PQRecord.AddChannel(pqChan));
        }
    }
}
