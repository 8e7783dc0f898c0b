#region

// ReSharper disable ArrangeRedundantParentheses
// ReSharper disable LoopCanBePartlyConvertedToQuery

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.Properties;
using Elsalix.PowerView.Analyzer.RemoteConfiguration;
using Elsalix.PowerView.Analyzer.WindowsForms;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.Instrument.Instruments;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.V3.Common;
using Elsalix.PowerView.V3.Common.Base;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser;
using SystemInformation = System.Windows.Forms.SystemInformation;

#endregion

namespace Elsalix.PowerView.Analyzer
{
    public class InstrumentInterfaceForm : PowerViewBaseForm
    {
        /// <summary>
        /// Gives outside code a narrow set of operations on the form's bar list and buttons. It
        /// holds a reference to the owning form and reaches into its private fields and methods.
        /// </summary>
        public class ExternalControl
        {
            private readonly InstrumentInterfaceForm _parent;

            /// <summary>
            /// Adding the bar to the layout and wiring its handlers lets it take part in selection
            /// and minimum-size syncing. It is not added to _recordEntryDownloadBars here;
            /// AddMultipleBars does that.
            /// </summary>
            public void AddProgressBar(DownloadProgressBar bar)
            {
                _parent.AddToLayout(bar);
                _parent.AttachBarHandlers(bar);
            }

            public void RemoveProgressBar(DownloadProgressBar bar)
            {
                _parent.RemoveFromLayout(bar);
            }

            public void AddMultipleBars(IEnumerable<DownloadProgressBar> bars)
            {
                // The list is created lazily, so bars can be added before any record list has
                // arrived. Bars are appended in order, and that order is the index used by
                // _currentDownloadBarIndex.
                if (_parent._recordEntryDownloadBars == null)
                {
                    _parent._recordEntryDownloadBars = new List<DownloadProgressBar>();
                }

                foreach (var bar in bars)
                {
                    AddProgressBar(bar);
                    _parent._recordEntryDownloadBars.Add(bar);
                }
            }

            public void RemoveAll()
            {
                var layout = _parent.flowLayoutPanel;
                layout.SuspendLayout();
                // Matching bars are gathered into a separate list first, because removing them
                // from Controls while enumerating Controls would change the collection being
                // walked.
                var progressBars = new List<DownloadProgressBar>();
                foreach (var control in layout.Controls)
                {
                    if (control is DownloadProgressBar progressBar)
                    {
                        progressBars.Add(progressBar);
                    }
                }

                foreach (var progressBar in progressBars)
                {
                    layout.Controls.Remove(progressBar);
                    _parent.DetachBarHandlers(progressBar);
                    progressBar.Dispose();
                }

                // The null-conditional operator covers the case where no record list and no
                // AddMultipleBars call ever created the list.
                _parent._recordEntryDownloadBars?.Clear();
                layout.ResumeLayout();
            }

            public void PrepareForStartDownload()
            {
                _parent.chkSelectAll.Visible = true;
                _parent.btnDownload.Visible = true;
                _parent.btnDownload.Enabled = true;
            }

            public ExternalControl(InstrumentInterfaceForm form)
            {
                _parent = form;
            }
        }

        /// <summary>
        /// Chosen by derived forms through DownloadMode.
        /// myInstrumentDataProvider_InstrumentDetected picks its branch from this value: record
        /// list, whole flash, or test sequence.
        /// </summary>
        protected enum InternalDownloadMode
        {
            Default,
            FullFlash,
            TestSequence
        }

        /// <summary>
        /// Counts the 100 ms waits done by WaitAndDispose. Download_FormClosing resets it to 0, and
        /// the wait stops at 200.
        /// </summary>
        private int _cnt = 0;
        private AsyncLoadingMessage _am;
        private InstrumentDataProvider _myInstrumentDataProvider;
        private DownloadProgressBar _downloadProgressBar;
        /// <summary>
        /// Holds only the current page of entries, after filtering and paging. It is not the full
        /// list.
        /// </summary>
        private IList<IntermediateData> _pqRecordEntries;
        private InstrumentProperties _instrumentProperties;
        private string _detectedInstrumentFw = "";
        /// <summary>
        /// Holds one bar per record row shown. A bar's position in this list is the value stored in
        /// _recordIndexes and held in _currentDownloadBarIndex.
        /// </summary>
        private List<DownloadProgressBar> _recordEntryDownloadBars;
        /// <summary>
        /// Points to the bar that progress, erase and error events update. Progress events set it
        /// from _recordIndexes, erase events set it from the event, and the download and erase
        /// clicks reset it to 0.
        /// </summary>
        private int _currentDownloadBarIndex;

        /// <summary>
        /// Maps an instrument entry number to an index in _recordEntryDownloadBars. It is rebuilt
        /// on each download or erase click, after the unselected bars have been removed.
        /// </summary>
        private Dictionary<int, int> _recordIndexes = new Dictionary<int, int>();
        /// <summary>
        /// Both flags are recomputed by CheckSelection and forced by SelectAll and DeselectAll.
        /// They drive the button states and the select-all tri-state box.
        /// </summary>
        private bool _anySelected;
        private bool _allSelected = true;
        /// <summary>
        /// The full, unfiltered record list, stored on the first record-list event. Filtering and
        /// paging always start again from it, and erase events remove entries from it by name.
        /// </summary>
        private IntermediateData[] _allElements;
        /// <summary>
        /// One id per form instance, sent as the site id for records whose chosen site has no node
        /// yet.
        /// </summary>
        private readonly string _currentGuid = Guid.NewGuid().ToString();

        protected virtual InternalDownloadMode DownloadMode => InternalDownloadMode.Default;

        public ExternalControl Controller { get; }

        /// <summary>
        /// Returns null rather than throwing when the index has run past the end. It expects
        /// _recordEntryDownloadBars to have been created already.
        /// </summary>
        protected DownloadProgressBar GetCurrentProgressBar()
        {
            if (_currentDownloadBarIndex < _recordEntryDownloadBars.Count)
            {
                return _recordEntryDownloadBars[_currentDownloadBarIndex];
            }

            return null;
        }

        public InstrumentInterfaceForm(InstrumentDetectionProgress instrumentDetectionProgress)
        {
            // Font and AutoScaleMode are set before InitializeComponent, which itself sets
            // AutoScaleMode to Dpi, so the Dpi value is the one left in effect. Nothing is started
            // here: the provider and properties are only stored, and a derived form has to call
            // Start to begin work.
            this.Font = SystemFonts.MessageBoxFont;
            AutoScaleMode = AutoScaleMode.None;
            Log.ConstructorStarted(this);
            InitializeComponent();
            label1.Font = new Font(SystemFonts.MessageBoxFont.FontFamily, 14, FontStyle.Regular);
            label2.Font = SystemFonts.MessageBoxFont;
            label2.Top = label1.Bottom;
            MouseWheel += Download_MouseWheel;
            Controller = new ExternalControl(this);
            instrumentInterfaceFooterControl1.AttachHandlers(chbShowTransient_CheckedChanged);
            _myInstrumentDataProvider = instrumentDetectionProgress.MyInstrumentDataProvider;
            _instrumentProperties = instrumentDetectionProgress.InstrumentProperties;
        }

