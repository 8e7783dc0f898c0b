/*
 * A WinForms panel built on CustomInfoPanel that switches between several layouts: connected
 * instrument details, a record's details drawn by a renderer, pending, queued, erased or finished
 * status, a running download with byte counts, speed and time remaining, error details, and a
 * folder line with an inline path editor. Callers pick a layout with the Show methods or
 * UpdateProgressBarType, which reads the flag bits of _progressBarType. Progress moves from
 * UpdateProgress through the Progress setter, which updates the bar and the text lines. A timer
 * tick turns the progress samples into speed and remaining-time estimates. The checkbox or a left
 * click in the RecordInfo layout toggles Selected and raises SelectionChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using System.Runtime.CompilerServices;

namespace Elsalix.PowerView.Controls
{
    /// <summary>
    /// Each layout shows one of two label groups and hides the other, using
    /// SetProgressDataVisibility; some methods then hide a few more labels on their own.
    /// </summary>
    public class DownloadProgressBar : CustomInfoPanel
    {
        /// <summary>
        /// Written by the layout methods and the Mode setter; callers read it through Mode, and the
        /// class makes no decisions from it.
        /// </summary>
        private PanelMode _mode = PanelMode.Undefined;
        /// <summary>
        /// Set by UpdateProgress from the bytes reported so far.
        /// </summary>
        private double _actualDownloadedUnits;
        /// <summary>
        /// Downloaded units as of the last timer tick; the difference from _actualDownloadedUnits
        /// gives the speed.
        /// </summary>
        private double _previousDownloadedUnits;
        /// <summary>
        /// Starts at a 10-day sentinel; GetTimeRemaining treats anything over 9 days as still
        /// calculating, so the sentinel shows that text until the timer computes an estimate.
        /// </summary>
        private TimeSpan _actualTimeRemaining;
        /// <summary>
        /// DateTime.MinValue means timing has not started; the tick, SetProgressBarBase and the
        /// Progress setter stamp it, and ShowError and Initialize clear it.
        /// </summary>
        private DateTime _timeOfFirstUpdate;
        /// <summary>
        /// Time of the last timer tick that did work; the gap since then feeds the short-term
        /// estimate and the speed.
        /// </summary>
        private DateTime _timeOfPreviousUpdate;
        /// <summary>
        /// Progress fraction (0..1) recorded at the last working timer tick.
        /// </summary>
        private float _previousUpdateValue;
        /// <summary>
        /// Last fraction accepted by the Progress setter, always in (0.00001, 1]; values above 1
        /// are never stored.
        /// </summary>
        private float _currentProgressValue;
        /// <summary>
        /// Units per second computed by the timer; 0 shows the "calculating speed" text.
        /// </summary>
        private float _downloadSpeed;
        /// <summary>
        /// Set by the constructors and ShowProgressBar, then overwritten on each UpdateProgress;
        /// when positive, the fraction is computed from bytes.
        /// </summary>
        private long _totalDownloadUnits;
        /// <summary>
        /// Flag value tested bit by bit; an equal value passed to UpdateProgressBarType is ignored,
        /// and ShowInstrumentInfo and ShowError set it directly without dispatch.
        /// </summary>
        private ProgressBarType _progressBarType;
        /// <summary>
        /// Formats sizes and speeds for GetDownloadInfo; assigned at the end of the constructors.
        /// </summary>
        private readonly IFileSizeFriendly _fileSizeFriendly;

        /// <summary>
        /// Fore colour of an unselected panel, applied by the Selected setter.
        /// </summary>
        public static Color TextTitleNormalColor = Color.FromArgb(64, 64, 64);
        private static readonly Color TextTitleSelectedColor = Color.DarkGreen;

        public string Title;

        /// <summary>
        /// ShowError checks this: when non-null, the error text is appended to what
        /// labelFriendlyName already shows instead of replacing it.
        /// </summary>
        public string displayedEntryNumber;

        /// <summary>
        /// Set only by the record constructor; null for panels built by the other constructors.
        /// </summary>
        public readonly List<ISiteNodeInfo> ListOfSites;
        

        #region States

        /// <summary>
        /// Values that the layout methods write to _mode.
        /// </summary>
        public enum PanelMode
        {
            Undefined,
            InstrumentInfo,
            RecordInfo,
            DownloadPending,
            RecordDownloading,
            ErrorInfo,
        }

        /// <summary>
        /// The setter only stores the value; it doesn't change the layout.
        /// </summary>
        public PanelMode Mode
        {
            get
            {
                return _mode;
            }

            set
            {
                _mode = value;
            }
        }

        #endregion

        #region Shared

        /// <summary>
        /// Raised after the checkbox changes state or after a left click in the RecordInfo layout.
        /// </summary>
        public event EventHandler SelectionChanged;

        public int EntryNumber { get; set; }

        public string DisplayedEntryNumber
        {
            get { return displayedEntryNumber; }
        }

        private bool _selected;
        

        /// <summary>
        /// The setter keeps the checkbox, the colours and the log in step with the flag.
        /// </summary>
        public bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                _selected = value;
                // When the checked state actually changes, chkDownload_CheckStateChanged runs,
                // sets Selected again with the same value and raises SelectionChanged; the
                // repeated set finds the box already matching, so the change stops there.
                chkDownload.Checked = value;
                if (_selected)
                {
                    BackColor = Color.LightGreen;
                    ForeColor = TextTitleSelectedColor;
                }
                else
                {
                    BackColor = Color.White;
                    ForeColor = TextTitleNormalColor;
                }
                Common.Log.PropertyChanged(this, "Selected", value);
            }
        }

        /// <summary>
        /// Fills the info label group with "caption: value" lines, using Localization.NotAvailable
        /// for any null value, and chooses colours and an image from the instrument.
        /// </summary>
        public void ShowInstrumentInfo(PQInstrument pqInstDef)
        {
            _mode = PanelMode.InstrumentInfo;

            SuspendLayout();

            SetProgressDataVisibility(false);
            chkDownload.Visible = false;

            BackColor = Color.LightBlue;
            // An unofficial build overrides the light blue background with light yellow and a dark
            // red name.
            if (pqInstDef.IsUnofficialBuild)
            {
                labelFriendlyName.ForeColor = Color.DarkRed;
                BackColor = Color.LightYellow;
            }
            else
            {
                labelFriendlyName.ForeColor = Color.DarkBlue;
            }

            labelFriendlyName.Text = Localization.GetInstrumentIsConnected(pqInstDef);
            labelDescription.Text = Localization.GetString("Description") + ": " + (pqInstDef.Description ?? Localization.NotAvailable);
            labelInstrumentName.Text = Localization.GetString("InstrumentPropertiesInstrumentName") + ": " + (pqInstDef.Name ?? Localization.NotAvailable);
            labelFwVer.Text = Localization.GetString("InstrumentFirmware") + ": " + (pqInstDef.FirmwareVersionExtended ?? Localization.NotAvailable);
            labelHwVer.Text = Localization.GetString("InstrumentHardware") + ": " + (pqInstDef.HardwareVersionExtended ?? Localization.NotAvailable);
            labelModel.Text = Localization.GetString("InstrumentModel") + ": " + (pqInstDef.Model ?? Localization.NotAvailable);
            labelCompany.Text = Localization.GetString("InstrumentCompany") + ": " + (pqInstDef.Company ?? Localization.NotAvailable);
            labelSN.Text = Localization.GetString("InstrumentSerialNo") + ": " + (pqInstDef.SerialNumber ?? Localization.NotAvailable);
            labelUserData.Text = Localization.GetString("InstrumentUserData") + ": " + (pqInstDef.UserData ?? Localization.NotAvailable);
            // Family checks come first; the firmware threshold only applies to other families,
            // e.g. FirmwareVersionSimple 100 picks the PQPP image and 101 picks PQ4.
            if (pqInstDef.Family == Family.PowerPV)
            {
                pictureBox.BackgroundImage = Resources.PowerMaster48;
            }
            else if (pqInstDef.Family == Family.VoltageScanner)
            {
               pictureBox.BackgroundImage = Resources.DownloadVoltscanner;
            }
            else if (pqInstDef.FirmwareVersionSimple <= 100)
            {
                pictureBox.BackgroundImage = Resources.DownloadInstrumentPQPP;
            }
            else
            {
                pictureBox.BackgroundImage = Resources.DownloadInstrumentPQ4;
            }
            
            // Set directly, so a later UpdateProgressBarType(InstrumentInfo) is a no-op, while any
            // other type goes through the dispatch.
            _progressBarType = ProgressBarType.InstrumentInfo;
            ResumeLayout();

        }

        /// <summary>
        /// The renderer fills the panel for a record; with a null renderer nothing is drawn.
        /// </summary>
        private void ShowRecordInfo(IntermediateData pqIntermediateData, string entryNumber, IRecordInfoRenderer renderer)
        {
            renderer?.Render(this, pqIntermediateData, entryNumber);
        }

        public long FileSize { get; set; }
        public string FileName { get; set; }

        #endregion

        #region Shared functions

        /// <summary>
        /// Switches between the progress group (bar, status, two text lines, title) and the info
        /// group (name, instrument lines, file size).
        /// </summary>
        public void SetProgressDataVisibility(bool visible)
        {
            // Mono lays out only the shown controls, so a heading hidden while the panel was
            // stretched keeps its old width: both take the panel's width, less the right margin.
            labelTitle.Width = labelFriendlyName.Width = Width - labelTitle.Left - 10;
            progressBar.Visible = visible;
            labelProgress.Visible = visible;
            labelFirst.Visible = visible;
            labelSecond.Visible = visible;
            labelTitle.Visible = visible;

            // The info group gets the opposite visibility, so exactly one group shows after each
            // call.
            labelFriendlyName.Visible = !visible;
            labelInstrumentName.Visible = !visible;
            labelModel.Visible = !visible;
            labelHwVer.Visible = !visible;
            labelFwVer.Visible = !visible;
            labelDescription.Visible = !visible;
            lblFileSize.Visible = !visible;

            // The timer is null after Dispose, so this guard keeps a late call from throwing.
            if (ActualTimeRemainingTimer != null)
            {
                // The timer only runs while the progress group is shown, so estimates pause in the
                // other layouts.
                ActualTimeRemainingTimer.Enabled = visible;
            }
        }

        /// <summary>
        /// Unpacks the localized error into the text overload.
        /// </summary>
        public void ShowError(string errorName, LocalizedErrorInfo localizedErrorInfo, string parserState)
        {
            ShowError(errorName,
                localizedErrorInfo.Description,
                localizedErrorInfo.TroubleshootingMsg,
                localizedErrorInfo.AdditionalInfo,
                parserState);
        }

        /// <summary>
        /// An empty parser state leaves the parser-state line as it was.
        /// </summary>
        public void ShowError(string errorName, LocalizedErrorInfo localizedErrorInfo)
        {
            ShowError(errorName, localizedErrorInfo, string.Empty);
        }

        /// <summary>
        /// Shows the error layout: the info group with several labels hidden again, a salmon
        /// background, the error image and the messages spread over the remaining labels.
        /// </summary>
        private void ShowError(string errorMessage, string descriptionMessage, string troubleshootingMessage, string internalErrorMessage, string parserState)
        {

            SuspendLayout();

            _timeOfFirstUpdate = DateTime.MinValue; // restart counting after error eliminated
            _mode = PanelMode.ErrorInfo;

            // This makes the info labels visible, and the next lines then hide the ones the error
            // layout doesn't use.
            SetProgressDataVisibility(false);
            chkDownload.Visible = false;
            cmbSite.Visible = false;
            lblDestinationSite.Visible = false;
            lblFileSize.Visible = false;
            labelInstrumentName.Visible = false;

            // Each message gets a trailing period unless it already has one, e.g. "Timeout"
            // becomes "Timeout.".
            if (!errorMessage.EndsWith("."))
            {
                errorMessage += ".";
            }

            if (!descriptionMessage.EndsWith("."))
            {
                descriptionMessage += ".";
            }

            if (!troubleshootingMessage.EndsWith("."))
            {
                troubleshootingMessage += ".";
            }

            // The internal message is left empty when it is empty, so the check further down can
            // still skip its line.
            if (!internalErrorMessage.EndsWith(".") && internalErrorMessage != string.Empty)
            {
                internalErrorMessage += ".";
            }
            // Only CRLF pairs are replaced, which keeps a multi-line internal message on one label
            // line.
            internalErrorMessage = internalErrorMessage.Replace("\r\n", " ");
            labelFriendlyName.ForeColor = Color.Black;

            // With an entry number shown, the error follows the existing name text after a space.
            if (displayedEntryNumber != null)
            {
                labelFriendlyName.Text += " " + errorMessage;
            }
            else
            {
                labelFriendlyName.Text = errorMessage;
            }

            labelModel.Text = descriptionMessage;
            labelHwVer.Text = Localization.GetString("Troubleshooting") + ": " + troubleshootingMessage;

            // An empty internal message leaves labelFwVer's earlier text in place; the
            // parser-state line works the same way.
            if (internalErrorMessage != string.Empty)
            {
                labelFwVer.Text = Localization.GetString("InternalErrorMessage") + ": " + internalErrorMessage;
            }

            if (parserState != "")
            {
                labelDescription.Text = Localization.GetString("ParserStateBeforeError") + ": " + parserState;
            }

            BackColor = Color.Salmon;
            ForeColor = Color.Black;
            pictureBox.BackgroundImage = Resources.DownloadError;
            // Set directly, so a later UpdateProgressBarType(InstrumentInfo) won't rebuild the
            // layout.
            _progressBarType = ProgressBarType.InstrumentInfo;

            // Widens the minimum size when the troubleshooting label is wider than the current
            // minimum, e.g. a label 450 wide at left 60 gives a new minimum width of 530, and then
            // tells listeners.
            if (MinimumSize.Width < labelHwVer.Width)
            {
                MinimumSize = new Size(labelHwVer.Width + labelHwVer.Left + 20, MinimumSize.Height);
                OnMinimumSizeChanged();
            }

            ResumeLayout();
        }

        /// <summary>
        /// Raised with null event args after ShowError widens MinimumSize.
        /// </summary>
        public event EventHandler MinimumSizeChanged;

        private void OnMinimumSizeChanged()
        {
            if (MinimumSizeChanged != null)
            {
                MinimumSizeChanged(this, null);
            }
        }

        /// <summary>
        /// Same as the full overload with an empty parser state.
        /// </summary>
        public void ShowError(string errorMessage, string descriptionMessage, string troubleshootingMessage, string internalErrorMessage)
        {
            ShowError(errorMessage, descriptionMessage, troubleshootingMessage, internalErrorMessage, "");
        }

        /// <summary>
        /// Resets the panel to a fresh download: hides the selection controls, clears the bar and
        /// text, restores the 10-day sentinel, then applies the type and refreshes the text.
        /// </summary>
        public void ShowProgressBar(ProgressBarType progressBarType, string title, int totalDownloadUnits)
        {
            SuspendLayout();

            _mode = PanelMode.RecordDownloading;

            chkDownload.Visible = false;
            cmbSite.Visible = false;
            lblDestinationSite.Visible = false;

            BackColor = Color.White;
            ForeColor = Color.Black;
            pictureBox.BackgroundImage = Resources.DownloadFolderWave;

            labelTitle.Text = title;
            _totalDownloadUnits = totalDownloadUnits;

            progressBar.Value = 0;
            // 10 days is above the 9-day threshold in GetTimeRemaining, so the "calculating" text
            // shows first.
            _actualTimeRemaining = new TimeSpan(10, 0, 0, 0, 0);
            labelFirst.Text = "";
            labelSecond.Text = "";

            // If the type equals the current one, the layout is not reapplied; UpdateDisplay below
            // still refreshes the text.
            UpdateProgressBarType(progressBarType);
            UpdateDisplay();
            ResumeLayout();
        }

        /// <summary>
        /// As ShowProgressBar(type, title, total), with a second line under the title; an empty
        /// line leaves what the type shows there.
        /// </summary>
        public void ShowProgressBar(ProgressBarType progressBarType, string title, string subTitle, int totalDownloadUnits)
        {
            ShowProgressBar(progressBarType, title, totalDownloadUnits);
            if (!string.IsNullOrEmpty(subTitle))
            {
                labelSecond.Text = subTitle;
            }
        }

        /// <summary>
        /// The order of the checks sets priority: FinishedSuccessfully beats WaitingInQueue, which
        /// beats Pending and then Erased, e.g. WaitingInQueue together with ShowTimeRemaining gives
        /// the queue layout.
        /// </summary>
        public void UpdateProgressBarType(ProgressBarType progressBarType)
        {
            // Repeated calls with the same type do nothing, so the layout methods run only when
            // the type changes.
            if (_progressBarType == progressBarType)
            {
                //nothing to do, return right way.
                return;
            }

            _progressBarType = progressBarType;

            if ((_progressBarType & ProgressBarType.FinishedSuccessfully) > 0)
            {
                SetFinishedSuccessfully();
            }
            else if ((_progressBarType & ProgressBarType.WaitingInQueue) > 0)
            {
                SetWaitingInQueue();
            }
            else if ((_progressBarType & ProgressBarType.Pending) > 0)
            {
                SetPending();
            }
            else if ((_progressBarType & ProgressBarType.Erased) > 0)
            {
                SetRecordErased();
            }
            else if (_progressBarType == ProgressBarType.InstrumentInfo)
            {
                // Only visibility, mode and colours change; the texts and image from ShowError or
                // ShowInstrumentInfo stay.
                SetError();
            }

            else if (_progressBarType == ProgressBarType.RecordInfo)
            {
                // RecordInfo only brings back the info group, so the renderer's labels show again.
                SetProgressDataVisibility(false);
            }
            else
            {
                SetProgressBarBase();
            }
        }

        /// <summary>
        /// The running-download layout: an animated marquee until the Progress setter sees real
        /// progress, plus text lines chosen by the display flags.
        /// </summary>
        private void SetProgressBarBase()
        {
            SetProgressDataVisibility(true);
            progressBar.Style = ProgressBarStyle.Marquee;
            _mode = PanelMode.RecordDownloading;
            pictureBox.BackgroundImage = Resources.DownloadInProgress;
            pictureBox.Image = null;
            labelProgress.Text = "";
            // labelProgress is hidden again after SetProgressDataVisibility(true) made it visible.
            labelProgress.Visible = false;
            progressBar.Visible = true;
            // With ShowDownloadInfo the first line shows bytes and the second shows time; with
            // only ShowTimeRemaining the time moves to the first line; with neither it shows
            // "please wait".
            if ((_progressBarType & ProgressBarType.ShowDownloadInfo) > 0)
            {
                labelFirst.Text = GetDownloadInfo();
                if ((_progressBarType & ProgressBarType.ShowTimeRemaining) > 0)
                {
                    labelSecond.Text = GetTimeRemaining();
                }
            }
            else if ((_progressBarType & ProgressBarType.ShowTimeRemaining) > 0)
            {
                labelFirst.Text = GetTimeRemaining();
            }
            else
            {
                labelFirst.Text = Localization.GetString("PleaseWait");
            }

            // Starts the timing clock here only if nothing else started it.
            if (_timeOfFirstUpdate == DateTime.MinValue)
            {
                _timeOfFirstUpdate = DateTime.Now;
            }
        }

        private void SetError()
        {
            SetProgressDataVisibility(false);
            _mode = PanelMode.ErrorInfo;

            BackColor = Color.Salmon;
            ForeColor = Color.Black;
        }

        /// <summary>
        /// The info group is shown and then thinned out, so only the name, file size and status
        /// text stay, on a light green background.
        /// </summary>
        private void SetRecordErased()
        {
            SetProgressDataVisibility(false);
            _mode = PanelMode.DownloadPending;
            BackColor = Color.LightGreen;
            labelDescription.Visible = false;
            labelFwVer.Visible = false;
            labelHwVer.Visible = false;
            labelModel.Visible = false;
            labelInstrumentName.Visible = false;

            labelProgress.Visible = true;
            labelProgress.Text = Localization.GetString("RecErased");
            labelFirst.Text = "";
            labelSecond.Text = "";
        }

        /// <summary>
        /// Same layout as the erased state with the pending text, and the background is left as it
        /// was.
        /// </summary>
        private void SetPending()
        {
            SetProgressDataVisibility(false);
            _mode = PanelMode.DownloadPending;
            labelDescription.Visible = false;
            labelFwVer.Visible = false;
            labelHwVer.Visible = false;
            labelModel.Visible = false;
            labelInstrumentName.Visible = false;

            labelProgress.Visible = true;
            labelProgress.Text = Localization.GetString("RecPending");
            labelFirst.Text = "";
            labelSecond.Text = "";
        }

        /// <summary>
        /// Same as SetPending except for the status text.
        /// </summary>
        private void SetWaitingInQueue()
        {
            SetProgressDataVisibility(false);
            _mode = PanelMode.DownloadPending;
            labelDescription.Visible = false;
            labelFwVer.Visible = false;
            labelHwVer.Visible = false;
            labelModel.Visible = false;
            labelInstrumentName.Visible = false;

            labelProgress.Visible = true;
            labelProgress.Text = Localization.GetString("RecDownloadPending");
            labelFirst.Text = "";
            labelSecond.Text = "";
        }

        /// <summary>
        /// Shows the progress group, so the timer stays enabled, but hides the bar and puts the
        /// success text on a light green background.
        /// </summary>
        private void SetFinishedSuccessfully()
        {
            SetProgressDataVisibility(true);
            _mode = PanelMode.RecordDownloading;
            pictureBox.BackgroundImage = Resources.DownloadDone;
            pictureBox.Image = null;
            progressBar.Visible = false;
            labelProgress.Visible = true;
            labelProgress.Text = Localization.GetString("RecDownloadedSuccessfully");
            labelFirst.Text = "";
            labelSecond.Text = "";
            BackColor = Color.LightGreen;
        }
        #endregion

        #region Progress bar
        /// <summary>
        /// Defaults to a time-remaining download titled "Downloading" with 100 units.
        /// </summary>
        public DownloadProgressBar() : this(ProgressBarType.ShowTimeRemaining, Localization.GetString("Downloading"), 100)
        {
        }

        /// <summary>
        /// Without a renderer the record's details are left unfilled. The renderer runs before
        /// _fileSizeFriendly is assigned.
        /// </summary>
        public DownloadProgressBar(IntermediateData pqIntermediateData, string displayedEntryNumber, List<ISiteNodeInfo> listOfPossibleSites, IRecordInfoRenderer renderer = null)
        {
            InitializeComponent();
            // SetToolTip walks Controls, so it has to run after InitializeComponent has added
            // them.
            SetToolTip();
            ListOfSites = listOfPossibleSites;
            ShowRecordInfo(pqIntermediateData, displayedEntryNumber, renderer);
            _fileSizeFriendly = new FileSizeFriendly();
        }

        /// <summary>
        /// Chains to the main constructor and then replaces its folder image.
        /// </summary>
        public DownloadProgressBar(ProgressBarType progressBarType, string title, int totalDownloadUnits, Image img) : this(progressBarType, title, totalDownloadUnits)
        {
            pictureBox.BackgroundImage = img;
        }

        /// <summary>
        /// Sets up a progress panel: controls, tooltip, zeroed bar in marquee style, a 10-day
        /// sentinel, then the type and the first text.
        /// </summary>
        public DownloadProgressBar(ProgressBarType progressBarType, string title, int totalDownloadUnits = 100)
        {
            InitializeComponent();

            SetToolTip();

            pictureBox.BackgroundImage = Resources.DownloadFolderWave;
            pictureBox.Image = null;

            labelTitle.Text = title;
            _totalDownloadUnits = totalDownloadUnits;
            progressBar.Value = 0;
            _actualTimeRemaining = new TimeSpan(10, 0, 0, 0, 0);
            _downloadSpeed = 0f;
            labelFirst.Text = "";
            labelSecond.Text = "";
            progressBar.Style = ProgressBarStyle.Marquee;
            // If progressBarType equals the field's default value, the early return skips the
            // layout step.
            UpdateProgressBarType(progressBarType);
            UpdateDisplay();
            // Assigned after UpdateDisplay; that is safe because GetDownloadInfo only formats
            // sizes once _actualDownloadedUnits is positive, and it is still 0 here.
            _fileSizeFriendly = new FileSizeFriendly();
            Log.InitSuccess(this);
        }

        /// <summary>
        /// One ToolTip covers the panel and its direct child controls; controls nested inside a
        /// child don't get it.
        /// </summary>
        private void SetToolTip()
        {
            var toolTip = new ToolTip
            {
                ShowAlways = true
            };
            var tip = Localization.GetString("ToolTipClickDownloadBarToSelect");
            foreach (Control control in Controls)
            {
                toolTip.SetToolTip(control, tip);
            }
            toolTip.SetToolTip(this, tip);
        }

        /// <summary>
        /// Called on every accepted Progress value; it leaves the text alone while the
        /// WaitingInQueue bit is set, so the queue layout keeps its empty lines.
        /// </summary>
        private void UpdateDisplay()
        {
            if ((_progressBarType & ProgressBarType.WaitingInQueue) <= 0)
            {
                if ((_progressBarType & ProgressBarType.ShowDownloadInfo) > 0)
                {
                    labelFirst.Text = GetDownloadInfo();
                    if ((_progressBarType & ProgressBarType.ShowTimeRemaining) > 0)
                    {
                        labelSecond.Text = GetTimeRemaining();
                    }
                }
                else if ((_progressBarType & ProgressBarType.ShowTimeRemaining) > 0)
                {
                    labelFirst.Text = GetTimeRemaining();
                }
                else
                {
                    labelFirst.Text = Localization.GetString("PleaseWait");
                }
            }
        }

        /// <summary>
        /// returns string containing downloaded and total data transfer units
        /// </summary>
        /// <returns></returns>
        private string GetDownloadInfo()
        {
            // Both values must be positive: before the first UpdateProgress, actual is 0 and the
            // "retrieving size" text shows; Progress is passed as a percentage, e.g. a fraction of
            // 0.25 gives 25.
            if (_totalDownloadUnits > 0 && _actualDownloadedUnits > 0)
            {
                var downloadInfo = Localization.GetDownloadedBytes(_fileSizeFriendly.GetSizeInfo(_actualDownloadedUnits), _fileSizeFriendly.GetSizeInfo(_totalDownloadUnits), Progress) + ", ";
                if (_downloadSpeed > 0)
                {
                    downloadInfo += Localization.GetDownloadSpeed(_fileSizeFriendly.GetSizeInfo(_downloadSpeed));
                }
                else
                {
                    downloadInfo += Localization.GetString("CalculatingDownloadSpeed");
                }
                return downloadInfo;
            }
            return Localization.GetString("RetrievingDataSize");
        }

        /// <summary>
        /// returns string containing time remaining
        /// </summary>
        /// <returns></returns>
        private string GetTimeRemaining()
        {
            // Estimates over 9 days, real or the 10-day sentinel, both show the "calculating"
            // text.
            if (_actualTimeRemaining.TotalDays > 9)
            {
                return Localization.GetString("CalculatingTimeRemaining");
            }
            return Localization.ActualTimeRemaining + Localization.GetApproximateDuration(_actualTimeRemaining);
        }

        /// <summary>
        /// Last fraction that changed the bar, or the near-zero value that restarted timing.
        /// </summary>
        private float _previousProgress;

        /// <summary>
        /// The getter returns a percentage (fraction × 100), and the setter takes a fraction from 0
        /// to 1.
        /// </summary>
        private float Progress
        {
            get { return _currentProgressValue * 100; }
            set
            {
                // Near-zero input means no progress yet: back to marquee, and if progress was
                // further along before, e.g. 0.4 then 0, timing restarts; _currentProgressValue
                // keeps its old value.
                if (value < 0.00001)
                {
                    progressBar.Style = ProgressBarStyle.Marquee;
                    if (value < _previousProgress)
                    {
                        _timeOfFirstUpdate = DateTime.Now;
                        _previousProgress = value;
                    }
                }
                else
                {
                    // Values above 1 pin the bar at 100 without storing the value or refreshing
                    // the text.
                    if (value <= 1)
                    {
                        _currentProgressValue = value;
                        // Changes below 1e-6 leave the bar alone, but the text is still refreshed
                        // below.
                        if (Math.Abs(_currentProgressValue - _previousProgress) > 0.000001)
                        {
                            _previousProgress = _currentProgressValue;

                            if (value > 0.00001)
                            {
                                if (progressBar.Style != ProgressBarStyle.Continuous)
                                {
                                    progressBar.Style = ProgressBarStyle.Continuous;
                                }
                                // The bar takes whole percent, e.g. 0.257 becomes 25.
                                progressBar.Value = (int)(value * 100);
                            }
                            else if (_timeOfFirstUpdate == DateTime.MinValue)
                            {
                                _timeOfFirstUpdate = DateTime.Now;
                            }
                        }
                        UpdateDisplay();
                    }
                    else
                    {
                        progressBar.Value = 100;
                    }
                }
            }
        }

        /// <summary>
        /// Clears the timing start and sets the previous tick to now, so the first interval is
        /// measured from here.
        /// </summary>
        protected override void Initialize()
        {
            _timeOfFirstUpdate = DateTime.MinValue;
            _timeOfPreviousUpdate = DateTime.Now;
        }

        /// <summary>
        /// Does nothing until progress passes 0.5%; the first tick after that only stamps the start
        /// time.
        /// </summary>
        private void ActualTimeRemainingTimer_Tick(object sender, EventArgs e)
        {
            if (_currentProgressValue > 0.005)
            {
                //exclude zero time. zero time won't be shown.
                if (_timeOfFirstUpdate == DateTime.MinValue)
                {
                    _timeOfFirstUpdate = DateTime.Now;
                    return;
                }

                var elapsedTime = DateTime.Now.Subtract(_timeOfFirstUpdate);
                var elapsedTimeSinceLastUpdate = DateTime.Now.Subtract(_timeOfPreviousUpdate);
                _timeOfPreviousUpdate = DateTime.Now;

                // Example: 60000 ms since start at 0.30 gives 200000 ms for the whole job, and
                // 4000 ms for a step from 0.28 to 0.30 also gives 200000; remaining is 200000 ×
                // 0.701 = 140200 ms; without new progress the old estimate stays.
                if (_currentProgressValue - _previousUpdateValue > 0)
                {
                    //try to get time remaining according to the whole data transfer (from the beginning)
                    var estimatedByOverallData = elapsedTime.TotalMilliseconds / _currentProgressValue;
                    //try to get time remaining according to the previoous data (from the last checking peroiod)
                    var estimatedByPreviousData = elapsedTimeSinceLastUpdate.TotalMilliseconds / (_currentProgressValue - _previousUpdateValue);
                    //numbers above have big difference. use mean value as first approximation.
                    var meanOfEstimations = (estimatedByOverallData + estimatedByPreviousData) / 2.0;
                    _actualTimeRemaining = TimeSpan.FromMilliseconds(meanOfEstimations * (1.001 - _currentProgressValue));
                }
                // Example: 40000 units in 4000 ms gives 10000 units per second; with no known
                // total, the last speed is kept.
                if (_totalDownloadUnits > 0)
                {
                    _downloadSpeed = (float)((_actualDownloadedUnits - _previousDownloadedUnits) * 1000 * 1 / elapsedTimeSinceLastUpdate.TotalMilliseconds);
                    _previousDownloadedUnits = _actualDownloadedUnits;
                }

                // Slow transfers are sampled every 8 s and fast ones every 4 s; a speed between 2
                // and 15 keeps the current interval.
                if (_downloadSpeed < 2)
                {
                    ActualTimeRemainingTimer.Interval = 8000;
                }
                else if (_downloadSpeed > 15)
                {
                    ActualTimeRemainingTimer.Interval = 4000;
                }
                _previousUpdateValue = _currentProgressValue;
            }
        }

        #endregion

        private void OnSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The checkbox is the single place where the UI selection turns into Selected and
        /// SelectionChanged.
        /// </summary>
        private void chkDownload_CheckStateChanged(object sender, EventArgs e)
        {
            Selected = chkDownload.CheckState == CheckState.Checked;
            OnSelectionChanged();
        }

        /// <summary>
        /// Wired in InitializeComponent to the panel and most of its labels, the picture and the
        /// bar; it only toggles selection in the RecordInfo layout and only for the left button.
        /// </summary>
        private void Me_OnMouseDown(object sender, MouseEventArgs e)
        {
            if (_progressBarType != ProgressBarType.RecordInfo)
            {
                return;
            }

            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            Selected = !Selected;
            OnSelectionChanged();

            ActiveControl = labelDescription;
        }

        /// <summary>
        /// With a known total the fraction comes from bytes, e.g. 2.5 MB of 10 MB gives 0.25; with
        /// a total of 0 the reported Progress is used, which also avoids dividing by zero.
        /// </summary>
        public void UpdateProgress(ProgressData progressData)
        {
            _actualDownloadedUnits = progressData.ActualBytesDownloaded;
            _totalDownloadUnits = progressData.TotalBytesDownloaded;
            if (_totalDownloadUnits > 0)
            {
                Progress = (float)(_actualDownloadedUnits / _totalDownloadUnits);
            }
            else
            {
                Progress = progressData.Progress;
            }
        }

        /// <summary>
        /// Passes through the combo box index, which is -1 when no site is chosen.
        /// </summary>
        public int SelectedSiteIndex
        {
            get
            {
                return cmbSite.SelectedIndex;
            }
        }

        /// <summary>
        /// Applies the None type through UpdateProgressBarType, then hides both text lines and
        /// shows the step text in their place with the process image.
        /// </summary>
        public void ShowStepInfo(string getStepInfo)
        {
            UpdateProgressBarType(ProgressBarType.None);
            labelFirst.Visible = false;
            lblFirstStep.Text = getStepInfo;
            lblFirstStep.Visible = true;
            labelSecond.Visible = false;
            pictureBox.BackgroundImage = Resources.proccessInfo_48;
        }

        /// <summary>
        /// Only the step label is hidden; the two text lines stay hidden until a layout method
        /// shows them again.
        /// </summary>
        public void HideStepInfo()
        {
            lblFirstStep.Visible = false;
        }

        /// <summary>
        /// Only a folder that exists replaces the shown path and raises DirectoryChanged; the
        /// editor closes either way, and the previous text stays for a path that doesn't exist.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            string newdirString = pathEdit.Text;
            var newDir = new DirectoryProcessor(newdirString);
            if (newDir.PathExists())
            {
                labelFriendlyName.Text = newdirString;
                OnDirectoryChanged(e);
            }
            HidePathEditor();
        }

        /// <summary>
        /// Raised when OK takes a typed folder that exists; the sender is the path editor, whose
        /// text is the new folder.
        /// </summary>
        public event EventHandler DirectoryChanged;

        private void OnDirectoryChanged(EventArgs e)
        {
            DirectoryChanged?.Invoke(pathEdit, e);
        }

        /// <summary>
        /// Turns the panel into the folder line: the folder the records are read from, Change...
        /// beside it, and a click on the folder opens the path editor (OK / Cancel).
        /// </summary>
        public void ShowDirectoryInfo(string path)
        {
            SetProgressDataVisibility(false);
            chkDownload.Visible = false;
            pictureBox.BackgroundImage = Resources.DownloadFolderWave;
            // The label and the editor start with the same path, so the editor opens on the folder
            // being shown.
            labelFriendlyName.Text = pathEdit.Text = path;
            btnChangeDir.Visible = true;
            // Shown again on each scan: the handler is attached once.
            labelFriendlyName.Click -= ShowPathEditor;
            labelFriendlyName.Click += ShowPathEditor;
        }

        /// <summary>
        /// Swaps the folder label for the editor and its OK and Cancel buttons; HidePathEditor
        /// swaps them back.
        /// </summary>
        private void ShowPathEditor(object sender, EventArgs e)
        {
            pathEdit.Visible = btnOk.Visible = btnCancel.Visible = true;
            labelFriendlyName.Visible = false;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            HidePathEditor();
        }

        private void HidePathEditor()
        {
            pathEdit.Visible = false;
            btnOk.Visible = false;
            btnCancel.Visible = false;
            labelFriendlyName.Visible = true;
        }

        /// <summary>
        /// Stops and releases the timer and sets it to null, so the null checks in
        /// SetProgressDataVisibility and here hold after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Log.DestructorStarted(this);
            if (disposing)
            {
                if (ActualTimeRemainingTimer != null)
                {
                    ActualTimeRemainingTimer.Enabled = false;
                    ActualTimeRemainingTimer.Dispose();
                    ActualTimeRemainingTimer = null;
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar progressBar;
        public System.Windows.Forms.Label labelFirst;
        private System.Windows.Forms.Label labelTitle;
        public System.Windows.Forms.PictureBox pictureBox;
        public System.Windows.Forms.Label labelSecond;
        private System.Windows.Forms.Label labelProgress;
        /// <summary>
        /// Created outside the components container, so Dispose releases it separately.
        /// </summary>
        private System.Windows.Forms.Timer ActualTimeRemainingTimer;
        private System.Windows.Forms.Label labelCompany;
        private System.Windows.Forms.Label labelSN;
        public System.Windows.Forms.Label labelFriendlyName;
        private System.Windows.Forms.Label labelUserData;
        public System.Windows.Forms.Label labelDescription;
        public System.Windows.Forms.Label labelFwVer;
        public System.Windows.Forms.Label labelHwVer;
        public System.Windows.Forms.Label labelModel;
        public System.Windows.Forms.CheckBox chkDownload;
        public System.Windows.Forms.ComboBox cmbSite;
        public System.Windows.Forms.Label lblDestinationSite;
        public System.Windows.Forms.Button btnChangeDir;
        public System.Windows.Forms.Label lblFirstStep;
        public System.Windows.Forms.Label lblFileSize;
        public Elsalix.PowerView.Controls.UCRange ucRange1;
        public System.Windows.Forms.Label lblSelectRange;
        public System.Windows.Forms.Label labelInstrumentName;
        public DevExpress.XtraEditors.TextEdit pathEdit;
        public System.Windows.Forms.Button btnOk;
        public System.Windows.Forms.Button btnCancel;

        /// <summary>
        /// Designer layout loaded from resources, with a 400×89 minimum size and a 4000 ms timer;
        /// the panel, bar, picture and most labels send MouseDown to Me_OnMouseDown, but the
        /// checkbox, combo box, buttons, editor and range controls don't.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DownloadProgressBar));
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.labelFirst = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelSecond = new System.Windows.Forms.Label();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.labelProgress = new System.Windows.Forms.Label();
            this.ActualTimeRemainingTimer = new System.Windows.Forms.Timer();
            this.labelCompany = new System.Windows.Forms.Label();
            this.labelSN = new System.Windows.Forms.Label();
            this.labelFriendlyName = new System.Windows.Forms.Label();
            this.labelUserData = new System.Windows.Forms.Label();
            this.labelDescription = new System.Windows.Forms.Label();
            this.labelFwVer = new System.Windows.Forms.Label();
            this.labelHwVer = new System.Windows.Forms.Label();
            this.labelModel = new System.Windows.Forms.Label();
            this.chkDownload = new System.Windows.Forms.CheckBox();
            this.cmbSite = new System.Windows.Forms.ComboBox();
            this.lblDestinationSite = new System.Windows.Forms.Label();
            this.btnChangeDir = new System.Windows.Forms.Button();
            this.lblFirstStep = new System.Windows.Forms.Label();
            this.lblFileSize = new System.Windows.Forms.Label();
            this.ucRange1 = new Elsalix.PowerView.Controls.UCRange();
            this.lblSelectRange = new System.Windows.Forms.Label();
            this.labelInstrumentName = new System.Windows.Forms.Label();
            this.pathEdit = new DevExpress.XtraEditors.TextEdit();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pathEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.MarqueeAnimationSpeed = 25;
            this.progressBar.Name = "progressBar";
            this.progressBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Me_OnMouseDown);
            // 
            // labelFirst
            // 
            resources.ApplyResources(this.labelFirst, "labelFirst");
            this.labelFirst.Name = "labelFirst";
            this.labelFirst.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Me_OnMouseDown);
            // 
            // labelTitle
            // 
            resources.ApplyResources(this.labelTitle, "labelTitle");
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Me_OnMouseDown);
            // 
            // labelSecond
            // 
            resources.ApplyResources(this.labelSecond, "labelSecond");
            this.labelSecond.Name = "labelSecond";
            this.labelSecond.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Me_OnMouseDown);
            // 
            // pictureBox
            // 
            this.pictureBox.BackgroundImage = Resources.DownloadFolderWave;
            resources.ApplyResources(this.pictureBox, "pictureBox");
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.TabStop = false;
            this.pictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Me_OnMouseDown);
            // 
            // labelProgress
            // 
            resources.ApplyResources(this.labelProgress, "labelProgress");
            this.labelProgress.ForeColor = System.Drawing.Color.Gray;
            this.labelProgress.Name = "labelProgress";
            this.labelProgress.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Me_OnMouseDown);
            // 
            // ActualTimeRemainingTimer
            // 
            this.ActualTimeRemainingTimer.Interval = 4000;
            this.ActualTimeRemainingTimer.Tick += new System.EventHandler(this.ActualTimeRemainingTimer_Tick);
            // 
            // labelCompany
            // 
            resources.ApplyResources(this.labelCompany, "labelCompany");
            this.labelCompany.Name = "labelCompany";
            this.labelCompany.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Me_OnMouseDown);
            // 
            // labelSN
            // 
            resources.ApplyResources(this.labelSN, "labelSN");
            this.labelSN.Name = "labelSN";
            this.labelSN.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Me_OnMouseDown);
            // 
            // labelFriendlyName
            // 
            resources.ApplyResources(this.labelFriendlyName, "labelFriendlyName");
            this.labelFriendlyName.Name = "labelFriendlyName";
            this.labelFriendlyName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Me_OnMouseDown);
            // 
            // labelUserData
            // 
            resources.ApplyResources(this.labelUserData, "labelUserData");
            this.labelUserData.Name = "labelUserData";
            this.labelUserData.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Me_OnMouseDown);
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Me_OnMouseDown);
            // 
            // labelFwVer
            // 
            resources.ApplyResources(this.labelFwVer, "labelFwVer");
            this.labelFwVer.Name = "labelFwVer";
            this.labelFwVer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Me_OnMouseDown);
            // 
            // labelHwVer
            // 
            resources.ApplyResources(this.labelHwVer, "labelHwVer");
            this.labelHwVer.Name = "labelHwVer";
            this.labelHwVer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Me_OnMouseDown);
            // 
            // labelModel
            // 
            resources.ApplyResources(this.labelModel, "labelModel");
            this.labelModel.Name = "labelModel";
            this.labelModel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Me_OnMouseDown);
            // 
            // chkDownload
            // 
            resources.ApplyResources(this.chkDownload, "chkDownload");
            this.chkDownload.Name = "chkDownload";
            this.chkDownload.UseVisualStyleBackColor = true;
            this.chkDownload.CheckStateChanged += new System.EventHandler(this.chkDownload_CheckStateChanged);
            // 
            // cmbSite
            // 
            resources.ApplyResources(this.cmbSite, "cmbSite");
            this.cmbSite.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSite.FormattingEnabled = true;
            this.cmbSite.Name = "cmbSite";
            this.cmbSite.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.cmbSite_MouseWheel);
            // 
            // lblDestinationSite
            // 
            resources.ApplyResources(this.lblDestinationSite, "lblDestinationSite");
            this.lblDestinationSite.Name = "lblDestinationSite";
            // 
            // btnChangeDir
            // 
            resources.ApplyResources(this.btnChangeDir, "btnChangeDir");
            this.btnChangeDir.BackColor = System.Drawing.SystemColors.Control;
            this.btnChangeDir.Name = "btnChangeDir";
            this.btnChangeDir.UseVisualStyleBackColor = false;
            // 
            // lblFirstStep
            // 
            resources.ApplyResources(this.lblFirstStep, "lblFirstStep");
            this.lblFirstStep.Name = "lblFirstStep";
            // 
            // lblFileSize
            // 
            resources.ApplyResources(this.lblFileSize, "lblFileSize");
            this.lblFileSize.Name = "lblFileSize";
            this.lblFileSize.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Me_OnMouseDown);
            // 
            // ucRange1
            // 
            resources.ApplyResources(this.ucRange1, "ucRange1");
            this.ucRange1.Name = "ucRange1";
            // 
            // lblSelectRange
            // 
            resources.ApplyResources(this.lblSelectRange, "lblSelectRange");
            this.lblSelectRange.Name = "lblSelectRange";
            // 
            // labelInstrumentName
            // 
            resources.ApplyResources(this.labelInstrumentName, "labelInstrumentName");
            this.labelInstrumentName.Name = "labelInstrumentName";
            this.labelInstrumentName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Me_OnMouseDown);
            // 
            // pathEdit
            // 
            resources.ApplyResources(this.pathEdit, "pathEdit");
            this.pathEdit.Name = "pathEdit";
            this.pathEdit.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("pathEdit.Properties.Appearance.Font")));
            this.pathEdit.Properties.Appearance.Options.UseFont = true;
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // DownloadProgressBar
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.pathEdit);
            this.Controls.Add(this.labelInstrumentName);
            this.Controls.Add(this.lblSelectRange);
            this.Controls.Add(this.ucRange1);
            this.Controls.Add(this.lblFileSize);
            this.Controls.Add(this.lblFirstStep);
            this.Controls.Add(this.btnChangeDir);
            this.Controls.Add(this.lblDestinationSite);
            this.Controls.Add(this.cmbSite);
            this.Controls.Add(this.labelCompany);
            this.Controls.Add(this.labelSN);
            this.Controls.Add(this.labelFriendlyName);
            this.Controls.Add(this.labelUserData);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.labelFwVer);
            this.Controls.Add(this.labelHwVer);
            this.Controls.Add(this.labelModel);
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.labelSecond);
            this.Controls.Add(this.labelFirst);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.labelProgress);
            this.Controls.Add(this.chkDownload);
            this.MinimumSize = new System.Drawing.Size(400, 89);
            this.Name = "DownloadProgressBar";
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Me_OnMouseDown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pathEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Passes wheel movement over the site list on to the panel's own OnMouseWheel, so the
        /// panel's MouseWheel handlers receive it as well.
        /// </summary>
        private void cmbSite_MouseWheel(object sender, MouseEventArgs e)
        {
            OnMouseWheel(e);
        }
    }
}
