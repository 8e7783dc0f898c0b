using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.TaskDialogs;
using Elsalix.PowerView.PQ;
using PowerView.Tests.PQ;
using Xunit;

namespace PowerView.Tests.Analyzer.Instrument
{
    /// <summary>
    /// The record repairs of the repair dialog on records with known values: the checked signals
    /// are rescaled by the factor given, and the voltage unbalance is recalculated from the line
    /// voltages of each interval.
    /// </summary>
    public class RecordRepairTests
    {
        private static PQChannel AddChannel(PQDataSingleRecord record, QuantityType type, PhaseType phase, int number, Unit unit, params float[] values)
        {
            var channel = new PQChannel(new QuantityInfo(type, phase, number));
            channel.AddMeasurement(new PQMeasurement(IntervalType.RmsAvg, unit, values));
            record.PQRecord.AddChannel(channel);
            return channel;
        }

        [Fact]
        public void CheckedSignalsAreRescaledByTheFactor()
        {
            var record = PQTestRecords.Create(2, i => 100f + i, i => 50f);
            using (var dialog = new SignalRescaling(record))
            {
                dialog.Shown += (s, e) =>
                {
                    // The channels in record order: the voltage, then the frequency.
                    ((CheckedListBox)dialog.Controls.Find("signals", true).Single()).SetItemChecked(0, true);
                    ((NumericUpDown)dialog.Controls.Find("factor", true).Single()).Value = 2.5m;
                    dialog.AcceptButton.PerformClick();
                };
                Assert.Equal(DialogResult.OK, dialog.ShowDialog());
            }

            Assert.Equal(new[] { 250f, 252.5f }, record.PQRecord.PQChannels[0].PQMeasurements.Single().AsArray);
            Assert.Equal(252.5f, record.PQRecord.PQChannels[0].PQMeasurements.Single().Max);
            Assert.Equal(new[] { 50f, 50f }, record.PQRecord.PQChannels[1].PQMeasurements.Single().AsArray);
        }

        [Fact]
        public void UnbalanceIsRecalculatedFromTheLineVoltages()
        {
            var record = PQTestRecords.Create(2, i => 230f, i => 50f);
            // Interval 0 is balanced; interval 1 is a positive sequence of 400 V with a negative
            // sequence of 40 V (10 %): line voltages 440, 400 * sqrt(0.91), 400 * sqrt(0.91).
            float side = (float)(400 * System.Math.Sqrt(0.91));
            AddChannel(record, QuantityType.Voltage, PhaseType.Line, 1, Unit.Volts, 400f, 440f);
            AddChannel(record, QuantityType.Voltage, PhaseType.Line, 2, Unit.Volts, 400f, side);
            AddChannel(record, QuantityType.Voltage, PhaseType.Line, 3, Unit.Volts, 400f, side);
            var unbalance = AddChannel(record, QuantityType.VoltageUnsymmetryNegative, PhaseType.Totals, 0, Unit.Percent, 55f, 55f);

            new UnbalanceRepair(record).Repair();

            var values = unbalance.PQMeasurements.Single().AsArray;
            Assert.Equal(0.0, values[0], 2);
            Assert.Equal(10.0, values[1], 2);
        }
    }
}
