using System;
using System.IO;
using System.Linq;
using Elsalix.PowerView.Analyzer;
using Elsalix.PowerView.Analyzer.ViewSnapshots;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Commands;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.V3.Common.Base;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData;
using PowerView.Tests.V3Common;
using Xunit;

namespace PowerView.Tests.Analyzer
{
    /// <summary>
    /// A record made by the record parsers opens in the record analyzer with the views of its kind: Presentation gives its node
    /// and channels their kind, and ViewsFactory picks the kind's views factory.
    /// </summary>
    [Collection("WinForms")]
    public class RecordKindViewsTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public RecordKindViewsTests() => Directory.CreateDirectory(_dir);

        public void Dispose() => Directory.Delete(_dir, true);

        private static string Samples(string tag, string phase) =>
            $"<{tag} phase=\"{phase}\">" + string.Concat(Enumerable.Range(0, 8).Select(i => $"<v>{i}</v>")) + $"</{tag}>";

        /// <summary>Waveform windows of a triggered waveform or transient record.</summary>
        private static string Windows(string section, int count) => "<Project>" +
            RecordFileTests.Settings($"<{section}><START_TIME>{RecordFileTests.Time(0)}</START_TIME><END_TIME>{RecordFileTests.Time(1)}</END_TIME></{section}>") +
            "<RECORDS>" + string.Concat(Enumerable.Range(0, count).Select(k => $"<RECORD_RESULTS><timeStart>{RecordFileTests.Time(0, k)}</timeStart>" +
                "<timeStep>0.001</timeStep><numUsedSamples>8</numUsedSamples><VOLTAGES>" + Samples("U", "u1") + "</VOLTAGES><CURRENTS>" +
                Samples("I", "i1") + "</CURRENTS></RECORD_RESULTS>")) + "</RECORDS></Project>";

        /// <summary>An inrush record: per-phase values at each end time.</summary>
        private static string Inrush() => "<Project>" +
            RecordFileTests.Settings($"<RECORD_PARAMS><INRUSH_PARAMS><START_TIME>{RecordFileTests.Time(0)}</START_TIME><END_TIME>{RecordFileTests.Time(1)}</END_TIME></INRUSH_PARAMS></RECORD_PARAMS>") +
            "<RECORDS>" + string.Concat(Enumerable.Range(0, 5).Select(s => $"<RECORD_RESULTS><type>1</type><timeEnd>{RecordFileTests.Time(0, s)}</timeEnd><U>230</U><I>{50 - s}</I></RECORD_RESULTS>")) +
            "</RECORDS></Project>";

        [Theory]
        [InlineData("Transients", typeof(TransientViewsSpecificFactory))]
        [InlineData("WaveForm", typeof(LongWaveformViewsFactory))]
        [InlineData("InrushXt", typeof(InrushRecordViewsFactory))]
        public void ParsedRecordGetsTheViewsOfItsKind(string recordType, Type factory)
        {
            var type = new[] { RecordType.Transients, RecordType.WaveForm, RecordType.InrushXt }.Single(t => t.ToString() == recordType);
            var file = Path.Combine(_dir, "R0001.XML");
            File.WriteAllText(file, type == RecordType.InrushXt ? Inrush() : Windows(type == RecordType.WaveForm ? "WAVE_RECORD_PARAMS" : "TRANSIENTS_RECORD_PARAMS", 3));
            var data = new TransferredFileProcessor(new BinToPQDataProcess(type, file, new ProgressCallbacksParams(), null, _dir)).Get(file);
            var node = new PresentationModel(data, false).FindNodeByActualData(data.PQDataRecords[0]);

            using (var analyzer = new RecordAnalyzer(node, new CommandManager(), null, null))
            {
                var views = new ViewsFactory(analyzer).Get();

                Assert.IsType(factory, views);
                // One of the kind's charts takes the record's channels.
                var channels = node.GetAllChildren(n => n.IsLeaf && n.ActualData is PQChannel).ToList();
                Assert.NotEmpty(channels);
                Assert.Contains(views.CreateViews(), v => !(v is TabularDataView) && channels.All(c => v.IsDataSupported(c.DataNodeType)));
            }
        }

        /// <summary>The inrush record's table lists its values at their times (snapshots, which the interval filter does not offer).</summary>
        [Fact]
        public void InrushRecordTableListsItsValues()
        {
            var file = Path.Combine(_dir, "R0001.XML");
            File.WriteAllText(file, Inrush());
            var data = new TransferredFileProcessor(new BinToPQDataProcess(RecordType.InrushXt, file, new ProgressCallbacksParams(), null, _dir)).Get(file);
            var record = new PresentationModel(data, false).FindNodeByActualData(data.PQDataRecords[0]);
            var node = record.DataNodeView;

            using (var analyzer = new RecordAnalyzer(record, new CommandManager(), null, null))
            {
                var table = new ViewsFactory(analyzer).Get().CreateViews().OfType<TabularDataView>().Single();
                Assert.True(table.IsRecordSupported(node));
                new TabbedViewComposite(new System.Windows.Forms.TabControl(), new View[] { table }, node, new CommandManager(), new ViewSnapshotManager(new ViewSnapshot("shown")));
                table.UpdateMultiple(node.GetAllChildViews());

                Assert.Equal(5, table.DataGridView.RowCount);
            }
        }

