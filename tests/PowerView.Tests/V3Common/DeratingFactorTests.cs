using System;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PQ.Calculator;
using Xunit;

namespace PowerView.Tests.V3Common
{
    /// <summary>
    /// The transformer derating factor node command's calculation (job 6): factor K (Eu) and the
    /// harmonic loss factor (Us) from the current harmonics of a phase, per interval.
    /// </summary>
    public class DeratingFactorTests
    {
        private static PQDataSingleRecord Record(TdfCalculation type)
        {
            var record = new PQDataSingleRecord();
            record.PQRecordProperties.ActualSettingsUsed = new PQRecordSetting
            {
                TdfCalculationSettings = new TdfCalculationSettings { TdfType = type, Q = 1.7, E = 0.1 }
            };
            // Phase 1: 100 A fundamental and 20 A of the 5th harmonic in both intervals, the 5th gone in the second.
            foreach (var (order, values) in new[] { (1, new float[] { 100, 100 }), (5, new float[] { 20, 0 }) })
            {
                var channel = new PQChannel(new QuantityInfo(QuantityType.CurrentHarmonic, PhaseType.Phase, 1).SetHarmonicNumber(order));
                channel.PQMeasurements.Add(new PQMeasurement(IntervalType.HarmAvg, new UnitInfo(Unit.Amps), values));
                record.PQRecord.AddChannel(channel);
            }
            return record;
        }

        private static float[] Factor(PQDataSingleRecord record) =>
            record.PQRecord.GetChannels(QuantityType.TransformerDeratingFactor).Single().FindMeasurement(IntervalType.HarmAvg).AsArray;

        [Fact]
        public void FactorKAndHarmonicLossFactorDerateOnlyIntervalsWithHarmonics()
        {
            var eu = Record(TdfCalculation.Eu);
            new TdfCalculator().Process(eu);
            var k = Math.Sqrt(1 + 0.1 / 1.1 * (100 * 100 / (100.0 * 100 + 20 * 20)) * Math.Pow(5, 1.7) * 0.04);
            Assert.Equal(100 / k, Factor(eu)[0], 3);
            Assert.Equal(100, Factor(eu)[1], 3);

            var us = Record(TdfCalculation.Us);
            new TdfCalculator().Process(us);
            var fhl = (100.0 * 100 + 25 * 20 * 20) / (100 * 100 + 20 * 20);
            Assert.Equal(100 * Math.Sqrt(1.1 / (1 + 0.1 * fhl)), Factor(us)[0], 3);

            // Switching the calculation off removes the channel.
            us.PQRecordProperties.ActualSettingsUsed.TdfCalculationSettings.TdfType = TdfCalculation.None;
            new TdfCalculator().Process(us);
            Assert.Empty(us.PQRecord.GetChannels(QuantityType.TransformerDeratingFactor));
        }
    }
}
