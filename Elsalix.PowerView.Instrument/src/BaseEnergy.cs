/*
 * Adds energy channels to a record by integrating the RmsAvg measurement of each power channel
 * over time. Each sample is multiplied by the seconds since the previous timestamp and divided by
 * 3600, which gives the energy for that interval only, not a running total. The new channels are
 * collected first and appended after the loop, so PQChannels is not changed while it is being
 * enumerated. Process is the IPostProcessing entry point and does nothing else.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    internal class BaseEnergy : IPostProcessing
    {
        /// <summary>
        /// Selection is by quantity category alone, so a power type that GetEnergyTypeFromPower
        /// does not map still produces a channel with QuantityType.None.
        /// </summary>
        protected virtual bool ShouldCalculateEnergy(PQChannel singleChan)
        {
            return singleChan.QuantityInfo.QuantityCategory == QuantityCategory.Power;
        }

        protected virtual QuantityType GetEnergyTypeFromPower(QuantityType powerType)
        {
            switch (powerType)
            {
                case QuantityType.ActivePowerA: return QuantityType.ActiveEnergyA;
                case QuantityType.ActivePowerB: return QuantityType.ActiveEnergyB;
                case QuantityType.ActivePowerC: return QuantityType.ActiveEnergyC;
                case QuantityType.ActivePowerAll: return QuantityType.ActiveEnergyAll;
                case QuantityType.ReactivePowerCapacitive: return QuantityType.ReactiveEnergyCAP;
                case QuantityType.ReactivePowerInductive: return QuantityType.ReactiveEnergyIND;
                case QuantityType.ReactivePowerAll: return QuantityType.ReactiveEnergyAll;
                case QuantityType.ApparentPowerAll: return QuantityType.ApparentEnergyAll;

                default: return QuantityType.None;
            }
        }

        protected virtual void CalculateEnergy(PQDataSingleRecord pqDataSingleRecord)
        {
            // Waveform snapshots and records without properties or timestamps are left unchanged,
            // and no energy channels are added.
            if (pqDataSingleRecord.IsRecordWaveformSnapshot || pqDataSingleRecord.PQRecordProperties == null
                || pqDataSingleRecord.PQTimeAxis == null || pqDataSingleRecord.PQTimeAxis.ActualDateTime == null)
            {
                return;
            }

            DateTime[] calcTimestamps = pqDataSingleRecord.PQTimeAxis.ActualDateTime;
            List<PQChannel> newChannels = new List<PQChannel>();

            foreach (var srcChannel in pqDataSingleRecord.PQRecord.PQChannels)
            {
                if (!ShouldCalculateEnergy(srcChannel))
                    continue;

                // Only the RmsAvg measurement is integrated; a channel without one, or with an
                // empty one, gets no energy channel.
                PQMeasurement avgMeasurement = srcChannel.FindMeasurement(IntervalType.RmsAvg);

                if (avgMeasurement == null || avgMeasurement.Length == 0)
                    continue;

                PQChannel energyChannel = new PQChannel(srcChannel.QuantityInfo.SetQuantityType(GetEnergyTypeFromPower(srcChannel.QuantityInfo.QuantityType)));
                float[] energyValues = new float[avgMeasurement.Length];

                // The first sample's interval runs from the record's actual start time. For
                // example, a first timestamp 600 s after start with an average of 1200 gives 1200
                // × 600 / 3600 = 200.
                TimeSpan timeDiff = calcTimestamps[0].Subtract(pqDataSingleRecord.PQRecordProperties.ActualStartTime);

                // A first timestamp at or before the start falls back to the configured interval
                // duration, read as seconds.
                if (timeDiff.TotalSeconds <= 0) //this is a snapshot-log, so lets produce energy for this interval
                {
                    timeDiff = TimeSpan.FromSeconds(pqDataSingleRecord.PQRecordProperties.ActualSettingsUsed.IntervalDuration);
                }

                energyValues[0] = (float)(avgMeasurement[0] * timeDiff.TotalSeconds / 3600f);

                // Each later sample uses the gap to the previous timestamp, so the time axis must
                // hold at least as many entries as the measurement, or indexing throws.
                for (int i = 1; i < avgMeasurement.Length; ++i)
                {
                    TimeSpan timespan = calcTimestamps[i].Subtract(calcTimestamps[i - 1]);
                    energyValues[i] = (float)(avgMeasurement[i] * timespan.TotalSeconds / 3600f);
                }

                PQMeasurement energyMeasurement = new PQMeasurement(IntervalType.RmsAvg, PQConversion.GetDefaultUnit(energyChannel.QuantityInfo.QuantityType), energyValues);
                // The power prefix is carried over, so kilo-scaled power yields kilo-scaled energy
                // rather than a converted value.
                energyMeasurement.UnitInfo = energyMeasurement.UnitInfo.SetUnitPrefix(avgMeasurement.UnitInfo.UnitPrefix);
                energyChannel.PQMeasurements.Add(energyMeasurement);
                newChannels.Add(energyChannel);
            }

            foreach (var channel in newChannels)
            {
                pqDataSingleRecord.PQRecord.PQChannels.Add(channel);
            }
        }

        public void Process(PQDataSingleRecord pqDataSingleRecord)
        {
            CalculateEnergy(pqDataSingleRecord);
        }
    }
}
