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
        /// <summary>The exported table (header and six rows) of the record's first channel of the quantity, under the named preset.</summary>
        private static string[] ExportedTable(PQDataSingleRecord record, string preset, QuantityType quantity)
        {
            var data = new PQData();
            data.PQDataRecords.Add(record);
            var model = new PresentationModel(data, false);
            var filter = new PredefinedExportFilters().GetFilters().Single(f => f.Name == Localization.GetString(preset));

            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                var channel = model.FindNode(n => n.DataNodeType == DataNodeType.LoggingData && n.QuantityType == quantity);
                PresentationModel.Export(channel, new ExportTarget(new CommaSeparatedExport(), Path.Combine(folder, "export.csv"), filter));

                return Directory.GetFiles(folder, "export.*.csv").Select(File.ReadAllLines).Single(l => l.Length == 7);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void TheOnePhasePresetExportsOnlyTheAveragePhaseVoltage()
        {
            Localization.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            var record = PQTestRecords.Create(6, i => 230f + i, i => 50f);

            var table = ExportedTable(record, "ExportFilterValvatec1phase", QuantityType.Voltage);
            Assert.Equal(new[] { Localization.GetString("UTCTime"), "U 1 [V] (RMS avg)" }, table[0].Split(','));
        }

        [Fact]
        public void TheEvmeno10MinutePresetExportsTheVoltageDips()
        {
            Localization.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            var record = PQTestRecords.Create(6, i => 230f, i => 50f);
            var dip = new PQChannel(new QuantityInfo(QuantityType.VoltageDip, PhaseType.Phase, 1));
            dip.AddMeasurement(new PQMeasurement(IntervalType.RmsMax, Unit.Volts, Enumerable.Range(0, 6).Select(i => 200f + i).ToArray()));
            record.PQRecord.AddChannel(dip);

            var table = ExportedTable(record, "ExportFilterEvmeno10m", QuantityType.VoltageDip);
            Assert.Equal("\"03/04/2024 01:00:00.000\",\"230.00000\",\"205.00000\"", table[6]);
        }
    }
}