        /// <summary>
        /// The detection handler is called directly with the properties passed to the constructor
        /// (or found again by Retry), so no real detection event is waited for here.
        /// </summary>
        protected void Start()
        {
            // The order matters. Handlers go on first so no provider event is missed.
            // GetInstrumentModel must come before the detection call, because that handler writes
            // instrument info into the _downloadProgressBar it creates.
            AttachHandlers();
            GetInstrumentModel();
            myInstrumentDataProvider_InstrumentDetected(this, new InstrumentDetectedEventArgs(_instrumentProperties.PQInstrumentDefinition));
        }

        /// <summary>
        /// Puts the form back into a retry-only state. The field is set to null even if stopping or
        /// disposing throws, so the next Retry click runs detection again instead of reusing a
        /// broken provider.
        /// </summary>
        private void Stop()
        {
            Log.DebugWriteLine(this, "Stopping");
            btnRetry.Visible = true;
            btnDownload.Visible = false;
            btnErase.Visible = false;
            if (_myInstrumentDataProvider != null)
            {
                try
                {
                    _myInstrumentDataProvider.RequestParserStop();
                    DetachHandlers();
                    _myInstrumentDataProvider.Dispose();
                }
                catch (Exception ex)
                {
                    Log.WriteException(this, ex);
                }
            }

            _myInstrumentDataProvider = null;
        }

        private void AttachHandlers()
        {
            if (_myInstrumentDataProvider == null)
            {
                return;
            }

            // This set of seven subscriptions must match DetachHandlers one for one; otherwise a
            // disposed provider could still call into this form.
            _myInstrumentDataProvider.RecordListDownloaded += myInstrumentDataProvider_RecordListDownloaded;
            _myInstrumentDataProvider.RecordsDownloaded += myInstrumentDataProvider_RecordsDownloaded;
            _myInstrumentDataProvider.ParserError += myInstrumentDataProvider_ParserError;
            _myInstrumentDataProvider.ProgressChanged += myInstrumentDataProvider_ProgressChanged;
            _myInstrumentDataProvider.RecordErasedError += MyInstrumentDataProviderRecordErasedError;
            _myInstrumentDataProvider.RecordErased += MyInstrumentDataProviderRecordErased;
            _myInstrumentDataProvider.RecordsEraseFinish += myInstrumentDataProvider_RecordsEraseFinish;
        }

        /// <summary>
        /// By the time this runs, the per-record erase handler has already pruned _allElements.
        /// Passing that array into the list handler takes its rebuild branch, because _allElements
        /// is not null, so the page is redrawn without the erased records.
        /// </summary>
        private void myInstrumentDataProvider_RecordsEraseFinish(object sender, EventArgs e)
        {
            MessageBox.Show(Resources.RecordsDeletedText, Resources.RecordsDeletedWarning, MessageBoxButtons.OK, MessageBoxIcon.Information);
            myInstrumentDataProvider_RecordListDownloaded(sender, new RecordListDownloadedEventArgs(_allElements));
        }

        private void MyInstrumentDataProviderRecordErased(object sender, RecordsDeleteEventArgs e)
        {
            // Provider events may arrive on a worker thread. The call is re-posted to the UI
            // thread with the same arguments and the current call returns.
            if (flowLayoutPanel.InvokeRequired)
            {
                flowLayoutPanel.BeginInvoke(new EventHandler<RecordsDeleteEventArgs>(MyInstrumentDataProviderRecordErased),
                    sender, e);
                return;
            }

            // The event's index is used directly as the bar position. Every entry whose Name
            // equals RecName is dropped, so duplicate names all go at once.
            _currentDownloadBarIndex = e.RecIndexDownloaded;
            var allRecords = _allElements.ToList();
            allRecords.RemoveAll(x => x.Name.Equals(e.RecName));
            _allElements = allRecords.ToArray();
            _recordEntryDownloadBars[_currentDownloadBarIndex].UpdateProgressBarType(ProgressBarType.RecordErased);
        }

        private void MyInstrumentDataProviderRecordErasedError(object sender, EventArgs e)
        {
            if (flowLayoutPanel.InvokeRequired)
            {
                flowLayoutPanel.BeginInvoke(new EventHandler<EventArgs>(MyInstrumentDataProviderRecordErasedError),
                    sender, e);
                return;
            }

            // Picks the bar that shows the error. With record bars present it is the current bar,
            // or a new empty bar if the index is past the end. Before any record bars exist it is
            // the detection or list bar, and the provider is stopped.
            var errorTitle = Localization.GetString("DeleteRecordFailed");
            DownloadProgressBar progressBarForErrorDisplay = null;
            if (_recordEntryDownloadBars != null)
            {
                // Supplies default properties so later code that reads _instrumentProperties has a
                // value.
                if (_instrumentProperties == null)
                {
                    _instrumentProperties = InstrumentProperties.Default;
                }

                if (_currentDownloadBarIndex < _recordEntryDownloadBars.Count)
                {
                    progressBarForErrorDisplay = _recordEntryDownloadBars[_currentDownloadBarIndex];
                }
                else
                {
                    progressBarForErrorDisplay = new DownloadProgressBar();
                    AddToLayout(progressBarForErrorDisplay);
                }
            }
            else if (_downloadProgressBar != null)
            {
                progressBarForErrorDisplay = _downloadProgressBar;
                Stop();
            }

            if (progressBarForErrorDisplay != null)
            {
                ShowParsingErrorInfo(progressBarForErrorDisplay, errorTitle, ParsingErrorEventArgs.ErrorType.RecordErasedError, "", "");
                return;
            }

            // This point is reached only when no bar exists to hold the message, so the provider
            // is just stopped.
            Stop();
        }

        private void DetachHandlers()
        {
            if (_myInstrumentDataProvider == null)
            {
                return;
            }

            _myInstrumentDataProvider.RecordListDownloaded -= myInstrumentDataProvider_RecordListDownloaded;
            _myInstrumentDataProvider.RecordsDownloaded -= myInstrumentDataProvider_RecordsDownloaded;
            _myInstrumentDataProvider.ParserError -= myInstrumentDataProvider_ParserError;
            _myInstrumentDataProvider.ProgressChanged -= myInstrumentDataProvider_ProgressChanged;
            _myInstrumentDataProvider.RecordErasedError -= MyInstrumentDataProviderRecordErasedError;
            _myInstrumentDataProvider.RecordErased -= MyInstrumentDataProviderRecordErased;
            _myInstrumentDataProvider.RecordsEraseFinish -= myInstrumentDataProvider_RecordsEraseFinish;
        }

        /// <summary>
        /// Every bar wired here has to go through DetachBarHandlers before it is disposed, because
        /// the bar's events hold references back to this form.
        /// </summary>
        private void AttachBarHandlers(DownloadProgressBar singleProgressBar)
        {
            singleProgressBar.SelectionChanged += singleEntryInfo_SelectionChanged;
            singleProgressBar.DoubleClick += singleEntryInfo_DoubleClick;
            singleProgressBar.MinimumSizeChanged += singleProgressBar_MinimumSizeChanged;
        }

        private void DetachBarHandlers(DownloadProgressBar singleProgressBar)
        {
            singleProgressBar.SelectionChanged -= singleEntryInfo_SelectionChanged;
            singleProgressBar.DoubleClick -= singleEntryInfo_DoubleClick;
            singleProgressBar.MinimumSizeChanged -= singleProgressBar_MinimumSizeChanged;
        }