        [Fact]
        public void TriggeredWaveformOfOneWindowShowsItsSamplesInTheWaveformChart()
        {
            var file = Path.Combine(_dir, "R0001.XML");
            File.WriteAllText(file, Windows("WAVE_RECORD_PARAMS", 1));
            var data = new TransferredFileProcessor(new BinToPQDataProcess(RecordType.WaveForm, file, new ProgressCallbacksParams(), null, _dir)).Get(file);
            var node = new PresentationModel(data, false).FindNodeByActualData(data.PQDataRecords[0]);

            using (var analyzer = new RecordAnalyzer(node, new CommandManager(), null, null))
            {
                var waveform = new ViewsFactory(analyzer).Get().CreateViews().OfType<ChartWaveformView>().Single();
                Assert.True(waveform.IsRecordSupported(node.DataNodeView));
                var channels = node.GetAllChildren(n => n.IsLeaf && n.ActualData is PQChannel).ToList();
                Assert.NotEmpty(channels);
                Assert.All(channels, channel => Assert.True(waveform.IsDataSupported(channel.DataNodeType)));
            }
        }

        [Fact]
        public void LegacyWaveformRecordShowsItsSamplesInTheWaveformChart()
        {
            // Instrument's PQ92/PQ100 parsers write a downloaded waveform (REC_TYPE 0x0200) as main type Transient, sub type Rms.
            var record = PowerView.Tests.PQ.PQTestRecords.Create(6, i => 228f + i, i => 50f);
            record.PQRecordProperties.MainType = RecordMainType.Transient;
            record.PQRecordProperties.SubType = RecordSubType.Rms;
            var data = new PQData();
            data.PQDataRecords.Add(record);
            var node = new PresentationModel(data, false).FindNodeByActualData(record);

            using (var analyzer = new RecordAnalyzer(node, new CommandManager(), null, null))
            {
                var waveform = new ViewsFactory(analyzer).Get().CreateViews().OfType<ChartWaveformView>().Single();
                Assert.True(waveform.IsRecordSupported(node.DataNodeView));
                Assert.All(node.GetAllChildren(n => n.IsLeaf && n.ActualData is PQChannel), channel => Assert.True(waveform.IsDataSupported(channel.DataNodeType)));
            }
        }

        [Fact]
        public void CustomTableOpensOnTheTenSecondFrequencyChannelOfARecord()
        {
            var record = PowerView.Tests.PQ.PQTestRecords.Create(6, i => 228f + i, i => 50f);
            var f10s = new PQChannel(new QuantityInfo(QuantityType.Frequency10sDetailed, PhaseType.Totals, 0));
            f10s.AddMeasurement(new PQMeasurement(IntervalType.RmsAvg, Unit.Hertz, Enumerable.Range(0, 60).Select(i => 50f + 0.001f * i).ToArray()));
            record.PQRecord.AddChannel(f10s);
            var data = new PQData();
            data.PQDataRecords.Add(record);
            var node = new PresentationModel(data, false).FindNodeByActualData(record).DataNodeView;
            var view = new CustomTabularView();
            var context = System.Threading.SynchronizationContext.Current;
            System.Threading.SynchronizationContext.SetSynchronizationContext(new System.Windows.Forms.WindowsFormsSynchronizationContext());
            try
            {
                using (new TabbedViewComposite(new System.Windows.Forms.TabControl(), new View[] { view }, node, new CommandManager(), new ViewSnapshotManager(new ViewSnapshot("shown"))))
                {
                    // As the analyzer updates it on the GUI thread: the rows are built aside and handed back to that thread.
                    view.UpdateMultiple(node.GetAllChildViews());

                    Assert.True(view.ContainsData);
                }
            }
            finally
            {
                System.Threading.SynchronizationContext.SetSynchronizationContext(context);
            }
        }

        /// <summary>
        /// A transient record's view shows its windows' RMS values in the overview and the window picked there in the
        /// detail chart: the record's windows are those of a triggered record, read from the samples the record parser
        /// keeps, and the window's RMS values are computed by the V3 instruments' processing.
        /// </summary>
        [Fact]
        public void TransientRecordShowsItsPickedWindowInTheDetailChart()
        {
            // Test harness: the views' charts open behind the chart library's licence check.
            DravoTec.WinForms.Chart.SetLicenseString("test");
            var file = Path.Combine(_dir, "R0001.XML");
            File.WriteAllText(file, Windows("TRANSIENTS_RECORD_PARAMS", 3));
            var data = new TransferredFileProcessor(new BinToPQDataProcess(RecordType.Transients, file, new ProgressCallbacksParams(), null, _dir)).Get(file);
            var model = new PresentationModel(data, false) { ColorScheme = ViewOptions.Current.Display.TextColorScheme };
            var node = model.FindNodeByActualData(data.PQDataRecords[0]);
            node.GetAllChildren(n => n.IsLeaf && n.ActualData is PQChannel).First().CheckState = ChkState.Checked;
            var view = new TransientView(node.DataNodeView);

            // The views' delayed updates come back to the GUI thread through the open window, as in the program.
            using (var form = new System.Windows.Forms.Form())
            {
                var tabs = new System.Windows.Forms.TabControl();
                form.Controls.Add(tabs);
                using (new TabbedViewComposite(tabs, new View[] { view }, node.DataNodeView, new CommandManager(), new ViewSnapshotManager(new ViewSnapshot("shown"))))
                {
                    form.Show();
                    view.UpdateImmediately(node.DataNodeView.GetSelectedChildViews());
                    var deadline = DateTime.Now.AddSeconds(10);
                    while (!(view.DetailedChartView.ContainsData && view.ChartData.Chart.Data.Series > 0) && DateTime.Now < deadline)
                        System.Windows.Forms.Application.DoEvents();

                    // The overview holds the checked channel's RMS value per window; the detail chart the window's samples.
                    Assert.Equal(1, view.ChartData.Chart.Data.Series);
                    Assert.Equal(4, view.ChartData.Chart.Data.Points);
                    Assert.True(view.DetailedChartView.ContainsData);
                }
            }
        }
    }
}
