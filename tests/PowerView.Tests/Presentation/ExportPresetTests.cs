using System.IO;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Export;
using Elsalix.PowerView.Presentation.Export.ExporterType;
using Elsalix.PowerView.Presentation.TreeModel;
using PowerView.Tests.PQ;
using Xunit;

namespace PowerView.Tests.Presentation
{
    /// <summary>
    /// A predefined export filter (the export dialog's presets) picks the record's columns it names.
    /// </summary>
    public class ExportPresetTests
    {
        [Fact]
        public void TheOnePhasePresetExportsOnlyTheAveragePhaseVoltage()
        {
            Localization.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            var record = PQTestRecords.Create(6, i => 230f + i, i => 50f);
            var data = new PQData();
            data.PQDataRecords.Add(record);
            var model = new PresentationModel(data, false);
            var preset = new PredefinedExportFilters().GetFilters().Single(f => f.Name == Localization.GetString("ExportFilterValvatec1phase"));

            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                var channel = model.FindNode(n => n.DataNodeType == DataNodeType.LoggingData && n.QuantityType == QuantityType.Voltage);
                PresentationModel.Export(channel, new ExportTarget(new CommaSeparatedExport(), Path.Combine(folder, "week.csv"), preset));

                var table = Directory.GetFiles(folder, "week.*.csv").Select(File.ReadAllLines).Single(l => l.Length == 7);
                Assert.Equal(new[] { Localization.GetString("UTCTime"), "U 1 [V] (RMS avg)" }, table[0].Split(','));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void TheEvmeno10MinutePresetExportsTheVoltageDips()
        {
            Localization.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            var record = PQTestRecords.Create(6, i => 230f, i => 50f);
            var dip = new PQChannel(new QuantityInfo(QuantityType.VoltageDip, PhaseType.Phase, 1));
            dip.AddMeasurement(new PQMeasurement(IntervalType.RmsMax, Unit.Volts, Enumerable.Range(0, 6).Select(i => 200f + i).ToArray()));
            record.PQRecord.AddChannel(dip);
            var data = new PQData();
            data.PQDataRecords.Add(record);
            var model = new PresentationModel(data, false);
            var preset = new PredefinedExportFilters().GetFilters().Single(f => f.Name == Localization.GetString("ExportFilterEvmeno10m"));

            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                var channel = model.FindNode(n => n.DataNodeType == DataNodeType.LoggingData && n.QuantityType == QuantityType.VoltageDip);
                PresentationModel.Export(channel, new ExportTarget(new CommaSeparatedExport(), Path.Combine(folder, "dips.csv"), preset));

                var table = Directory.GetFiles(folder, "dips.*.csv").Select(File.ReadAllLines).Single(l => l.Length == 7);
                Assert.Equal("\"03/04/2024 01:00:00.000\",\"230.00000\",\"205.00000\"", table[6]);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
