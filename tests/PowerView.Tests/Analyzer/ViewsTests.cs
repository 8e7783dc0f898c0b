using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer;
using Elsalix.PowerView.Analyzer.ChartAnnotations;
using Elsalix.PowerView.Analyzer.Reports;
using Elsalix.PowerView.Analyzer.ViewSnapshots;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Commands;
using Elsalix.PowerView.Presentation.TreeModel;
using PowerView.Tests.PQ;
using ReportPrinting;
using Xunit;
using View = Elsalix.PowerView.Analyzer.Views.View;

namespace PowerView.Tests.Analyzer
{
    /// <summary>
    /// The record analyzer's views on a record, set up as the analyzer sets them up (a tabbed
    /// composite over the record node, its command manager and its snapshot): the events grid's
    /// rows, the vector diagram's table, the voltage-quality chart, the trend chart's series, its
    /// zoom and annotations kept in the view snapshot, and the report of the views in RTF and print.
    /// </summary>
    [Collection("WinForms")]
    public class ViewsTests
    {
        private readonly PQDataSingleRecord _record;
        private IDataNodeView _recordNode;
        private readonly ViewSnapshotManager _snapshots = new ViewSnapshotManager(new ViewSnapshot("shown"));

        public ViewsTests()
        {
            // Test harness: the views' charts open behind the chart library's licence check.
            DravoTec.WinForms.Chart.SetLicenseString("test");
            _record = PQTestRecords.Create(6, i => 228f + i, i => 50f);
            _recordNode = NodeOf(_record);
        }

        /// <summary>
        /// The record's node in the data tree, as the program opens the data.
        /// </summary>
        private static IDataNodeView NodeOf(PQDataSingleRecord record)
        {
            var data = new PQData();
            data.PQDataRecords.Add(record);
            // The program hands the model the display settings' colours when it opens the data.
            var model = new PresentationModel(data, false) { ColorScheme = ViewOptions.Current.Display.TextColorScheme };
            return model.FindNodeByActualData(record).DataNodeView;
        }

        private TabbedViewComposite Open(params View[] views)
        {
            return new TabbedViewComposite(new TabControl(), views, _recordNode, new CommandManager(), _snapshots);
        }

        /// <summary>
        /// The record's trend chart shown and laid out in the form.
        /// </summary>
        private ChartTrendView ShowTrend(Form form)
        {
            var trend = new ChartTrendView();
            Open(trend);
            trend.UpdateImmediately(_recordNode.GetAllChildViews());
            form.Controls.Add(trend.ChartData.Chart);
            trend.ChartData.Chart.Dock = DockStyle.Fill;
            form.Show();
            Application.DoEvents();
            return trend;
        }

        /// <summary>
        /// The record's trend shown in a form with its plot drawn: behind a valid licence state, which is restored after.
        /// </summary>
        private void WithTrendPlotDrawn(System.Action<ChartTrendView, DravoTec.WinForms.Chart> test)
        {
            using (var form = new Form { ClientSize = new Size(400, 400) })
            {
                var trend = ShowTrend(form);
                var chart = trend.ChartData.Chart;
                var requested = chart.License.RequestedFlags;
                chart.License.RequestedFlags = 0;
                try
                {
                    test(trend, chart);
                }
                finally
                {
                    chart.License.RequestedFlags = requested;
                }
            }
        }

        [Fact]
        public void TrendShowsOneSeriesPerChannelOfTheRecord()
        {
            var trend = new ChartTrendView();
            Open(trend);

            trend.UpdateImmediately(_recordNode.GetAllChildViews());

            Assert.Equal(2, trend.ChartData.Chart.Data.Series);
            Assert.True(trend.ContainsData);
        }

        [Fact]
        public void TrendDrawsOnlyThePowerChannelAsSteps()
        {
            var power = new PQChannel(new QuantityInfo(QuantityType.ActivePowerPositive, PhaseType.Phase, 1));
            power.AddMeasurement(new PQMeasurement(IntervalType.RmsAvg, Unit.Watts, new[] { 1000f, 1200f, 900f, 1100f, 1000f, 950f }));
            _record.PQRecord.AddChannel(power);
            _recordNode = NodeOf(_record);
            var trend = new ChartTrendView();
            Open(trend);

            trend.UpdateImmediately(_recordNode.GetAllChildViews());

            var chart = trend.ChartData.Chart;
            var galleries = Enumerable.Range(0, chart.Data.Series).Select(i => chart.Series[i].Gallery).ToList();
            Assert.Equal(3, galleries.Count);
            Assert.Single(galleries, g => g == DravoTec.WinForms.Gallery.Step);
        }