        private void singleProgressBar_MinimumSizeChanged(object sender, EventArgs e)
        {
            // When one bar's minimum size changes, every bar in the panel copies it, so all rows
            // line up at the widest needed size.
            if (sender is DownloadProgressBar downloadProgressBar)
            {
                foreach (var barCtrl in flowLayoutPanel.Controls)
                {
                    if (barCtrl is DownloadProgressBar target)
                    {
                        target.MinimumSize = downloadProgressBar.MinimumSize;
                    }
                }
            }

        }

        protected void AddToLayout(Control controlToAdd)
        {
            flowLayoutPanel.SuspendLayout();
            // Anchoring left and right makes the control stretch with the panel width. Suspend and
            // resume batch the add into a single layout pass.
            controlToAdd.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            flowLayoutPanel.Controls.Add(controlToAdd);
            flowLayoutPanel.ResumeLayout();
            flowLayoutPanel.Refresh();
        }

        private void RemoveFromLayout(DownloadProgressBar progressBar)
        {
            flowLayoutPanel.SuspendLayout();
            // The control is removed, then unwired, then disposed, so no handler runs on a
            // disposed bar.
            RemoveIfExists(progressBar);
            DetachBarHandlers(progressBar);
            progressBar.Dispose();
            flowLayoutPanel.ResumeLayout();
            flowLayoutPanel.Refresh();
        }

        private static void ShowCommErrorInfo(DownloadProgressBar target, string errorMessage)
        {
            // Communication errors carry no parser details, so all three detail fields show the
            // unknown text.
            target.ShowError(errorMessage, Localization.ErrorDetailsUnknown, Localization.ErrorDetailsUnknown, Localization.ErrorDetailsUnknown);
        }

        private void ShowParsingErrorInfo(DownloadProgressBar target, string errorMessage, ParsingErrorEventArgs.ErrorType errorType, string parserState, string additionalInfo)
        {
            // The detail text is built from the error type's name, the extra info and the firmware
            // string recorded at detection, which is empty before detection.
            var errorInfo = Localization.GetParserErrorInfo(Common.EnumHelper<ParsingErrorEventArgs.ErrorType>.ToString(errorType), additionalInfo, _detectedInstrumentFw);
            target.ShowError(errorMessage, errorInfo, parserState);
            if (errorType == ParsingErrorEventArgs.ErrorType.ReadTimeoutOccured)
            {
                // The retry prompt is queued through GuiThreadQueue rather than shown inside this
                // handler.
                GuiThreadQueue.Add(AskUserToClickRetryIfInstrumentBusy, 1);
            }
        }

        private void AskUserToClickRetryIfInstrumentBusy()
        {
            // Cancel leaves the error on screen. Retry runs the same path as the Retry button.
            if (MessageBox.Show(Localization.InstrumentBusyMessage, Localization.InstrumentBusyTitle, MessageBoxButtons.RetryCancel,
                    MessageBoxIcon.Information) == DialogResult.Cancel)
            {
                return;
            }

            btnRetry_Click(this, EventArgs.Empty);
        }

        private void GetInstrumentModel()
        {
            // This bar shows detection; later, myInstrumentDataProvider_InstrumentDetected writes
            // the instrument info into it.
            _downloadProgressBar = new DownloadProgressBar(ProgressBarType.DetectingInstrument, Localization.GetString("DownloadDetectingInstrument"), 0);
            AddToLayout(_downloadProgressBar);
        }

        private void GetRecordList()
        {
            // _downloadProgressBar is pointed at the list bar.
            // myInstrumentDataProvider_RecordListDownloaded removes it once the list arrives.
            _downloadProgressBar = new DownloadProgressBar(ProgressBarType.RetrievingRecordList, Localization.GetString("DownloadRetrievingRecordList"), 0);
            AttachBarHandlers(_downloadProgressBar);
            AddToLayout(_downloadProgressBar);
            // The result comes back asynchronously through RecordListDownloaded, or through
            // ParserError.
            _myInstrumentDataProvider.StartRecordListDownload();
        }

        private void RemoveIfExists(Control control)
        {
            // The check keeps Remove from being called for a control that is not in the panel.
            // Errors during removal are logged, not thrown.
            if (flowLayoutPanel.Contains(control))
            {
                try
                {
                    flowLayoutPanel.Controls.Remove(control);
                }
                catch (Exception ex)
                {
                    Log.WriteException(this, "in RemoveIfExists", ex);
                }
            }
        }

        private void singleEntryInfo_DoubleClick(object sender, EventArgs e)
        {
            // A double-click counts as a Download click only under the same conditions the button
            // itself needs.
            if (_anySelected && btnDownload.Enabled)
            {
                btnDownload_Click(this, e);
            }
        }

        private void myInstrumentDataProvider_InstrumentDetected(object sender, InstrumentDetectedEventArgs e)
        {
            if (flowLayoutPanel.InvokeRequired)
            {
                flowLayoutPanel.BeginInvoke(new EventHandler<InstrumentDetectedEventArgs>(myInstrumentDataProvider_InstrumentDetected),
                    sender, e);
                return;
            }

            // Unit prefix rescaling is turned on for every family except Pql3.
            _myInstrumentDataProvider.RescalePQDataUnitPrefixesOnDownload = !(e.InstrumentModel.PQInstrumentDefinition.Family == Family.Pql3);
            _instrumentProperties = e.InstrumentModel;
            _downloadProgressBar.ShowInstrumentInfo(e.InstrumentModel.PQInstrumentDefinition);
            _detectedInstrumentFw = e.InstrumentModel.PQInstrumentDefinition.FirmwareVersionExtended;
            OnInstrumentDetected(new PQInstrumentEventArgs(e.InstrumentModel.PQInstrumentDefinition));
            var checker = new VersionChecker
            {
                fileVersion = e.InstrumentModel.PQInstrumentDefinition.FileVersion.ToString()
            };
            bool validFirmwareFile = checker.CheckFileVersionAvailable();
            // A FileVersion of 0 skips the firmware check prompt. Otherwise a Pql3 instrument
            // whose file version the checker cannot find gets an update offer, and no download of
            // any kind starts on that path.
            if (e.InstrumentModel.PQInstrumentDefinition.FileVersion != 0 && !validFirmwareFile && e.InstrumentModel.PQInstrumentDefinition.Family == Family.Pql3)
            {
                var result = MessageBox.Show(Localization.GetString("FirmwareNotSupportedWindowText"),
                    Localization.GetString("SoftwareUpdateWindowRequest"),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    var updateForm = new Elsalix.Updater.UpdateForm();
                    updateForm.Show();
                }
            }
            else
            {
                if (DownloadMode == InternalDownloadMode.FullFlash && e.InstrumentModel.PQInstrumentDefinition.Family == Family.Pql3)
                {
                    // Full-flash mode is refused for Pql3. An error bar is shown and nothing is
                    // started, so Retry reaches this same branch again.
                    var downloadBar = new DownloadProgressBar();
                    ShowCommErrorInfo(downloadBar, Localization.GetString("ParsingErrorInstrumentNotSupportedDescription"));
                    AddToLayout(downloadBar);
                    return;
                }

                if (DownloadMode == InternalDownloadMode.FullFlash && e.InstrumentModel.PQInstrumentDefinition.Family != Family.Pql3)
                {
                    Log.DebugWriteLine(this, "Downloading Flash");
                    var flashBar = new DownloadProgressBar(ProgressBarType.RetrievingRecord, Localization.GetString("DownloadingFlash"), 100);
                    AttachBarHandlers(flashBar);
                    // _recordIndexes is not rebuilt in this mode. Progress events whose entry
                    // number is not a key fall back to index 0, which is this single bar.
                    flashBar.EntryNumber = 65534;
                    _recordEntryDownloadBars = new List<DownloadProgressBar>();
                    _recordEntryDownloadBars.Add(flashBar);
                    // The bar is added straight to Controls, not through AddToLayout, so its
                    // anchor is not set here.
                    flowLayoutPanel.Controls.Add(flashBar);
                    _myInstrumentDataProvider.StartFlashDownload();
                    return;
                }

                if (DownloadMode == InternalDownloadMode.TestSequence)
                {
                    Log.DebugWriteLine(this, "Downloading Test Sequence");
                    var testsequence = new DownloadProgressBar(ProgressBarType.RetrievingRecord, Localization.GetString("DownloadingTestSequence"), 100);
                    AttachBarHandlers(testsequence);
                    testsequence.EntryNumber = 0;
                    _recordEntryDownloadBars = new List<DownloadProgressBar>();
                    _recordEntryDownloadBars.Add(testsequence);
                    flowLayoutPanel.Controls.Add(testsequence);
                    // Single-block download is turned off in the shared settings before the
                    // test-sequence download starts.
                    SettingsHelper<ViewOptions>.Current.Debug.DownloadSingleBlockAlways = false;
                    _myInstrumentDataProvider.StartTestSequenceDownload();
                    return;
                }

                Log.DebugWriteLine(this, "Retrieving Record List");
                GetRecordList();
            }
        }

