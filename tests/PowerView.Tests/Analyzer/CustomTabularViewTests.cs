using System;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.Analyzer.ViewSnapshots;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Commands;
using Elsalix.PowerView.Presentation.TreeModel;
using PowerView.Tests.PQ;
using Xunit;
using View = Elsalix.PowerView.Analyzer.Views.View;

namespace PowerView.Tests.Analyzer
{
    /// <summary>
    /// The custom 15-minute table (read by the Evmeno report) over a record of 5-minute values from 00:05 to 00:35:
    /// each row joins three values, voltages as their RMS, and is stamped with the last one.
    /// </summary>
    [Collection("WinForms")]
    public class CustomTabularViewTests
    {
        [Fact]
        public void FifteenMinuteTableJoinsThreeFiveMinuteValuesPerRow()
        {
            var record = PQTestRecords.Create(7, i => 230f, i => 50f);
            record.PQTimeAxis.ActualDateTime = Enumerable.Range(0, 7).Select(i => PQTestRecords.Start.AddMinutes(5 + 5 * i)).ToArray();
            record.PQRecord.FindChannel(c => c.QuantityInfo.QuantityType == QuantityType.Voltage)
                .AddMeasurement(new PQMeasurement(IntervalType.Interval15Min, Unit.Volts, new float[] { 230, 230, 232, 220, 220, 220, 230 }));
            var data = new PQData();
            data.PQDataRecords.Add(record);
            var node = new PresentationModel(data, false) { ColorScheme = ViewOptions.Current.Display.TextColorScheme }.FindNodeByActualData(record).DataNodeView;
            var view = new CustomTabularView15Min();
            new TabbedViewComposite(new TabControl(), new View[] { view }, node, new CommandManager(), new ViewSnapshotManager(new ViewSnapshot("shown")));

            view.UpdateMultiple(node.GetAllChildViews());

            var rows = CustomTabularView15Min.DataTab.Rows;
            Assert.Equal(2, rows.Count);
            Assert.Equal(PQTestRecords.Start.AddMinutes(15), rows[0]["Time"]);
            Assert.Equal(Math.Sqrt((2 * 230.0 * 230 + 232.0 * 232) / 3), (double)rows[0][1], 3);
            Assert.Equal(220.0, (double)rows[1][1], 3);
        }

        /// <summary>
        /// After the user checks another record, the 15-minute table shows that record.
        /// </summary>
        [Fact]
        public void FifteenMinuteTableFollowsTheRecordOfTheLatestUpdate()
        {
            var view = new CustomTabularView15Min();
            var first = FifteenMinuteRecordNode(230, view);
            view.UpdateMultiple(first.GetAllChildViews());
            var second = FifteenMinuteRecordNode(240, null);

            view.UpdateMultiple(second.GetAllChildViews());

            Assert.Equal(240.0, (double)CustomTabularView15Min.DataTab.Rows[0][1], 3);
        }

        /// <summary>
        /// The half-hour table of a 10-minute record pairs two values per row, voltage as a percent of the nominal
        /// 230 V; after the user checks another record, the table shows that record.
        /// </summary>
        [Fact]
        public void HalfHourTableFollowsTheRecordOfTheLatestUpdate()
        {
            var view = new CustomTabularView10Min();
            var first = TenMinuteRecordNode(230, view);
            view.UpdateMultiple(first.GetAllChildViews());
            var second = TenMinuteRecordNode(253, null);

            view.UpdateMultiple(second.GetAllChildViews());

            var rows = CustomTabularView10Min.DataTab.Rows;
            Assert.Equal(PQTestRecords.Start.AddMinutes(15), rows[0]["Time"]);
            Assert.Equal(110.0, (double)rows[0][1], 3);
        }

        private static IDataNodeView FifteenMinuteRecordNode(float voltage, View view)
        {
            var record = PQTestRecords.Create(7, i => voltage, i => 50f);
            record.PQTimeAxis.ActualDateTime = Enumerable.Range(0, 7).Select(i => PQTestRecords.Start.AddMinutes(5 + 5 * i)).ToArray();
            record.PQRecord.FindChannel(c => c.QuantityInfo.QuantityType == QuantityType.Voltage)
                .AddMeasurement(new PQMeasurement(IntervalType.Interval15Min, Unit.Volts, Enumerable.Repeat(voltage, 7).ToArray()));
            return RecordNode(record, view);
        }

        private static IDataNodeView TenMinuteRecordNode(float voltage, View view)
        {
            var record = PQTestRecords.Create(5, i => voltage, i => 50f);
            record.PQTimeAxis.ActualDateTime = Enumerable.Range(0, 5).Select(i => PQTestRecords.Start.AddMinutes(5 + 10 * i)).ToArray();
            foreach (var channel in new[] { new { Type = QuantityType.VoltageUn, Interval = IntervalType.RmsAvg, Value = voltage },
                new { Type = QuantityType.CurrentIn, Interval = IntervalType.Interval, Value = 10f },
                new { Type = QuantityType.ActivePowerTotal, Interval = IntervalType.Interval, Value = 6900f },
                new { Type = QuantityType.VoltageFundamental, Interval = IntervalType.RmsAvg, Value = voltage } })
            {
                var c = new PQChannel(new QuantityInfo(channel.Type, PhaseType.Totals, 0));
                c.AddMeasurement(new PQMeasurement(channel.Interval, Unit.Volts, Enumerable.Repeat(channel.Value, 5).ToArray()) { Name = channel.Type.ToString() });
                record.PQRecord.AddChannel(c);
            }
            return RecordNode(record, view);
        }

        private static IDataNodeView RecordNode(PQDataSingleRecord record, View view)
        {
            var data = new PQData();
            data.PQDataRecords.Add(record);
            var node = new PresentationModel(data, false) { ColorScheme = ViewOptions.Current.Display.TextColorScheme }.FindNodeByActualData(record).DataNodeView;
            if (view != null)
                new TabbedViewComposite(new TabControl(), new View[] { view }, node, new CommandManager(), new ViewSnapshotManager(new ViewSnapshot("shown")));
            return node;
        }
    }
}
