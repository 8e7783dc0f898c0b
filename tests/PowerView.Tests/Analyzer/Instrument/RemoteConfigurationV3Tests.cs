using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.RemoteConfiguration;
using Xunit;

namespace PowerView.Tests.Analyzer.Instrument
{
    /// <summary>
    /// Job 17 V3 through the remote configuration window: the General recorder page shows the
    /// settings and the recorder state read from the instrument stand-in, and its Start and Stop
    /// buttons change the stand-in's recorder.
    /// </summary>
    public class RemoteConfigurationV3Tests
    {
        [Fact]
        public void GeneralRecorderPageStartsAndStopsTheInstrumentsRecorder()
        {
            InstrumentDetectionTests.WithDetection("pv", detection =>
            {
                using (var form = new PVRemoteConfigForm(detection))
                {
                    SynchronizationContext.SetSynchronizationContext(new FormThreadContext(form));
                    form.Show();
                    var page = form.RecorderUCs.OfType<GeneralRecorderUC>().Single();
                    var tree = Find<TreeView>(form, "treeView1");
                    // The page is opened after the settings have been read (the name is the instrument's).
                    Assert.True(InstrumentDetectionTests.WaitFor(() => Find<Control>(form, "txtInstName").Text == "ABC123"), "settings not read");
                    tree.SelectedNode = tree.Nodes.Find(page.RecorderName, true).Single();
                    Button start = Find<Button>(page, "btnStartRecorder"), stop = Find<Button>(page, "btnStop");
                    var interval = Find<ComboBox>(page, "cbInterval");

                    // The sample settings record every 10 minutes; the recorder is stopped.
                    Assert.True(InstrumentDetectionTests.WaitFor(() => start.Enabled && !stop.Enabled
                        && (interval.SelectedItem as ComboboxItem)?.Value.ToString() == "600"), "settings and state not shown");
                    start.PerformClick();
                    Assert.True(InstrumentDetectionTests.WaitFor(() => stop.Enabled && !start.Enabled), "not started");
                    stop.PerformClick();
                    Assert.True(InstrumentDetectionTests.WaitFor(() => start.Enabled && !stop.Enabled), "not stopped");
                    form.Close();
                }
            });
        }

        [Fact]
        public void NominalVoltageShowsItsVoltageRatio()
        {
            using (var nominal = new UCNominalVoltage())
            {
                var ratio = new VoltageRatioSingle();
                nominal.UpdateDataSource(new Elsalix.PowerView.V3.Common.Xml.ProjectUIF_PARAMS { NOMINAL_VOLTAGE = "2.300000E+002", TRIKOT_STAR_FACTOR_ID = "0" }, ratio);

                Assert.Same(nominal.panel1, ratio.Parent);
            }
        }

        private static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();
    }
}