        /// <summary>
        /// Returns false only when the name matches a category whose footer checkbox is cleared;
        /// names that match no category are always kept. For example, with Show Transient cleared,
        /// a name that satisfies the transient specification is hidden.
        /// </summary>
        private bool Predicate(IntermediateData intermediateData)
        {
            if (!instrumentInterfaceFooterControl1.chbShowGeneral.Checked)
            {
                // General records are matched by two specifications, and either one hides the
                // record.
                if (new GeneralRecordFileNameSpecification().IsSatisfiedBy(intermediateData.Name) || new ExtractedGeneralRecordFileNameSpecification().IsSatisfiedBy(intermediateData.Name))
                {
                    return false;
                }
            }

            if (!instrumentInterfaceFooterControl1.chbShowTransient.Checked && new TransientRecordFileNameSpecification().IsSatisfiedBy(intermediateData.Name))
            {
                return false;
            }

            if (!instrumentInterfaceFooterControl1.chbShowWaweform.Checked && new WaveFormRecordFileNameSpecification().IsSatisfiedBy(intermediateData.Name))
            {
                return false;
            }

            if (!instrumentInterfaceFooterControl1.chbShowSnapshot.Checked && new SnapshotRecordFileNameSpecification().IsSatisfiedBy(intermediateData.Name))
            {
                return false;
            }

            return true;
        }

        private void bsPages_PositionChanged(object sender, EventArgs e)
        {
            // A page change reuses the filter path with a null sender, so the page is rebuilt from
            // _allElements.
            chbShowTransient_CheckedChanged(null, EventArgs.Empty);
        }

        private void chbShowTransient_CheckedChanged(object sender, EventArgs e)
        {
            if (_allElements == null)
            {
                return;
            }

            // Where is lazy, so Predicate runs once for Slice and again for ToArray, reading the
            // checkbox state each time.
            var filteredResults = _allElements.Where(Predicate);
            instrumentInterfaceFooterControl1.bsPages.DataSource = filteredResults.Slice(instrumentInterfaceFooterControl1.RecordsPerPage);
            // Since _allElements is set, the list handler takes its rebuild branch: it clears the
            // old bars and then shows the current page of this filtered array.
            myInstrumentDataProvider_RecordListDownloaded(null, new RecordListDownloadedEventArgs(filteredResults.ToArray()));
        }

