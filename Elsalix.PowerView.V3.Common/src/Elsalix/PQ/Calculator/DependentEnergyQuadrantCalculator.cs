/*
 * Runs over every record and every row of the power-to-energy table, adding channels to the record
 * itself, so the input is changed in place. A power channel is used only if its RmsAvg series
 * matches the time axis in length and no energy channel of the same phase exists yet. That rule
 * also makes a second run add nothing.
 */
using System;
using System.Linq;
using Elsalix.PowerView.PQ;

namespace Elsalix.PQ.Calculator
{
    /// <summary>
    /// Adds the energy of each quadrant (consumed and generated active, inductive and capacitive
    /// reactive, apparent) that a record lacks, from the average power of the same quadrant and
    /// phase multiplied by the interval length in hours.
    /// </summary>
    public class DependentEnergyQuadrantCalculator
    {
        private static readonly QuantityType[,] PowerToEnergy =
        {
            { QuantityType.ActivePowerPositive, QuantityType.ActiveEnergyPositive },
            { QuantityType.ActivePowerNegative, QuantityType.ActiveEnergyNegative },
            { QuantityType.ReactivePowerInductivePositive, QuantityType.ReactiveEnergyInductivePositive },
            { QuantityType.ReactivePowerInductiveNegative, QuantityType.ReactiveEnergyInductiveNegative },
            { QuantityType.ReactivePowerCapacitivePositive, QuantityType.ReactiveEnergyCapacitivePositive },
            { QuantityType.ReactivePowerCapacitiveNegative, QuantityType.ReactiveEnergyCapacitiveNegative },
            { QuantityType.ApparentPowerPositive, QuantityType.ApparentEnergyPositive },
            { QuantityType.ApparentPowerNegative, QuantityType.ApparentEnergyNegative },
        };

        public void PostProcess(PQData pqData)
        {
            foreach (var record in pqData.PQDataRecords)
            {
                var times = record.PQTimeAxis?.ActualDateTime;
                // Records with no channels or no time stamps are skipped, since the hours for each
                // value come from the time axis.
                if (record.PQRecord == null || times == null || times.Length == 0)
                {
                    continue;
                }
                for (int row = 0; row < PowerToEnergy.GetLength(0); row++)
                {
                    AddEnergy(record, times, PowerToEnergy[row, 0], PowerToEnergy[row, 1]);
                }
            }
        }

        private static void AddEnergy(PQDataSingleRecord record, DateTime[] times, QuantityType power, QuantityType energy)
        {
            var pqRecord = record.PQRecord;
            // ToList takes a snapshot, so AddChannel below doesn't change the sequence being
            // walked.
            foreach (var powerChannel in pqRecord.GetChannels(power).ToList())
            {
                var info = powerChannel.QuantityInfo;
                var average = powerChannel.FindMeasurement(IntervalType.RmsAvg);
                if (average == null || average.Length != times.Length
                    || pqRecord.FindChannel(c => c.QuantityInfo.QuantityType == energy && c.QuantityInfo.PhaseType == info.PhaseType
                                                 && c.QuantityInfo.PhaseNumber == info.PhaseNumber) != null)
                {
                    continue;
                }

                // The first interval is one interval duration long; later ones run between time stamps.
                var firstHours = (record.PQRecordProperties?.ActualSettingsUsed?.IntervalDuration ?? 0) / 3600.0;
                var values = new float[average.Length];
                for (int i = 0; i < values.Length; i++)
                {
                    // For a 600 s interval and an average of 30, the first value is 30 × 0.1667 h
                    // = 5, and a later 15-minute gap gives 30 × 0.25 = 7.5. Without an
                    // IntervalDuration the first value becomes 0.
                    var hours = i == 0 ? firstHours : (times[i] - times[i - 1]).TotalHours;
                    values[i] = (float)(average[i] * hours);
                }
                var measurement = new PQMeasurement(IntervalType.RmsAvg, PQConversion.GetDefaultUnit(energy), values);
                // Only the prefix is copied from the power series, so a k-prefixed average yields
                // energy with the k prefix on the energy's default unit.
                measurement.UnitInfo = measurement.UnitInfo.SetUnitPrefix(average.UnitInfo.UnitPrefix);
                pqRecord.AddChannel(new PQChannel(info.SetQuantityType(energy), measurement));
            }
        }
    }
}
