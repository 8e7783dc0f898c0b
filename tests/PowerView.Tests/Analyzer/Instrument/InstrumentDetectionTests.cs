using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer;
using Elsalix.PowerView.Analyzer.RemoteConfiguration;
using Elsalix.PowerView.Analyzer.ViewControls;
using Elsalix.PowerView.Analyzer.WindowsForms;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.V3.Common.ChainOfResponsibility;
using PowerView.Tests.Updater;
using Xunit;

namespace PowerView.Tests.Analyzer.Instrument
{
    /// <summary>
    /// Job 13 through the main window's windows: the detection window finds the instrument on the
    /// connection the settings name (the instrument stand-in on a local port), and the download
    /// window lists its records and hands the downloaded ones on.
    /// </summary>
    public class InstrumentDetectionTests
    {
        /// <summary>The stand-in's sample memories (pq110: its system entries and one record of each type; pv: a V3 instrument with a general and a waveform record).</summary>
        private static string SampleMemory(string name) =>
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "stubs", "InstrumentSimulator", "memory", name);

        [Fact]
        public void DetectionFindsTheInstrumentOnTheConfiguredConnection()
        {
            WithDetection("pq110", detection =>
            {
                Assert.Equal("12345678", detection.InstrumentProperties.PQInstrumentDefinition.SerialNumber);
                detection.DisposeDataProvider();
            });
        }

        [Fact]
        public void DownloadHandsOnTheSelectedRecords()
        {
            WithDetection("pq110", detection =>
            {
                PQData downloaded = null;
                using (var window = new Download(detection))
                {
                    window.RecordsDownloaded += (s, e) => downloaded = e.PQData;
                    System.Threading.SynchronizationContext.SetSynchronizationContext(new FormThreadContext(window));
                    window.Show();
                    var selectAll = window.Controls.Find("chkSelectAll", true).Single();
                    // The window shows the selection box once the record list has arrived.
                    Assert.True(WaitFor(() => selectAll.Visible), "no record list");
                    typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(selectAll, new object[] { EventArgs.Empty });
                    ((Button)window.Controls.Find("btnDownload", true).Single()).PerformClick();
                    Assert.True(WaitFor(() => downloaded != null), "nothing downloaded");
                }
                Assert.NotEmpty(downloaded.PQDataRecords);
            });
        }

        [Fact]
        public void RetryAfterStopDetectsAgainAndListsTheRecords()
        {
            WithDetection("pq110", detection =>
            {
                using (var window = new Download(detection))
                using (var giveUp = new Timer { Interval = 30000 })
                {
                    System.Threading.SynchronizationContext.SetSynchronizationContext(new FormThreadContext(window));
                    window.Show();
                    var download = window.Controls.Find("btnDownload", true).Single();
                    Assert.True(WaitFor(() => download.Visible), "no record list");
                    typeof(InstrumentInterfaceForm).GetMethod("Stop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, null);
                    Assert.False(download.Visible);
                    giveUp.Tick += (s, e) => Application.OpenForms.OfType<InstrumentDetectionProgress>().ToList().ForEach(f => f.Close());
                    giveUp.Start();

                    ((Button)window.Controls.Find("btnRetry", true).Single()).PerformClick();

                    Assert.True(WaitFor(() => download.Visible), "no record list after Retry");
                }
            });
        }

        [Fact]
        public void TextProtocolDownloadListsEachRecordKindAndSelectAllSelectsThem()
        {
            WithDetection("pv", detection =>
            {
                PQData downloaded = null;
                var checker = new RunningRecordCheckerProvider().Get(detection.InstrumentProperties.PQInstrumentDefinition.FileVersionNormalized);
                using (var window = new DownloadDialog(detection, new List<ISiteNodeInfo> { DocumentSite.Empty }, checker))
                {
                    window.RecordsDownloaded += (s, e) => downloaded = downloaded ?? e.PQData;
                    System.Threading.SynchronizationContext.SetSynchronizationContext(new FormThreadContext(window));
                    window.Show();
                    var grid = (DevExpress.XtraGrid.GridControl)window.Controls.Find("gridControl1", true).Single();
                    // The general record (its events and alarms files come with it) and the waveform record.
                    Assert.True(WaitFor(() => grid.DataSource is System.Collections.IList list && list.Count == 2), "no record list");
                    var selectAll = (CheckBox)window.Controls.Find("cbSelection", true).Single();
                    // A click as the runtime delivers it, with its own order of the three states.
                    typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(selectAll, new object[] { EventArgs.Empty });
                    Assert.Equal(CheckState.Checked, selectAll.CheckState);
                    ((Button)window.Controls.Find("btnDownload", true).Single()).PerformClick();
                    Assert.True(WaitFor(() => downloaded != null), "nothing downloaded");
                }
                Assert.Equal(2, downloaded.PQDataRecords.Count);
            });
        }

        [Fact]
        public void UncheckedInrushHidesTheRecordsOfBothInrushKinds()
        {
            // The record list's filter, as the download window shows it above the list.
            var entries = new[] { RecordSubType.General, RecordSubType.Inrush, RecordSubType.InrushV2 }
                .Select(type => new IntermediateData { Properties = new PQRecordProperties { SubType = type } }).ToList();
            IntermediateData[] shown = null;
            using (var filter = new ShowRecordsFilter())
            {
                filter.Init(entries, entries.Select(x => x.Properties.SubType));
                filter.RecordsFiltered += (s, e) => shown = e.RecordEntryList;
                ((CheckBox)filter.Controls.Find("cbInrush", true).Single()).Checked = false;
            }
            Assert.Equal(RecordSubType.General, shown.Single().Properties.SubType);
        }

        internal static bool WaitFor(Func<bool> condition)
        {
            var end = DateTime.Now.AddSeconds(60);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return condition();
        }

        /// <summary>The folder of the memory the stand-in serves while a job runs.</summary>
        internal static string MemoryFolder;

        /// <summary>Runs the detection window against a stand-in serving a copy of the sample memory.</summary>
        internal static void WithDetection(string memory, Action<InstrumentDetectionProgress> job)
        {
            var folder = MemoryFolder = Path.Combine(Path.GetTempPath(), "instrument-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            foreach (var file in Directory.GetFiles(SampleMemory(memory)))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            var connection = ViewOptions.Current.Connection;
            var (type, host, port) = (connection.ConnectionType, connection.Hostname, connection.Port);
            var context = System.Threading.SynchronizationContext.Current;
            try
            {
                using (var thisThread = new Control())
                using (var standIn = new StandInServer("InstrumentSimulator.exe", p => $"\"{folder}\" {p}"))
                using (var detection = new InstrumentDetectionProgress())
                using (var giveUp = new Timer { Interval = 30000 })
                {
                    connection.ConnectionType = ConnectionType.IntranetTcp;
                    connection.Hostname = "localhost";
                    connection.Port = standIn.Port;
                    giveUp.Tick += (s, e) => detection.Close();
                    thisThread.CreateControl();
                    System.Threading.SynchronizationContext.SetSynchronizationContext(new FormThreadContext(thisThread));
                    giveUp.Start();

                    Assert.Equal(DialogResult.OK, detection.ShowDialog());
                    giveUp.Stop();
                    job(detection);
                }
            }
            finally
            {
                System.Threading.SynchronizationContext.SetSynchronizationContext(context);
                (connection.ConnectionType, connection.Hostname, connection.Port) = (type, host, port);
                Directory.Delete(folder, true);
            }
        }
    }
}