        [Fact]
        public void WaveformChartShowsTheChannelsOfAWaveformRecord()
        {
            var record = PQTestRecords.Create(6, i => 228f + i, i => 50f, Family.PowerPV);
            record.PQRecordProperties.MainType = RecordMainType.WaveformSnapshotSignaling;
            var data = new PQData();
            data.PQDataRecords.Add(record);
            var node = new PresentationModel(data, false) { ColorScheme = ViewOptions.Current.Display.TextColorScheme }.FindNodeByActualData(record).DataNodeView;
            var waveform = new ChartWaveformView(node);
            new TabbedViewComposite(new TabControl(), new View[] { waveform }, node, new CommandManager(), _snapshots);

            waveform.UpdateImmediately(node.GetAllChildViews());

            Assert.Equal(DataNodeType.RecordWaveform, node.DataNodeType);
            Assert.Equal(2, waveform.ChartData.Chart.Data.Series);
        }

        [Fact]
        public void EventsGridShowsOneRowPerEventGroupOfTheRecord()
        {
            _record.PQRecord.AddEventsAndGroupByStartTime(Enumerable.Range(1, 3).Select(p => new PQEvent(EventType.Dip)
            {
                StartTime = PQTestRecords.Start.AddHours(p), EndTime = PQTestRecords.Start.AddHours(p).AddMilliseconds(80),
                PhaseNo = (byte)p, PhaseType = PhaseType.Phase, RecordedValue = 150, QuantityType = QuantityType.Voltage
            }));
            var events = new EventsView();
            Open(events);

            events.Update(_recordNode);

            var grid = ((EventViewer)events.Control).DataGridView;
            Assert.Equal(3, grid.Rows.Count);
            var start = grid.Columns.Cast<DataGridViewColumn>().Single(c => c.DataPropertyName == "StartTime");
            Assert.Equal(PQTestRecords.Start.AddHours(2), grid.Rows[1].Cells[start.Index].Value);
            var type = grid.Columns.Cast<DataGridViewColumn>().Single(c => c.DataPropertyName == "EventType");
            Assert.StartsWith(Localization.GetEventType(EventType.Dip), (string)grid.Rows[1].Cells[type.Index].Value);
            var duration = grid.Columns.Cast<DataGridViewColumn>().Single(c => c.DataPropertyName == "Duration");
            Assert.Equal("80 ms", grid.Rows[1].Cells[duration.Index].FormattedValue);
        }

        /// <summary>
        /// The RMS values view: a total (the frequency) stands in the Total column, and each table of the wiring's
        /// filter has its caption.
        /// </summary>
        [Fact]
        public void RmsValuesShowTotalsUnderTotalAndEachTableUnderItsCaption()
        {
            _record.PQRecord.PQAllScalars.Add(new ScalarValue(new QuantityInfo(QuantityType.Frequency, PhaseType.Totals, 0), new UnitInfo(Unit.Hertz), 50.01));

            var frequency = _recordNode.RmsList.Single();

            Assert.Equal("50.010", frequency.Total);
            Assert.Equal(Localization.EmptyRmsTableEntry, frequency.LN);
            var filter = new Elsalix.PowerView.Analyzer.Views.PowerPV.WiringFilterProvider(PhaseWiring.FourWire, _record.PQRecordProperties.ActualInstrumentUsed.Dealer).GetWiringTableFilter();
            Assert.All(Enumerable.Range(0, filter.GetNumOfTables()), t => Assert.NotEmpty(Localization.GetString(filter.GetTableHeader(t).Name)));
        }

