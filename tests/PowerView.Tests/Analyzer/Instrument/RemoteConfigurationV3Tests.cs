using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Elsalix.PowerView.Analyzer.RemoteConfiguration;
using Elsalix.PowerView.Connections;
using Xunit;

namespace PowerView.Tests.Analyzer.Instrument
{
    /// <summary>
    /// Job 17 V3 through the remote configuration window: the General recorder page shows the
    /// settings and the recorder state read from the instrument stand-in, and its Start and Stop
    /// buttons change the stand-in's recorder. Read works again once a dropped link is back, a
    /// failed read leaves the controls usable, and the shown time follows each picked zone.
    /// </summary>
    public class RemoteConfigurationV3Tests
    {
        [Fact]
        public void GeneralRecorderPageStartsAndStopsTheInstrumentsRecorder()
        {
            // The page is opened after the settings have been read (the name is the instrument's).
            WithWindow((form, port) =>
            {
                var page = form.RecorderUCs.OfType<GeneralRecorderUC>().Single();
                var tree = Find<TreeView>(form, "treeView1");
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
            });
        }

        /// <summary>
        /// The link drops and Read finds it down: the connection settings come up (the user closes
        /// them), and once the link is back Read reads the settings.
        /// </summary>
        [Fact]
        public void ReadAfterTheLinkIsBackReadsTheSettings()
        {
            WithWindow((form, port) =>
            {
                var read = Find<Button>(form, "btnRead");
                using (var closeSettings = new System.Windows.Forms.Timer { Interval = 200 })
                {
                    closeSettings.Tick += (s, e) => Application.OpenForms.OfType<Elsalix.PowerView.Analyzer.MainSettings>().ToList().ForEach(f => f.Close());
                    closeSettings.Start();
                    port.Close();
                    read.PerformClick();
                }
                port.Open();
                read.PerformClick();
                Assert.True(InstrumentDetectionTests.WaitFor(() => read.Enabled), "settings not read");
            });
        }

        [Fact]
        public void FailedReadEnablesTheControlsAgain()
        {
            WithWindow((form, port) =>
            {
                // The instrument cannot save its settings for reading.
                File.Delete(Path.Combine(InstrumentDetectionTests.MemoryFolder, "SETTINGS.XML"));
                var read = Find<Button>(form, "btnRead");
                read.PerformClick();
                Assert.False(read.Enabled);
                Assert.True(InstrumentDetectionTests.WaitFor(() => read.Enabled), "controls left disabled");
            });
        }

        [Fact]
        public void TimeShownFollowsEachPickedZone()
        {
            WithWindow((form, port) =>
            {
                var zone = Find<ComboBoxEdit>(form, "cbeUTC");
                var time = Find<DateEdit>(form, "dateEdit1");
                Assert.True(InstrumentDetectionTests.WaitFor(() => zone.EditValue is UTCItem), "no instrument time");
                var items = zone.Properties.Items.Cast<UTCItem>().ToList();
                var from = ((UTCItem)zone.EditValue).Minutes;
                var shown = time.DateTime;

                zone.SelectedItem = items.Single(i => i.Minutes == from + 60);
                zone.SelectedItem = items.Single(i => i.Minutes == from + 120);

                Assert.Equal(shown.AddMinutes(120), time.DateTime);
            });
        }

        /// <summary>Opens the window on the stand-in's V3 instrument once it shows the settings and the recorder state.</summary>
        private static void WithWindow(Action<PVRemoteConfigForm, PortWrapper> job)
        {
            InstrumentDetectionTests.WithDetection("pv", detection =>
            {
                using (var form = new PVRemoteConfigForm(detection))
                {
                    SynchronizationContext.SetSynchronizationContext(new FormThreadContext(form));
                    form.Show();
                    Assert.True(InstrumentDetectionTests.WaitFor(() => Find<Control>(form, "txtInstName").Text == "ABC123"
                        && Find<Control>(form, "btnRead").Enabled), "settings and state not shown");
                    job(form, detection.MyInstrumentDataProvider.PortWrapper);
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