        /// <summary>
        /// Shared by the provider's first list result and by every filter, page and erase rebuild.
        /// The first call stores the full list and binds the pager; later calls tear down the old
        /// bars. Both then cut one page and build a bar per record.
        /// </summary>
        private void myInstrumentDataProvider_RecordListDownloaded(object sender, RecordListDownloadedEventArgs e)
        {
            if (flowLayoutPanel.InvokeRequired)
            {
                flowLayoutPanel.BeginInvoke(new EventHandler<RecordListDownloadedEventArgs>(myInstrumentDataProvider_RecordListDownloaded),
                    sender, e);
                return;
            }

            if (_allElements == null)
            {
                _allElements = e.RecordEntryList;
                // e.RecordEntryList is replaced with the filtered array, so the paging step below
                // works on filtered records.
                e.RecordEntryList = e.RecordEntryList.Where(Predicate).ToArray();
                instrumentInterfaceFooterControl1.bsPages.DataSource = e.RecordEntryList.Slice(instrumentInterfaceFooterControl1.RecordsPerPage);
                // Subscribed only in the first-call branch, so page changes are hooked once per
                // form.
                instrumentInterfaceFooterControl1.bsPages.PositionChanged += bsPages_PositionChanged;
            }
            else
            {
                DeselectAll();
                flowLayoutPanel.SuspendLayout();
                // Walking from the end keeps indexes that are still to be visited from shifting as
                // controls are removed.
                for (int i = flowLayoutPanel.Controls.Count - 1; i > 0; i--)
                {
                    if (flowLayoutPanel.Controls[i] is DownloadProgressBar downloadProgressBar)
                    {
                        flowLayoutPanel.Controls.Remove(downloadProgressBar);
                        DetachBarHandlers(downloadProgressBar);
                        downloadProgressBar.Dispose();
                    }
                }

                flowLayoutPanel.ResumeLayout();
                flowLayoutPanel.Refresh();
            }

            // Cuts one page out of the list. Example: with 25 records per page at position 2, 50
            // records are skipped and at most the next 25 are kept.
            e.RecordEntryList = e.RecordEntryList.Skip(instrumentInterfaceFooterControl1.RecordsPerPage * instrumentInterfaceFooterControl1.bsPages.Position).Take(instrumentInterfaceFooterControl1.RecordsPerPage).ToArray();
            try
            {
                Cursor = Cursors.WaitCursor;
                _pqRecordEntries = e.RecordEntryList;
                // Drops the record-list bar. On later rebuilds it is already gone from the panel,
                // so the containment check in RemoveIfExists skips the removal.
                RemoveFromLayout(_downloadProgressBar);
                Log.DebugWriteLine(this, "Recordlist downloaded");
                // On an empty page no bars are built, and the select, filter and download controls
                // are not shown by this call.
                if (_pqRecordEntries != null && _pqRecordEntries.Count > 0)
                {
                    flowLayoutPanel.SuspendLayout();
                    _recordEntryDownloadBars = new List<DownloadProgressBar>();
                    foreach (var pqData in _pqRecordEntries)
                    {
                        // With system records shown, only invalid system records are skipped; with
                        // them hidden, every system record is skipped.
                        if (SettingsHelper<ViewOptions>.Current.Display.ShowSystemRecordsWhenDownloading)
                        {
                            if (_instrumentProperties.IsRecordSystem(pqData) && !_instrumentProperties.IsRecordSystemValid(pqData))
                            {
                                continue;
                            }
                        }
                        else
                        {
                            if (_instrumentProperties.IsRecordSystem(pqData))
                            {
                                continue;
                            }
                        }

                        // The display entry number is stored on the record itself and also given
                        // to the bar. AddEntryToDownloadList later sends it back as EntryNumber.
                        pqData.Properties.DownloadedAsEntryNo = _instrumentProperties.GetDisplayRecordEntryNumber(pqData);
                        var renderer = new RecordInfoRendererFactory().Create(_instrumentProperties.PQInstrumentDefinition.Family, pqData);
                        var singleProgressBar = new DownloadProgressBar(pqData, pqData.Properties.DownloadedAsEntryNo, ListOfSites, renderer);
                        singleProgressBar.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                        AttachBarHandlers(singleProgressBar);
                        _recordEntryDownloadBars.Add(singleProgressBar);
                        flowLayoutPanel.Controls.Add(singleProgressBar);
                    }

                    // These are static names, so setting them here affects every PQSite and
                    // PQSubSite.
                    PQSite.UnknownSiteName = Localization.SiteUnknown;
                    PQSubSite.UnknownSubSiteName = Localization.SubSiteUnknown;
                    flowLayoutPanel.ResumeLayout();
                    flowLayoutPanel.Refresh();
                    chkSelectAll.Visible = true;
                    // The pager is shown only when the unfiltered total exceeds one page. Example:
                    // 30 records at 25 per page shows it, and 25 records hides it.
                    instrumentInterfaceFooterControl1.bindingNavigator1.Visible = _allElements.Length > instrumentInterfaceFooterControl1.RecordsPerPage;
                    instrumentInterfaceFooterControl1.gbFilters.Visible = true;
                    instrumentInterfaceFooterControl1.gbRecPerPage.Visible = true;
                    // Erasing is offered only for Pql3 instruments.
                    if (_instrumentProperties.PQInstrumentDefinition.Family == Family.Pql3)
                    {
                        btnErase.Visible = true;
                    }

                    btnDownload.Visible = true;
                    flowLayoutPanel.Focus();
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            //start download automatically
            if (_instrumentProperties.PQInstrumentDefinition.Family == Family.Pql4 && _recordEntryDownloadBars != null && _recordEntryDownloadBars.Count > 0)
            {
                SelectAll();
                btnDownload_Click(this, EventArgs.Empty);
            }
        }

        private void myInstrumentDataProvider_RecordsDownloaded(object sender, PQDataEventArgs e)
        {
            if (flowLayoutPanel.InvokeRequired)
            {
                flowLayoutPanel.BeginInvoke(new EventHandler<PQDataEventArgs>(myInstrumentDataProvider_RecordsDownloaded),
                    sender, e);
                return;
            }

            Log.DebugWriteLine(this, "Records downloaded");
            // Stop disposes the provider and sets it to null first, so OnRecordsDownloaded skips
            // its own provider close after closing the form.
            Stop();
            try
            {
                OnRecordsDownloaded(this, e);
            }
            catch (Exception ex)
            {
                Log.WriteException(this, "OnRecordsDownloaded", ex);
                // Errors from event subscribers are shown to the user with their stack trace and
                // are not rethrown.
                MessageBox.Show(ex.Message + " " + ex.StackTrace, "Error while downloading");
            }
        }

        private void myInstrumentDataProvider_ParserError(object sender, ParsingErrorEventArgs e)
        {
            if (flowLayoutPanel.InvokeRequired)
            {
                flowLayoutPanel.BeginInvoke(new EventHandler<ParsingErrorEventArgs>(myInstrumentDataProvider_ParserError),
                    sender, e);

                return;
            }

            // Uses the same bar-choice rules as MyInstrumentDataProviderRecordErasedError, but
            // passes through the parser's own error type, state and extra info.
            var errorTitle = Localization.GetString("DownloadParserFailed");
            DownloadProgressBar progressBarForErrorDisplay = null;
            if (_recordEntryDownloadBars != null)
            {
                if (_instrumentProperties == null)
                {
                    _instrumentProperties = InstrumentProperties.Default;
                }

                if (_currentDownloadBarIndex < _recordEntryDownloadBars.Count)
                {
                    progressBarForErrorDisplay = _recordEntryDownloadBars[_currentDownloadBarIndex];
                }
                else
                {
                    progressBarForErrorDisplay = new DownloadProgressBar();
                    AddToLayout(progressBarForErrorDisplay);
                }
            }
            else if (_downloadProgressBar != null)
            {
                progressBarForErrorDisplay = _downloadProgressBar;
                Stop();
            }

            if (progressBarForErrorDisplay != null)
            {
                ShowParsingErrorInfo(progressBarForErrorDisplay, errorTitle, e.ActualErrorType, e.ActualParserState, e.AdditionalInfo);
                return;
            }

            Stop();
        }

        private void myInstrumentDataProvider_ProgressChanged(object sender, ProviderProgressUpdatedEventArgs e)
        {
            if (flowLayoutPanel.InvokeRequired)
            {
                flowLayoutPanel.BeginInvoke(new EventHandler<ProviderProgressUpdatedEventArgs>(myInstrumentDataProvider_ProgressChanged),
                    sender, e);

                return;
            }

            // Record-phase events update the per-record bars. Other events, except those from the
            // list phase, update the single _downloadProgressBar.
            if (e.ProviderState == ProviderState.RecordsDownloadInProgress || e.ProviderState == ProviderState.GetRecordFailed)
            {
                // Entry numbers not in the map fall back to the first bar. Example: if entries 7
                // and 12 were selected, the map is {7:0, 12:1}, and an event for 12 updates the
                // second bar.
                if (!_recordIndexes.TryGetValue(e.RecordEntryNo, out _currentDownloadBarIndex))
                {
                    _currentDownloadBarIndex = 0;
                }

                // Guards against an index past the end of a list that has since shrunk.
                if (_currentDownloadBarIndex < _recordEntryDownloadBars.Count)
                {
                    if (e.ProviderState == ProviderState.GetRecordFailed)
                    {
                        // A failed record is marked and its step info hidden. The return stops any
                        // progress update for that bar.
                        _recordEntryDownloadBars[_currentDownloadBarIndex].UpdateProgressBarType(ProgressBarType.FailedToGetRecord);
                        _recordEntryDownloadBars[_currentDownloadBarIndex].HideStepInfo();
                        return;
                    }

                    if (flowLayoutPanel.Contains(_recordEntryDownloadBars[_currentDownloadBarIndex]))
                    {
                        // Step info is shown while a conversion step is reported. Otherwise the
                        // bar goes back to the plain retrieving state.
                        if (e.StepInfo != ConvertStepInfo.NA)
                        {
                            _recordEntryDownloadBars[_currentDownloadBarIndex].ShowStepInfo(StepInfo.GetStepInfo(e.StepInfo));
                        }
                        else
                        {
                            _recordEntryDownloadBars[_currentDownloadBarIndex].HideStepInfo();
                            _recordEntryDownloadBars[_currentDownloadBarIndex].UpdateProgressBarType(ProgressBarType.RetrievingRecord);
                        }

                        _recordEntryDownloadBars[_currentDownloadBarIndex].UpdateProgress(new ProgressData(e.Progress, e.TotalBytesToDownload, e.ActualBytesDownloaded));
                        // Only an update with progress below 0.01 scrolls the bar into view, so
                        // the panel follows each record as it starts without jumping on every
                        // tick.
                        if (e.Progress < 0.01)
                        {
                            flowLayoutPanel.ScrollControlIntoView(_recordEntryDownloadBars[_currentDownloadBarIndex]);
                        }
                    }
                }
            }
            else if (e.ProviderState != ProviderState.RecordListDownloadInProgress)
            {
                if (flowLayoutPanel.Contains(_downloadProgressBar))
                {
                    _downloadProgressBar.UpdateProgress(new ProgressData(e.Progress, e.TotalBytesToDownload, e.ActualBytesDownloaded));
                }
            }
        }

        /// <summary>
        /// anySelected is an OR and allSelected an AND over all bars. With no bars, anySelected
        /// ends false and allSelected ends true.
        /// </summary>
        private void CheckSelection()
        {
            _anySelected = false;
            _allSelected = true;
            foreach (var controlCheckBox in _recordEntryDownloadBars)
            {
                _anySelected |= controlCheckBox.Selected;
                _allSelected &= controlCheckBox.Selected;
            }
        }

        private void SelectAll()
        {
            foreach (var controlCheckBox in _recordEntryDownloadBars)
            {
                controlCheckBox.Selected = true;
            }

            // The flags are set directly rather than by calling CheckSelection, because every bar
            // was just given the same state.
            _anySelected = true;
            _allSelected = true;
        }

        private void DeselectAll()
        {
            foreach (var controlCheckBox in _recordEntryDownloadBars)
            {
                controlCheckBox.Selected = false;
            }

            _anySelected = false;
            _allSelected = false;
        }

        private void singleEntryInfo_SelectionChanged(object sender, EventArgs e)
        {
            // Erase and Download follow the same rule, enabled when any bar is selected. The
            // select-all box shows checked, indeterminate or unchecked.
            CheckSelection();
            btnDownload.Enabled = _anySelected;
            btnErase.Enabled = _anySelected;
            if (_allSelected)
            {
                chkSelectAll.CheckState = CheckState.Checked;
            }
            else if (_anySelected)
            {
                chkSelectAll.CheckState = CheckState.Indeterminate;
            }
            else
            {
                chkSelectAll.CheckState = CheckState.Unchecked;
            }
        }

        private void Download_FormClosing(object sender, FormClosingEventArgs e)
        {
            Log.DebugWriteLine(this, "Closing, reason: {0}", e.CloseReason.ToString());
            // ShouldStop is static, so this sets it for the provider type as a whole.
            // WaitAndDispose waits while it stays -1.
            InstrumentDataProvider.ShouldStop = -1;
            _cnt = 0;
            // The wait form has to exist before WaitAndDispose, which closes it.
            ShowWaitForm();
            // Blocks the UI thread for up to about 20 seconds while a records download is still
            // running, then disposes this form.
            WaitAndDispose(sender, e);
            if (_myInstrumentDataProvider != null)
            {
                // Any partial data still held by the provider is handed on as a normal download
                // result.
                var recData = _myInstrumentDataProvider.GetPartialData();
                if (recData != null)
                {
                    OnRecordsDownloaded(this, new PQDataEventArgs(recData));
                }

                Stop();
            }
        }

        /// <summary>
        /// Raised on the UI thread once an instrument's definition is known.
        /// </summary>
        public event EventHandler<PQInstrumentEventArgs> InstrumentDetected;

        [DebuggerStepThrough]
        protected virtual void OnInstrumentDetected(PQInstrumentEventArgs e)
        {
            InstrumentDetected?.Invoke(this, e);
        }

        /// <summary>
        /// Raised once with the downloaded data; the form closes right after.
        /// </summary>
        public event EventHandler<PQDataEventArgs> RecordsDownloaded;

        protected virtual void OnRecordsDownloaded(object sender, PQDataEventArgs e)
        {
            // Subscribers always see this form as the sender. The form is then closed, and any
            // remaining provider is closed and dropped.
            RecordsDownloaded?.Invoke(this, e);
            Close();
            if (_myInstrumentDataProvider != null)
            {
                _myInstrumentDataProvider.Close();
                _myInstrumentDataProvider = null;
            }
        }

        private void btnRetry_Click(object sender, EventArgs e)
        {
            // Hidden at once and repainted, so the button cannot be clicked again while detection
            // runs.
            btnRetry.Visible = false;
            Refresh();
            if (_myInstrumentDataProvider == null)
            {
                // Stop disposed the provider, so the instrument is detected again for a new one.
                var detection = MDIParentForm.DetectInstrument(this);
                // When detection fails, Retry is shown again so the user can try once more.
                if (detection == null)
                {
                    btnRetry.Visible = true;
                    return;
                }

                _myInstrumentDataProvider = detection.MyInstrumentDataProvider;
                _instrumentProperties = detection.InstrumentProperties;
                // Only the detection wrapper is disposed. The provider and properties taken from
                // it stay in use.
                detection.Dispose();
            }

            // Start reattaches handlers and runs the detection flow again with the stored
            // properties.
            Start();
            Log.DebugWriteLine(this, "retry click");
        }

        private void Download_KeyDown(object sender, KeyEventArgs e)
        {
            // Wired to the form and to several buttons, so Escape closes the form whichever of
            // them has focus.
            if (e.KeyCode == Keys.Escape)
            {
                Log.DebugWriteLine(this, "Esc button pressed");
                Close();
            }
        }

        private void chkSelectAll_Click(object sender, EventArgs e)
        {
            // AutoCheck is off, so this code alone sets the box. When everything is selected it
            // clears all; otherwise, including the indeterminate state, it selects all.
            CheckSelection();
            if (_allSelected)
            {
                DeselectAll();
                chkSelectAll.CheckState = CheckState.Unchecked;
                btnDownload.Enabled = false;
            }
            else
            {
                SelectAll();
                chkSelectAll.CheckState = CheckState.Checked;
                btnDownload.Enabled = true;
            }
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty bar list returns before any control is hidden, so the form stays
                // usable.
                if (_recordEntryDownloadBars.Count == 0)
                {
                    return;
                }

                btnDownload.Enabled = false;
                btnRetry.Visible = false;
                chkSelectAll.Visible = false;
                instrumentInterfaceFooterControl1.bindingNavigator1.Visible = false;
                instrumentInterfaceFooterControl1.gbFilters.Visible = false;
                instrumentInterfaceFooterControl1.gbRecPerPage.Visible = false;

                Log.DebugWriteLine(this, "download click begin");
                flowLayoutPanel.SuspendLayout();
                //findout what to download
                //remove others from flowLayoutPanel
                var recordsToDownload = new List<IRecordEntryInfo>();

                var progressBarsToRemove = new List<DownloadProgressBar>();
                _recordIndexes = new Dictionary<int, int>();
                foreach (var singleProgressBar in _recordEntryDownloadBars)
                {
                    if (singleProgressBar.Selected)
                    {
                        // Selected bars switch to waiting mode and their range pickers are hidden,
                        // because the range is read once, right here.
                        singleProgressBar.ShowProgressBar(ProgressBarType.WaitingForDownload, singleProgressBar.Title, 100);
                        AddEntryToDownloadList(recordsToDownload, singleProgressBar);
                        singleProgressBar.ucRange1.Visible = false;
                        singleProgressBar.lblSelectRange.Visible = false;
                    }
                    else
                    {
                        progressBarsToRemove.Add(singleProgressBar);
                    }
                }

                //remove progress bars that are not marked for download
                foreach (var progressBar in progressBarsToRemove)
                {
                    // Unselected bars are disposed and removed from both the list and the panel,
                    // so list indexes match what is left on screen.
                    progressBar.Dispose();
                    _recordEntryDownloadBars.Remove(progressBar);
                    flowLayoutPanel.Controls.Remove(progressBar);
                }

                // Generate mapping dictionary for redesigned datarecord layout
                for (int i = 0; i < _recordEntryDownloadBars.Count; i++)
                {
                    // If two bars share an entry number the first one wins, and ContainsKey keeps
                    // Add from throwing on the duplicate.
                    if (!_recordIndexes.ContainsKey(_recordEntryDownloadBars[i].EntryNumber))
                    {
                        _recordIndexes.Add(_recordEntryDownloadBars[i].EntryNumber, i);
                    }
                }

                _currentDownloadBarIndex = 0;
                flowLayoutPanel.ResumeLayout();
                flowLayoutPanel.Refresh();
                Log.DebugWriteLine(this, "download click end");
                // The request list is in bar order. Progress comes back through ProgressChanged
                // and completion through RecordsDownloaded.
                _myInstrumentDataProvider.StartRecordsDownload(recordsToDownload, false);
            }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
                // Any failure while building the request is shown on _downloadProgressBar and
                // stops the provider.
                ShowParsingErrorInfo(_downloadProgressBar, Localization.GetString("DownloadParserFailed"), ParsingErrorEventArgs.ErrorType.None, "", ex.Message);
                Stop();
            }
        }

