using System.IO;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Commands;
using Elsalix.PowerView.Presentation.Export;
using Elsalix.PowerView.Presentation.Export.ExporterType;
using Elsalix.PowerView.Presentation.ModelCommands.NodeCommand;
using Elsalix.PowerView.Presentation.NodeGrouping;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Presentation.TreeModel.LongWaveformNodeView;
using PowerView.Tests.PQ;
using Xunit;

namespace PowerView.Tests.Presentation
{
    /// <summary>
    /// The data tree of an opened data file (sites, sub-sites, records, channels), its grouping,
    /// edits through the command manager, and the export of a record.
    /// </summary>
    public class DataTreeTests
    {
        /// <summary>
        /// A file with one site of two sub-sites; the record sits in the first.
        /// </summary>
        private static PresentationModel OpenFile(out PQDataSingleRecord record)
        {
            record = PQTestRecords.Create(6, i => 230f + i, i => 50f);
            var site = record.PQRecordProperties.ActualSiteUsed;
            site.PQSubSites.Add(new PQSubSite { Name = "Feeder 3" });
            record.PQRecordProperties.ActualSubSiteUsed = site.PQSubSites[0];
            var data = new PQData();
            data.PQDataRecords.Add(record);
            return new PresentationModel(data, false);
        }

        private static DataNode Channel(PresentationModel model, QuantityType quantityType)
        {
            return model.FindNode(n => n.DataNodeType == DataNodeType.LoggingData && n.QuantityType == quantityType);
        }

        private static string GroupName(DataNode node) => ((GroupNode)node).GroupName;

        [Fact]
        public void ADataFilesTreeIsGroupedByPhaseAndByQuantity()
        {
            var model = OpenFile(out var record);
            var recordNode = model.FindNodeByActualData(record);
            Assert.Equal(DataNodeType.SubSite, recordNode.Parent.DataNodeType);
            Assert.Equal(2, recordNode.DataNodes.Count);

            model.Group(GroupCriteria.Phase);
            var voltage = Channel(model, QuantityType.Voltage);
            Assert.Equal(Localization.GetPhase(1), GroupName(voltage.Parent.Parent));
            Assert.Same(recordNode, voltage.Parent.Parent.Parent);
            Assert.NotEqual(GroupName(voltage.Parent.Parent), GroupName(Channel(model, QuantityType.Frequency).Parent.Parent));

            model.Group(GroupCriteria.Quantity);
            voltage = Channel(model, QuantityType.Voltage);
            Assert.Equal(Localization.GetQuantityType(QuantityType.Voltage), GroupName(voltage.Parent));
            Assert.Equal(Localization.GetQuantityType(QuantityType.Frequency), GroupName(Channel(model, QuantityType.Frequency).Parent));
            Assert.Same(voltage.Parent.Parent, Channel(model, QuantityType.Frequency).Parent.Parent);

            // Regrouped from the quantity groups: the frequency's phase group finds its record.
            model.Group(GroupCriteria.Phase);
            Assert.Equal(Localization.GetPhase(1), GroupName(Channel(model, QuantityType.Voltage).Parent.Parent));
        }

        [Fact]
        public void CutPasteAndDeleteOfARecordAreUndoneAndRedone()
        {
            var model = OpenFile(out var record);
            var manager = new CommandManager();
            var subSites = record.PQRecordProperties.ActualSiteUsed.PQSubSites;
            model.Group(GroupCriteria.Quantity);
            var recordNode = model.FindNodeByActualData(record);

            model.ClipboardCopy(new[] { recordNode }, CopyMode.Cut);
            model.ClipboardPaste(manager, model.FindNodeByActualData(subSites[1]));
            Assert.Same(subSites[1], record.PQRecordProperties.ActualSubSiteUsed);
            Assert.Same(subSites[1], model.FindNodeByActualData(record).Parent.ActualData);

            manager.Undo();
            Assert.Same(subSites[0], record.PQRecordProperties.ActualSubSiteUsed);
            Assert.Same(subSites[0], model.FindNodeByActualData(record).Parent.ActualData);
            manager.Redo();
            Assert.Same(subSites[1], model.FindNodeByActualData(record).Parent.ActualData);

            manager.Execute(new NodeDeleteCommand(model.FindNodeByActualData(record)));
            Assert.Empty(model.PQData.PQDataRecords);
            Assert.Null(model.FindNodeByActualData(record));
            manager.Undo();
            Assert.Single(model.PQData.PQDataRecords);
            Assert.NotNull(model.FindNodeByActualData(record));
        }

