using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.RemoteConfiguration;
using Elsalix.PowerView.Analyzer.WindowsForms;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.V3.Common;
using Elsalix.PowerView.V3.Common.ChainOfResponsibility;
using Elsalix.Updater;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// The main window's instrument jobs: detect the connected instrument and download its
    /// records, or import records from a folder (the records open in a new document); memory dump,
    /// firmware update and remote configuration (legacy and V3).
    /// </summary>
    public partial class MDIParentForm
    {
        partial void AddDetectionJobMenus()
        {
            InstrumentMenu.DropDownItems.Add("&Download...", Properties.Resources.WDownload, (s, e) => StartDownload());
            InstrumentMenu.DropDownItems.Add("&Import...", Properties.Resources.WImport, (s, e) => StartImport());
            InstrumentMenu.DropDownItems.Add(new ToolStripSeparator());
            InstrumentMenu.DropDownItems.Add("&Memory dump...", null, (s, e) => StartMemoryDump());
            InstrumentMenu.DropDownItems.Add("&Firmware update...", null, (s, e) => StartFirmwareUpdate());
            InstrumentMenu.DropDownItems.Add(new ToolStripSeparator());
        }

        /// <summary>
        /// Detects the instrument on the configured connection; null when the user cancelled or
        /// nothing answered.
        /// </summary>
        internal static InstrumentDetectionProgress DetectInstrument(IWin32Window owner)
        {
            var detection = new InstrumentDetectionProgress();
            if (detection.ShowDialog(owner) == DialogResult.OK && detection.InstrumentProperties != null)
            {
                return detection;
            }
            detection.DisposeDataProvider();
            detection.Dispose();
            return null;
        }

        /// <summary>
        /// The firmware window detects the instrument (or starts its manual update itself). For the
        /// instrument it found, the update server's newest firmware release (Updater's manager for an
        /// instrument) is downloaded into the downloaded-updates folder, unpacked there, and the
        /// flasher started in it.
        /// </summary>
        private void StartFirmwareUpdate()
        {
            PQInstrument instrument;
            using (var updater = new FirmwareUpdater())
            {
                if (updater.ShowDialog(this) != DialogResult.OK) return;
                instrument = updater.Instrument;
            }
            var installed = new VersionInfo(instrument.FirmwareVersionExtended, instrument);
            var update = new InstrumentBackgroundUpdate(UpdateManagerFactory.CreateForInstrument(installed), installed);
            update.NewVersionAvailable += (s, e) =>
            {
                if (MessageBox.Show(this, string.Format(Localization.GetString("UpdaterNewVersionFound"), e.Version), Localization.GetString("UpdaterNewVersionFoundTitle"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    update.DownloadNewVersion();
            };
            update.LatestVersionAlreadyInstalled += (s, e) => MessageBox.Show(this,
                string.Format(Localization.GetString("UpdaterSoftwareUpToDateDetails"), e.PreviousVersion, e.Version), Localization.GetString("UpdaterUpToDateTitle"));
            update.DataDownloaded += (s, e) =>
            {
                if (e.FileName != null) update.Unzip();
                else MessageBox.Show(this, Localization.GetString("UpdaterDownloadingInterruptedMessage"), Localization.GetString("Warning"));
            };
            update.ZipExtracted += (s, e) => FirmwareUpdater.StartFlasher(e.FileName);
            update.ExceptionThrown += (s, e) => MessageBox.Show(this, e.Message, Localization.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            update.CheckForUpdates();
        }

        private void StartMemoryDump()
        {
            var detection = DetectInstrument(this);
            if (detection != null) new MemoryDumpForm(detection).Show(this);
        }

        /// <summary>
        /// Detects the instrument on the configured connection, then downloads through the
        /// window for its protocol: the text protocol of the V3 recorders (family PowerPV, as V3.Common's
        /// instrument factory names them) or the binary one.
        /// </summary>
        partial void StartDownloadJob()
        {
            var detection = DetectInstrument(this);
            if (detection == null) return;

            Form window;
            if (detection.InstrumentProperties.PQInstrumentDefinition.Family == Family.PowerPV)
            {
                // The check for a record still being written depends on the model and firmware.
                var runningRecordChecker = new RunningRecordCheckerProvider().Get(detection.InstrumentProperties.PQInstrumentDefinition.FileVersionNormalized);
                window = new DownloadDialog(detection, GetSiteNodes(), runningRecordChecker);
            }
            else
            {
                window = new Download(detection);
            }
            ShowRecordsWindow(window);
        }

        partial void StartImportJob()
        {
            ShowRecordsWindow(new ImportDialog(GetSiteNodes()));
        }

        /// <summary>
        /// The first records the window hands over open in a new document; the window may raise
        /// its event again with the same or partial data while it closes.
        /// </summary>
        private void ShowRecordsWindow(Form window)
        {
            var recordsWindow = (IInstrumentInterfaceForm)window;
            EventHandler<PQDataEventArgs> handler = null;
            handler = (s, e) =>
            {
                if (e?.PQData == null || e.PQData.PQDataRecords.Count == 0) return;
                recordsWindow.RecordsDownloaded -= handler;
                OpenData(e.PQData, null);
            };
            recordsWindow.RecordsDownloaded += handler;
            window.Show(this);
        }

        /// <summary>
        /// Where downloaded records may go: a new site, or a site of an open document.
        /// </summary>
        private List<ISiteNodeInfo> GetSiteNodes()
        {
            var sites = new List<ISiteNodeInfo> { DocumentSite.Empty };
            foreach (var document in _dockPanel.Documents.OfType<DocumentParent>())
            {
                sites.AddRange(document.GetSiteNodes().Select(node => (ISiteNodeInfo)new DocumentSite(document, node, PQType.Site)));
            }
            return sites;
        }
    }
}