        private void AddEntryToDownloadList(ICollection<IRecordEntryInfo> recordsToDownload, DownloadProgressBar s)
        {
            // First and last record stay 0 unless the bar's range control has a range set.
            int firstRecord = 0;
            int lastRecord = 0;
            if (s.ucRange1.IsRangeSet == true)
            {
                firstRecord = s.ucRange1.FirstRecord;
                lastRecord = s.ucRange1.LastRecord;
            }

            // A site index outside ListOfSites, such as -1, sends the entry with no site. A valid
            // index whose site has no node or an undefined type sends this form's GUID with an
            // Undefined type.
            if (s.SelectedSiteIndex >= 0 && s.SelectedSiteIndex < ListOfSites.Count)
            {
                ISiteNodeInfo siteInfo = ListOfSites[s.SelectedSiteIndex];
                if (siteInfo.SiteNode != null && siteInfo.SiteType != PQType.Undefined)
                {
                    var siteId = ((IPQSimpleProperties)siteInfo.SiteNode.ActualData).ID;
                    recordsToDownload.Add(new RecordEntryInfo(s.EntryNumber, s.FileName, s.FileSize, siteId, siteInfo.SiteType, firstRecord, lastRecord));
                }
                else
                {
                    //add fake site. later gets updated upon receiving of the data
                    recordsToDownload.Add(new RecordEntryInfo(s.EntryNumber, s.FileName, s.FileSize, _currentGuid, PQType.Undefined, firstRecord, lastRecord));
                }
            }
            else
            {
                recordsToDownload.Add(new RecordEntryInfo(s.EntryNumber, s.FileName, s.FileSize, firstRecord, lastRecord));
            }
        }

