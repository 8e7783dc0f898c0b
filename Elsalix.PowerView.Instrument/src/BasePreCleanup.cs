/*
 * Prepares a record before the later processing steps. For each sample index, a NaN in any
 * measurement of a channel spreads to all of that channel's measurements, or the whole sample is
 * zeroed for the listed quantity types. Min/avg/max features are then recomputed. After that,
 * one-wire records lose their channels, scalars and vectors for phases above 1, together with
 * frequency min/max. Process runs the NaN step before the deletion, so channels that are about to
 * be removed are still cleaned first.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    internal class BasePreCleanup : IPostProcessing
    {
        /// <summary>
        /// Types are matched without qualifier and sign; NaN samples of these types become 0 in
        /// every measurement instead of NaN.
        /// </summary>
        private static List<QuantityType> _convertNanToZero = new List<QuantityType>(new QuantityType[] { QuantityType.Voltage,
            QuantityType.Current, QuantityType.ReactivePowerINDTotal, QuantityType.ReactivePowerCAPTotal, QuantityType.TuP,
            QuantityType.InterruptionAccDuration, QuantityType.VoltageDipAccDuration, QuantityType.OverVoltageAccDuration });

        public static void CopyOneNanToAllNan(PQDataSingleRecord pqDataSingleRecord)
        {
            // Only waveform snapshots and records without properties are skipped; the one-wire
            // step below does not check for snapshots.
            if (pqDataSingleRecord.IsRecordWaveformSnapshot || pqDataSingleRecord.PQRecordProperties == null)
                return;

            foreach (PQChannel channel in pqDataSingleRecord.PQRecord.PQChannels)
            {
                bool shouldConvertNanToZero = _convertNanToZero.Contains(channel.QuantityInfo.QuantityTypeWithoutQualifierAndSign);

                if (channel.PQMeasurements.Count > 0 && channel.PQMeasurements[0].Length > 0)
                {
                    // The loop bound comes from the first measurement, so every other measurement
                    // must be at least that long. For example, Min [1, NaN] and Avg [2, 3] end as
                    // [1, NaN] and [2, NaN], or as [1, 0] and [2, 0] for Voltage.
                    for (int ind = channel.PQMeasurements[0].Length, i = 0; i < ind; ++i)
                    {
                        bool nanFound = false;

                        foreach (var measurement in channel.PQMeasurements)
                        {
                            if (float.IsNaN(measurement[i]))
                            {
                                nanFound = true;
                                break;
                            }
                        }

                        if (nanFound)
                        {
                            if (shouldConvertNanToZero)
                            {
                                foreach (var measurement in channel.PQMeasurements)
                                {
                                    measurement[i] = 0;
                                }
                            }
                            else
                            {
                                foreach (PQMeasurement measurement in channel.PQMeasurements)
                                {
                                    measurement[i] = float.NaN;
                                }
                            }
                        }
                    }

                    //recalculate 'MIN/AVG/MAX' after NaN correction
                    foreach (var measurement in channel.PQMeasurements)
                    {
                        // This runs for every channel that has data, whether or not any NaN was
                        // found.
                        measurement.CalculateFeatureValues();
                    }
                }
            }
        }

        public static void Delete1WireMeasurementSignals(PQDataSingleRecord pqDataSingleRecord)
        {
            // The record is left unchanged unless its actual settings report one-wire phase
            // wiring.
            if (pqDataSingleRecord.PQRecordProperties == null
                || pqDataSingleRecord.PQRecordProperties.ActualSettingsUsed.PhaseWiring != PhaseWiring.OneWire)
                return;

            var pqRecord = pqDataSingleRecord.PQRecord;
            // The same predicate filters channels, scalars and vectors, so all three stay
            // consistent.
            pqRecord.RemoveChannels(ShouldRemoveFrom1W);
            pqRecord.PQScalars.RemoveAll(s => ShouldRemoveFrom1W(s.QuantityInfo));
            pqRecord.PQVectors.RemoveAll(s => ShouldRemoveFrom1W(s.QuantityInfo));
        }

        /// <summary>
        /// Phase numbers 0 and 1 are kept, so phaseless totals survive; every higher phase number
        /// is removed.
        /// </summary>
        protected static bool ShouldRemoveFrom1W(QuantityInfo qInfo)
        {
            // also remove frequencies that don't work in 1W
            return (qInfo.PhaseNumber > 1
                || qInfo.QuantityTypeWithoutQualifierAndSign == QuantityType.FrequencyMax
                || qInfo.QuantityTypeWithoutQualifierAndSign == QuantityType.FrequencyMin);
        }

        public void Process(PQDataSingleRecord pqDataSingleRecord)
        {
            CopyOneNanToAllNan(pqDataSingleRecord);

            Delete1WireMeasurementSignals(pqDataSingleRecord);
        }
    }

}
