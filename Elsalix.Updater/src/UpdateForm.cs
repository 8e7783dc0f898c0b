/*
 * Windows Forms window that drives one update run. On load it creates an update manager and a
 * background updater, subscribes to the updater's events and starts the check. Those events lead
 * through dialogs to the download and unzip. After that, a worker task asks the main application's
 * processes to close and then launches setup through cmd.exe. Handlers that may run off the UI
 * thread re-post themselves with BeginInvoke. The first close detaches handlers and stops the
 * updater; its Done event later sets _reallyDone and closes again.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Elsalix.PowerView;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.Updater.Properties;

namespace Elsalix.Updater
{
    public class UpdateForm : Form
    {
        private IBackgroundUpdate _backgroundUpdater;
        private IVersionInfo _currentVersion;
        /// <summary>
        /// Set when the user chooses Cancel in the closing dialog. The worker's wait loop then ends
        /// and setup is skipped; volatile because the UI thread writes it and the worker reads it.
        /// </summary>
        private volatile bool _cancelClosingPowerView;
        /// <summary>
        /// True only while ClosePowerViewAndStartSetup is waiting; makes OnFormClosing ask whether
        /// to retry or give up.
        /// </summary>
        private volatile bool _closingPowerview;
        /// <summary>
        /// Download result handed to the worker; OnFormClosing also reads it to show where setup
        /// files are.
        /// </summary>
        private volatile DownloadEventArgs _setupInformation;
        /// <summary>
        /// Set after the updater reports Done, or when no updater exists, so the next close passes
        /// straight through.
        /// </summary>
        private bool _reallyDone;

        private IContainer components;
        private Button button1;
        private ProgressBar progressBar;
        private Label statusLabel;
        private TableLayoutPanel tableLayoutPanel1;

        public static Bitmap ElsalixUpdaterBitmap
        {
            get
            {
                return Resources.bkground;
            }
        }

        protected virtual IUpdateManager CreateUpdateManager()
        {
            return UpdateManagerFactory.CreateForPowerView(CurrentVersion);
        }

        protected virtual IBackgroundUpdate CreateBackgroundUpdater(IUpdateManager updateManager)
        {
            return new BackgroundUpdate(updateManager, CurrentVersion);
        }

        /// <summary>
        /// Read lazily from the factory on first use and then cached.
        /// </summary>
        protected virtual IVersionInfo CurrentVersion
        {
            get
            {
                if (_currentVersion == null)
                {
                    _currentVersion = UpdateManagerFactory.PowerViewVersionInfo;
                }

                return _currentVersion;
            }
        }

        /// <summary>
        /// Supplies the download speed shown in the status text, and through IsUpdateNecessary it
        /// limits how often progress is logged.
        /// </summary>
        private readonly ProgressUpdateHelper _lazyUpdater = new ProgressUpdateHelper(5);

        public UpdateForm()
        {
            // for sure we have logging.

            if (!LogU.TracingEnabled)
            {
                // When tracing is off, a log file under the user's documents folder is configured
                // and tracing is attempted.
                LogU.SetLogFileName(UserFolders.GetMyDocumentsPath() + @"Elsalix\PowerView\Log",
                    "Elsalix.Updater", "Log", true);
                LogU.TryTracing();
            }

            try
            {
                LogU.WriteLine("Elsalix.Updater: Program started");
                LogU.WriteLine("APPLICATION INFO:    ", "Assembly product name: " + Application.ProductName + ", version " + Application.ProductVersion);
            }
            catch
            {
                // If writing the first log lines throws, tracing is switched off for the rest of
                // the run.
                LogU.TracingEnabled = false;
            }

            InitializeComponent();

            Text = Localization.ApplicationVendorName + " " + Localization.GetString("ApplicationUpdater") + " "
                   + Localization.ApplicationFullVersion;
            BackgroundImage = ElsalixUpdaterBitmap;

            // Must follow InitializeComponent because it sets the controls created there.
            ResetGui();

            // Replaces the process-wide certificate callback: a server certificate is accepted
            // only when validation reports no policy errors.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Does nothing when no updater was created. DetachHandlers removes exactly this set of
        /// handlers, so the two lists must change together.
        /// </summary>
        private void AttachHandlers()
        {
            if (_backgroundUpdater == null)
            {
                return;
            }

            _backgroundUpdater.NewVersionAvailable += _backgroundUpdater_NewVersionAvailable;
            _backgroundUpdater.LatestVersionAlreadyInstalled +=
                _backgroundUpdater_LatestVersionAlreadyInstalled;
            _backgroundUpdater.ExceptionThrown += _backgroundUpdater_ExceptionThrown;
            _backgroundUpdater.StatusChanged += _backgroundUpdater_StatusChanged;
            _backgroundUpdater.ProgressChanged += _backgroundUpdater_ProgressChanged;
            _backgroundUpdater.DataDownloaded += _backgroundUpdater_DataDownloaded;
            _backgroundUpdater.ZipExtracted += _backgroundUpdater_ZipExtracted;
        }

        private void DetachHandlers()
        {
            if (_backgroundUpdater == null)
            {
                return;
            }

            _backgroundUpdater.NewVersionAvailable -= _backgroundUpdater_NewVersionAvailable;
            _backgroundUpdater.LatestVersionAlreadyInstalled -=
                _backgroundUpdater_LatestVersionAlreadyInstalled;
            _backgroundUpdater.ExceptionThrown -= _backgroundUpdater_ExceptionThrown;
            _backgroundUpdater.StatusChanged -= _backgroundUpdater_StatusChanged;
            _backgroundUpdater.ProgressChanged -= _backgroundUpdater_ProgressChanged;
            _backgroundUpdater.DataDownloaded -= _backgroundUpdater_DataDownloaded;
            _backgroundUpdater.ZipExtracted -= _backgroundUpdater_ZipExtracted;
        }

        private void _backgroundUpdater_ZipExtracted(object sender, DownloadEventArgs e)
        {
            OnSuccesfullyCompleted(e);
        }

        /// <summary>
        /// Tells the user the main application will be closed and where the setup files are. It
        /// then switches the bar to marquee and runs the close-and-setup wait on a pool thread, so
        /// the form keeps handling messages.
        /// </summary>
        protected virtual void OnSuccesfullyCompleted(DownloadEventArgs e)
        {
            LogU.WriteLine(this, "Succesfully completed.");

            MessageBox.Show(
                Localization.GetAndFormat(@"UpdaterWillClosePowerViewMessage", VendorInfo.AppNameShort)
                + Environment.NewLine + Environment.NewLine
                + Localization.GetAndFormat(@"UpdaterManualSetupLocation", e.FileName),
                Localization.GetAndFormat("UpdaterWillClosePowerViewTitle", VendorInfo.AppNameShort),
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);

            progressBar.Style = ProgressBarStyle.Marquee;
            SetStatusText(Localization.GetAndFormat("UpdaterTryingToClosePowerView", VendorInfo.AppNameShort));
            Task.Run(() => ClosePowerViewAndStartSetup(e));
        }

        /// <summary>
        /// Polls once a second until no Elsalix.PowerView process is left or the user cancels. An
        /// exception ends the wait, but setup is still started unless the user cancelled.
        /// </summary>
        private void ClosePowerViewAndStartSetup(object args)
        {
            try
            {
                // Stored in a field so OnFormClosing can show the setup location; it is null if
                // args is not a DownloadEventArgs.
                _setupInformation = args as DownloadEventArgs;

                // Set before the loop, so closing the form during the wait brings up the
                // Retry/Cancel question.
                _closingPowerview = true;

                Process[] processes = Process.GetProcessesByName(@"Elsalix.PowerView");

                int counter = 0;

                while (processes.Length > 0 && !_cancelClosingPowerView)
                {
                    // counter is incremented after the test, so passes 0, 30, 60 and so on send
                    // the close request. With one-second sleeps, that is about once every 30
                    // seconds.
                    if (counter++ % 30 == 0)
                    {
                        LogU.WriteLine(this, "Closing PowerView");

                        foreach (Process item in processes)
                        {
                            // Only asks each process to close its main window. A process that does
                            // not exit keeps the loop running until the user cancels.
                            item.CloseMainWindow();
                        }
                    }

                    Thread.Sleep(1000);

                    // Queried again on each pass, so exited processes drop out and the loop ends
                    // when none remain.
                    processes = Process.GetProcessesByName(@"Elsalix.PowerView");
                }
            }
            catch (Exception e)
            {
                LogU.WriteException(this, e);
            }

            _closingPowerview = false;

            // Setup starts after the loop ends normally or after an exception, unless the user
            // cancelled.
            if (!_cancelClosingPowerView)
            {
                StartSetupAndClose(_setupInformation);
            }
        }

        /// <summary>
        /// Called from the worker, so it re-posts itself to the UI thread. It runs Setup.exe from
        /// the downloaded folder through a hidden cmd.exe /C. Example: folder C:\U\3.2 gives the
        /// arguments /C "C:\U\3.2\Setup.exe". If starting fails, a dialog shows the manual setup
        /// location; the form closes in both cases.
        /// </summary>
        private void StartSetupAndClose(DownloadEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<DownloadEventArgs>(StartSetupAndClose), e);
                return;
            }

            try
            {
                string setupExe = e.FileName + @"\Setup.exe";
                LogU.WriteLine(this, "Starting setup: ", setupExe);
                Process.Start(new ProcessStartInfo(@"cmd.exe", @"/C """ + setupExe + "\"")
                {
                    WindowStyle = ProcessWindowStyle.Hidden
                });
            }
            catch (Exception ex)
            {
                LogU.WriteException(this, ex);

                MessageBox.Show(
                    Localization.GetString("UpdaterSetupProblemMessage")
                    + Environment.NewLine + Environment.NewLine
                    + Localization.GetAndFormat(@"UpdaterManualSetupLocation", e.FileName),
                    Localization.GetString("UpdaterSetupProblemTitle"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }

            // _closingPowerview is already false here, so this close skips the retry question.
            Close();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Only NotImplementedException is handled, as an unsupported setup: a message is shown
            // and the form closes. Other exceptions propagate.
            try
            {
                IUpdateManager updateManager = CreateUpdateManager();
                _backgroundUpdater = CreateBackgroundUpdater(updateManager);
            }
            catch (NotImplementedException ex)
            {
                LogU.WriteException(this, ex);

                MessageBox.Show(Localization.GetAndFormat(@"UpdaterInstrumentNotSupportedMessage", VendorInfo.AppNameShort),
                    Localization.GetString("UpdaterInstrumentNotSupportedTitle"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
                return;
            }

            // Handlers are attached before Start so that events raised by the check reach the
            // form.
            AttachHandlers();
            Start();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);

            // While the worker is waiting, Retry cancels this close and lets the loop go on.
            // Cancel sets the flag, so the loop stops at its next pass and setup is skipped, and
            // then closing proceeds.
            if (_closingPowerview)
            {
                string closeMessage = _setupInformation == null
                                          ? ""
                                          : Environment.NewLine + Environment.NewLine
                                            + Localization.GetAndFormat(@"UpdaterManualSetupLocation", _setupInformation.FileName);

                DialogResult answer = MessageBox.Show(
                    Localization.GetString("UpdaterCouldNotClosePowerViewMessage") + closeMessage,
                    Localization.GetString("UpdaterCouldNotClosePowerViewTitle"),
                    MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning);

                if (answer == DialogResult.Retry)
                {
                    _cancelClosingPowerView = false;
                    e.Cancel = true;
                    return;
                }

                if (answer == DialogResult.Cancel)
                {
                    _cancelClosingPowerView = true;
                }
            }

            // Second pass, after Done or with no updater: just close.
            if (_reallyDone)
            {
                LogU.WriteLine(this, "Closing, reason = ", e.CloseReason.ToString());

                e.Cancel = false;
                return;
            }

            // First pass: detach handlers so no more updater events reach the form, and show the
            // closing status.
            DetachHandlers();

            _backgroundUpdater_StatusChanged(this, new StatusEventArgs(Localization.GetString(@"UpdaterClosingConnection")));

            if (_backgroundUpdater == null)
            {
                _reallyDone = true;
                e.Cancel = false;
                return;
            }

            // The close is allowed now. Done is subscribed just before Stop, so the later Done
            // calls Close again and takes the _reallyDone branch.
            e.Cancel = false;

            _backgroundUpdater.Done += _backgroundUpdater_Done;
            _backgroundUpdater.Stop();
        }

        /// <summary>
        /// May be raised off the UI thread, so it re-posts itself before touching the form.
        /// </summary>
        private void _backgroundUpdater_Done(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(_backgroundUpdater_Done), sender, e);
                return;
            }

            _reallyDone = true;
            Close();
        }

        /// <summary>
        /// An empty file name shows the interrupted-download message and goes no further. Otherwise
        /// the archive is unzipped, and that completion arrives as ZipExtracted.
        /// </summary>
        private void _backgroundUpdater_DataDownloaded(object sender, DownloadEventArgs e)
        {
            if (string.IsNullOrEmpty(e.FileName))
            {
                MessageBox.Show(Localization.GetString("UpdaterDownloadingInterruptedMessage"), Text);
                return;
            }

            _backgroundUpdater.Unzip();
        }

        private void _backgroundUpdater_StatusChanged(object sender, StatusEventArgs e)
        {
            SetStatusText(e.Message);
        }

        private void _backgroundUpdater_ProgressChanged(object sender, ProgressEventArgs e)
        {
            SetStatusProgress(e);
        }

        /// <summary>
        /// Re-posts to the UI thread. A zero total only clears the bar, which also avoids dividing
        /// by zero. Otherwise the bar shows the percentage: 3 of 4 gives 75. The label shows
        /// amounts in kB, or in MB once the total exceeds 1,048,576: 1,572,864 of 3,145,728 shows
        /// as 1.5 of 3 MB.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object,System.Object,System.Object)")]
        private void SetStatusProgress(ProgressEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<ProgressEventArgs>(SetStatusProgress), e);
                return;
            }

            if (e.BytesTotal == 0)
            {
                progressBar.Value = 0;
                return;
            }

            if (progressBar.Style != ProgressBarStyle.Continuous)
            {
                progressBar.Style = ProgressBarStyle.Continuous;
            }

            // The speed tracker is fed before UpdateSpeed is read below.
            _lazyUpdater.UpdateProgress(e.BytesDownloaded);
            double percents = e.BytesDownloaded * 100.0 / e.BytesTotal;
            progressBar.Value = (int)(percents);

            string unit = "kB";
            double scale = 1024.0;

            if (e.BytesTotal > 1024 * 1024)
            {
                unit = "MB";
                scale = 1024.0 * 1024.0;
            }

            string downloadStatus = Localization.GetString(@"UpdaterDownloadingStatus");
            // The named placeholders in the localized template become indexes 0 to 3, in the order
            // of the string.Format arguments that follow.
            downloadStatus = downloadStatus.Replace(@"DOWNLOADED", @"0").Replace(@"TOTAL", @"1").Replace(@"UNITS", @"2").Replace(@"SPEED", @"3");

            statusLabel.Text = string.Format(downloadStatus, e.BytesDownloaded / scale, e.BytesTotal / scale, unit, _lazyUpdater.UpdateSpeed / 1024.0);

            if (_lazyUpdater.IsUpdateNecessary)
            {
                LogU.WriteLine(this, "Progress: ", percents.ToString("#,##0.0"), ", Speed: ",
                               (_lazyUpdater.UpdateSpeed / 1024.0).ToString("#,##0.0"), " kb/s");
            }
        }

        /// <summary>
        /// Can be called from any thread; it re-posts to the UI thread before setting the label.
        /// </summary>
        private void SetStatusText(string message)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(SetStatusText), message);
                return;
            }

            statusLabel.Text = message;
        }

        private void _backgroundUpdater_LatestVersionAlreadyInstalled(object sender, AppVersionEventArgs e)
        {
            OnLatestVersionAlreadyInstalled(e);
        }

        /// <summary>
        /// An Unknown version means no compatible release was found: the form tells the user and
        /// closes. Otherwise the user may still download the reported version (Yes) or close (No).
        /// </summary>
        protected void OnLatestVersionAlreadyInstalled(AppVersionEventArgs e)
        {
            progressBar.Style = ProgressBarStyle.Continuous;
            progressBar.Value = 0;

            if (e.Version.Version == VersionInfo.Unknown.Version)
            {
                NoCompatibleVersionFound();
                Close();
                return;
            }

            if (ShouldDownloadOlderVersion(e) == DialogResult.Yes)
            {
                _backgroundUpdater.DownloadNewVersion();
            }
            else
            {
                Close();
            }
        }

        protected virtual void NoCompatibleVersionFound()
        {
            MessageBox.Show(Localization.GetString("UpdaterSoftwareUpToDateMessage"),
                            Localization.GetString("UpdaterUpToDateTitle"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        protected virtual DialogResult ShouldDownloadOlderVersion(AppVersionEventArgs e)
        {
            return MessageBox.Show(Localization.GetString("UpdaterSoftwareUpToDateMessage")
                                   + Environment.NewLine + Environment.NewLine
                                   + Localization.GetAndFormat("UpdaterSoftwareUpToDateDetails", e.PreviousVersion, e.Version),
                                   Localization.GetString("UpdaterUpToDateTitle"), MessageBoxButtons.YesNo,
                                   MessageBoxIcon.Information);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Proxy settings are loaded again here, after Program.Main, so the check uses the values
        /// on disk at this moment.
        /// </summary>
        private void Start()
        {
            SettingsHelper<ProxySettings>.Load();

            progressBar.Style = ProgressBarStyle.Marquee;
            _backgroundUpdater.CheckForUpdates();
        }

        /// <summary>
        /// Shows the error and returns the controls to the ready state; the form stays open.
        /// </summary>
        private void _backgroundUpdater_ExceptionThrown(object sender, StatusEventArgs e)
        {
            MessageBox.Show(e.Message, Localization.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            ResetGui();
        }

        /// <summary>
        /// Anything but Yes closes the form; Yes starts the download.
        /// </summary>
        private void _backgroundUpdater_NewVersionAvailable(object sender, AppVersionEventArgs e)
        {
            progressBar.Style = ProgressBarStyle.Continuous;
            progressBar.Value = 0;

            if (MessageBox.Show(Localization.GetAndFormat("UpdaterNewVersionFound", e.Version), Localization.GetString("UpdaterNewVersionFoundTitle"),
                MessageBoxButtons.YesNo, MessageBoxIcon.Information) != DialogResult.Yes)
            {
                Close();
                return;
            }

            _backgroundUpdater.DownloadNewVersion();
        }

        /// <summary>
        /// Puts the button, bar and label back to their idle texts and values.
        /// </summary>
        private void ResetGui()
        {
            button1.Enabled = true;
            progressBar.Value = 0;
            progressBar.Style = ProgressBarStyle.Continuous;
            statusLabel.Text = Localization.GetString("StatusBarReady");
            button1.Text = Localization.GetString("CloseButton");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the label, bar and button in rows 0, 1 and 2 of the table, with texts and sizes
        /// taken from the form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UpdateForm));
            button1 = new Button();
            progressBar = new ProgressBar();
            statusLabel = new Label();
            tableLayoutPanel1 = new TableLayoutPanel();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            //
            // button1
            //
            resources.ApplyResources(button1, "button1");
            button1.Name = "button1";
            button1.UseVisualStyleBackColor = true;
            button1.Click += button1_Click;
            //
            // progressBar
            //
            resources.ApplyResources(progressBar, "progressBar");
            progressBar.Name = "progressBar";
            //
            // statusLabel
            //
            resources.ApplyResources(statusLabel, "statusLabel");
            statusLabel.BackColor = Color.Transparent;
            statusLabel.ForeColor = Color.FromArgb(0, 80, 130);
            statusLabel.Name = "statusLabel";
            //
            // tableLayoutPanel1
            //
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.BackColor = Color.Transparent;
            tableLayoutPanel1.Controls.Add(statusLabel, 0, 0);
            tableLayoutPanel1.Controls.Add(button1, 0, 2);
            tableLayoutPanel1.Controls.Add(progressBar, 0, 1);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            //
            // UpdateForm
            //
            AutoScaleMode = AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            Controls.Add(tableLayoutPanel1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Name = "UpdateForm";
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