        /// <summary>
        /// Must be set before the record list arrives: the bars take it in their constructor, and
        /// AddEntryToDownloadList reads its Count.
        /// </summary>
        public List<ISiteNodeInfo> ListOfSites { get; set; }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ShowWaitForm()
        {
            // Topmost, centred and without Cancel, so the user cannot dismiss it during the
            // shutdown wait.
            _am = new AsyncLoadingMessage()
            {
                Text = Localization.GetString("Warning"),
                WarningText = Localization.GetString("WaitForClose"),
                StartPosition = FormStartPosition.CenterScreen,
                TopMost = true
            };
            _am.DisableCancel();
            _am.Show();
        }

        private void WaitAndDispose(object sender, EventArgs e)
        {
            if (_myInstrumentDataProvider != null)
            {
                // Waits only while records are downloading, ShouldStop is still -1 and fewer than
                // 200 waits have run. Example: 200 waits of 100 ms give about 20 seconds in total.
                if (_myInstrumentDataProvider.State == ProviderState.RecordsDownloadInProgress &&
                    InstrumentDataProvider.ShouldStop == -1 && _cnt < 200)
                {
                    // The event is never set, so WaitOne simply returns after 100 ms. Each pass
                    // recurses, adding up to 200 stack frames.
                    var mre = new ManualResetEvent(false);
                    mre.WaitOne(100);
                    _cnt++;
                    WaitAndDispose(sender, e);
                    return;
                }

                // A provider that is not yet closed is asked to stop its parser before the form is
                // disposed.
                if (_myInstrumentDataProvider.State != ProviderState.Closed)
                {
                    _myInstrumentDataProvider.RequestParserStop();
                }
            }

            // Relies on ShowWaitForm having created _am.
            _am.Close();
            DetachHandlers();
            Dispose();
        }

        private void Download_MouseWheel(object sender, MouseEventArgs e)
        {
            // The delta is scaled to lines. Example: one notch down is -120, and with 3 scroll
            // lines that gives -3.
            int wheelDelta = e.Delta * SystemInformation.MouseWheelScrollLines / 120;
            int scrollToPos = flowLayoutPanel.VerticalScroll.Value + wheelDelta;
            // Scroll targets outside the scrollbar range are clamped to its minimum or maximum.
            if (scrollToPos < flowLayoutPanel.VerticalScroll.Minimum)
            {
                flowLayoutPanel.VerticalScroll.Value = flowLayoutPanel.VerticalScroll.Minimum;
            }
            else if (scrollToPos > flowLayoutPanel.VerticalScroll.Maximum)
            {
                flowLayoutPanel.VerticalScroll.Value = flowLayoutPanel.VerticalScroll.Maximum;
            }

            flowLayoutPanel.Focus();
        }

