/*
 * Lets the user dump an instrument's full flash memory into a zip archive. After the form loads,
 * the user picks the target zip path; only then is the download started. The base class delivers
 * the bytes to OnRecordsDownloaded, which stores the raw data and instrument in fields. SaveData
 * then writes them to a temporary .bin file beside the zip, compresses it into the chosen path and
 * deletes the .bin. Every path ends by closing the form, after an error message on failure.
 */
using System;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Threading;
using System.IO;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer
{
    public class MemoryDumpForm : InstrumentInterfaceForm
    {
        #region Private data
        private string _fileName;

        private PQInstrument _device;
        private byte[] _rawData;
        #endregion Private data

        public MemoryDumpForm(RemoteConfiguration.InstrumentDetectionProgress instrumentDetectionProgress)
            : base(instrumentDetectionProgress)
        {
            Load += MemoryDumpForm_Load;
        }

        #region Overrides

        /// <summary>
        /// Requests a full-flash download, which is why OnRecordsDownloaded expects
        /// FlashDataEventArgs.
        /// </summary>
        protected override InternalDownloadMode DownloadMode
        {
            get
            {
                return InternalDownloadMode.FullFlash;
            }
        }
        #endregion Overrides
        #region Event handlers
        /// <summary>
        /// The file prompt is queued through GuiThreadQueue rather than shown directly inside the
        /// Load handler.
        /// </summary>
        private void MemoryDumpForm_Load(object sender, EventArgs e)
        {
            GuiThreadQueue.Add(LoadDelayed, 10);
        }

        #endregion

        private void LoadDelayed()
        {
            // GetSaveFileName returns null when the dialog is cancelled, so the form closes
            // without starting any download.
            _fileName = GetSaveFileName("Zip compressed Files (*.zip)|*.zip|All Files (*.*)|*.*", "zip");

            if (_fileName == null)
            {
                Close();
                return;
            }

            Start();
        }

        /// <summary>
        /// Returns the chosen path, or null on any result other than OK; starts in the last-used
        /// open-dialog folder and appends defaultExt when the user omits an extension.
        /// </summary>
        private string GetSaveFileName(string filter, string defaultExt)
        {
            string result = null;
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.InitialDirectory = SettingsHelper<ViewOptions>.Current.Environment.LastOpenDialogPath;
                saveFileDialog.DefaultExt = defaultExt;
                saveFileDialog.AddExtension = true;

                saveFileDialog.Filter = filter;

                if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    result = saveFileDialog.FileName;
                }
            }

            return result;
        }

        protected override void OnRecordsDownloaded(object sender, PQDataEventArgs e)
        {
            FlashDataEventArgs flashDataEventArgs = e as FlashDataEventArgs;

            // Any other event-args type means the flash data could not be parsed, so it is
            // reported as a failed download.
            if (flashDataEventArgs == null)
            {
                MessageBox.Show(Localization.GetString("FlashDownloadFailed"),
                    Localization.GetString("DownloadParserFailed"), MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                Close();
                return;
            }
            try
            {
                // Switches the finished download bar to a processing bar and adds a new 100-step
                // bar for the compress-and-save stage.
                DownloadProgressBar lastProcessBar = GetCurrentProgressBar();

                if (lastProcessBar != null)
                {
                    lastProcessBar.UpdateProgressBarType(ProgressBarType.ProcessBar);
                }

                DownloadProgressBar summaryDataProgressBar = new DownloadProgressBar(ProgressBarType.DownloadBar, Localization.GetString("CompressingWithSaving"), 100);

                AddToLayout(summaryDataProgressBar);
                _rawData = flashDataEventArgs.RawData;
                _device = flashDataEventArgs.Instrument;
                SaveDataAsync();
            }
            catch (Exception exception)
            {
                Log.WriteException(this, exception);
                ErrorSaving();
            }
        }

        private void SaveDataAsync()
        {
            // The scheduler comes from the calling thread's synchronization context, so when
            // called on the UI thread, SaveData runs there and not on a pool thread.
            Task.Factory.StartNew(SaveData, CancellationToken.None, TaskCreationOptions.None,
                TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void SaveData()
        {
            try
            {
                // An existing zip is removed first so that compression writes a fresh archive.
                if (File.Exists(_fileName))
                {
                    File.Delete(_fileName);
                }

                string extractDirectoryPath = Path.GetDirectoryName(_fileName);

                // Ensures a separator before the file name is appended, e.g. "C:\dumps\a.zip"
                // gives "C:\dumps" and then "C:\dumps\".
                if (!extractDirectoryPath.EndsWith("\\"))
                {
                    extractDirectoryPath += "\\";
                }

                string fileName = "flashFile.bin";

                if (_device != null)
                {
                    // Without an instrument the generic name is kept. Hyphens are stripped from
                    // the whole formatted name, e.g. a serial "12-34" becomes "SN1234".
                    fileName = "flashfile.{0}_HW{1}_FW{2}_SN{3}.bin".FormatWith(_device.Family, _device.HardwareVersionExtended, _device.FirmwareVersionExtended, _device.SerialNumber).Replace("-", "");
                }

                extractDirectoryPath += fileName;

                if (File.Exists(extractDirectoryPath))
                {
                    File.Delete(extractDirectoryPath);
                }

                using (FileStream extractedFile = File.Create(extractDirectoryPath, 8192, FileOptions.SequentialScan))
                {
                    using (BinaryWriter writer = new BinaryWriter(extractedFile))
                    {
                        writer.Write(_rawData);
                    }

                }

                // The temporary .bin is only an intermediate file for SimpleZip and is deleted
                // once it has been compressed into _fileName.
                SimpleZip.CompressSingleFile(extractDirectoryPath, _fileName);
                if (File.Exists(extractDirectoryPath))
                {
                    File.Delete(extractDirectoryPath);
                }

                GuiThreadQueue.Add(Close, 10);
            }
            catch (Exception e)
            {
                Log.WriteException(this, e);
                // Drops the reference to the dump buffer before the error is shown and the form
                // closes.
                _rawData = null;
                GuiThreadQueue.Add(ErrorSaving, 10);
            }
        }

        private void ErrorSaving()
        {
            MessageBox.Show(Localization.GetString("FileSaveErrorMessage"), Localization.GetString("FileSaveErrorTitle"),
                MessageBoxButtons.OK, MessageBoxIcon.Error);
            Close();
        }
    }
}
