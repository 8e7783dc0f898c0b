using System;
using System.IO;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer;
using Elsalix.PowerView.Analyzer.RemoteConfiguration;
using Elsalix.PowerView.Connections;
using PowerView.Tests.Updater;
using Xunit;

namespace PowerView.Tests.Analyzer.Instrument
{
    /// <summary>
    /// The first step of the download, memory dump and V3 remote configuration jobs: the detection
    /// window finds the instrument on the connection the settings name (here the instrument
    /// stand-in on a local port).
    /// </summary>
    public class InstrumentDetectionTests
    {
        [Fact]
        public void DetectionFindsTheInstrumentOnTheConfiguredConnection()
        {
            var folder = Path.Combine(Path.GetTempPath(), "instrument-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "INSTRUMENT.TXT"), "protocol=pq\nfirm=Sample Instruments\nserial=87654321\n" +
                "model=QualityBox\nuser=test\nproduction=2014-05-06 10:00:00\nhw=20\nfw=110\nfunction=0\nbuild=600\n");
            var connection = ViewOptions.Current.Connection;
            var (type, host, port) = (connection.ConnectionType, connection.Hostname, connection.Port);
            try
            {
                using (var standIn = new StandInServer("InstrumentSimulator.exe", p => $"\"{folder}\" {p}"))
                using (var detection = new InstrumentDetectionProgress())
                using (var giveUp = new Timer { Interval = 30000 })
                {
                    connection.ConnectionType = ConnectionType.IntranetTcp;
                    connection.Hostname = "localhost";
                    connection.Port = standIn.Port;
                    giveUp.Tick += (s, e) => detection.Close();
                    giveUp.Start();

                    Assert.Equal(DialogResult.OK, detection.ShowDialog());
                    Assert.Equal("87654321", detection.InstrumentProperties.PQInstrumentDefinition.SerialNumber);
                    detection.DisposeDataProvider();
                }
            }
            finally
            {
                (connection.ConnectionType, connection.Hostname, connection.Port) = (type, host, port);
                Directory.Delete(folder, true);
            }
        }
    }
}
