using System;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.Analyzer.ViewSnapshots;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Commands;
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
    }
}
