using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer;
using Elsalix.PowerView.Connections;
using PowerView.Tests.Updater;
using Elsalix.Updater;
using Xunit;

namespace PowerView.Tests.Analyzer.Instrument
{
    /// <summary>
    /// Job 16 through the main window's firmware window: it detects the instrument on a serial line
    /// (socat's pseudo-terminal linked to the instrument stand-in) and hands it on, and reports a serial
    /// port that does not exist and lets the user choose again; its manual update
    /// ends by closing the window, whatever the user answered, and the main window is usable again.
    /// </summary>
    public class FirmwareUpdateTests
    {
        [Fact]
        public void DetectionOnASerialLineHandsOnTheInstrument()
        {
            var memory = Path.Combine(Path.GetTempPath(), "instrument-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(memory);
            foreach (var file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "stubs", "InstrumentSimulator", "memory", "pq110")))
                File.Copy(file, Path.Combine(memory, Path.GetFileName(file)));
            var connection = ViewOptions.Current.Connection;
            var (type, portName) = (connection.ConnectionType, connection.PortName);
            using (var standIn = new StandInServer("InstrumentSimulator.exe", p => $"\"{memory}\" {p}"))
            {
                // The serial wrapper opens the "COMn" of a port name such as "MI2892 (COMn)"; Mono opens it in the working folder.
                var line = "COM" + standIn.Port;
                var socat = Process.Start(new ProcessStartInfo("socat", $"pty,link={line},raw,echo=0 tcp:localhost:{standIn.Port}") { UseShellExecute = false });
                try
                {
                    Assert.True(InstrumentDetectionTests.WaitFor(() => File.Exists(line)), "socat made no line");
                    (connection.ConnectionType, connection.PortName) = (ConnectionType.Serial, "MI2892 (" + line + ")");
                    using (var updater = new FirmwareUpdater())
                    using (var giveUp = new Timer { Interval = 30000 })
                    {
                        giveUp.Tick += (s, e) => updater.Close();
                        updater.Shown += (s, e) => typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                            .Invoke(updater.Controls.Find("startButton", true).Single(), new object[] { EventArgs.Empty });
                        giveUp.Start();

                        Assert.Equal(DialogResult.OK, updater.ShowDialog());
                        Assert.Equal("12345678", updater.Instrument.SerialNumber);
                    }
                }
                finally
                {
                    (connection.ConnectionType, connection.PortName) = (type, portName);
                    socat.Kill();
                    socat.Dispose();
                    Directory.Delete(memory, true);
                }
            }
        }

        [Fact]
        public void SerialPortThatDoesNotExistIsReportedAndLeavesThePortsToChooseAgain()
        {
            var connection = ViewOptions.Current.Connection;
            var (type, portName) = (connection.ConnectionType, connection.PortName);
            (connection.ConnectionType, connection.PortName) = (ConnectionType.Serial, "MI2892 (COM" + StandInServer.FreePort() + ")");
            string box = null;
            bool portsEnabled = false;
            try
            {
                using (var updater = new FirmwareUpdater())
                using (var answer = new Timer { Interval = 200 })
                {
                    var deadline = DateTime.Now.AddSeconds(20);
                    answer.Tick += (s, e) =>
                    {
                        // The error box, closed as its OK button would; on a later tick, the window as it is left.
                        var boxes = Application.OpenForms.Cast<Form>().Where(f => f != updater).ToList();
                        foreach (var other in boxes)
                        {
                            box = other.Text;
                            other.Close();
                        }
                        if (boxes.Any() || (box == null && DateTime.Now < deadline)) return;
                        portsEnabled = updater.Controls.Find("uxPorts", true).Single().Enabled;
                        updater.Close();
                    };
                    updater.Shown += (s, e) => typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(updater.Controls.Find("startButton", true).Single(), new object[] { EventArgs.Empty });
                    answer.Start();
                    updater.ShowDialog();
                }
            }
            finally
            {
                (connection.ConnectionType, connection.PortName) = (type, portName);
            }
            Assert.Equal(Elsalix.PowerView.Presentation.Localization.GetString("DownloadInstrumentDetectionFailed"), box);
            Assert.True(portsEnabled, "the window stays on connecting");
        }

        [Fact]
        public void ManualUpgradeTickedWithNoPortReadyEnablesStart()
        {
            using (var updater = new FirmwareUpdater())
            {
                var detection = (PortDetectionFormHelper)typeof(FirmwareUpdater).GetField("_portDetection", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(updater);
                detection.ReadyToConnect = false;
                var start = updater.Controls.Find("startButton", true).Single();
                Assert.False(start.Enabled);
                try
                {
                    ((CheckBox)updater.Controls.Find("safeMode", true).Single()).Checked = true;
                    Assert.True(start.Enabled, "start stays disabled");
                }
                finally
                {
                    GForgeUpdateManager.SafeModeForced = false;
                }
            }
        }

        [Fact]
        public void ManualUpdateWithoutAPackageClosesTheWindowAndFreesTheMainWindow()
        {
            var folder = Elsalix.PowerView.Common.UserFolders.GetDownloadedUpdatesFolder();
            Assert.False(System.IO.Directory.Exists(folder) && System.IO.Directory.GetDirectories(folder, "v*").Any(), "a package in " + folder);
            using (var owner = new Form())
            using (var updater = new FirmwareUpdater())
            using (var answer = new Timer { Interval = 200 })
            {
                owner.Show();
                // The "manual update not available" box, closed as its OK button would.
                answer.Tick += (s, e) =>
                {
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f != owner && f != updater).ToList()) box.Close();
                };
                updater.Shown += (s, e) =>
                {
                    ((CheckBox)updater.Controls.Find("safeMode", true).Single()).Checked = true;
                    typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(updater.Controls.Find("startButton", true).Single(), new object[] { EventArgs.Empty });
                };
                answer.Start();
                try
                {
                    updater.ShowDialog(owner);
                }
                finally
                {
                    GForgeUpdateManager.SafeModeForced = false;
                }
                Assert.False(updater.Visible);
                Assert.True(owner.Enabled, "the main window stays disabled");
            }
        }
    }
}