        /// <summary>
        /// The RMS values of a three-wire inverter record: the voltage THD stands in the IEEE table, not under the
        /// peak values.
        /// </summary>
        [Fact]
        public void RmsValuesOfAThreeWireInverterShowTheVoltageThdInTheIeeeTable()
        {
            var filter = new Elsalix.PowerView.Analyzer.Views.PowerPV.WiringFilterProvider(PhaseWiring.Inverter3W, _record.PQRecordProperties.ActualInstrumentUsed.Dealer).GetWiringTableFilter();
            var tables = Enumerable.Range(0, filter.GetNumOfTables()).Select(t => new System.Collections.Generic.List<Elsalix.PowerView.Presentation.ClassLocalization.LocalizedRmsSingleRow>()).ToArray();
            var thd = new Elsalix.PowerView.Presentation.ClassLocalization.LocalizedRmsSingleRow(null);

            filter.Decide(new QuantityInfo(QuantityType.VoltageTHD, PhaseType.Phase, 1), tables, thd);

            Assert.Equal("RmsTableIeeeHeader", filter.GetTableHeader(4).Name);
            Assert.Contains(thd, tables[4]);
            Assert.Empty(tables[3]);
        }

        /// <summary>
        /// The alarm type tells the system alarms from the others: the alarms grid shows it only with the system alarms.
        /// </summary>
        [Fact]
        public void AlarmTypeIsShownOnlyWithTheSystemAlarms()
        {
            var display = ViewOptions.Current.Display;
            var shown = display.ShowNativeEventsInRecordAnalyzer;
            try
            {
                foreach (var systemAlarms in new[] { false, true })
                {
                    display.ShowNativeEventsInRecordAnalyzer = systemAlarms;
                    var viewer = new AlarmViewerV3(null, true);
                    viewer.GridControl.DataSource = DataTableHelper.ConvertToDataTable(new PQAlarmGridAdapter[0]);
                    Assert.Equal(systemAlarms, ((DevExpress.XtraGrid.Views.Grid.GridView)viewer.GridControl.MainView).Columns["AlarmType"].Visible);
                }
            }
            finally
            {
                display.ShowNativeEventsInRecordAnalyzer = shown;
            }
        }

        /// <summary>
        /// With the CBEMA curve switched on in the display settings, the curve opens on a record's voltage events; its
        /// legend names the record's phases (a four-wire record's voltages are of phase type Phase).
        /// </summary>
        [Fact]
        public void CbemaCurveShowsTheVoltageEventsOfTheRecordUnderItsPhaseNames()
        {
            var display = ViewOptions.Current.Display;
            var shown = display.ShowCbemaChartForEvents;
            display.ShowCbemaChartForEvents = true;
            try
            {
                _record.PQRecord.AddEventsAndGroupByStartTime(new[] { new PQEvent(EventType.Dip)
                {
                    StartTime = PQTestRecords.Start.AddHours(1), EndTime = PQTestRecords.Start.AddHours(1).AddMilliseconds(80),
                    PhaseNo = 1, PhaseType = PhaseType.Phase, RecordedValue = 138, QuantityType = QuantityType.Voltage
                } });
                var curve = new CurveCBEMAView(_recordNode);
                Open(curve);

                curve.Update(_recordNode);

                Assert.True(curve.ContainsData);
                Assert.Equal("Phase 1", Localization.GetPhaseDescription(_record.GetPhaseType(), 1));
            }
            finally
            {
                display.ShowCbemaChartForEvents = shown;
            }
        }

        [Fact]
        public void VectorDiagramTabulatesThePhaseVectorsAgainstTheReference()
        {
            for (int p = 1; p <= 3; p++)
            {
                // Recorded 1 rad ahead; the table shows the angles against the record's sync voltage.
                double angle = 1 - (p - 1) * 2 * System.Math.PI / 3;
                _record.PQRecord.AddVector(new VectorValue(new QuantityInfo(QuantityType.Voltage, PhaseType.Phase, p), new UnitInfo(Unit.Volts)) { Real = 230 * System.Math.Cos(angle), Imag = 230 * System.Math.Sin(angle) });
                _record.PQRecord.AddVector(new VectorValue(new QuantityInfo(QuantityType.VoltageDouble, PhaseType.Line, p), new UnitInfo(Unit.Volts)) { Real = 400 * System.Math.Cos(angle + 0.5), Imag = 400 * System.Math.Sin(angle + 0.5) });
                _record.PQRecord.AddVector(new VectorValue(new QuantityInfo(QuantityType.Current, PhaseType.Phase, p), new UnitInfo(Unit.Amps)) { Real = 10 * System.Math.Cos(angle - 0.5), Imag = 10 * System.Math.Sin(angle - 0.5) });
            }
            _record.PQRecordProperties.ActualSettingsUsed.FrequencySyncQuantity = new QuantityInfo(QuantityType.Voltage, PhaseType.Phase, 1);
            var vectors = new VectorDiagramView<VectorSymmetryDiagram>();
            Open(vectors);

            vectors.Update(_recordNode);

            var table = ((VectorSymmetryDiagram)vectors.Control).Controls.OfType<Elsalix.PowerView.Controls.VectorDiagram>().Single().VectorTable;
            Assert.Equal(2, table.Count);
            Assert.Equal(new[] { "230.00 V (0.0°)", "230.00 V (-120.0°)", "230.00 V (120.0°)" }, table[0].Select(c => c.Value));
            Assert.Equal("10.00 A (-28.6°)", table[1][0].Value);
        }

