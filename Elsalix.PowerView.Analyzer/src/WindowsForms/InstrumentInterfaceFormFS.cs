/*
 * Windows Forms dialog that treats a folder on disk as an instrument file system, lists the
 * records found there, lets the user filter, page and select them, and downloads the selected ones
 * through an InstrumentDataProvider. Start creates a fresh provider and attaches its event
 * handlers, then GetInstrumentModel adds a status bar and calls InitFakeFileSystem. The
 * InstrumentDetected handler stores the instrument properties and requests the record list. The
 * RecordListDownloaded handler keeps the full list, filters it with Predicate, cuts out the
 * current page and builds one DownloadProgressBar per shown entry. btnDownload_Click maps entry
 * numbers to bar positions and starts the download, and the ProgressChanged, ParserError and
 * RecordsDownloaded handlers update those bars, resume pending records or close the form. Provider
 * events may arrive off the UI thread, so each provider handler re-posts itself with BeginInvoke
 * before it touches any control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Elsalix.PowerView.Analyzer.WindowsForms;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.Instrument.Instruments;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using System.Linq;
using System.Threading;
using Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser;
using Elsalix.PowerView.V3.Common.Base;
using Elsalix.PowerView.V3.Common.Extensions;

using Elsalix.PowerView.Analyzer.Properties;

namespace Elsalix.PowerView.Analyzer.WindowsForms
{
    /// <summary>
    /// The selection flags, the list of per-record bars, the current bar index and the entry-number
    /// map are shared by the selection handlers, the download button and the provider handlers, so
    /// changing how one of them is filled affects the others.
    /// </summary>
    public class InstrumentInterfaceFormFS : PowerViewBaseForm
    {
        /// <summary>
        /// Replaced on every Start through InitDataProvider. AttachHandlers subscribes to this
        /// instance, and DetachHandlers unsubscribes from it when the form closes.
        /// </summary>
        private InstrumentDataProvider _myInstrumentDataProvider;
        /// <summary>
        /// The single status bar used before any per-record bars exist: first the detecting bar,
        /// then the record-list bar created in GetRecordList. Errors go here while
        /// _recordEntryDownloadBars is null.
        /// </summary>
        private DownloadProgressBar _downloadProgressBar;
        /// <summary>
        /// Folder passed to InitFakeFileSystem. When it is empty, GetInstrumentModel falls back to
        /// DefaultRecordsFolder from the settings.
        /// </summary>
        private string _selectedFolderLocation = String.Empty;

        /// <summary>
        /// Entries on the current page only, after filtering and paging in the RecordListDownloaded
        /// handler.
        /// </summary>
        private Elsalix.PowerView.PQ.IntermediateData[] _pqRecordEntries;
        private Elsalix.PowerView.Instrument.InstrumentProperties _instrumentProperties;
        /// <summary>
        /// Per-record bars in display order. Stays null until the first record list is built or
        /// AddMultipleBars is called. _recordIndexes and _currentDownloadBarIndex hold positions in
        /// this list.
        /// </summary>
        private List<DownloadProgressBar> _recordEntryDownloadBars;
        /// <summary>
        /// Position in _recordEntryDownloadBars of the bar that receives progress, set from
        /// _recordIndexes in the ProgressChanged handler and read by the ParserError handler and
        /// GetCurrentProgressBar.
        /// </summary>
        private int _currentDownloadBarIndex;
        private bool _initSuccess;
        /// <summary>
        /// Extended firmware version of the detected instrument, passed to the localized parser
        /// error text.
        /// </summary>
        private string _detectedInstrumentFw = "";
        /// <summary>
        /// _anySelected and _allSelected are recomputed together by CheckSelection and forced by
        /// SelectAll and DeselectAll.
        /// </summary>
        private bool _anySelected = false;
        /// <summary>
        /// Set in FormClosing. After that, InitDataProvider calls Stop instead of creating a new
        /// provider.
        /// </summary>
        private bool _closing;
        /// <summary>
        /// Maps a bar's EntryNumber to its position in _recordEntryDownloadBars. btnDownload_Click
        /// rebuilds it after unselected bars are removed, so the positions match the trimmed list.
        /// </summary>
        private Dictionary<int, int> _recordIndexes = new Dictionary<int, int>();
        private bool _allSelected = true;
        /// <summary>
        /// One identifier per form instance, sent as the entry ID when a record's chosen site has
        /// no node or an undefined type.
        /// </summary>
        private readonly string _currentGuid = Guid.NewGuid().ToString();
        /// <summary>
        /// Forcing PQ instrument to show only PQ++ records list
        /// </summary>
        public bool ForcePQPlusPlus = false;

        

        public InstrumentInterfaceFormFS()
        {
            Font = SystemFonts.MessageBoxFont;
            // InitializeComponent later sets AutoScaleMode to Dpi, which replaces this value.
            AutoScaleMode = AutoScaleMode.None;
            Log.ConstructorStarted(this);
            InitializeComponent();
            label1.Font = new System.Drawing.Font(SystemFonts.MessageBoxFont.FontFamily, 14, FontStyle.Regular);
            label2.Font = SystemFonts.MessageBoxFont;
            // label1 has just been enlarged to 14 points, so label2 is moved to sit directly below
            // its new bottom edge.
            label2.Top = label1.Bottom;

            // Wheel scrolling over the form is redirected to the record panel by
            // Download_MouseWheel.
            this.MouseWheel += new MouseEventHandler(Download_MouseWheel);

            Controller = new ExternalControl(this);

            // The footer's filter check boxes are given chbShowTransient_CheckedChanged, which
            // re-runs Predicate over the full list and rebuilds the page.
            instrumentInterfaceFooterControl1.AttachHandlers(chbShowTransient_CheckedChanged);
    
            // The folder dialog opens at the folder saved in the settings, and
            // OnButtonDirectoryChanged writes the user's choice back there.
            this.folderBrowserDialog.SelectedPath = SettingsHelper<ViewOptions>.Current.Config.DefaultRecordsFolder; 
        }

        private void bsPages_PositionChanged(object sender, System.EventArgs e)
        {
            // A page change rebuilds the current page from the filtered list, leaving the pager's
            // data source and position as they are.
            if (_allElements == null)
                return;
            // The handler is called with a null sender and a list that is already filtered.
            // Because _allElements is set, it takes its rebuild branch and then skips Position ×
            // RecordsPerPage entries. For example, position 2 with 20 records per page shows
            // entries 40 to 59.
            var filteredEntries = _allElements.Where(intermediateData => Predicate(intermediateData)).ToArray();
            myInstrumentDataProvider_RecordListDownloaded(null, new RecordListDownloadedEventArgs(filteredEntries));
        }

        protected override CreateParams CreateParams
        {
            [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
            get
            {
                // Returns the base parameters unchanged.
                CreateParams cp = base.CreateParams;
                return cp;
            }
        }

        /// <summary>
        /// Each call starts the whole chain again: the panel is emptied, a new provider is created
        /// and instrument detection begins. If provider creation failed, nothing further happens
        /// and the refresh button keeps its current visibility.
        /// </summary>
        protected void Start()
        {
            flowLayoutPanel.Controls.Clear();
            InitDataProvider();

            if (_initSuccess)
            {
                Log.InitSuccess(this);
                btnRefresh.Visible = false;
                // The panel is cleared a second time just before AddFirstItem, so the detecting
                // bar becomes control 0. The rebuild branch of the RecordListDownloaded handler
                // relies on this.
                flowLayoutPanel.Controls.Clear();
                GetInstrumentModel();
                
                Log.WriteLine(this, "Get instrument model started");
            }
        }


        /// <summary>
        /// Only the buttons change: refresh is shown so the user can restart through
        /// btnRetry_Click, and download is hidden. The provider itself is not told to stop here.
        /// </summary>
        protected void Stop()
        {
            Log.DebugWriteLine(this, "Stopping");
            btnRefresh.Visible = true;
            btnDownload.Visible = false;
            
        }


        /// <summary>
        /// Subclasses can override this. This class always reports Default.
        /// </summary>
        protected virtual InternalDownloadMode DownloadMode
        {
            get { return InternalDownloadMode.Default; }
        }

        protected enum InternalDownloadMode
        {
            Default = 0,

            FullFlash = 1,
            TestSequence = 2
        }

        /// <summary>
        /// An exception while creating the provider is swallowed and leaves _initSuccess false, so
        /// Start then skips detection. Unit-prefix rescaling is switched on here and switched off
        /// again once an instrument is detected.
        /// </summary>
        private void InitDataProvider()
        {
            if (!_closing)
            {
                _initSuccess = false;
                try
                {
                    _myInstrumentDataProvider = new InstrumentDataProvider(SettingsHelper<ViewOptions>.Current.Debug.ShowLcdSimulatorInSettings);
                    _myInstrumentDataProvider.RescalePQDataUnitPrefixesOnDownload = true;
                    AttachHandlers();
                    _initSuccess = true;
                }
                catch (Exception) {}
            }
            else
            {
                Stop();
            }
        }

        #region Handle instrument communication events

        public void ShowSettings()
        {
            MDIParentForm.MainForm.ShowSettings();
        }


        /// <summary>
        /// Only these five provider events are wired. DetachHandlers must remove exactly the same
        /// set, so a new subscription has to be added in both places.
        /// </summary>
        private void AttachHandlers()
        {
            if (_myInstrumentDataProvider == null)
                return;
            _myInstrumentDataProvider.InstrumentDetected += myInstrumentDataProvider_InstrumentDetected;
            _myInstrumentDataProvider.RecordListDownloaded += myInstrumentDataProvider_RecordListDownloaded;
            _myInstrumentDataProvider.RecordsDownloaded += myInstrumentDataProvider_RecordsDownloaded;

            _myInstrumentDataProvider.ParserError += myInstrumentDataProvider_ParserError;

            _myInstrumentDataProvider.ProgressChanged += myInstrumentDataProvider_ProgressChanged;
        }

        private void DetachHandlers()
        {
            if (_myInstrumentDataProvider == null)
                return;
            _myInstrumentDataProvider.InstrumentDetected -= myInstrumentDataProvider_InstrumentDetected;
            _myInstrumentDataProvider.RecordListDownloaded -= myInstrumentDataProvider_RecordListDownloaded;
            _myInstrumentDataProvider.RecordsDownloaded -= myInstrumentDataProvider_RecordsDownloaded;

            _myInstrumentDataProvider.ParserError -= myInstrumentDataProvider_ParserError;

            _myInstrumentDataProvider.ProgressChanged -= myInstrumentDataProvider_ProgressChanged;
        }

        /// <summary>
        /// Raised when InstrumentDetected.
        /// </summary>
        [System.ComponentModel.Description("Raised when InstrumentDetected.")]
        public event EventHandler<PQInstrumentEventArgs> InstrumentDetected;

        [System.Diagnostics.DebuggerStepThrough()]
        protected virtual void OnInstrumentDetected(PQInstrumentEventArgs e)
        {
            // Copying the delegate to a local first means a subscriber removed on another thread
            // between the null check and the call cannot cause a null invocation.
            EventHandler<PQInstrumentEventArgs> InstrumentDetected = this.InstrumentDetected;
            if (InstrumentDetected != null)
            {
                InstrumentDetected(this, e);
            }
        }

        /// <summary>
        /// Every per-record bar needs these three handlers for selection tracking, double-click
        /// download and shared minimum size. Each detach path in the form calls DetachBarHandlers
        /// to undo them.
        /// </summary>
        private void AttachBarHandlers(DownloadProgressBar singleProgressBar)
        {
            singleProgressBar.SelectionChanged += singleEntryInfo_SelectionChanged;
            singleProgressBar.DoubleClick += singleEntryInfo_DoubleClick;
            singleProgressBar.MinimumSizeChanged += new EventHandler(singleProgressBar_MinimumSizeChanged);
        }

        private void DetachBarHandlers(DownloadProgressBar singleProgressBar)
        {
            singleProgressBar.SelectionChanged -= singleEntryInfo_SelectionChanged;
            singleProgressBar.DoubleClick -= singleEntryInfo_DoubleClick;
            // Removing a newly created delegate works because delegates compare equal when they
            // have the same target and method.
            singleProgressBar.MinimumSizeChanged -= new EventHandler(singleProgressBar_MinimumSizeChanged);
        }

        /// <summary>
        /// When any bar reports a new minimum size, that size is copied to every bar in the panel
        /// so all rows stay equally sized.
        /// </summary>
        private void singleProgressBar_MinimumSizeChanged(object sender, EventArgs e)
        {
            DownloadProgressBar bar = sender as DownloadProgressBar;

            if (bar!=null)
            {
                foreach (var entries in flowLayoutPanel.Controls)
                {
                    DownloadProgressBar entryBar = entries as DownloadProgressBar;
                    if (entryBar != null)
                    entryBar.MinimumSize = bar.MinimumSize;
                }

            }
        }

        /// <summary>
        /// Created once in the constructor and bound to this form instance.
        /// </summary>
        public ExternalControl Controller { get; private set; }
        /// <summary>
        /// Provides interface for additional control of download form.
        /// </summary>
        public class ExternalControl
        {
            /// <summary>
            /// ExternalControl works directly on the parent form's private panel and bar list, so
            /// callers outside the form can add, replace or clear rows.
            /// </summary>
            private readonly InstrumentInterfaceFormFS _parent;
            
            /// <summary>
            /// Initiate a new ExternalControl
            /// </summary>
            /// <param name="form">The form to be controlled</param>
            public ExternalControl(InstrumentInterfaceFormFS form)
            {
                _parent = form;
            }

            /// <summary>
            /// Add a new progress bar to the provider.
            /// </summary>
            /// <param name="bar">The progress bar to add.</param>
            public void AddProgressBar(DownloadProgressBar bar)
            {
                // The bar is added to the panel and wired, but not added to
                // _recordEntryDownloadBars, so the download button and the selection logic do not
                // see it. AddMultipleBars adds it to that list as well.
                _parent.AddToLayout(bar);
                _parent.AttachBarHandlers(bar);
            }

            /// <summary>
            /// Get progress bar at a specific index
            /// </summary>
            /// <param name="i">The progress bar index</param>
            /// <returns></returns>
            public DownloadProgressBar GetProgressBar(int i)
            {
                // Indexes the panel's Controls, not _recordEntryDownloadBars. The cast throws if
                // the control at that position is not a DownloadProgressBar, for example a plain
                // control added through AddToLayout.
                return (DownloadProgressBar) _parent.flowLayoutPanel.Controls[i];
            }

            /// <summary>
            /// Removes a specific progress bar from the provider.
            /// </summary>
            /// <param name="bar">the progress bar to be removed.</param>
            public void RemoveProgressBar(DownloadProgressBar bar)
            {
                _parent.RemoveFromLayout(bar);
            }

            /// <summary>
            /// Add multiple progress bars to the provider.
            /// </summary>
            /// <param name="bars">the collection of progress bars to be added.</param>
            public void AddMultipleBars(List<DownloadProgressBar> bars)
            {
                // Creates the list on first use so bars can be added before any record list has
                // been downloaded.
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

            /// <summary>
            /// Removes all progress bars from the provider.
            /// </summary>
            public void RemoveAll()
            {
                var flp = _parent.flowLayoutPanel;
                flp.SuspendLayout();

                // Bars are collected first because removing them while enumerating Controls would
                // change the collection during enumeration.
                var removeList = new List<DownloadProgressBar>();
                foreach (var progressBar in flp.Controls)
                {
                    var bar = progressBar as DownloadProgressBar;
                    if (bar != null)
                        removeList.Add(bar);
                }

                foreach (var toBeRemoved in removeList)
                {
                    flp.Controls.Remove(toBeRemoved);
                    _parent.DetachBarHandlers(toBeRemoved);
                    toBeRemoved.Dispose();
                }

                if (_parent._recordEntryDownloadBars != null)
                {
                    _parent._recordEntryDownloadBars.Clear();
                }
                    
                flp.ResumeLayout();
            }

            /// <summary>
            /// Prepares the form for data download
            /// </summary>
            public void PrepareForStartDownload()
            {
                // Shows the select-all box and enables the download button, the same state that
                // the RecordListDownloaded handler leaves after building a page.
                _parent.chkSelectAll.Visible = true;
                _parent.btnDownload.Visible = true;
                _parent.btnDownload.Enabled = true;
            }
        }

        protected void AddToLayout(Control controlToAdd)
        {
            flowLayoutPanel.SuspendLayout();
            // Left and right anchoring makes the row stretch across the panel's width.
            controlToAdd.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            flowLayoutPanel.Controls.Add(controlToAdd);
            flowLayoutPanel.ResumeLayout();
            flowLayoutPanel.Refresh();
        }

        protected void RemoveFromLayout(DownloadProgressBar progressBar)
        {
            flowLayoutPanel.SuspendLayout();
            RemoveIfExists(progressBar);
            DetachBarHandlers(progressBar);
            // The bar is disposed after removal, so a caller must not reuse it afterwards.
            progressBar.Dispose();
            flowLayoutPanel.ResumeLayout();
            flowLayoutPanel.Refresh();
        }

        private void ShowCommErrorInfo(DownloadProgressBar target, string errorMessage)
        {
            // Used when only a message is available; every detail field gets the localized
            // "unknown" text.
            target.ShowError(errorMessage, Localization.ErrorDetailsUnknown, Localization.ErrorDetailsUnknown, Localization.ErrorDetailsUnknown);
        }

        private void ShowCommErrorInfo(DownloadProgressBar target, string errorMessage, Exception ex)
        {
            target.ShowError(errorMessage, Localization.GetCommErrorInfo(ex));
        }

        private void ShowParsingErrorInfo(DownloadProgressBar target, string errorMessage, ParsingErrorEventArgs.ErrorType errorType, string parserState, string additionalInfo)
        {
            // The error type is turned into its enum name and combined with the detected firmware
            // version to look up the localized explanation.
            LocalizedErrorInfo errorDetails = Localization.GetParserErrorInfo(
                EnumHelper<ParsingErrorEventArgs.ErrorType>.ToString(errorType), additionalInfo, _detectedInstrumentFw);

            target.ShowError(errorMessage, errorDetails, parserState);

            if (errorType == ParsingErrorEventArgs.ErrorType.Instrument_Busy)
            {
                // For a busy instrument, a retry prompt is queued on the GUI thread instead of
                // being shown from inside the error handler.
                GuiThreadQueue.Add(AskUserToClickRetryIfInstrumentBusy, 1);
            }
        }

        private void AskUserToClickRetryIfInstrumentBusy()
        {
            // Cancel leaves the error shown. Retry restarts detection from scratch through
            // btnRetry_Click.
            if (MessageBox.Show(Localization.InstrumentBusyMessage,
                Localization.InstrumentBusyTitle, MessageBoxButtons.RetryCancel, MessageBoxIcon.Asterisk) == DialogResult.Cancel)
            {
                return;
            }

            btnRetry_Click(this, EventArgs.Empty);
        }

        #endregion

        private void AddFirstItem()
        {
            // This bar first shows detection. After detection, ShowDirectoryInfo turns it into the
            // folder header that stays as control 0.
            _downloadProgressBar = new DownloadProgressBar(ProgressBarType.Detecting, Localization.GetString("DownloadDetectingInstrument"), 0);

           // These directory hooks are attached only to this first bar. Its selection and
           // double-click events are not wired.
           _downloadProgressBar.DirectoryChanged += OnManualDirectoryChanged;
           _downloadProgressBar.btnChangeDir.Click += OnButtonDirectoryChanged;

            AddToLayout(_downloadProgressBar);
        }

        private void OnButtonDirectoryChanged(object sender, EventArgs e)
        {
            // Nothing changes if the dialog is cancelled.
            if (folderBrowserDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            _selectedFolderLocation = folderBrowserDialog.SelectedPath;
            SettingsHelper<ViewOptions>.Current.Config.DefaultRecordsFolder = _selectedFolderLocation;

            // Clearing _allElements makes the next record list count as a first load. Removing the
            // page handler stops it from being subscribed twice when that first-load branch adds
            // it again.
            _allElements = null;
            instrumentInterfaceFooterControl1.bsPages.PositionChanged -= new EventHandler(bsPages_PositionChanged);
            instrumentInterfaceFooterControl1.bindingNavigator1.Visible = false;
            instrumentInterfaceFooterControl1.gbFilters.Visible = false;
            instrumentInterfaceFooterControl1.gbRecPerPage.Visible = false;
            chkSelectAll.Visible = false;

            // The general, transient and waveform filters are turned back on for the new folder.
            // The snapshot filter keeps its current state.
            instrumentInterfaceFooterControl1.chbShowGeneral.Checked = true;
            instrumentInterfaceFooterControl1.chbShowTransient.Checked = true;
            instrumentInterfaceFooterControl1.chbShowWaweform.Checked = true;

            Start();
        }

        private void OnManualDirectoryChanged(object sender, EventArgs e)
        {
            // Only a DevExpress TextEdit sender is handled, and its text is taken as the new
            // folder without further checks.
            var textEdit = sender as DevExpress.XtraEditors.TextEdit;
            if (textEdit == null) return;

            string dir = textEdit.Text;
            _selectedFolderLocation = dir;
            SettingsHelper<ViewOptions>.Current.Config.DefaultRecordsFolder = dir;

            // Same reset as the button path, but the footer groups and filters are left unchanged.
            _allElements = null;
            instrumentInterfaceFooterControl1.bsPages.PositionChanged -= new EventHandler(bsPages_PositionChanged);
            Start();
        }

        private void GetInstrumentModel()
        {
            AddFirstItem();

            // An explicitly chosen folder wins. Otherwise the saved default folder is used.
            if (String.IsNullOrEmpty(_selectedFolderLocation))
                _selectedFolderLocation = SettingsHelper<ViewOptions>.Current.Config.DefaultRecordsFolder;

            string scratchFolder = SettingsHelper<ViewOptions>.Current.Debug.ScratchFolderPath;
            // An empty scratch-folder setting falls back to the system temp path.
            if (scratchFolder == "") scratchFolder = System.IO.Path.GetTempPath();

            // Detection continues asynchronously. The result arrives through the
            // InstrumentDetected handler, and a failure arrives through the ParserError handler.
            _myInstrumentDataProvider.InitFakeFileSystem(_selectedFolderLocation, SettingsHelper<ViewOptions>.Current.Display.DirRecursiveDepth, scratchFolder);
        }

        private void GetRecordList()
        {
            // This replaces the field's reference only. The detecting bar stays in the panel as
            // control 0, and this new bar is removed again once the list arrives.
            _downloadProgressBar = new DownloadProgressBar(ProgressBarType.RetrievingRecordList, Localization.GetString("DownloadRetrievingRecordList"), 0);

            AttachBarHandlers(_downloadProgressBar);
            AddToLayout(_downloadProgressBar);
            _myInstrumentDataProvider.StartRecordListDownload();
        }

        private void RemoveIfExists(Control control)
        {
            // Removal failures are logged and not rethrown, so cleanup can continue.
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

        // DownloadProgressBars
        private void singleEntryInfo_DoubleClick(object sender, EventArgs e)
        {
            // A double click downloads only when something is selected and the button is enabled,
            // matching what a click on the download button would allow.
            if (_anySelected && btnDownload.Enabled)
            {
                btnDownload_Click(this, e);
            }
        }

        void myInstrumentDataProvider_InstrumentDetected(object sender, InstrumentDetectedEventArgs e)
        {
            // Provider events may come from a worker thread, so the call is re-posted to the UI
            // thread with the same arguments and the current invocation returns.
            if (flowLayoutPanel.InvokeRequired)
            {
                flowLayoutPanel.BeginInvoke(new EventHandler<InstrumentDetectedEventArgs>(myInstrumentDataProvider_InstrumentDetected), new object[] { sender, e });
                return;
            }
            // Unit-prefix rescaling is switched off once an instrument has been detected.
            _myInstrumentDataProvider.RescalePQDataUnitPrefixesOnDownload = false;
            // Set properties
            _instrumentProperties = e.InstrumentModel;
            // The detecting bar is turned into the folder header for the list that follows.
            _downloadProgressBar.ShowDirectoryInfo(_selectedFolderLocation);

            _detectedInstrumentFw = e.InstrumentModel.PQInstrumentDefinition.FirmwareVersionExtended;
            OnInstrumentDetected(new PQInstrumentEventArgs(e.InstrumentModel.PQInstrumentDefinition));
            // Detection is chained straight into the record-list request.
            GetRecordList();
        }

        void myInstrumentDataProvider_InstrumentModelError(object sender, ParsingErrorEventArgs e)
        {
            if (flowLayoutPanel.InvokeRequired)
            {
                flowLayoutPanel.BeginInvoke(new EventHandler<ParsingErrorEventArgs>(myInstrumentDataProvider_InstrumentModelError), new object[] { sender, e });
                return;
            }
            // Detection failures are shown on the status bar, and Stop then offers the refresh
            // button.
            ShowParsingErrorInfo(_downloadProgressBar, Localization.GetString("DownloadInstrumentDetectionFailed"), e.ActualErrorType, e.ActualParserState, e.AdditionalInfo);
            Stop();
        }


        private Elsalix.PowerView.PQ.IntermediateData[] _allElements;
        /// <summary>
        /// First call (from the provider, _allElements null): the unfiltered list is kept,
        /// filtered, split into pages for the pager, and the page handler is subscribed. Later
        /// calls (from paging or filter changes, sender null) receive an already filtered list and
        /// tear down the previous page's bars. Both paths then cut out the current page and build
        /// one bar per remaining entry.
        /// </summary>
        void myInstrumentDataProvider_RecordListDownloaded(object sender, RecordListDownloadedEventArgs e)
        {
            if (flowLayoutPanel.InvokeRequired)
            {
                flowLayoutPanel.BeginInvoke(new EventHandler<RecordListDownloadedEventArgs>(myInstrumentDataProvider_RecordListDownloaded), new object[] { sender, e });
                return;
            }
            if (_allElements == null)
            {
                this._allElements = e.RecordEntryList;
                
                e.RecordEntryList = e.RecordEntryList.Where(intermediateData => Predicate(intermediateData)).ToArray();

                instrumentInterfaceFooterControl1.bsPages.DataSource = e.RecordEntryList.Slice(instrumentInterfaceFooterControl1.RecordsPerPage);
                instrumentInterfaceFooterControl1.bsPages.PositionChanged += new EventHandler(this.bsPages_PositionChanged);
            }
            else
            {
                // The old bars are deselected before they are disposed. This step expects
                // _recordEntryDownloadBars to exist already.
                DeselectAll();
                flowLayoutPanel.SuspendLayout();
                // The loop stops before index 0 so the folder header bar survives every page
                // rebuild. It runs backwards so removals do not shift controls that are still to
                // be visited.
                for (int i=flowLayoutPanel.Controls.Count-1;i>0;i--)
                {
                    var bar = flowLayoutPanel.Controls[i] as DownloadProgressBar;
                    if (bar != null)
                    {
                        flowLayoutPanel.Controls.Remove(bar);
                        DetachBarHandlers(bar);
                        bar.Dispose();
                    }
                }
                flowLayoutPanel.ResumeLayout();
                flowLayoutPanel.Refresh();

            }
            // Paging slices the already filtered list. With 25 records per page and position 1,
            // entries 25 to 49 are kept.
            e.RecordEntryList = e.RecordEntryList.Skip(instrumentInterfaceFooterControl1.RecordsPerPage * instrumentInterfaceFooterControl1.bsPages.Position).Take(instrumentInterfaceFooterControl1.RecordsPerPage).ToArray();
            
            try
            {
                this.Cursor = Cursors.WaitCursor;
                _pqRecordEntries = e.RecordEntryList;
                // Removes and disposes the record-list status bar.
                RemoveFromLayout(_downloadProgressBar);
                Log.WriteLine(this, "Recordlist downloaded");

                // An empty page leaves the panel with just the header and keeps the select-all and
                // download controls as they were.
                if (_pqRecordEntries != null && _pqRecordEntries.Length != 0)
                {
                    flowLayoutPanel.SuspendLayout();
                    _recordEntryDownloadBars = new List<DownloadProgressBar>();
                    
                    
                    int index = 0;
                    
                    foreach (IntermediateData pqEntry in _pqRecordEntries)
                    {
                        // With system records enabled, only system records that fail
                        // IsRecordSystemValid are hidden. With the setting off, every system
                        // record is hidden.
                        if (SettingsHelper<ViewOptions>.Current.Display.ShowSystemRecordsWhenDownloading)
                        {
                            if (_instrumentProperties.IsRecordSystem(pqEntry) &&
                                !_instrumentProperties.IsRecordSystemValid(pqEntry))
                            {
                                continue;
                            }
                        }
                        else
                        {
                            if (_instrumentProperties.IsRecordSystem(pqEntry)) continue;
                        }

                        // The display number is stored on the entry itself and shown by the bar.
                        pqEntry.Properties.DownloadedAsEntryNo = _instrumentProperties.GetDisplayRecordEntryNumber(pqEntry);

                        // The renderer is chosen by the instrument family together with the entry.
                        var informationRenderer = new RecordInfoRendererFactory().Create(_instrumentProperties.PQInstrumentDefinition.Family,
                                                                                         pqEntry);
                        var singleProgressBar = new DownloadProgressBar(pqEntry, pqEntry.Properties.DownloadedAsEntryNo, ListOfSites,informationRenderer);

                        singleProgressBar.Anchor = AnchorStyles.Left | AnchorStyles.Right;

                        AttachBarHandlers(singleProgressBar);
                        
                        _recordEntryDownloadBars.Add(singleProgressBar);
                        flowLayoutPanel.Controls.Add(singleProgressBar);

                        index++;
                    }
                    
                        // The fallback site names are set to the localized texts once the bars
                        // have been created.
                        PQSite.UnknownSiteName = Localization.SiteUnknown;
                        PQSubSite.UnknownSubSiteName = Localization.SubSiteUnknown;

                        flowLayoutPanel.ResumeLayout();
                        flowLayoutPanel.Refresh();

                        chkSelectAll.Visible = true;

                        // The pager is shown only when the full, unfiltered list has more entries
                        // than one page. A filter that shrinks the list does not hide it.
                        instrumentInterfaceFooterControl1.bindingNavigator1.Visible = _allElements.Count() > instrumentInterfaceFooterControl1.RecordsPerPage;
                        instrumentInterfaceFooterControl1.gbFilters.Visible = true;
                        instrumentInterfaceFooterControl1.gbRecPerPage.Visible = true;
                        

                    btnDownload.Visible = true;
                    flowLayoutPanel.Focus();
                }
                    

            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

            // For the PowerPV family, every shown record is selected and downloaded automatically
            // as soon as a non-empty page is built, including after page and filter changes.
            if (_instrumentProperties.PQInstrumentDefinition.Family == Family.PowerPV) 
            {
                if (_recordEntryDownloadBars != null && _recordEntryDownloadBars.Count > 0)
                {
                    SelectAll();
                    btnDownload_Click(this, EventArgs.Empty);
                }
            }
        }

        private bool Predicate(IntermediateData intermediateData)
        {
            //is general file
            if (!instrumentInterfaceFooterControl1.chbShowGeneral.Checked)
            {
                // Each unchecked filter rejects entries whose Name matches that record kind's
                // file-name specification. For example, with transients hidden, a name that
                // satisfies TransientRecordFileNameSpecification returns false.
                if (
                    new GeneralRecordFileNameSpecification().IsSatisfiedBy(
                        intermediateData.Name))
                {
                    return false;
                }
            }
            if (!instrumentInterfaceFooterControl1.chbShowTransient.Checked)
            {
                if (
                    new TransientRecordFileNameSpecification().IsSatisfiedBy(
                        intermediateData.Name))
                {
                    return false;
                }
            }
            if (!instrumentInterfaceFooterControl1.chbShowWaweform.Checked)
            {
                if (
                    new WaveFormRecordFileNameSpecification().IsSatisfiedBy(
                        intermediateData.Name))
                {
                    return false;
                }
            }
            if (!instrumentInterfaceFooterControl1.chbShowSnapshot.Checked)
            {
                if (
                    new SnapshotRecordFileNameSpecification().IsSatisfiedBy(
                        intermediateData.Name))
                {
                    return false;
                }
            }
            // A name that matches none of the hidden kinds is kept, so unrecognized file names are
            // always shown.
            return true;
        }

        public event EventHandler<PQDataEventArgs> RecordsDownloaded;
        /// <summary>
        /// Subscribers are notified before Close. Close raises FormClosing, which calls this method
        /// again if the provider still returns partial data.
        /// </summary>
        protected virtual void OnRecordsDownloaded(object sender, PQDataEventArgs e)
        {
            if (RecordsDownloaded != null)
                RecordsDownloaded(this, e);
            Close();
        }

        void myInstrumentDataProvider_RecordsDownloaded(object sender, PQDataEventArgs e)
        {
            if (flowLayoutPanel.InvokeRequired)
            {
                flowLayoutPanel.BeginInvoke(new EventHandler<PQDataEventArgs>(myInstrumentDataProvider_RecordsDownloaded), new object[] { sender, e });
                return;
            }

            Log.WriteLine(this, "Records downloaded");
            // Stop runs before the event is raised, so the buttons are reset even if a subscriber
            // throws.
            Stop();

            try
            {
                // Subscriber exceptions are logged and shown with their stack trace instead of
                // escaping to the message loop.
                OnRecordsDownloaded(this, e);
            }
            catch (Exception ex)
            {
                Log.WriteException(this, "OnRecordsDownloaded", ex);
                MessageBox.Show(String.Format("{0} {1}", ex.Message, ex.StackTrace), "Error while downloading");
            }
        }

        private void btnRetry_Click(object sender, EventArgs e)
        {
            btnRefresh.Visible = false;
            Refresh();
            // Start recreates the provider and restarts detection, so retry always begins from
            // detection and never from the failed step.
            Start();
            Log.WriteLine(this, "retry click");
        }

        /// <summary>
        /// The error is shown on the bar that was in progress when per-record bars exist, or on the
        /// status bar during detection or listing. In per-record mode, the remaining pending
        /// records are then restarted.
        /// </summary>
        private void myInstrumentDataProvider_ParserError(object sender, ParsingErrorEventArgs e)
        {
            if (flowLayoutPanel.InvokeRequired)
            {
                flowLayoutPanel.BeginInvoke(new EventHandler<ParsingErrorEventArgs>(myInstrumentDataProvider_ParserError), new object[] { sender, e });
                return;
            }

            string errorMessage = Localization.GetString("DownloadParserFailed");

            DownloadProgressBar targetBar = null;
            if (_recordEntryDownloadBars != null)
            {
                // Falls back to default instrument properties so later code that reads
                // _instrumentProperties has a value even if detection never completed.
                if (_instrumentProperties == null)
                    _instrumentProperties = InstrumentProperties.Default;

                // If the current index is past the end of the list, a blank bar is appended so the
                // error still has a place to appear.
                if (_currentDownloadBarIndex < _recordEntryDownloadBars.Count)
                    targetBar = _recordEntryDownloadBars[_currentDownloadBarIndex];
                else
                {
                    targetBar = new DownloadProgressBar();
                    AddToLayout(targetBar);
                }
            }
            else if (_downloadProgressBar != null)
            {
                // An error before the record list exists ends the session here.
                targetBar = _downloadProgressBar;
                // Disable download action if error was not in DownloadSingleList mode
                Stop();
            }

            if (targetBar != null)
            {
                ShowParsingErrorInfo(targetBar, errorMessage, e.ActualErrorType, e.ActualParserState, e.AdditionalInfo);

                if (_recordEntryDownloadBars != null)
                {
                    // A failed record does not stop the batch. The records still in pending mode
                    // are requested again.
                    ResumeNextRecordDownload();
                }
            }
            else
            {
                // With no bar available, only the buttons are reset.
                Stop();
            }
        }

        private void myInstrumentDataProvider_ProgressChanged(object sender, ProviderProgressUpdatedEventArgs e)
        {
            if (flowLayoutPanel.InvokeRequired)
            {
                flowLayoutPanel.BeginInvoke(new EventHandler<ProviderProgressUpdatedEventArgs>(myInstrumentDataProvider_ProgressChanged), new object[] { sender, e });
                return;
            }

            // For record-download states, e.RecordEntryNo is looked up in _recordIndexes to find
            // the bar. An unknown entry number falls back to bar 0. Other non-idle states update
            // the single status bar.
            if (e.ProviderState == ProviderState.RecordsDownloadInProgress ||
                e.ProviderState == ProviderState.OperationFinished)
            {
                //current index - will match the record downloaded

                if (!_recordIndexes.TryGetValue(e.RecordEntryNo, out _currentDownloadBarIndex))
                {
                    _currentDownloadBarIndex = 0;
                }

                if (_currentDownloadBarIndex < _recordEntryDownloadBars.Count)
                {
                    if (e.ProviderState == ProviderState.OperationFinished)
                    {
                        // OperationFinished marks that record's bar as completed and skips the
                        // progress update.
                        _recordEntryDownloadBars[_currentDownloadBarIndex].UpdateProgressBarType(ProgressBarType.Completed);
                        _recordEntryDownloadBars[_currentDownloadBarIndex].HideStepInfo();
                        return;
                    }

                    if (flowLayoutPanel.Contains(_recordEntryDownloadBars[_currentDownloadBarIndex]))
                    {
                        // A named conversion step is shown as step text. Idle hides it and
                        // switches the bar to data-download style.
                        if (e.StepInfo != ConvertStepInfo.Idle)
                        {
                            _recordEntryDownloadBars[_currentDownloadBarIndex].ShowStepInfo(StepInfo.GetStepInfo(e.StepInfo));
                        }
                        else
                        {
                            _recordEntryDownloadBars[_currentDownloadBarIndex].HideStepInfo();
                            _recordEntryDownloadBars[_currentDownloadBarIndex].UpdateProgressBarType(ProgressBarType.DataDownload);
                        }

                        _recordEntryDownloadBars[_currentDownloadBarIndex].UpdateProgress(new ProgressData(e.Progress, e.TotalBytesToDownload, e.ActualBytesDownloaded));

                        //Move up the flow layout panel until first single entry info has reached its starting point (top of flow layout panel control).
                        if (e.Progress < 0.01)
                        {
                            // Near the start of a record, the panel scrolls so the active bar is
                            // visible.
                            flowLayoutPanel.ScrollControlIntoView(_recordEntryDownloadBars[_currentDownloadBarIndex]);
                        }
                    }
                }
            }
            else if (e.ProviderState != ProviderState.Idle)
            {
                // Progress during detection or listing goes to the status bar only while it is
                // still in the panel, because it is removed once the list arrives.
                if (flowLayoutPanel.Contains(_downloadProgressBar))
                {
                    _downloadProgressBar.UpdateProgress(new ProgressData(e.Progress, e.TotalBytesToDownload, e.ActualBytesDownloaded));
                }
            }
        }

        /// <summary>
        /// With no bars, the loop leaves _anySelected false and _allSelected true. With three bars
        /// and one selected, the result is any true and all false, which the handlers turn into the
        /// indeterminate check state.
        /// </summary>
        private void CheckSelection()
        {
            _anySelected = false;
            _allSelected = true;
            foreach (DownloadProgressBar bar in _recordEntryDownloadBars)
            {
                _anySelected |= bar.Selected;
                _allSelected &= bar.Selected;
            }
        }

        private void SelectAll()
        {
            foreach (DownloadProgressBar bar in _recordEntryDownloadBars)
            {
                bar.Selected = true;
            }
            _anySelected = _allSelected = true;
        }

        private void DeselectAll()
        {
            foreach (DownloadProgressBar bar in _recordEntryDownloadBars)
            {
                bar.Selected = false;
            }
            _anySelected = _allSelected = false;
        }

        /// <summary>
        /// Metod invoked when status entry DownloadBar is changed.
        /// </summary>
        private void singleEntryInfo_SelectionChanged(object sender, EventArgs e)
        {
            // Check at least for one selected item.
            CheckSelection();
            // The download button is enabled exactly when at least one bar is selected.
            btnDownload.Enabled = _anySelected;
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

        /// <summary>
        /// Any partially downloaded data is passed to RecordsDownloaded subscribers before the
        /// provider's handlers are removed.
        /// </summary>
        private void Download_FormClosing(object sender, FormClosingEventArgs e)
        {
            _closing = true;
            Log.WriteLine(this, "Closing, reason: ", e.CloseReason.ToString());

            var partialData = _myInstrumentDataProvider?.GetPartialData();
            if (partialData != null) 
                OnRecordsDownloaded(this, new PQDataEventArgs(partialData));

            DetachHandlers();
        }

        /// <summary>
        /// Attached to the form and to its buttons and check box, so Escape closes the form
        /// whichever of them has focus.
        /// </summary>
        private void Download_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Log.DebugWriteLine(this, "Esc button pressed");
                Close();
            }
        }

        /// <summary>
        /// The check box has AutoCheck off, so its state is set here. If all bars are selected, a
        /// click clears them. If none or only some are selected, a click selects all.
        /// </summary>
        private void chkSelectAll_Click(object sender, EventArgs e)
        {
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

        /// <summary>
        /// Method for handling mouse click event on "Download button".
        /// </summary>
        private void btnDownload_Click(object sender, EventArgs e)
        {
            // Selected bars are switched to pending, and their range controls are hidden.
            // Unselected bars are disposed and removed from both the list and the panel, so after
            // this the list holds only the records being downloaded.
            try
            {
            if (_recordEntryDownloadBars.Count == 0)
            {
                return;
            }
            btnDownload.Enabled = false;
            btnRefresh.Visible = false;
            chkSelectAll.Visible = false;
            instrumentInterfaceFooterControl1.bindingNavigator1.Visible = false;
            instrumentInterfaceFooterControl1.gbFilters.Visible = false;
            instrumentInterfaceFooterControl1.gbRecPerPage.Visible = false;

            Log.WriteLine(this, "download click begin");
            flowLayoutPanel.SuspendLayout();

            var recordsToDownload = new List<IRecordEntryInfo>();
            var dirtyDataBars = new List<DownloadProgressBar>();
            
            // The map is rebuilt after unselected bars are removed. For example, with bars for
            // entries 5, 7 and 9 and only 7 and 9 selected, the map becomes 7→0 and 9→1.
            _recordIndexes = new Dictionary<int, int>();
            
            foreach (DownloadProgressBar singleEntry in _recordEntryDownloadBars)
            {
                if (singleEntry.Selected)
                {
                    singleEntry.ShowProgressBar(ProgressBarType.Pending, singleEntry.Title, string.Empty, 100);
                    singleEntry.ucRange1.Visible = false;
                    singleEntry.lblSelectRange.Visible = false;
                    AddEntryToDownloadList(recordsToDownload, singleEntry);
                }
                else
                {
                    dirtyDataBars.Add(singleEntry);
                }
            }

            foreach (var dirtyBar in dirtyDataBars)
            {
                dirtyBar.Dispose();
                _recordEntryDownloadBars.Remove(dirtyBar);
                flowLayoutPanel.Controls.Remove(dirtyBar);
            }

            for (int i = 0; i < _recordEntryDownloadBars.Count; i++)
            {
                // If two bars share an entry number, the first position is kept and progress for
                // that number goes to that bar.
                if (!_recordIndexes.ContainsKey(_recordEntryDownloadBars[i].EntryNumber))
                {
                    _recordIndexes.Add(_recordEntryDownloadBars[i].EntryNumber, i);
                }
            }

            _currentDownloadBarIndex = 0;

            flowLayoutPanel.ResumeLayout();
            flowLayoutPanel.Refresh();

            Log.WriteLine(this, "download click end");

            // The second argument is false for a fresh download. ResumeNextRecordDownload passes
            // true.
            _myInstrumentDataProvider.StartRecordsDownload(recordsToDownload, false);
        }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
                // Setup failures are reported on the status bar as an internal error, and the
                // session stops.
                ShowParsingErrorInfo(_downloadProgressBar, Localization.GetString("DownloadParserFailed"), ParsingErrorEventArgs.ErrorType.System_Internal_Error, "", ex.Message);
                Stop();
            }
        }

        
        private void ResumeNextRecordDownload()
        {
            Log.DebugWriteLine(this, "Resuming next record download");
            
            List<IRecordEntryInfo> recordsToDownload = new List<IRecordEntryInfo>();

            foreach (DownloadProgressBar singleEntry in _recordEntryDownloadBars)
            {
                // Only bars still waiting in pending mode are requested again. Completed and
                // failed bars are left alone.
                if (singleEntry.Mode == DownloadProgressBar.PanelMode.DownloadPending)
                    AddEntryToDownloadList(recordsToDownload,singleEntry);
            }

            if (recordsToDownload.Count > 0)
            {
                try
                {
                    Log.WriteLine(this, "Records left to download:", recordsToDownload.Count.ToString());
                    // Pauses the UI thread for 250 ms before restarting the download.
                    Thread.Sleep(250);
                    _myInstrumentDataProvider.StartRecordsDownload(recordsToDownload, true);
                }
                catch (Exception ex)
                {
                    Log.WriteException(this, "ResumeNext", ex);
                }
            }
            else
            {
                // With nothing pending left, the session ends and the refresh button is shown.
                Stop();
            }
        }

        /// <summary>
        /// Builds the request for one bar, with the record range (0 and 0 when no range is set) and
        /// the site chosen in the bar, if any.
        /// </summary>
        private void AddEntryToDownloadList(ICollection<IRecordEntryInfo> recordsToDownload,DownloadProgressBar s)
        {
            int firstRecord = 0;
            int lastRecord = 0;
            if (s.ucRange1.IsRangeSet)
            {
                firstRecord = s.ucRange1.FirstRecord;
                lastRecord = s.ucRange1.LastRecord;
            }
            // ListOfSites is read only when SelectedSiteIndex is zero or more. A negative index,
            // or one at or past the list's end, produces a request without site data.
            if ((s.SelectedSiteIndex >= 0) && (s.SelectedSiteIndex < ListOfSites.Count))
            {
                ISiteNodeInfo sn = ListOfSites[s.SelectedSiteIndex];
                if (sn.SiteNode != null && sn.SiteType != PQType.Undefined)
                {
                    string entryID = ((IPQSimpleProperties)sn.SiteNode.ActualData).ID;
                    recordsToDownload.Add(new RecordEntryInfo(s.EntryNumber, s.FileName, s.FileSize, entryID, sn.SiteType, firstRecord, lastRecord));
                }
                else
                {
                    // A valid site slot without a node, or with an undefined type, is sent with
                    // this form's GUID and PQType.Undefined.
                    recordsToDownload.Add(new RecordEntryInfo(s.EntryNumber, s.FileName, s.FileSize, _currentGuid,PQType.Undefined, firstRecord, lastRecord));
                }
            }
            else
            {
                recordsToDownload.Add(new RecordEntryInfo(s.EntryNumber, s.FileName, s.FileSize, firstRecord, lastRecord));
            }
        }

        /// <summary>
        /// Supplied by the caller. It is passed to every bar for its site choice and used by
        /// AddEntryToDownloadList to look up the chosen site.
        /// </summary>
        public List<ISiteNodeInfo> ListOfSites { get; set; }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Sets the provider type's static stop flag, which every provider instance shares. The
            // button's DialogResult is Cancel, which closes the form when it is shown modally.
            InstrumentDataProvider.ShouldStop = -1;
            Log.WriteLine(this, "User close request");
        }

        void Download_MouseWheel(object sender, MouseEventArgs e)
        {
            // One wheel notch is 120 units of Delta. With Delta 120 and 3 scroll lines, val is 3.
            int val = ((e.Delta * SystemInformation.MouseWheelScrollLines) / 120);
            var newVal = flowLayoutPanel.VerticalScroll.Value + val;

            // The scroll value is written only when newVal falls outside Minimum to Maximum, and
            // then it is clamped to the nearer bound.
            if (newVal < flowLayoutPanel.VerticalScroll.Minimum)
            {
                flowLayoutPanel.VerticalScroll.Value = flowLayoutPanel.VerticalScroll.Minimum;
            }
            else if (newVal > flowLayoutPanel.VerticalScroll.Maximum)
            {
                flowLayoutPanel.VerticalScroll.Value = flowLayoutPanel.VerticalScroll.Maximum;
            }
            flowLayoutPanel.Focus();
        }

        private void chbShowTransient_CheckedChanged(object sender, EventArgs e)
        {
            if (_allElements == null)
                return;
            
            var newEntries = _allElements.Where(intermediateData => Predicate(intermediateData));
                // Setting a new data source rebuilds the pager's pages for the new filter.
                instrumentInterfaceFooterControl1.bsPages.DataSource = (newEntries).Slice(instrumentInterfaceFooterControl1.RecordsPerPage);

            // The null sender and the existing _allElements send this call through the rebuild
            // branch with the newly filtered list.
            myInstrumentDataProvider_RecordListDownloaded(null, new RecordListDownloadedEventArgs(newEntries.ToArray()));
        }

        protected override void Dispose(bool disposing)
        {
            Log.DestructorStarted(this);

            if (disposing)
            {
                // The bars are disposed explicitly because they are added at run time and are not
                // tracked by the components container.
                List<DownloadProgressBar> pendingProcessBars = new List<DownloadProgressBar>();

                foreach (var progressBar in flowLayoutPanel.Controls)
                {
                    var bar = progressBar as DownloadProgressBar;
                    if (bar != null)
                        pendingProcessBars.Add(bar);
                }

                foreach (var toBeRemoved in pendingProcessBars)
                {
                    flowLayoutPanel.Controls.Remove(toBeRemoved);
                    toBeRemoved.Dispose();
                }

                if (components != null)
                    components.Dispose();
            }
            // The base class runs last so it disposes the remaining child controls after the bars
            // are gone.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-created controls and the container disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnCancel;
        private BufferedFlowLayoutPanel flowLayoutPanel;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.CheckBox chkSelectAll;
        private Button btnDownload;
        private PictureBox pictureBox1;
        private Label label1;
        private Label label2;
        private InstrumentInterfaceFooterControl instrumentInterfaceFooterControl1;
        public FolderBrowserDialog folderBrowserDialog;

        /// <summary>
        /// chkSelectAll is three-state with AutoCheck off, so only the code sets its state.
        /// btnRefresh is wired to btnRetry_Click, and Escape handling is attached to the form and
        /// its buttons.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(InstrumentInterfaceFormFS));
            this.flowLayoutPanel = new BufferedFlowLayoutPanel();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.chkSelectAll = new System.Windows.Forms.CheckBox();
            this.btnDownload = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.instrumentInterfaceFooterControl1 = new InstrumentInterfaceFooterControl();
            ((System.ComponentModel.ISupportInitialize) (this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // flowLayoutPanel
            // 
            resources.ApplyResources(this.flowLayoutPanel, "flowLayoutPanel");
            this.flowLayoutPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flowLayoutPanel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            // 
            // btnRefresh
            // 
            resources.ApplyResources(this.btnRefresh, "btnRefresh");
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRetry_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.btnCancel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Download_KeyDown);
            // 
            // chkSelectAll
            // 
            resources.ApplyResources(this.chkSelectAll, "chkSelectAll");
            this.chkSelectAll.AutoCheck = false;
            this.chkSelectAll.Name = "chkSelectAll";
            this.chkSelectAll.ThreeState = true;
            this.chkSelectAll.UseVisualStyleBackColor = true;
            this.chkSelectAll.Click += new System.EventHandler(this.chkSelectAll_Click);
            this.chkSelectAll.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Download_KeyDown);
            // 
            // btnDownload
            // 
            resources.ApplyResources(this.btnDownload, "btnDownload");
            this.btnDownload.Image = global::Elsalix.PowerView.Analyzer.Properties.Resources.WelcomeDownload;
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.UseVisualStyleBackColor = true;
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            this.btnDownload.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Download_KeyDown);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Elsalix.PowerView.Analyzer.Properties.Resources.WelcomeDownload;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // instrumentInterfaceFooterControl1
            // 
            resources.ApplyResources(this.instrumentInterfaceFooterControl1, "instrumentInterfaceFooterControl1");
            this.instrumentInterfaceFooterControl1.Name = "instrumentInterfaceFooterControl1";
            // 
            // InstrumentInterfaceFormFS
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.instrumentInterfaceFooterControl1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnDownload);
            this.Controls.Add(this.chkSelectAll);
            this.Controls.Add(this.flowLayoutPanel);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.label2);
            this.DoubleBuffered = true;
            this.Name = "InstrumentInterfaceFormFS";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Download_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Download_KeyDown);
            ((System.ComponentModel.ISupportInitialize) (this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        
        /// <summary>
        /// Get the download progress bar that corresponds to the current download step. 
        /// (Use at your own risk!)
        /// </summary>
        /// <returns>A pointer to the current download progress bar.</returns>
        protected DownloadProgressBar GetCurrentProgressBar()
        {
            // Needs _recordEntryDownloadBars to exist. Returns null when the current index is past
            // the end of the list.
            if (_currentDownloadBarIndex < _recordEntryDownloadBars.Count)
            {
                return _recordEntryDownloadBars[_currentDownloadBarIndex];
            }

            return null;
        }
    }
}