        // ReSharper disable once InconsistentNaming
        private void btnErase_Click(object sender, EventArgs e)
        {
            // The confirmation defaults to Cancel, so pressing Enter does not erase anything.
            var result = MessageBox.Show(Resources.DeleteRecordsText, Resources.DeleteRecordsWarning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            if (result != DialogResult.OK)
            {
                return;
            }

            try
            {
                if (_recordEntryDownloadBars.Count == 0)
                {
                    return;
                }

                btnDownload.Enabled = false;
                btnRetry.Visible = false;
                chkSelectAll.Visible = false;
                instrumentInterfaceFooterControl1.bindingNavigator1.Visible = false;
                instrumentInterfaceFooterControl1.gbFilters.Visible = false;
                instrumentInterfaceFooterControl1.gbRecPerPage.Visible = false;

                Log.DebugWriteLine(this, "erase click begin");
                flowLayoutPanel.SuspendLayout();
                //findout what to delete
                //remove others from flowLayoutPanel
                var recordsToDownload = new List<IRecordEntryInfo>();

                var progressBarsToRemove = new List<DownloadProgressBar>();
                _recordIndexes = new Dictionary<int, int>();
                foreach (var singleProgressBar in _recordEntryDownloadBars)
                {
                    // Names containing "REC.REC" are never erased, even when selected. Their bars
                    // are removed along with the unselected ones.
                    if (singleProgressBar.Selected && !singleProgressBar.FileName.Contains("REC.REC"))
                    {
                        singleProgressBar.ShowProgressBar(ProgressBarType.WaitingForErase, singleProgressBar.Title, 100);
                        AddEntryToDownloadList(recordsToDownload, singleProgressBar);
                        singleProgressBar.ucRange1.Visible = false;
                        singleProgressBar.lblSelectRange.Visible = false;
                    }
                    else
                    {
                        progressBarsToRemove.Add(singleProgressBar);
                    }
                }

                //remove progress bars that are not marked for deletion
                foreach (var progressBar in progressBarsToRemove)
                {
                    progressBar.Dispose();
                    _recordEntryDownloadBars.Remove(progressBar);
                    flowLayoutPanel.Controls.Remove(progressBar);
                }

                // Generate mapping dictionary for redesigned datarecord layout
                for (int i = 0; i < _recordEntryDownloadBars.Count; i++)
                {
                    if (!_recordIndexes.ContainsKey(_recordEntryDownloadBars[i].EntryNumber))
                    {
                        _recordIndexes.Add(_recordEntryDownloadBars[i].EntryNumber, i);
                    }
                }

                _currentDownloadBarIndex = 0;
                flowLayoutPanel.ResumeLayout();
                flowLayoutPanel.Refresh();
                Log.DebugWriteLine(this, "download click end");
                // The delete starts only when at least one record is left to erase. Results arrive
                // through RecordErased, RecordErasedError and RecordsEraseFinish.
                if (recordsToDownload.Any())
                {
                    _myInstrumentDataProvider.StartRecordsDelete(recordsToDownload);
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
                ShowParsingErrorInfo(_downloadProgressBar, Localization.GetString("DownloadParserFailed"), ParsingErrorEventArgs.ErrorType.None, "", ex.Message);
                Stop();
            }
        }

        protected override void Dispose(bool disposing)
        {
            Log.DestructorStarted(this);
            if (disposing)
            {
                // Bars are collected first and then removed and disposed, so the panel's Controls
                // collection is not changed while it is being enumerated.
                var list = new List<DownloadProgressBar>();
                foreach (Control ctrl in flowLayoutPanel.Controls)
                {
                    if (ctrl is DownloadProgressBar)
                    {
                        list.Add(ctrl as DownloadProgressBar);
                    }
                }

                foreach (var ctrl in list)
                {
                    flowLayoutPanel.Controls.Remove(ctrl);
                    ctrl.Dispose();
                }

                components?.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Resources supply positions and texts. Escape handling is wired to
        /// several controls, and the select-all box is tri-state with AutoCheck off, so only
        /// chkSelectAll_Click changes it.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(InstrumentInterfaceForm));
            btnRetry = new Button();
            btnCancel = new Button();
            chkSelectAll = new CheckBox();
            btnDownload = new Button();
            pictureBox1 = new PictureBox();
            label1 = new Label();
            label2 = new Label();
            btnErase = new Button();
            instrumentInterfaceFooterControl1 = new Elsalix.PowerView.Analyzer.WindowsForms.InstrumentInterfaceFooterControl();
            flowLayoutPanel = new WindowsForms.BufferedFlowLayoutPanel();
            ((ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            // 
            // btnRetry
            // 
            resources.ApplyResources(btnRetry, "btnRetry");
            btnRetry.Name = "btnRetry";
            btnRetry.UseVisualStyleBackColor = true;
            btnRetry.Click += btnRetry_Click;
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            btnCancel.KeyDown += Download_KeyDown;
            // 
            // chkSelectAll
            // 
            resources.ApplyResources(chkSelectAll, "chkSelectAll");
            chkSelectAll.AutoCheck = false;
            chkSelectAll.Name = "chkSelectAll";
            chkSelectAll.ThreeState = true;
            chkSelectAll.UseVisualStyleBackColor = true;
            chkSelectAll.Click += chkSelectAll_Click;
            chkSelectAll.KeyDown += Download_KeyDown;
            // 
            // btnDownload
            // 
            resources.ApplyResources(btnDownload, "btnDownload");
            btnDownload.Image = Resources.WelcomeDownload;
            btnDownload.Name = "btnDownload";
            btnDownload.UseVisualStyleBackColor = true;
            btnDownload.Click += btnDownload_Click;
            btnDownload.KeyDown += Download_KeyDown;
            // 
            // pictureBox1
            // 
            pictureBox1.Image = Resources.WelcomeDownload;
            resources.ApplyResources(pictureBox1, "pictureBox1");
            pictureBox1.Name = "pictureBox1";
            pictureBox1.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // btnErase
            // 
            resources.ApplyResources(btnErase, "btnErase");
            btnErase.Image = Resources.eraser_32;
            btnErase.Name = "btnErase";
            btnErase.UseVisualStyleBackColor = true;
            btnErase.Click += btnErase_Click;
            // 
            // instrumentInterfaceFooterControl1
            // 
            resources.ApplyResources(instrumentInterfaceFooterControl1, "instrumentInterfaceFooterControl1");
            instrumentInterfaceFooterControl1.Name = "instrumentInterfaceFooterControl1";
            // 
            // flowLayoutPanel
            // 
            resources.ApplyResources(flowLayoutPanel, "flowLayoutPanel");
            flowLayoutPanel.BorderStyle = BorderStyle.FixedSingle;
            flowLayoutPanel.ForeColor = SystemColors.ControlDarkDark;
            flowLayoutPanel.Name = "flowLayoutPanel";
            // 
            // InstrumentInterfaceForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(btnErase);
            Controls.Add(instrumentInterfaceFooterControl1);
            Controls.Add(label1);
            Controls.Add(pictureBox1);
            Controls.Add(btnDownload);
            Controls.Add(chkSelectAll);
            Controls.Add(flowLayoutPanel);
            Controls.Add(btnRetry);
            Controls.Add(btnCancel);
            Controls.Add(label2);
            DoubleBuffered = true;
            Name = "InstrumentInterfaceForm";
            FormClosing += Download_FormClosing;
            KeyDown += Download_KeyDown;
            ((ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        private IContainer components;
        private Button btnRetry;
        private Button btnCancel;
        private BufferedFlowLayoutPanel flowLayoutPanel;
        private CheckBox chkSelectAll;
        private Button btnDownload;
        private PictureBox pictureBox1;
        private Label label1;
        private Label label2;
        /// <summary>
        /// Public, so callers can reach the footer's filter checkboxes, pager and page size.
        /// </summary>
        public InstrumentInterfaceFooterControl instrumentInterfaceFooterControl1;
        private Button btnErase;
    }
}
