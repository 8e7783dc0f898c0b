/*
 * Computes partial weighted harmonic distortion channels for voltage and current from harmonic
 * averages. For each input quantity the phase type comes from the record's wiring, and HarmAvg
 * measurements of the requested harmonic numbers in non-percent units are grouped by phase number.
 * Each group becomes one channel in percent. Old results are removed first, and the harmonic list
 * used is stored in the record's settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.PQ.Calculator.MeasurementCalculator.Pwhd
{
    public class PwhdCalculator
    {
        private readonly QuantityBasedPhaseLogicProvider _phaseTypeProvider = new QuantityBasedPhaseLogicProvider();

        private readonly Mapped[] _mappedMeasurements =
        {
            new Mapped {From = QuantityType.VoltageHarmonic, To = QuantityType.PartialWeightedHarmonicDistortionVoltage},
            new Mapped {From = QuantityType.CurrentHarmonic, To = QuantityType.PartialWeightedHarmonicDistortionCurrent}
        };

        public void Process(PQDataSingleRecord pqData, ICollection<int> harmonics)
        {
            var calculator = new Calculator();

            // Clearing earlier results first keeps repeated runs from adding duplicate channels.
            pqData.PQRecord.RemoveChannels(x => x.QuantityType == QuantityType.PartialWeightedHarmonicDistortionVoltage || x.QuantityType == QuantityType.PartialWeightedHarmonicDistortionCurrent);

            foreach (var measurement in _mappedMeasurements)
            {
                var phaseType = _phaseTypeProvider.GetLogic(pqData.GetPhaseWiring()).GetPhase(measurement.From);

                pqData.PQRecord
                    .GetMeasurements(x => x.QuantityInfo.PhaseType == phaseType && x.IntervalType == IntervalType.HarmAvg && x.QuantityInfo.QuantityType == measurement.From &&
                                          (harmonics.Contains(x.QuantityInfo.HarmonicNumber) && x.UnitInfo.Unit != Unit.Percent))
                    .GroupBy(x => x.QuantityInfo.PhaseNumber)
                    .ForEach(byPhase =>
                    {
                        var pwhdMeasurement = calculator.GetPwhdForInput(byPhase, phaseType, measurement);
                        pqData.PQRecord.AddChannel(pwhdMeasurement);
                    });
            }

            pqData.PQRecordProperties.ActualSettingsUsed.PqwdCalculationSettings.Harmonics = harmonics.ToList();
        }

        private sealed class Calculator
        {
            public PQChannel GetPwhdForInput(IGrouping<int, PQMeasurement> byPhase, PhaseType phaseType, Mapped measurement)
            {
                var pqChannel = new PQChannel(new QuantityInfo(measurement.To, phaseType, byPhase.Key));
                // The sample count comes from the group's first measurement, and the others are
                // read at the same indices.
                var doubles = new float[byPhase.First().AsArray.Length];
                for (var i = 0; i < byPhase.First().AsArray.Length; i++)
                {
                    var concat = byPhase.Select(x => x.AsArray[i]);
                    // The first measurement in the group's order is the divisor and is not
                    // weighted; each other one is multiplied by the square root of its harmonic
                    // number.
                    doubles[i] = CalculateIndexed(concat.First(), byPhase.Skip(1).Select(x => (float)Math.Sqrt(x.QuantityInfo.HarmonicNumber) * x.AsArray[i]));
                }

                var pwhd = new PQMeasurement(IntervalType.RmsAvg, Unit.Percent, doubles);
                pqChannel.AddMeasurement(pwhd);
                return pqChannel;
            }

            /// <summary>
            /// Root of the sum of squares, in percent of the divisor: a divisor of 100 and one
            /// value 0.5 at harmonic 16 give 4 * 0.5 = 2, so 2 percent; a zero divisor gives
            /// infinity or NaN.
            /// </summary>
            private static float CalculateIndexed(float firstHarmonic, IEnumerable<float> values) => (float)(Math.Sqrt(values.Sum(t => t * t)) * 100 / firstHarmonic);
        }

        private sealed class Mapped
        {
            public QuantityType From { get; set; }
            public QuantityType To { get; set; }
        }
    }
}