        /// <summary>
        /// A column per criterion, the events' by event type (interruptions short and long have the same limits),
        /// and a row per phase, the totals (events, frequency) in their own.
        /// </summary>
        [Fact]
        public void VoltageQualityChartShowsTheCriteriaOfTheRecord()
        {
            var quality = new QualityView();
            Open(quality);

            quality.Update(_recordNode);

            Assert.True(quality.ContainsData);
            var chart = ((VoltageQualityChartWithDataGrid)quality.Control).AxChart;
            Assert.Equal(chart.Data.Points, chart.AxisX.Labels.Count);
            var labels = Enumerable.Range(0, chart.Data.Points).Select(p => chart.AxisX.Labels[p]).ToList();
            Assert.Contains(Localization.GetEventType(EventType.ShortInterruption) + " 100 %", labels);
            Assert.Contains(Localization.GetEventType(EventType.LongInterruption) + " 100 %", labels);
            var table = quality.Table;
            Assert.Equal(new[] { Localization.GetPhase(PhaseType.Totals, 0), Localization.GetPhase(PhaseType.Phase, 1) },
                Enumerable.Range(0, table.NumberOfRows).Select(r => table.GetTableValue(0, r)));
        }

        private class QualityView : ChartVoltageQualityView
        {
            public IHierarchicalTable Table => chartBarsManager.Table;
        }