        [Fact]
        public void DeletingTheViewSnapshotsGroupIsUndoneAndRedone()
        {
            var model = OpenFile(out var record);
            var manager = new CommandManager();
            model.Group(GroupCriteria.Quantity);
            var snapshots = new[] { new ViewSnapshot("first", record), new ViewSnapshot("second", record) };
            foreach (var snapshot in snapshots)
                record.ViewSnaphots.Add(snapshot);

            manager.Execute(new NodeDeleteCommand(model.FindNode(n => n is ViewSnapshotsGroup)));
            Assert.Empty(record.ViewSnaphots);
            manager.Undo();
            Assert.Equal(snapshots, record.ViewSnaphots);
            Assert.NotNull(model.FindNodeByActualData(snapshots[1]));
            manager.Redo();
            Assert.Empty(record.ViewSnaphots);
            Assert.Null(model.FindNodeByActualData(snapshots[0]));
        }

        [Fact]
        public void ARecordCutAndPastedOntoARecordOfItsSiteLandsBeforeThatRecord()
        {
            // Two records of one site, then three of another; the last is pasted onto the one before it.
            var records = Enumerable.Range(0, 5).Select(i => PQTestRecords.Create(6, j => 230f, j => 50f)).ToArray();
            for (int i = 1; i < 5; i++)
                records[i].PQRecordProperties.ActualSiteUsed = records[i < 2 ? 0 : 2].PQRecordProperties.ActualSiteUsed;
            var data = new PQData();
            foreach (var record in records)
                data.PQDataRecords.Add(record);
            var model = new PresentationModel(data, false);
            model.Group(GroupCriteria.Quantity);

            model.ClipboardCopy(new[] { model.FindNodeByActualData(records[4]) }, CopyMode.Cut);
            model.ClipboardPaste(new CommandManager(), model.FindNodeByActualData(records[3]));
            Assert.Equal(new[] { records[0], records[1], records[2], records[4], records[3] }, model.PQData.PQDataRecords);
        }

        [Fact]
        public void ARecordCopiedAndPastedOntoALaterRecordLandsBeforeThatRecord()
        {
            var records = Enumerable.Range(0, 3).Select(i => PQTestRecords.Create(6, j => 230f, j => 50f)).ToArray();
            var data = new PQData();
            foreach (var record in records)
                data.PQDataRecords.Add(record);
            var model = new PresentationModel(data, false);
            model.Group(GroupCriteria.Quantity);

            model.ClipboardCopy(new[] { model.FindNodeByActualData(records[0]) }, CopyMode.Copy);
            model.ClipboardPaste(new CommandManager(), model.FindNodeByActualData(records[2]));
            Assert.Equal(new[] { records[0], records[1] }, model.PQData.PQDataRecords.Take(2));
            Assert.Same(records[2], model.PQData.PQDataRecords[3]);
        }

        [Fact]
        public void ARecordBesideTheSubSitesOfItsSiteIsGroupedToo()
        {
            // The record names no sub-site of its site, which has one: it stands under the site itself.
            var record = PQTestRecords.Create(6, i => 230f, i => 50f);
            var data = new PQData();
            data.PQDataRecords.Add(record);
            var model = new PresentationModel(data, false);
            Assert.Equal(DataNodeType.Site, model.FindNodeByActualData(record).Parent.DataNodeType);

            model.Group(GroupCriteria.Phase);
            Assert.Equal(Localization.GetPhase(1), GroupName(Channel(model, QuantityType.Voltage).Parent.Parent));
        }

