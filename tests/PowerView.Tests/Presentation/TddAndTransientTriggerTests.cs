/*
 * Checks TddCalculator, which adds a TDD_IT_PCT channel to a record from its THD_IT_PCT and I1_1P
 * channels. Also checks how TransientTrigger maps trigger channels to a quantity, a unit and a
 * text.
 */
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.PV;
using Elsalix.PowerView.Presentation;
using PowerView.Tests.PQ;
using Xunit;

namespace PowerView.Tests.Presentation
{
    /// <summary>
    /// The demand-current job (TDD channel of each phase) and the trigger channel of a transient row.
    /// </summary>
    public class TddAndTransientTriggerTests
    {
        private static PQDataSingleRecord RecordWithThdAndCurrent()
        {
            // Two intervals: THD_IT_PCT values of 5 and 10, and I1_1P maxima of 100 and 200 A.
            var rec = PQTestRecords.Create(2, i => 230f, i => 50f);
            rec.PQRecord.AddChannel(new PQChannel(new QuantityInfo(QuantityType.THD_IT_PCT, PhaseType.Phase, 1),
                new PQMeasurement(IntervalType.RmsAvg, Unit.Amps, new[] { 5f, 10f })));
            rec.PQRecord.AddChannel(new PQChannel(new QuantityInfo(QuantityType.I1_1P, PhaseType.Phase, 1),
                new PQMeasurement(IntervalType.RmsMax, Unit.Amps, new[] { 100f, 200f })));
            return rec;
        }

        [Fact]
        public void TddIsTheHarmonicCurrentInPercentOfTheDemandCurrent()
        {
            var measured = RecordWithThdAndCurrent();
            new TddCalculator().AddTDDChannel(measured, true);
            var tdd = measured.PQRecord.GetChannels(QuantityType.TDD_IT_PCT).Single();
            // The highest measured current is 200 A, so 5 / 200 × 100 = 2.5 and 10 / 200 × 100 =
            // 5.
            Assert.Equal(new[] { 2.5f, 5f }, tdd.PQMeasurements[0].AsArray);

            // A demand current set by the user replaces the highest measured current.
            var userSet = RecordWithThdAndCurrent();
            userSet.PQRecordProperties.UserSpecifiedTDDCurrent = true;
            userSet.PQRecordProperties.TDDAverageCurrent = 50;
            new TddCalculator().AddTDDChannel(userSet, true);
            // With the user's 50 A: 5 / 50 × 100 = 10 and 10 / 50 × 100 = 20, although 200 A was
            // measured.
            Assert.Equal(new[] { 10f, 20f }, userSet.PQRecord.GetChannels(QuantityType.TDD_IT_PCT).Single().PQMeasurements[0].AsArray);
        }

        [Fact]
        public void TriggerChannelsGiveTheirQuantityAndUnit()
        {
            // Envelope and level triggers on voltage and current map to their quantity and unit,
            // and the manual trigger maps to its own localized text.
            Assert.Equal(QuantityType.Voltage, new TransientTrigger(TransientTriggerChannel.TrigEnvUn).GetTriggerType());
            Assert.Equal(QuantityType.Current, new TransientTrigger(TransientTriggerChannel.TrigLevI2).GetTriggerType());
            Assert.Equal(Localization.GetUnit(Unit.Amps), new TransientTrigger(TransientTriggerChannel.TrigEnvIn).GetUnit());
            Assert.Equal(Localization.GetString("PVTriggerSourceMANUAL"), new TransientTrigger(TransientTriggerChannel.TrigManual).GetTriggerString());
        }
    }
}