        /// <summary>
        /// The flagged intervals of a record, with the flags of each flicker measurement, in the grid's columns
        /// made from the table once, under the table's captions.
        /// </summary>
        [Fact]
        public void FlaggedIntervalsAreListedUnderTheTablesCaptions()
        {
            _record.PQRecord.Flags = new[] { 0, 0, 0x20, 0, 0, 0 };
            var display = ViewOptions.Current.Display;
            bool shown = display.ShowFlagsView;
            var context = SynchronizationContext.Current;
            var flagged = new FlaggedDataView();
            Open(flagged);
            var panel = (FlaggedDataPanel)flagged.Control;
            try
            {
                display.ShowFlagsView = true;
                Assert.NotEqual(System.IntPtr.Zero, panel.Handle);
                SynchronizationContext.SetSynchronizationContext(new FormThreadContext(panel));
                flagged.Update(_recordNode);
                for (int i = 0; i < 500 && panel.GridControl.DataSource == null; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }

                Assert.Equal(new[] { "", Localization.GetString("ExportTableMeasurements"), Localization.GetSymbolOnly(QuantityType.FlickerPLT),
                    Localization.GetSymbolOnly(QuantityType.PST_10s), Localization.GetSymbolOnly(QuantityType.PST_1m) }, panel.GridView.Columns.Select(c => c.Caption));
                Assert.Equal(1, panel.GridView.DataRowCount);
                Assert.Equal(Localization.GetPhase(1), panel.GridView.GetRowCellValue(0, panel.GridView.Columns[1]));
            }
            finally
            {
                display.ShowFlagsView = shown;
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }

        [Fact]
        public void ZoomAndAnnotationOfTheTrendAreKeptInTheViewSnapshot()
        {
            var trend = new ChartTrendView();
            Open(trend);
            trend.UpdateImmediately(_recordNode.GetAllChildViews());

            var times = _recordNode.TimeData.ActualDateTime;
            trend.SetZoom(new Range<double>(times[1].ToOADate(), times[3].ToOADate()));
            Assert.True(_snapshots.GetViewProperty<FullZoomInfo>(trend.Name, "ZoomInfo").XAxisInfo.ZoomActive);

            var voltage = trend.ChartData.GetChannelBySeriesNo(0).Intervals;
            trend.ChartData.AnnotationTracker.AddText(voltage, "peak", Color.Yellow, new Rectangle(10, 10, 40, 20));
            var stored = _snapshots.GetViewProperty<AnnotationSnapshot>(trend.Name, "ChartAnnotations").Annotations.Single();
            Assert.Equal("peak", stored.Descriptor.Text);
        }

        [Fact]
        public void ReportOfTheViewsIsWrittenAsRtfAndPrinted()
        {
            var info = new RecordInfoView();
            var trend = new ChartTrendView();
            Open(info, trend);
            trend.UpdateImmediately(_recordNode.GetAllChildViews());

            var reports = new ReportManager();
            ReportView report = null;
            reports.ReportAdded += (s, e) => report = e.ReportView;
            reports.CreateNewReport(new[] { info.RichReportComponent, trend.RichReportComponent });

            Assert.NotNull(report);
            Assert.Contains(_record.PQRecordProperties.Name, report.RichTextBox.Text);
            // A record without a subtype is described by its main type alone.
            Assert.Contains(Localization.GetString("RecordMainTypePowerQualityEN50160") + ", ", report.RichTextBox.Text);
            Assert.Single(reports.Reports);

            var document = new ReportDocument();
            foreach (var component in trend.SimpleReportComponents)
                component.AppendComponent(new PrintReportBuilder(document));
            Assert.Equal(2, document.Sections.Count);
        }

        /// <summary>
        /// A grid view's table in the report holds each cell as the grid shows it, under the column's caption.
        /// </summary>
        [Fact]
        public void GridTableOfTheReportHoldsTheShownTextUnderTheCaption()
        {
            var grid = new DevExpress.XtraGrid.GridControl();
            var view = (DevExpress.XtraGrid.Views.Grid.GridView)grid.MainView;
            var column = view.Columns.AddVisible("Value", "U [V]");
            column.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            column.DisplayFormat.FormatString = "0.00 V";
            grid.DataSource = new System.Collections.Generic.List<Reading> { new Reading { Value = 230.5 } };

            var table = new Elsalix.PowerView.Analyzer.ViewControls.DataXtraGridViewHierarchicalTable(view);

            Assert.Equal("U [V]", table.GetColumnHeaderText(0, 0));
            Assert.Equal(view.GetRowCellDisplayText(0, column), table.GetTableValue(0, 0));
        }

        public class Reading
        {
            public double Value { get; set; }
        }

        /// <summary>
        /// A PQ analyser's record (its phase voltages parsed as Urms1 of phase type Phase1, phases 1-3): one row per
        /// interval, each column headed by its channel's name, which holds the phase, unit and interval once.
        /// </summary>
        [Fact]
        public void TabularDataShowsEachIntervalUnderItsChannelsNames()
        {
            var record = PQTestRecords.Create(4, i => 228f, i => 50f);
            for (int phase = 1; phase <= 3; phase++)
            {
                var channel = new PQChannel(new QuantityInfo(QuantityType.Urms1, PhaseType.Phase1, phase));
                channel.AddMeasurement(new PQMeasurement(IntervalType.RmsAvg, Unit.Volts, new[] { 230f, 231f, 232f, 233f }));
                record.PQRecord.AddChannel(channel);
            }
            var data = new PQData();
            data.PQDataRecords.Add(record);
            var recordNode = new PresentationModel(data, false).FindNodeByActualData(record).DataNodeView;
            var table = new TabularDataView();
            new TabbedViewComposite(new TabControl(), new View[] { table }, recordNode, new CommandManager(), _snapshots);

            table.UpdateMultiple(recordNode.GetAllChildViews());

            Assert.Equal(4, table.DataGridView.RowCount);
            var headers = table.DataGridView.Columns.Cast<DataGridViewColumn>().Skip(1).Select(c => c.HeaderText).ToList();
            var interval = Localization.GetIntervalTypeParentheses(IntervalType.RmsAvg);
            Assert.All(headers, h => Assert.Equal(h.IndexOf(interval), h.LastIndexOf(interval)));
            Assert.Equal(headers.Count, headers.Distinct().Count());
        }

        /// <summary>
        /// With one cell of the tabular data selected, Copy cells copies that cell's row and Copy entire table every row.
        /// </summary>
        [Fact]
        public void TabularDataCopiesTheSelectedCellsOrTheEntireTable()
        {
            var table = new TabularDataView();
            new TabbedViewComposite(new TabControl(), new View[] { table }, _recordNode, new CommandManager(), _snapshots);
            table.UpdateMultiple(_recordNode.GetAllChildViews());
            table.DataGridView.ClearSelection();
            table.DataGridView[1, 2].Selected = true;
            var menu = new ContextMenuStrip();
            table.ClipboardMenuProvider.AppendMenuItems(menu.Items);

            var copied = menu.Items.Cast<ToolStripItem>().Select(item =>
            {
                item.PerformClick();
                return Clipboard.GetText().Split(new[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries).Length;
            }).ToList();

            Assert.Equal(copied[1] - 5, copied[0]);
        }

        /// <summary>
        /// A balloon placed on the trend (its context menu: the quantity of the pane under the click) is stored in the
        /// values of that pane's axis, and drawn where it was placed; with each channel in its own pane (the display
        /// default), each pane gives its own values, also two panes of one quantity and unit (f and its 10 s values).
        /// The plot is drawn behind a valid licence state.
        /// </summary>
        [Fact]
        public void BalloonIsStoredInTheValuesOfItsPanesAxisAndDrawnWhereItWasPlaced()
        {
            var tenSeconds = new PQChannel(new QuantityInfo(QuantityType.Frequency, PhaseType.Totals, 0));
            tenSeconds.AddMeasurement(new PQMeasurement(IntervalType.RmsAvgOn, Unit.Hertz, new[] { 40f, 42f, 44f, 46f, 48f, 50f }));
            _record.PQRecord.AddChannel(tenSeconds);
            _recordNode = NodeOf(_record);
            WithTrendPlotDrawn((trend, chart) =>
            {
                for (int series = 0; series < 3; series++)
                {
                    var axis = chart.Series[series].AxisY;
                    var middle = (axis.Min + axis.Max) / 2;
                    int top = axis.ValueToPixel(middle);
                    var pane = trend.ChartData.GetQuantityInfoByAxisID(trend.ChartData.GetPaneIdByPixel(top));
                    trend.ChartData.AnnotationTracker.AddBalloon(pane, "here", Color.Yellow, new Rectangle(100, top, 40, 40));

                    var stored = _snapshots.GetViewProperty<AnnotationSnapshot>(trend.Name, "ChartAnnotations").Annotations.Last();
                    Assert.InRange(stored.Descriptor.Top, axis.Min, axis.Max);
                    using (var image = ChartImage.Take(chart))
                        Assert.Contains(Enumerable.Range(top, 30), row => image.GetPixel(120, row).ToArgb() == Color.Yellow.ToArgb());
                }
            });
        }

        /// <summary>
        /// A drag zoom in zoom mode keeps its X and Y ranges (Lock Y off) and switches zoom mode
        /// off; with Lock Y the Y axes keep the range they had, so only X changes. The plot is
        /// drawn behind a valid licence state.
        /// </summary>
        [Fact]
        public void DragZoomKeepsItsRangesAndLockYKeepsTheYRange()
        {
            var display = ViewOptions.Current.Display;
            var lockY = display.ChartLockY;
            try
            {
                WithTrendPlotDrawn((trend, chart) =>
                {
                    foreach (var locked in new[] { false, true })
                    {
                        display.ChartLockY = locked;
                        trend.ChartData.CurrentState.Zoom = true;
                        chart.Refresh();
                        var y = chart.Series[0].AxisY;
                        y.GetScrollView(out var yMin, out var yMax);
                        chart.AxisX.GetScrollView(out var xMin, out var xMax);
                        int top = y.ValueToPixel(yMax), bottom = y.ValueToPixel(yMin);
                        // The mouse down on the plot keeps the Y range Lock Y gives back.
                        var press = new DravoTec.WinForms.HitTestEventArgs(new MouseEventArgs(MouseButtons.Left, 1, 150, top + 5, 0), chart, null);
                        chart.OnMouseMove(press);
                        chart.OnMouseDown(press);

                        chart.ApplyZoom(150, top + (bottom - top) / 4, 250, top + (bottom - top) / 2);
                        chart.Refresh();

                        Assert.False(chart.Zoom || display.ChartZoomMode);
                        chart.AxisX.GetScrollView(out var min, out var max);
                        Assert.True(max - min < xMax - xMin, "X view " + min + ".." + max);
                        y.GetScrollView(out min, out max);
                        Assert.Equal(locked, max - min == yMax - yMin);
                        // Back to 100 % for the next drag.
                        chart.Zoom = false;
                    }
                });
            }
            finally
            {
                display.ChartLockY = lockY;
                display.ChartZoomMode = false;
            }
        }

        /// <summary>
        /// With Lock Y, a drag zoom in one pane leaves the Y range of every other pane as it was.
        /// The plot is drawn behind a valid licence state.
        /// </summary>
        [Fact]
        public void LockYKeepsTheYRangeOfTheOtherPanes()
        {
            var current = new PQChannel(new QuantityInfo(QuantityType.Current, PhaseType.Phase, 1));
            current.AddMeasurement(new PQMeasurement(IntervalType.RmsAvg, Unit.Amps, new[] { 0f, 20f, 40f, 60f, 80f, 100f }));
            _record.PQRecord.AddChannel(current);
            _recordNode = NodeOf(_record);
            var display = ViewOptions.Current.Display;
            var lockY = display.ChartLockY;
            try
            {
                WithTrendPlotDrawn((trend, chart) =>
                {
                    display.ChartLockY = true;
                    trend.ChartData.CurrentState.Zoom = true;
                    chart.Refresh();
                    var axes = Enumerable.Range(0, chart.Series.Count).Select(i => chart.Series[i].AxisY).ToList();
                    var wide = axes.Single(a => a.Min <= 0 && a.Max >= 100);
                    var y = axes.Single(a => a.Min >= 0 && a.Max <= 100 && a != wide);
                    y.GetScrollView(out var yMin, out var yMax);
                    wide.GetScrollView(out var wideMin, out var wideMax);
                    int top = y.ValueToPixel(yMax), bottom = y.ValueToPixel(yMin);
                    var press = new DravoTec.WinForms.HitTestEventArgs(new MouseEventArgs(MouseButtons.Left, 1, 150, top + 5, 0), chart, null);
                    chart.OnMouseMove(press);
                    chart.OnMouseDown(press);

                    chart.ApplyZoom(150, top + (bottom - top) / 4, 250, top + (bottom - top) / 2);
                    chart.Refresh();

                    wide.GetScrollView(out var min, out var max);
                    Assert.Equal((wideMin, wideMax), (min, max));
                    chart.Zoom = false;
                });
            }
            finally
            {
                display.ChartLockY = lockY;
                display.ChartZoomMode = false;
            }
        }

        /// <summary>
        /// A zoom of a channel's own axis kept in the view snapshot is applied again when the snapshot is restored,
        /// with each channel in its own pane (the display default).
        /// </summary>
        [Fact]
        public void ZoomOfAChannelsAxisIsRestoredFromTheViewSnapshot()
        {
            using (var form = new Form { ClientSize = new Size(400, 400) })
            {
                var trend = ShowTrend(form);
                var axis = trend.ChartData.Chart.Series[1].AxisY;
                axis.SetScrollView(axis.Min + 1, axis.Max - 1);
                trend.ChartData.AxisZoomTracker.SaveZoomState();
                axis.SetScrollView(axis.Min, axis.Max);

                trend.ChartData.AxisZoomTracker.RestoreZoomState();

                axis.GetScrollView(out var min, out var max);
                Assert.True(min > axis.Min && max < axis.Max, min + ".." + max);
            }
        }

        [Fact]
        public void ChartPictureOfTheReportIsDrawnByTheChart()
        {
            var trend = new ChartTrendView();
            Open(trend);
            trend.UpdateImmediately(_recordNode.GetAllChildViews());
            var chart = trend.ChartData.Chart;
            using (var form = new Form { ClientSize = new Size(400, 300) })
            {
                form.Controls.Add(chart);
                chart.Dock = DockStyle.Fill;
                form.Show();
                using (var image = ChartImage.Take(chart))
                {
                    var colours = Enumerable.Range(0, image.Width / 4).SelectMany(x => Enumerable.Range(0, image.Height / 4).Select(y => image.GetPixel(4 * x, 4 * y))).Distinct().Count();
                    Assert.Equal(chart.ClientSize, image.Size);
                    Assert.True(colours > 8, colours + " colours");
                }
            }
        }
    }
}