        [Fact]
        public void ARecordIsExportedToCsv()
        {
            Localization.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            var model = OpenFile(out var record);
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                var target = new ExportTarget(new CommaSeparatedExport(), Path.Combine(folder, "week.csv"), new ExportFilter("All"));
                PresentationModel.Export(Channel(model, QuantityType.Voltage), target);

                // One file per table: among them the record's properties and the measurements (a
                // header and one row per interval).
                var files = Directory.GetFiles(folder, "week.*.csv");
                var lines = File.ReadAllLines(files.Single(f => f.EndsWith("week.Properties.csv")));
                Assert.Contains(lines, l => l.Contains("1 h 0 min 0 s (6 intervals"));
                lines = files.Select(File.ReadAllLines).Single(l => l.Length == 7);
                Assert.Equal(new[] { Localization.GetString("UTCTime"), "U 1 [V] (RMS avg)", "f  [Hz] (RMS avg)" }, lines[0].Split(','));
                Assert.Equal("\"03/04/2024 01:00:00.000\",\"235.00000\",\"50.00000\"", lines[6]);

                // Exported again to the same file, its tables are replaced.
                var written = files.OrderBy(f => f).Select(File.ReadAllText).ToArray();
                PresentationModel.Export(Channel(model, QuantityType.Voltage), target);
                Assert.Equal(written, Directory.GetFiles(folder, "week.*.csv").OrderBy(f => f).Select(File.ReadAllText).ToArray());
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ARecordIsExportedToAnExcelWorkbook()
        {
            GemboxReportsLicense.RegisterReportsLicense(); // as the program's start does
            var model = OpenFile(out var record);
            var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
            try
            {
                PresentationModel.Export(Channel(model, QuantityType.Voltage), new ExportTarget(new ExcelExport(), file, new ExportFilter("All")));

                using (var workbook = new ClosedXML.Excel.XLWorkbook(file))
                {
                    // One sheet per table; the measurement sheet holds a header and one row per interval.
                    var sheet = workbook.Worksheets.Single(s => s.Cell(1, 2).GetString() == "U 1 [V] (RMS avg)");
                    Assert.Equal(235.0, sheet.Cell(7, 2).GetDouble(), 3);
                    Assert.Equal(50.0, sheet.Cell(7, 3).GetDouble(), 3);
                    Assert.True(sheet.Cell(8, 2).IsEmpty());
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void AnEventTableKeepsItsVoltageAndSignallingEventsWhenSystemEventsAreHidden()
        {
            var record = PQTestRecords.Create(6, i => 230f, i => 50f);
            record.PQRecordProperties.MainType = RecordMainType.EventsDataTable;
            record.PQRecord.AddEventsAndGroupByStartTime(new[] { new PQEvent { Type = EventType.Dip, StartTime = PQTestRecords.Start.AddMinutes(15) } });
            record.PQRecord.PQSignallingEventGroups.Add(new PQSignallingEvent());
            var data = new PQData();
            data.PQDataRecords.Add(record);
            var model = new PresentationModel(data, false);

            // The record node itself holds the events of an event table.
            var recordNode = model.FindNodeByActualData(record);
            Assert.Equal(DataNodeType.RecordEventTable, recordNode.DataNodeType);
            Assert.Single(recordNode.GetDataNodes(DataNodeType.VoltageEvent));
            Assert.Single(recordNode.GetDataNodes(DataNodeType.SignallingEvent));

            model.ShowSystemEvents = false;
            Assert.Single(recordNode.GetDataNodes(DataNodeType.VoltageEvent));
            Assert.Single(recordNode.GetDataNodes(DataNodeType.SignallingEvent));
        }

        [Fact]
        public void AFastWaveformWithAHarmonicChannelGetsItsOtherChannelsAndEvents()
        {
            var record = PQTestRecords.Create(6, i => 230f, i => 50f);
            record.PQRecordProperties.MainType = RecordMainType.WaveformSnapshotSignaling;
            record.PQRecordProperties.SubType = RecordSubType.Triggered;
            record.PQRecordProperties.NumberOfConsecutiveWf = 2;
            var harmonic = new PQChannel(new QuantityInfo(QuantityType.VoltageHarmonic, PhaseType.Phase, 1, IntervalType.RmsAvg, 3));
            harmonic.AddMeasurement(new PQMeasurement(IntervalType.RmsAvg, Unit.Volts, Enumerable.Repeat(2f, 6).ToArray()));
            record.PQRecord.PQChannels.Insert(0, harmonic);
            record.PQRecord.AddEventsAndGroupByStartTime(new[] { new PQEvent { Type = EventType.Dip, StartTime = PQTestRecords.Start.AddMinutes(15) } });
            var data = new PQData();
            data.PQDataRecords.Add(record);
            var model = new PresentationModel(data, false);

            // The harmonic is not shown; the channels after it and the event group are.
            var recordNode = model.FindNodeByActualData(record);
            Assert.Equal(DataNodeType.RecordLongWaveform, recordNode.DataNodeType);
            Assert.Null(recordNode.FindForAllChildren(n => n.ActualData == harmonic));
            Assert.NotNull(model.FindNode(n => n.DataNodeType == DataNodeType.LongWaveformData && n.QuantityType == QuantityType.Voltage));
            Assert.NotNull(recordNode.GetChildNodeByContents(DataNodeType.VoltageEventsGroup));
        }

        [Fact]
        public void AWaveformWindowRunningPastTheLastSampleIsShiftedBackWithItsTimes()
        {
            // Windows of 3 and 4 samples, but only 6 samples recorded: the second window ends on the last.
            var record = PQTestRecords.Create(6, i => 230f, i => 50f);
            record.PQRecordProperties.MainType = RecordMainType.WaveformSnapshotSignaling;
            record.PQRecordProperties.SubType = RecordSubType.Triggered;
            record.PQRecordProperties.NumberOfConsecutiveWf = 2;
            record.PQRecordProperties.SamplesPerWfRecord = new[] { 3, 4 };
            foreach (var channel in record.PQRecord.PQChannels)
                channel.PQMeasurements.Insert(0, new PQMeasurement(IntervalType.Undefined, Unit.Volts, new[] { 0f, 1f, 2f, 3f, 4f, 5f }));
            var data = new PQData();
            data.PQDataRecords.Add(record);
            var model = new PresentationModel(data, false);

            var view = new LongWaveformDataNodeView(model.FindNodeByActualData(record).DataNodeView, new WaveformWindowProperties(record)) { SelectedWindow = 1 };
            Assert.Equal(new[] { 2f, 3f, 4f, 5f }, view.GetAllChildViews().First().MultipleIntervalsCache.GetAnyInterval().Array);
            Assert.Equal(record.PQTimeAxis.ActualDateTime.Skip(2), view.TimeData.ActualDateTime);
        }

        [Fact]
        public void ARecordIsExportedThroughAFilterOfOneMaximumChannel()
        {
            Localization.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            var record = PQTestRecords.Create(6, i => 230f + i, i => 50f);
            record.PQRecord.PQChannels.First(c => c.QuantityInfo.QuantityType == QuantityType.Voltage)
                .AddMeasurement(new PQMeasurement(IntervalType.RmsMax, Unit.Volts, Enumerable.Range(0, 6).Select(i => 240f + i).ToArray()));
            var data = new PQData();
            data.PQDataRecords.Add(record);
            var model = new PresentationModel(data, false);
            var filter = new ExportFilter("U1 max");
            filter.AddFilterElement(new FilterElement { QuantityType = QuantityType.Voltage, PhaseType = PhaseType.Phase, PhaseNo = 1, IntervalType = BasicIntervalType.Max, Unit = Unit.Volts });
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                PresentationModel.Export(Channel(model, QuantityType.Voltage), new ExportTarget(new CommaSeparatedExport(), Path.Combine(folder, "max.csv"), filter));

                var lines = Directory.GetFiles(folder, "max.*.csv").Select(File.ReadAllLines).Single(l => l.Length == 7);
                Assert.Equal(new[] { Localization.GetString("UTCTime"), "U 1 [V] (RMS max)" }, lines[0].Split(','));
                Assert.Equal("\"03/04/2024 01:00:00.000\",\"245.00000\"", lines[6]);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ACurrentIsShownWithItsDirectionWhenThePhaseHasNoCapacitiveReactivePower()
        {
            var record = PQTestRecords.Create(6, i => 230f, i => 50f);
            record.PQRecordProperties.EnableCurrentDirectionPresentation = true;
            var current = new PQChannel(new QuantityInfo(QuantityType.Current, PhaseType.Phase, 1));
            current.AddMeasurement(new PQMeasurement(IntervalType.RmsAvg, Unit.Amps, Enumerable.Repeat(10f, 6).ToArray()));
            record.PQRecord.AddChannel(current);
            var inductive = new PQChannel(new QuantityInfo(QuantityType.ReactivePowerInductive, PhaseType.Phase, 1));
            inductive.AddMeasurement(new PQMeasurement(IntervalType.RmsAvg, Unit.VoltAmpsReactive, Enumerable.Repeat(5f, 6).ToArray()));
            record.PQRecord.AddChannel(inductive);
            var data = new PQData();
            data.PQDataRecords.Add(record);
            var model = new PresentationModel(data, false);

            // Only inductive reactive power on the phase: the current keeps its sign.
            var intervals = Channel(model, QuantityType.Current).DataNodeView.MultipleIntervalsCache;
            Assert.Equal(Enumerable.Repeat(10f, 6), intervals.GetInterval(IntervalType.RmsAvg).Array);
        }

        [Fact]
        public void BuiltKeysGiveEnglishTexts()
        {
            Assert.Equal("Voltage", Localization.GetQuantityType(QuantityType.Voltage));
            Assert.Equal("V", Localization.GetUnit(Unit.Volts));
            Assert.Equal("kV", Localization.GetUnit(Unit.Volts, UnitPrefix.Kilo));
            Assert.False(string.IsNullOrEmpty(Localization.GetEventType(EventType.Dip)));
            // An event group carries the kinds of all its events.
            Assert.Equal(Localization.GetEventType(EventType.Dip) + ", " + Localization.GetEventType(EventType.Swell),
                Localization.GetEventTypeList(EventType.Dip | EventType.Swell));
        }
    }
}
