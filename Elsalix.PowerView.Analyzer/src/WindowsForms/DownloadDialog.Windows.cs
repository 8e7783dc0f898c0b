/*
 * Shows the records held on a connected instrument and lets the user select, group, range-limit,
 * download or erase them, with progress shown per record. The constructor takes an
 * InstrumentDataProvider from the detection step. OnLoad calls Start, which subscribes to the
 * provider's events and feeds a synthetic InstrumentDetected event so the record list is
 * requested. Provider events can arrive off the UI thread, so each handler re-posts itself with
 * BeginInvoke before it touches a control. Rows live in a BindingList of RecordEntry shown through
 * a ShowRecordsFilter, and each row's Selected flag is mirrored into a three-state checkbox. A
 * finished download, and the closing path, raise RecordsDownloaded with PQData and release the
 * provider.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Elsalix.PowerView.Analyzer.Properties;
using Elsalix.PowerView.Analyzer.RemoteConfiguration;
using Elsalix.PowerView.Analyzer.ViewControls;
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

namespace Elsalix.PowerView.Analyzer.WindowsForms
{
    /// <summary>
    /// Several paths set _myInstrumentDataProvider to null: Stop, OnRecordsDownloaded and the
    /// closing path. Code that runs after any of them sees no provider.
    /// </summary>
    public class DownloadDialog : Form, IInstrumentInterfaceForm
    {
        /// <summary>
        /// Created once per dialog. When grouping is off, it becomes the group id for every
        /// downloaded record that has no site node, so those records share one group.
        /// </summary>
        private readonly Guid _nonGroupableGuid = Guid.NewGuid();
        /// <summary>
        /// Random per dialog and fixed for its lifetime. It is passed with each record's virtual
        /// path to DeterministicGuidGenerator when the row's Guid is built.
        /// </summary>
        private readonly string _randomGuidSeed = RandomStringGenerator.RandomString(10);
        /// <summary>
        /// Init takes the number of records chosen for download. Each SingleRecordImported event
        /// advances it, and its text is shown in lblProgress.
        /// </summary>
        private readonly IImportProgressTracker _importProgressTracker = new ImportProgressTracker();
        /// <summary>
        /// Supplied by the caller. It is the data source of the site lookup editor, and its first
        /// element, or null when it is empty, is every new row's default SiteNode.
        /// </summary>
        private readonly List<ISiteNodeInfo> _listOfSiteNodes;
        /// <summary>
        /// Set to null by Stop and OnRecordsDownloaded. Later code checks for null or assumes the
        /// provider is still set.
        /// </summary>
        private InstrumentDataProvider _myInstrumentDataProvider;
        /// <summary>
        /// Replaced by the detected model in the InstrumentDetected handler. ShowParsingErrorInfo
        /// reads its firmware version.
        /// </summary>
        private InstrumentProperties _instrumentProperties;
        /// <summary>
        /// Null until the first record list arrives. It is then rebuilt on every list rebuild, and
        /// the old control is unsubscribed, removed and disposed first.
        /// </summary>
        private ShowRecordsFilter _filters;
        private readonly IRunningRecordChecker _runningRecordChecker;

        /// <summary>
        /// The record list as first received. Later rebuilds do not overwrite it, RecordErased
        /// removes entries from it, and RecordsEraseFinish replays it to rebuild the grid.
        /// </summary>
        private List<IntermediateData> _pqRecordEntries;

        /// <summary>
        /// All rows of the current list. The grid may show a filtered or selected subset, but
        /// selection counts and select-all always work over this full list.
        /// </summary>
        private BindingList<RecordEntry> _records;

        /// <summary>
        /// Poll counter for WaitAndDispose, reset when closing begins. It is capped at 200 waits of
        /// 100 ms each, about 20 seconds.
        /// </summary>
        private int _cnt;

        /// <summary>
        /// Wait form created by ShowWaitForm and closed by WaitAndDispose, so ShowWaitForm must run
        /// first.
        /// </summary>
        private AsyncLoadingMessage _am;
        /// <summary>
        /// Range editor hosted in the Range column's popup. Its chosen indices and times are copied
        /// into the focused row.
        /// </summary>
        private readonly ImportRange _rangeControl;
        /// <summary>
        /// Recomputed by CheckSelection from _records each time it runs.
        /// </summary>
        private bool _anySelected;
        private bool _allSelected;
        /// <summary>
        /// Set by a mouse-down on a row and cleared by mouse-up or when an editor opens. While it
        /// is set, moving over rows toggles them, which gives drag selection.
        /// </summary>
        private bool _enableTracking;
        /// <summary>
        /// True while Shift is held in the grid. It is cleared on key-up, when an editor opens, or
        /// after RowClick has applied a Shift range.
        /// </summary>
        private bool _shiftSelection;

        /// <summary>
        /// Last row handle toggled or pointed at, used as the drag and Shift anchor. int.MinValue,
        /// the grid's invalid handle, means none. SelectRow skips this handle so a drag does not
        /// toggle the same row twice.
        /// </summary>
        private int _hotTrackRow = int.MinValue;

        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private MyGridControl gridControl1;
        private TableLayoutPanel tableLayoutPanel2;
        private Button btnDownload;
        private RepositoryItemProgressBar repositoryItemProgressBar1;
        private AdvBandedGridView gridView1;
        private BandedGridColumn gdId;
        private BandedGridColumn gdRecordTime;
        private BandedGridColumn gdFileName;
        private BandedGridColumn gdStartTime;
        private BandedGridColumn gdEndTime;
        private BandedGridColumn gdDownloadLocation;
        private BandedGridColumn gdFileSize;
        private BandedGridColumn gdProgress;
        private BandedGridColumn gdStepInfo;
        private BandedGridColumn gdDownloadSpeed;
        private BandedGridColumn gdTimeRemaining;
        private Button button2;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit1;
        private DownloadHeader downloadHeader1;
        private BandedGridColumn gdRange;
        private RepositoryItemPopupContainerEdit repositoryItemPopupContainerEdit1;
        private BandedGridColumn gdSession;
        private Panel panel1;
        private CheckBox checkBox1;
        private Panel panel2;
        private TableLayoutPanel tableLayoutPanel3;
        private BandedGridColumn gdIcon;
        private RepositoryItemPictureEdit repositoryItemPictureEdit1;
        private GroupBox gbGroup;
        private CheckBox cbSelection;
        private GridBand gridBand1;
        private GridBand gridBand6;
        private GridBand gridBand2;
        private GridBand gridBand5;
        private GridBand mainRecordBand;
        private GridBand gridBand3;
        private GridBand gridBand4;
        private Button btnDelete;
        private RepositoryItemTextEdit repositoryItemTextEdit1;
        private FlowLayoutPanel flowLayoutPanel1;
        private SimpleButton btnExpand;
        private SimpleButton btnCollapse;
        private Label lblProgress;

        /// <summary>
        /// Takes the provider and instrument properties from the detection step and builds the
        /// controls. It then places an ImportRange inside a popup container so the Range column's
        /// editor opens it. The provider is not used until OnLoad calls Start.
        /// </summary>
        public DownloadDialog(InstrumentDetectionProgress instrumentDetectionProgress, List<ISiteNodeInfo> listOfSiteNodes, IRunningRecordChecker runningRecordChecker)
        {
            _listOfSiteNodes = listOfSiteNodes;
            _instrumentProperties = instrumentDetectionProgress.InstrumentProperties;
            _myInstrumentDataProvider = instrumentDetectionProgress.MyInstrumentDataProvider;
            InitializeComponent();

            _rangeControl = new ImportRange();
            // RangeChanged writes the chosen range into the focused row. ForceClose only closes
            // the popup.
            _rangeControl.RangeChanged += OnRecordRangeChanged;
            _rangeControl.ForceClose += RangeControlOnForceClose;
            _rangeControl.Dock = DockStyle.Fill;
            PopupContainerControl popup = new PopupContainerControl();
            popup.Controls.Add(_rangeControl);
            repositoryItemPopupContainerEdit1.PopupControl = popup;
            _runningRecordChecker = runningRecordChecker;
        }

        /// <summary>
        /// Closes the popup through the in-place editor it is currently open on.
        /// </summary>
        private void ClosePopup()
        {
            repositoryItemPopupContainerEdit1.PopupControl.OwnerEdit.ClosePopup();
        }

        /// <summary>
        /// Raised by the range control, possibly off the UI thread, so it is marshalled before the
        /// popup is closed.
        /// </summary>
        private void RangeControlOnForceClose(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(RangeControlOnForceClose), sender, e);
                return;
            }

            ClosePopup();
        }

        /// <summary>
        /// Shows only the rows of _records whose RecordType matches a sub-type in the event's list.
        /// For example, entries of types General, General and Event show every General and Event
        /// row and hide all others. The grid source becomes a new List, not the BindingList.
        /// </summary>
        private void FiltersOnRecordsFiltered(object sender, RecordListDownloadedEventArgs e)
        {
            IEnumerable<RecordSubType> props = e.RecordEntryList.Select(x => x.Properties.SubType);
            IEnumerable<RecordEntry> items = _records.Where(x => props.Any(y => x.RecordType == y));

            gridControl1.DataSource = items.Where(el => props.Any(x => el.RecordType == x)).ToList();
        }

        /// <summary>
        /// Copies the first and last record index and the start and end download times from the
        /// range control into the focused row, closes the popup and redraws the row. At download,
        /// StartIndex and EndIndex become part of that record's RecordEntryInfo.
        /// </summary>
        private void OnRecordRangeChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(OnRecordRangeChanged), sender, e);
                return;
            }

            RecordEntry entry = (RecordEntry)gridView1.GetRow(gridView1.FocusedRowHandle);
            entry.StartIndex = _rangeControl.FirstRecord;
            entry.EndIndex = _rangeControl.LastRecord;
            entry.StartTimeDownload = _rangeControl.StartTimeDownload;
            entry.EndTimeDownload = _rangeControl.EndTimeDownload;
            ClosePopup();
            gridView1.RefreshRow(gridView1.FocusedRowHandle);
        }

        /// <summary>
        /// The grid and the expand/collapse bar stay hidden until the record list arrives.
        /// OnCheckedChanged applies the initial grouping, which is on because checkBox1 starts
        /// checked, before Start asks for the list.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            gridView1.OptionsView.ColumnAutoWidth = true;
            gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridView1.OptionsSelection.EnableAppearanceFocusedRow = false;
            gridControl1.Visible = false;
            flowLayoutPanel1.Visible = false;
            OnCheckedChanged();
            Start();
        }
        /// <summary>
        /// Handlers are attached before the list download starts so RecordListDownloaded cannot be
        /// missed. The detection handler is then called directly with the definition already known
        /// from detection.
        /// </summary>
        protected void Start()
        {
            AttachHandlers();
            myInstrumentDataProvider_InstrumentDetected(this, new InstrumentDetectedEventArgs(_instrumentProperties.PQInstrumentDefinition));
        }
        /// <summary>
        /// Asks the parser to stop, unsubscribes and disposes the provider. Any exception is logged
        /// and swallowed, and the field is set to null either way, so a second call does nothing.
        /// Callers include the parser-error, records-downloaded, failed-download-start and closing
        /// paths.
        /// </summary>
        private void Stop()
        {
            Log.DebugWriteLine(this, "Stopping");
            if (_myInstrumentDataProvider != null)
            {
                try
                {
                    _myInstrumentDataProvider.RequestParserStop();
                    DetachHandlers();
                    _myInstrumentDataProvider.Dispose();
                }
                catch (Exception exception)
                {
                    Log.WriteException(this, exception);
                }
            }
            _myInstrumentDataProvider = null;
        }

        /// <summary>
        /// Advances the import count by one and shows the tracker's new text.
        /// </summary>
        private void MyInstrumentDataProviderOnSingleRecordImported(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<EventArgs>(MyInstrumentDataProviderOnSingleRecordImported), sender, e);
                return;
            }
            _importProgressTracker.RecordImported();
            lblProgress.Text = _importProgressTracker.GetText();
        }

        /// <summary>
        /// Finds the row whose EntryNo equals the event's record number in the grid's current data
        /// and first stores the provider state on it. Download-in-progress and finished states also
        /// update step info and progress. Receiving updates the state only. Any other state updates
        /// progress only.
        /// </summary>
        private void myInstrumentDataProvider_ProgressChanged(object sender, ProviderProgressUpdatedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new EventHandler<ProviderProgressUpdatedEventArgs>(myInstrumentDataProvider_ProgressChanged), sender, e);
                return;
            }

            int handle = gridView1.LocateByValue("EntryNo", e.RecordEntryNo);
            RecordEntry currentRow = (RecordEntry)gridView1.GetRow(handle);
            currentRow.SetProviderState(e.ProviderState);
            if (e.ProviderState == ProviderState.RecordsDownloadInProgress ||
                e.ProviderState == ProviderState.OperationFinished)
            {
                // At OperationFinished (the record is done) the row is forced to 100% with a nominal 1 of 1
                // byte, marked as saving, and its timer is stopped.
                if (e.ProviderState == ProviderState.OperationFinished)
                {
                    currentRow.UpdateProgress(new ProgressData(100, 1, 1));
                    currentRow.StepInfo = StepInfo.GetStepInfo(ConvertStepInfo.SavingConvertedRecords);
                    currentRow.Stop();
                }
                else
                {
                    // When the provider names a step, that step is shown together with the byte
                    // progress.
                    if (e.StepInfo != ConvertStepInfo.None)
                    {
                        currentRow.StepInfo = StepInfo.GetStepInfo(e.StepInfo);
                        currentRow.UpdateProgress(new ProgressData(e.Progress, e.TotalBytesToDownload, e.ActualBytesDownloaded));
                    }
                    else
                    {
                        // A conversion wait without step info is shown as the ConvertingToV step.
                        if (e.ProviderState == ProviderState.RecordsDownloadInProgress)
                        {
                            currentRow.StepInfo = StepInfo.GetStepInfo(ConvertStepInfo.ConvertingToV);
                        }

                        currentRow.UpdateProgress(new ProgressData(e.Progress, e.TotalBytesToDownload, e.ActualBytesDownloaded));
                    }
                }
            }
            else
            {
                // Receiving leaves the progress bar as it was; only the state set above changes.
                if (e.ProviderState != ProviderState.Receiving)
                {
                    currentRow.UpdateProgress(new ProgressData(e.Progress, e.TotalBytesToDownload, e.ActualBytesDownloaded));
                }
            }
        }

        /// <summary>
        /// Turns on unit-prefix rescaling for every family except A1282, stores the detected model
        /// and shows it in the header. It then starts the record-list download. The list arrives
        /// later through RecordListDownloaded.
        /// </summary>
        private void myInstrumentDataProvider_InstrumentDetected(object sender, InstrumentDetectedEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<InstrumentDetectedEventArgs>(myInstrumentDataProvider_InstrumentDetected), sender, e);
                return;
            }

            _myInstrumentDataProvider.RescalePQDataUnitPrefixesOnDownload = (e.InstrumentModel.PQInstrumentDefinition.Family != Family.A1282) ? true : false;

            _instrumentProperties = e.InstrumentModel;
            downloadHeader1.SetInfo(e.InstrumentModel);
            _myInstrumentDataProvider.StartRecordListDownload();
            downloadHeader1.SetProgressText(Localization.GetString("StatusBarDownloadingRecordList"));
        }

        /// <summary>
        /// Does nothing without a provider. Each subscription here has a matching removal in
        /// DetachHandlers, and calling this twice would deliver each event twice.
        /// </summary>
        private void AttachHandlers()
        {
            if (_myInstrumentDataProvider == null)
            {
                return;
            }
            _myInstrumentDataProvider.RecordListDownloaded += myInstrumentDataProvider_RecordListDownloaded;
            _myInstrumentDataProvider.ProgressChanged += myInstrumentDataProvider_ProgressChanged;
            _myInstrumentDataProvider.RecordsDownloaded += myInstrumentDataProvider_RecordsDownloaded;
            _myInstrumentDataProvider.ParserError += myInstrumentDataProvider_ParserError;
            _myInstrumentDataProvider.RecordErasedError += MyInstrumentDataProviderRecordErasedError;
            _myInstrumentDataProvider.RecordErased += MyInstrumentDataProviderRecordErased;
            _myInstrumentDataProvider.RecordsEraseFinish += myInstrumentDataProvider_RecordsEraseFinish;
            _myInstrumentDataProvider.SingleRecordImported += MyInstrumentDataProviderOnSingleRecordImported;
        }

        /// <summary>
        /// Mirror of AttachHandlers. It must run before the provider is disposed or replaced so no
        /// handler keeps firing into this form.
        /// </summary>
        private void DetachHandlers()
        {
            if (_myInstrumentDataProvider == null)
            {
                return;
            }

            _myInstrumentDataProvider.RecordListDownloaded -= myInstrumentDataProvider_RecordListDownloaded;
            _myInstrumentDataProvider.ProgressChanged -= myInstrumentDataProvider_ProgressChanged;
            _myInstrumentDataProvider.RecordsDownloaded -= myInstrumentDataProvider_RecordsDownloaded;
            _myInstrumentDataProvider.ParserError -= myInstrumentDataProvider_ParserError;
            _myInstrumentDataProvider.RecordErasedError -= MyInstrumentDataProviderRecordErasedError;
            _myInstrumentDataProvider.RecordErased -= MyInstrumentDataProviderRecordErased;
            _myInstrumentDataProvider.RecordsEraseFinish -= myInstrumentDataProvider_RecordsEraseFinish;
            _myInstrumentDataProvider.SingleRecordImported -= MyInstrumentDataProviderOnSingleRecordImported;
        }

        /// <summary>
        /// Re-enables the controls and tells the user the erase finished. It then rebuilds the grid
        /// from _pqRecordEntries, which RecordErased has already pruned, so erased records
        /// disappear without asking the instrument for a new list.
        /// </summary>
        private void myInstrumentDataProvider_RecordsEraseFinish(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<EventArgs>(myInstrumentDataProvider_RecordsEraseFinish), sender, e);
                return;
            }
            SetActiveElements(true);
            MessageBox.Show(Properties.Resources.RecordsDeletedText, Properties.Resources.RecordsDeletedWarning, MessageBoxButtons.OK,
                MessageBoxIcon.Information);
            myInstrumentDataProvider_RecordListDownloaded(sender, new RecordListDownloadedEventArgs(_pqRecordEntries.ToArray()));
            gridControl1.Refresh();
        }

        /// <summary>
        /// Removes every stored entry with the erased name, so duplicates by name all go.
        /// </summary>
        private void MyInstrumentDataProviderRecordErased(object sender, RecordsDeleteEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<RecordsDeleteEventArgs>(MyInstrumentDataProviderRecordErased), sender, e);
                return;
            }
            _pqRecordEntries.RemoveAll(x => x.Name == e.RecName);
        }

        private void MyInstrumentDataProviderRecordErasedError(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows the localized parser failure in the header and then stops and disposes the
        /// provider.
        /// </summary>
        private void myInstrumentDataProvider_ParserError(object sender, ParsingErrorEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<ParsingErrorEventArgs>(myInstrumentDataProvider_ParserError), sender, e);
                return;
            }

            ShowParsingErrorInfo(Localization.GetString("DownloadParserFailed"),
                e.ActualErrorType, e.ActualParserState, e.AdditionalInfo);
            Stop();
        }

        /// <summary>
        /// Builds the header message from the error type's enum name, the extra detail and the
        /// instrument's extended firmware version.
        /// </summary>
        private void ShowParsingErrorInfo(string errorMessage, ParsingErrorEventArgs.ErrorType errorType, string parserState, string additionalInfo)
        {
            LocalizedErrorInfo localizedErrorInfoBase = Localization.GetParserErrorInfo(EnumHelper<ParsingErrorEventArgs.ErrorType>.ToString(errorType),
                                additionalInfo, _instrumentProperties.PQInstrumentDefinition.FirmwareVersionExtended);
            downloadHeader1.ShowParserError(errorMessage, localizedErrorInfoBase, parserState);
        }

        /// <summary>
        /// Enables or disables download, delete, the filters and the grouping box together. They
        /// are disabled while a download or erase runs and re-enabled when the list arrives, an
        /// erase finishes or a download completes. _filters is null before the first list.
        /// </summary>
        private void SetActiveElements(bool state)
        {
            btnDownload.Enabled = state;
            btnDelete.Enabled = state;
            if (_filters != null)
            {
                _filters.Enabled = state;
            }

            gbGroup.Enabled = state;
        }

        /// <summary>
        /// The provider is stopped before the result is raised. OnRecordsDownloaded therefore finds
        /// the field null and does not close the provider a second time. Exceptions from
        /// subscribers or from closing the form are logged and shown with their stack trace.
        /// </summary>
        private void myInstrumentDataProvider_RecordsDownloaded(object sender, PQDataEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<PQDataEventArgs>(myInstrumentDataProvider_RecordsDownloaded), sender, e);
                return;
            }
            Log.DebugWriteLine(this, "Records downloaded");
            SetActiveElements(true);
            Stop();
            try
            {
                OnRecordsDownloaded(this, e);
            }
            catch (Exception ex)
            {
                Log.WriteException(this, "OnRecordsDownloaded", ex);
                MessageBox.Show(ex.Message + " " + ex.StackTrace, @"Error while downloading");
                return;
            }
        }

        /// <summary>
        /// Carries the downloaded PQData. Besides a completed download, the closing path also
        /// raises it, with partial data or with an empty PQData.
        /// </summary>
        public event EventHandler<PQDataEventArgs> RecordsDownloaded;

        /// <summary>
        /// Notifies subscribers, closes the form, then closes and drops the provider if one is
        /// still held, as on the closing path.
        /// </summary>
        protected virtual void OnRecordsDownloaded(object sender, PQDataEventArgs e)
        {
            RecordsDownloaded?.Invoke(this, e);
            Close();
            if (_myInstrumentDataProvider != null)
            {
                _myInstrumentDataProvider.Close();
                _myInstrumentDataProvider = null;
            }
        }

        /// <summary>
        /// Rebuilds every row. The provider calls it, and so does RecordsEraseFinish with the
        /// pruned list. Each entry's display number is stored on its properties and parsed as
        /// EntryNo, which progress events later use to find the row. Its "interval" property is
        /// also parsed as an int, so non-numeric text throws FormatException.
        /// </summary>
        private void myInstrumentDataProvider_RecordListDownloaded(object sender, RecordListDownloadedEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<RecordListDownloadedEventArgs>(myInstrumentDataProvider_RecordListDownloaded),
                    sender, e);
                return;
            }


            SetActiveElements(true);
            gridControl1.Visible = true;
            flowLayoutPanel1.Visible = true;
            // A new generator on each rebuild, but with the dialog's fixed seed.
            DeterministicGuidGenerator deterministicGuidGenerator = new DeterministicGuidGenerator();
            _records = new BindingList<RecordEntry>();
            // Only the first list is kept, so entries pruned by RecordErased stay pruned when that
            // list is replayed.
            if (_pqRecordEntries == null)
            {
                _pqRecordEntries = e.RecordEntryList.ToList();
            }
            foreach (IntermediateData entry in e.RecordEntryList)
            {
                entry.Properties.DownloadedAsEntryNo = _instrumentProperties.GetDisplayRecordEntryNumber(entry);
                FileNamePresenter fileNamePresenter = new FileNamePresenter(entry.Name, entry.VirtualName);
                RecordEntry x = new RecordEntry(fileNamePresenter)
                {
                    EntryNo = int.Parse(entry.Properties.DownloadedAsEntryNo),
                    StartTime = entry.Properties.ActualStartTime,
                    EndTime = entry.Properties.ActualStopTime,
                    ByteSize = entry.FileSize,
                    RecordType = entry.Properties.SubType,
                    Guid = deterministicGuidGenerator.Get(fileNamePresenter.VirtualPath, _randomGuidSeed).ToString(),
                    SiteNode = _listOfSiteNodes.FirstOrDefault(),
                    Interval = int.Parse(entry.Properties.AdvancedProperties["interval"]),
                    Icon = Localization.GetSmallRecordTypeIcon(entry.Properties)
                };
                x.RecordChecked += EntryOnRecordChecked;
                _records.Add(x);
            }

            // Static names used for unknown sites and sub-sites, set to localized text.
            PQSite.UnknownSiteName = Localization.SiteUnknown;
            PQSubSite.UnknownSubSiteName = Localization.SubSiteUnknown;
            
            repositoryItemLookUpEdit1.DataSource = _listOfSiteNodes;
            // The FullName column is added only once; without this check each rebuild would add
            // another.
            if (repositoryItemLookUpEdit1.Columns.Count == 0)
            {
                repositoryItemLookUpEdit1.Columns.Add(new LookUpColumnInfo("FullName"));
            }
            // The previous filter control is detached before a new one replaces it, so no old
            // control keeps firing RecordsFiltered.
            if (_filters != null)
            {
                _filters.RecordsFiltered -= FiltersOnRecordsFiltered;
                tableLayoutPanel3.Controls.Remove(_filters);
                _filters.Dispose();
            }
            _filters = new ShowRecordsFilter();
            _filters.RecordsFiltered += FiltersOnRecordsFiltered;
            // The filter gets the full stored list and the record types present in the new rows.
            _filters.Init(_pqRecordEntries, _records.Select(x => x.RecordType));
            tableLayoutPanel3.Controls.Add(_filters, 1, 0);

            // The first display shows every type present in the received list.
            FiltersOnRecordsFiltered(this, new RecordListDownloadedEventArgs(e.RecordEntryList));

            downloadHeader1.HideProgressBar();

            // Brings the select-all checkbox in line with the new rows.
            CheckSelection();
        }


        /// <summary>
        /// A RecordEntry reports its own check. Every data row of the current view is scanned, and
        /// any row equal to it is redrawn.
        /// </summary>
        private void EntryOnRecordChecked(object sender, EventArgs eventArgs)
        {
            if (sender is RecordEntry eventEntry)
            {
                for (int i = 0; i < gridView1.DataRowCount; i++)
                {
                    object gridData = gridView1.GetRow(i);
                    if (eventEntry.Equals(gridData))
                    {
                        gridView1.RefreshRow(i);
                    }
                }
            }
        }

        /// <summary>
        /// Counts selected rows over all of _records. All selected gives Checked, none gives
        /// Unchecked, and anything else gives Indeterminate. For example, 3 of 5 gives
        /// Indeterminate. An empty list matches the all-selected test first (0 == 0), so it shows
        /// Checked.
        /// </summary>
        private void CheckSelection()
        {
            _anySelected = true;
            _allSelected = false;
            if (_records.Count(x => x.Selected) == _records.Count)
            {
                _allSelected = true;
            }
            else if (_records.Count(x => x.Selected) == 0)
            {
                _anySelected = false;
            }
            else
            {
                _anySelected = true;
            }
            if (!_anySelected)
            {
                cbSelection.CheckState = CheckState.Unchecked;
            }
            else
            {
                if (_allSelected)
                {
                    cbSelection.CheckState = CheckState.Checked;
                }
                else
                {
                    cbSelection.CheckState = CheckState.Indeterminate;
                }
            }
        }

        /// <summary>
        /// Sets the shared stop flag, shows a wait form and blocks in WaitAndDispose for up to
        /// about 20 s while a download runs. If a provider is then still held, any partial data is
        /// raised and the provider is stopped. Otherwise an empty PQData is raised.
        /// </summary>
        private void ImportDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            Log.DebugWriteLine(this, "Closing, reason: {0}", e.CloseReason.ToString());
            // Static and shared by all providers. WaitAndDispose keeps waiting only while it still
            // equals -1, so another change to it ends the wait early.
            InstrumentDataProvider.ShouldStop = -1;
            _cnt = 0;

            ShowWaitForm();
            WaitAndDispose(sender,e);
            if (_myInstrumentDataProvider != null)
            {
                PQData partialData = _myInstrumentDataProvider.GetPartialData();
                if (partialData != null)
                {
                    OnRecordsDownloaded(this, new PQDataEventArgs(partialData));
                }
                Stop();
            }
            else
            {
                OnRecordsDownloaded(this, new PQDataEventArgs(new PQData()));
            }
        }

        /// <summary>
        /// Top-most message without a cancel option. It is stored in _am so WaitAndDispose can
        /// close it.
        /// </summary>
        private void ShowWaitForm()
        {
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

        /// <summary>
        /// Switches the grid to the selected rows only, starts the import count and reveals the
        /// progress bands. It disposes the range popup so ranges can no longer be edited, disables
        /// the controls, and starts downloading the selected records in StartTime order.
        /// </summary>
        private void downloadBtn_Click(object sender, EventArgs e)
        {
            List<RecordEntry> selectedRecords = _records.Where(x => x.Selected).ToList();
            BindingList<RecordEntry> downloadingRecords = new BindingList<RecordEntry>(selectedRecords);
            gridControl1.DataSource = downloadingRecords;

            _importProgressTracker.Init(downloadingRecords.Count);
            lblProgress.Text = _importProgressTracker.GetText();
            lblProgress.Visible = true;

            gridBand3.Visible = true;
            gridBand4.Visible = true;
            repositoryItemPopupContainerEdit1.PopupControl.Dispose();
            SetActiveElements(false);
            try
            {
                IList<IRecordEntryInfo> list = new List<IRecordEntryInfo>();
                foreach (RecordEntry item in selectedRecords.OrderBy(x => x.StartTime))
                {
                    // With grouping on, each row uses its own Guid; with grouping off, all rows
                    // share the dialog's GUID. A chosen site node's ID replaces either choice.
                    string groupGuid;
                    if (checkBox1.Checked)
                    {
                        groupGuid = item.Guid;

                    }
                    else
                    {
                        groupGuid = _nonGroupableGuid.ToString();
                    }
                    if (item.SiteNode?.SiteNode != null)
                    {
                        groupGuid = ((IPQSimpleProperties)item.SiteNode.SiteNode.ActualData).ID;
                    }

                    // StartIndex and EndIndex are whatever the range popup last wrote to the row.
                    RecordEntryInfo entryInfo = new RecordEntryInfo(item.EntryNo, item.FullName, item.ByteSize, groupGuid, PQType.Trend, item.StartIndex, item.EndIndex);
                    list.Add(entryInfo);
                }
                _myInstrumentDataProvider.StartRecordsDownload(list, false);
                downloadHeader1.SetProgressText(Localization.GetString("StatusBarDetectingInstrument"));
            }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
                Stop();
            }
        }

        /// <summary>
        /// Only closes the form. The FormClosing handler does the cleanup and raises the result.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// While a download is in progress, the stop flag is -1 and fewer than 200 waits have
        /// passed, it waits 100 ms and calls itself again. For example, a download that ends after
        /// 1.5 s takes 15 waits. The parser is then asked to stop unless the list download is
        /// running, and the wait form is closed. Handlers are detached and the form is disposed.
        /// </summary>
        private void WaitAndDispose(object sender, EventArgs e)
        {
            if (_myInstrumentDataProvider != null)
            {
                if (_myInstrumentDataProvider.State == ProviderState.RecordsDownloadInProgress &&
                    InstrumentDataProvider.ShouldStop == -1 && _cnt < 200)
                {
                    // The event is never set, so WaitOne simply blocks this thread for 100 ms.
                    new ManualResetEvent(false).WaitOne(100);
                    _cnt++;
                    WaitAndDispose(sender, e);
                    return;
                }
                if (_myInstrumentDataProvider.State != ProviderState.RecordListDownloadInProgress)
                {
                    _myInstrumentDataProvider.RequestParserStop();
                }
            }
            _am.Close();
            DetachHandlers();
            base.Dispose();
        }

        /// <summary>
        /// Asks for confirmation, with Cancel as the default. It then sends the selected rows for
        /// erase, except rows whose name contains "REC.REC". If nothing remains it returns with the
        /// controls still enabled. Otherwise the grid shows the selection and the provider starts
        /// erasing; RecordErased and RecordsEraseFinish follow.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (
                MessageBox.Show(Properties.Resources.DeleteRecordsText, Properties.Resources.DeleteRecordsWarning, MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.OK)
            {
                return;
            }
            Log.DebugWriteLine(this, "erase click begin");
            List<IRecordEntryInfo> list = new List<IRecordEntryInfo>();

            IEnumerable<RecordEntry> selectedEntries = _records.Where(x => x.Selected);

            foreach (RecordEntry item in selectedEntries)
            {
                if (item.Selected && !item.FullName.Contains("REC.REC"))
                {
                    list.Add(new RecordEntryInfo(item.EntryNo, item.FullName, item.ByteSize, null, PQType.Trend, 0, 0));
                }
            }
            if (!list.Any())
            {
                return;
            }

            SetActiveElements(false);

            gridControl1.DataSource = selectedEntries;
            Log.DebugWriteLine(this, "download click end");
            _myInstrumentDataProvider.StartRecordsDelete(list);
        }

        /// <summary>
        /// Sizes the popup to the ImportRange it hosts. It then loads the range control with the
        /// focused row's start, end and interval as bounds, plus the row's last chosen download
        /// times, so reopening shows the previous choice.
        /// </summary>
        private void repositoryItemPopupContainerEdit1_QueryPopUp(object sender, CancelEventArgs e)
        {
            PopupContainerControl popup = (sender as PopupContainerEdit).Properties.PopupControl;

            ImportRange source = popup?.Controls.OfType<ImportRange>().FirstOrDefault();
            if (source != null)
            {
                popup.Size = source.Size;
            }


            RecordEntry entry = (RecordEntry)gridView1.GetRow(gridView1.FocusedRowHandle);
            IImportRecordIndexBounds bounds = new ImportRecordIndexBoundsProvider(entry.StartTime, entry.EndTime, entry.Interval);

            _rangeControl.InitValues(bounds, entry.StartTimeDownload, entry.EndTimeDownload);
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            OnCheckedChanged();
        }

        /// <summary>
        /// GroupIndex 0 groups the grid by Session and -1 removes the grouping. The same checkbox
        /// decides the group ids at download.
        /// </summary>
        private void OnCheckedChanged()
        {
            if (checkBox1.Checked)
            {
                gridView1.Columns["Session"].GroupIndex = 0;
            }
            else
            {
                gridView1.Columns["Session"].GroupIndex = -1;
            }
        }

        /// <summary>
        /// A group row shows the running-record label when the checker reports its session as
        /// running, and the session name otherwise.
        /// </summary>
        private void gridView1_CustomDrawGroupRow(object sender, RowObjectCustomDrawEventArgs e)
        {
            GridGroupRowInfo g = e.Info as GridGroupRowInfo;
            if (g == null)
            {
                return;
            }
            if (_runningRecordChecker.IsSessionRunning((string)g.EditValue))
            {
                g.GroupText = Localization.GetString("RunningRecord");
            }
            else
            {
                g.GroupText = (string)g.EditValue;
            }
        }

        /// <summary>
        /// The box only shows the selection (CheckSelection); it does not check itself, because
        /// runtimes cycle a three-state box in different orders. A click selects every record,
        /// or clears them all when all are selected.
        /// </summary>
        private void cbSelection_Click(object sender, EventArgs e)
        {
            // Acts on every row in _records, including rows the filter currently hides.
            bool select = cbSelection.CheckState != CheckState.Checked;
            _records.ForEach(x => x.Selected = select);
            CheckSelection();
        }

        /// <summary>
        /// Selected rows are light blue, unselected running records light green, and all others
        /// transparent. Selection wins over running. Group rows are skipped.
        /// </summary>
        private void gridView1_RowStyle(object sender, RowStyleEventArgs e)
        {
            RecordEntry row = (RecordEntry)gridView1.GetRow(e.RowHandle);
            if (row == null || !gridView1.IsDataRow(e.RowHandle))
            {
                return;
            }
            if (row.Selected)
            {
                e.Appearance.BackColor = Color.LightSkyBlue;
            }
            else if (_runningRecordChecker.IsRecordRunning(row.Name, row.Session))
            {
                e.Appearance.BackColor =Color.FromArgb(207,255,223);
            }
            else
            {
                e.Appearance.BackColor = Color.Transparent;
            }
        }

        /// <summary>
        /// During a drag, each newly entered data row is toggled once and becomes the anchor.
        /// Re-entering the anchor or an invalid handle does nothing.
        /// </summary>
        private void gridView1_MouseMove(object sender, MouseEventArgs e)
        {
            if (!_enableTracking)
                return;
            GridHitInfo hi = (sender as GridView).CalcHitInfo(new Point(e.X, e.Y));
            if (_hotTrackRow == hi.RowHandle || hi.RowHandle == int.MinValue)
                return;
            if (hi != null && hi.InDataRow)
            {
                SelectRow(hi.RowHandle);
            }
            _hotTrackRow = hi.RowHandle;
        }

        /// <summary>
        /// Ends drag tracking and stores the row under the pointer as the anchor for a later
        /// Shift-click.
        /// </summary>
        private void gridView1_MouseUp(object sender, MouseEventArgs e)
        {
            _enableTracking = false;
            Point pt = new Point(e.X, e.Y);
            BandedGridHitInfo hi = gridView1.CalcHitInfo(pt);
            if (hi != null)
                _hotTrackRow = hi.RowHandle;
        }

        /// <summary>
        /// With Shift held and an anchor set, every handle from the lower to the higher of the two
        /// is passed to SelectRow, which skips the anchor itself. When the anchor is above the
        /// click, the range stops one short of it. For example, anchor 6 and click 3 toggle rows 3,
        /// 4 and 5.
        /// </summary>
        private void gridView1_RowClick(object sender, RowClickEventArgs e)
        {
            if (_shiftSelection && _hotTrackRow != int.MinValue)
            {
                int start = _hotTrackRow;
                int end = e.RowHandle;
                if (_hotTrackRow > e.RowHandle)
                {
                    start = e.RowHandle;
                    end = _hotTrackRow - 1;
                }
                for (int n = start; n <= end; n++)
                {
                    SelectRow(n);
                }
                _shiftSelection = false;
            }
        }

        /// <summary>
        /// Toggles one data row's Selected flag, updates the select-all box and redraws the row. It
        /// ignores the anchor handle and group rows.
        /// </summary>
        private void SelectRow(int handle)
        {
            object obj = gridView1.GetRow(handle);
            if (_hotTrackRow == handle)
                return;
            if (!gridView1.IsDataRow(handle))
                return;
            var row = (RecordEntry)obj;
            row.Selected = !row.Selected;
            CheckSelection();
            gridView1.RefreshRow(handle);
        }

        /// <summary>
        /// Ignored while Shift is held, outside any column, or on the Range and SiteNode columns so
        /// their editors still open. A hit on a row starts drag tracking. The row under the pointer
        /// becomes the anchor and, if it is a data row, is toggled.
        /// </summary>
        private void gridView1_MouseDown(object sender, MouseEventArgs e)
        {
            if (_shiftSelection) return;
            BandedGridHitInfo hitInformation = gridView1.CalcHitInfo(e.Location);
            if (hitInformation.Column == null)
                return;
            string column = hitInformation.Column.FieldName;
            if (column == "Range" || column == "SiteNode")
            {
                return;
            }
            Point pt = new Point(e.X, e.Y);
            GridHitInfo hi = gridView1.CalcHitInfo(pt);
            if (hi != null)
            {
                if (hi.HitTest == GridHitTest.Row)
                    _enableTracking = true;
            }
            object obj = gridView1.GetRow(hi.RowHandle);
            _hotTrackRow = hi.RowHandle;
            if (!gridView1.IsDataRow(hi.RowHandle))
                return;
            var row = (RecordEntry)obj;
            row.Selected = !row.Selected;
            CheckSelection();
            gridView1.RefreshRow(hi.RowHandle);
        }

        /// <summary>
        /// Only the Shift key itself starts Shift-range mode.
        /// </summary>
        private void gridView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ShiftKey)
            {
                _shiftSelection = true;
            }
        }

        private void gridView1_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ShiftKey)
            {
                _shiftSelection = false;
            }
        }

        /// <summary>
        /// Opening an in-place editor cancels any drag or Shift selection in progress.
        /// </summary>
        private void gridView1_ShownEditor(object sender, EventArgs e)
        {
            _enableTracking = false;
            _shiftSelection = false;
        }

        /// <summary>
        /// If the first row is a running record it gets -1 for ascending and 1 for descending.
        /// Otherwise, if the second row is running, the reverse applies. When both run, the first
        /// check decides. When neither runs, Handled stays false and the default comparison is
        /// used.
        /// </summary>
        private void gridView1_CustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            if (_runningRecordChecker.IsRecordRunning(((RecordEntry)(e.RowObject1)).Name, ((RecordEntry)(e.RowObject1)).Session))
            {
                if (e.SortOrder == DevExpress.Data.ColumnSortOrder.Ascending)
                {
                    e.Result = -1;
                }
                else
                {
                    e.Result = 1;
                }

                e.Handled = true;
                return;
            }
            if (_runningRecordChecker.IsRecordRunning(((RecordEntry)(e.RowObject2)).Name, ((RecordEntry)(e.RowObject2)).Session))
            {
                if (e.SortOrder == DevExpress.Data.ColumnSortOrder.Ascending)
                {
                    e.Result = 1;
                }
                else
                {
                    e.Result = -1;
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Only General records with a non-null value get the range popup editor in the Range
        /// column. Every other cell keeps the column's default editor.
        /// </summary>
        private void gridView1_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            if (e.CellValue == null)
            {
                return;
            }
            RecordEntry row = (RecordEntry)gridView1.GetRow(e.RowHandle);
            if (row.RecordType != RecordSubType.General)
            {
                return;
            }
            if (e.Column.FieldName == "Range")
            {
                e.RepositoryItem = repositoryItemPopupContainerEdit1;
            }
        }

        /// <summary>
        /// Commits the chosen site to the row at once, so SiteNode is set before a download reads
        /// it.
        /// </summary>
        private void repositoryItemLookUpEdit1_EditValueChanged(object sender, EventArgs e)
        {
            gridView1.PostEditor();
        }

        private void btnCollapse_Click(object sender, EventArgs e)
        {
            gridView1.CollapseAllGroups();
        }

        private void btnExpand_Click(object sender, EventArgs e)
        {
            gridView1.ExpandAllGroups();
        }

        /// <summary>
        /// Disposes only the designer container. The provider is released through Stop and the
        /// closing path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The progress, step, time-remaining and speed columns sit in bands that start hidden
        /// (VisibleIndex -1) until a download begins. Most columns use custom sort mode, so
        /// gridView1_CustomColumnSort is consulted. cbSelection is three-state with AutoCheck off,
        /// and checkBox1 starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DownloadDialog));
            tableLayoutPanel1 = new TableLayoutPanel();
            downloadHeader1 = new DownloadHeader();
            tableLayoutPanel2 = new TableLayoutPanel();
            btnDownload = new Button();
            button2 = new Button();
            btnDelete = new Button();
            panel1 = new Panel();
            tableLayoutPanel3 = new TableLayoutPanel();
            gbGroup = new GroupBox();
            cbSelection = new CheckBox();
            checkBox1 = new CheckBox();
            panel2 = new Panel();
            gridControl1 = new MyGridControl();
            gridView1 = new AdvBandedGridView();
            gridBand1 = new GridBand();
            gdId = new BandedGridColumn();
            gridBand6 = new GridBand();
            gdIcon = new BandedGridColumn();
            repositoryItemPictureEdit1 = new RepositoryItemPictureEdit();
            gridBand2 = new GridBand();
            gdRecordTime = new BandedGridColumn();
            gdFileName = new BandedGridColumn();
            gridBand5 = new GridBand();
            gdStartTime = new BandedGridColumn();
            gdEndTime = new BandedGridColumn();
            mainRecordBand = new GridBand();
            gdFileSize = new BandedGridColumn();
            gdDownloadLocation = new BandedGridColumn();
            repositoryItemLookUpEdit1 = new RepositoryItemLookUpEdit();
            gdSession = new BandedGridColumn();
            gdRange = new BandedGridColumn();
            gridBand3 = new GridBand();
            gdProgress = new BandedGridColumn();
            repositoryItemProgressBar1 = new RepositoryItemProgressBar();
            gdStepInfo = new BandedGridColumn();
            gridBand4 = new GridBand();
            gdTimeRemaining = new BandedGridColumn();
            gdDownloadSpeed = new BandedGridColumn();
            repositoryItemPopupContainerEdit1 = new RepositoryItemPopupContainerEdit();
            repositoryItemTextEdit1 = new RepositoryItemTextEdit();
            flowLayoutPanel1 = new FlowLayoutPanel();
            btnExpand = new SimpleButton();
            btnCollapse = new SimpleButton();
            lblProgress = new Label();
            tableLayoutPanel1.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            panel1.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            gbGroup.SuspendLayout();
            panel2.SuspendLayout();
            ((ISupportInitialize)gridControl1).BeginInit();
            ((ISupportInitialize)gridView1).BeginInit();
            ((ISupportInitialize)repositoryItemPictureEdit1).BeginInit();
            ((ISupportInitialize)repositoryItemLookUpEdit1).BeginInit();
            ((ISupportInitialize)repositoryItemProgressBar1).BeginInit();
            ((ISupportInitialize)repositoryItemPopupContainerEdit1).BeginInit();
            ((ISupportInitialize)repositoryItemTextEdit1).BeginInit();
            flowLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(downloadHeader1, 1, 1);
            tableLayoutPanel1.Controls.Add(tableLayoutPanel2, 2, 3);
            tableLayoutPanel1.Controls.Add(panel1, 1, 4);
            tableLayoutPanel1.Controls.Add(panel2, 1, 3);
            tableLayoutPanel1.Controls.Add(flowLayoutPanel1, 1, 2);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // downloadHeader1
            // 
            resources.ApplyResources(downloadHeader1, "downloadHeader1");
            downloadHeader1.Name = "downloadHeader1";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(tableLayoutPanel2, "tableLayoutPanel2");
            tableLayoutPanel2.Controls.Add(btnDownload, 1, 0);
            tableLayoutPanel2.Controls.Add(button2, 1, 1);
            tableLayoutPanel2.Controls.Add(btnDelete, 1, 3);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // btnDownload
            // 
            resources.ApplyResources(btnDownload, "btnDownload");
            btnDownload.Image = Properties.Resources.download;
            btnDownload.Name = "btnDownload";
            btnDownload.UseVisualStyleBackColor = true;
            btnDownload.Click += downloadBtn_Click;
            // 
            // button2
            // 
            resources.ApplyResources(button2, "button2");
            button2.Name = "button2";
            button2.UseVisualStyleBackColor = true;
            button2.Click += button2_Click;
            // 
            // btnDelete
            // 
            resources.ApplyResources(btnDelete, "btnDelete");
            btnDelete.Name = "btnDelete";
            btnDelete.UseVisualStyleBackColor = true;
            btnDelete.Click += btnDelete_Click;
            // 
            // panel1
            // 
            panel1.Controls.Add(tableLayoutPanel3);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(tableLayoutPanel3, "tableLayoutPanel3");
            tableLayoutPanel3.Controls.Add(gbGroup, 0, 0);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // gbGroup
            // 
            gbGroup.Controls.Add(cbSelection);
            gbGroup.Controls.Add(checkBox1);
            resources.ApplyResources(gbGroup, "gbGroup");
            gbGroup.Name = "gbGroup";
            gbGroup.TabStop = false;
            // 
            // cbSelection
            // 
            resources.ApplyResources(cbSelection, "cbSelection");
            cbSelection.Name = "cbSelection";
            cbSelection.ThreeState = true;
            cbSelection.UseVisualStyleBackColor = true;
            cbSelection.AutoCheck = false;
            cbSelection.Click += cbSelection_Click;
            // 
            // checkBox1
            // 
            resources.ApplyResources(checkBox1, "checkBox1");
            checkBox1.Checked = true;
            checkBox1.CheckState = CheckState.Checked;
            checkBox1.Name = "checkBox1";
            checkBox1.UseVisualStyleBackColor = true;
            checkBox1.CheckedChanged += checkBox1_CheckedChanged;
            // 
            // panel2
            // 
            panel2.Controls.Add(gridControl1);
            resources.ApplyResources(panel2, "panel2");
            panel2.Name = "panel2";
            // 
            // gridControl1
            // 
            resources.ApplyResources(gridControl1, "gridControl1");
            gridControl1.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            gridControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            gridControl1.MainView = gridView1;
            gridControl1.Name = "gridControl1";
            gridControl1.RepositoryItems.AddRange(new RepositoryItem[] {
                repositoryItemProgressBar1,
                repositoryItemLookUpEdit1,
                repositoryItemPopupContainerEdit1,
                repositoryItemPictureEdit1,
                repositoryItemTextEdit1});
            gridControl1.ViewCollection.AddRange(new BaseView[] {
                gridView1});
            // 
            // gridView1
            // 
            gridView1.Bands.AddRange(new GridBand[] {
                gridBand1,
                gridBand6,
                gridBand2,
                gridBand5,
                mainRecordBand,
                gridBand3,
                gridBand4});
            gridView1.Columns.AddRange(new BandedGridColumn[] {
                gdIcon,
                gdFileName,
                gdTimeRemaining,
                gdDownloadLocation,
                gdStepInfo,
                gdId,
                gdRecordTime,
                gdStartTime,
                gdEndTime,
                gdProgress,
                gdFileSize,
                gdDownloadSpeed,
                gdRange,
                gdSession});
            gridView1.GridControl = gridControl1;
            gridView1.Name = "gridView1";
            gridView1.OptionsBehavior.AutoExpandAllGroups = true;
            gridView1.OptionsCustomization.AllowFilter = false;
            gridView1.OptionsMenu.EnableColumnMenu = false;
            gridView1.OptionsMenu.EnableFooterMenu = false;
            gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            gridView1.OptionsView.AnimationType = GridAnimationType.AnimateAllContent;
            gridView1.OptionsView.ShowBands = false;
            gridView1.OptionsView.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
            gridView1.OptionsView.ShowGroupPanel = false;
            gridView1.OptionsView.ShowIndicator = false;
            gridView1.RowClick += gridView1_RowClick;
            gridView1.CustomDrawGroupRow += gridView1_CustomDrawGroupRow;
            gridView1.RowStyle += gridView1_RowStyle;
            gridView1.CustomRowCellEdit += gridView1_CustomRowCellEdit;
            gridView1.ShownEditor += gridView1_ShownEditor;
            gridView1.CustomColumnSort += gridView1_CustomColumnSort;
            gridView1.KeyDown += gridView1_KeyDown;
            gridView1.KeyUp += gridView1_KeyUp;
            gridView1.MouseDown += gridView1_MouseDown;
            gridView1.MouseUp += gridView1_MouseUp;
            gridView1.MouseMove += gridView1_MouseMove;
            // 
            // gridBand1
            // 
            resources.ApplyResources(gridBand1, "gridBand1");
            gridBand1.Columns.Add(gdId);
            gridBand1.VisibleIndex = 0;
            // 
            // gdId
            // 
            resources.ApplyResources(gdId, "gdId");
            gdId.FieldName = "EntryNo";
            gdId.Name = "gdId";
            gdId.OptionsColumn.AllowEdit = false;
            gdId.RowCount = 2;
            gdId.SortMode = ColumnSortMode.Custom;
            // 
            // gridBand6
            // 
            resources.ApplyResources(gridBand6, "gridBand6");
            gridBand6.Columns.Add(gdIcon);
            gridBand6.VisibleIndex = 1;
            // 
            // gdIcon
            // 
            resources.ApplyResources(gdIcon, "gdIcon");
            gdIcon.ColumnEdit = repositoryItemPictureEdit1;
            gdIcon.FieldName = "Icon";
            gdIcon.Name = "gdIcon";
            gdIcon.OptionsColumn.AllowEdit = false;
            gdIcon.RowCount = 2;
            gdIcon.SortMode = ColumnSortMode.Custom;
            // 
            // repositoryItemPictureEdit1
            // 
            repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            // 
            // gridBand2
            // 
            resources.ApplyResources(gridBand2, "gridBand2");
            gridBand2.Columns.Add(gdRecordTime);
            gridBand2.Columns.Add(gdFileName);
            gridBand2.VisibleIndex = 2;
            // 
            // gdRecordTime
            // 
            resources.ApplyResources(gdRecordTime, "gdRecordTime");
            gdRecordTime.FieldName = "RecordTypeString";
            gdRecordTime.Name = "gdRecordTime";
            gdRecordTime.OptionsColumn.AllowEdit = false;
            gdRecordTime.SortMode = ColumnSortMode.Custom;
            // 
            // gdFileName
            // 
            resources.ApplyResources(gdFileName, "gdFileName");
            gdFileName.FieldName = "Name";
            gdFileName.Name = "gdFileName";
            gdFileName.OptionsColumn.AllowEdit = false;
            gdFileName.RowIndex = 1;
            gdFileName.SortMode = ColumnSortMode.Custom;
            // 
            // gridBand5
            // 
            resources.ApplyResources(gridBand5, "gridBand5");
            gridBand5.Columns.Add(gdStartTime);
            gridBand5.Columns.Add(gdEndTime);
            gridBand5.VisibleIndex = 3;
            // 
            // gdStartTime
            // 
            resources.ApplyResources(gdStartTime, "gdStartTime");
            gdStartTime.DisplayFormat.FormatString = "G";
            gdStartTime.DisplayFormat.FormatType = FormatType.DateTime;
            gdStartTime.FieldName = "StartTime";
            gdStartTime.Name = "gdStartTime";
            gdStartTime.OptionsColumn.AllowEdit = false;
            gdStartTime.SortMode = ColumnSortMode.Custom;
            // 
            // gdEndTime
            // 
            resources.ApplyResources(gdEndTime, "gdEndTime");
            gdEndTime.DisplayFormat.FormatString = "G";
            gdEndTime.DisplayFormat.FormatType = FormatType.DateTime;
            gdEndTime.FieldName = "EndTime";
            gdEndTime.Name = "gdEndTime";
            gdEndTime.OptionsColumn.AllowEdit = false;
            gdEndTime.RowIndex = 1;
            gdEndTime.SortMode = ColumnSortMode.Custom;
            // 
            // mainRecordBand
            // 
            resources.ApplyResources(mainRecordBand, "mainRecordBand");
            mainRecordBand.Columns.Add(gdFileSize);
            mainRecordBand.Columns.Add(gdDownloadLocation);
            mainRecordBand.Columns.Add(gdSession);
            mainRecordBand.Columns.Add(gdRange);
            mainRecordBand.VisibleIndex = 4;
            // 
            // gdFileSize
            // 
            resources.ApplyResources(gdFileSize, "gdFileSize");
            gdFileSize.FieldName = "FileSize";
            gdFileSize.Name = "gdFileSize";
            gdFileSize.OptionsColumn.AllowEdit = false;
            gdFileSize.SortMode = ColumnSortMode.Custom;
            // 
            // gdDownloadLocation
            // 
            resources.ApplyResources(gdDownloadLocation, "gdDownloadLocation");
            gdDownloadLocation.ColumnEdit = repositoryItemLookUpEdit1;
            gdDownloadLocation.FieldName = "SiteNode";
            gdDownloadLocation.Name = "gdDownloadLocation";
            gdDownloadLocation.SortMode = ColumnSortMode.Custom;
            // 
            // repositoryItemLookUpEdit1
            // 
            resources.ApplyResources(repositoryItemLookUpEdit1, "repositoryItemLookUpEdit1");
            repositoryItemLookUpEdit1.Buttons.AddRange(new EditorButton[] {
                new EditorButton((ButtonPredefines)resources.GetObject("repositoryItemLookUpEdit1.Buttons"))});
            repositoryItemLookUpEdit1.Name = "repositoryItemLookUpEdit1";
            repositoryItemLookUpEdit1.ShowFooter = false;
            repositoryItemLookUpEdit1.ShowHeader = false;
            repositoryItemLookUpEdit1.EditValueChanged += repositoryItemLookUpEdit1_EditValueChanged;
            // 
            // gdSession
            // 
            resources.ApplyResources(gdSession, "gdSession");
            gdSession.FieldName = "Session";
            gdSession.Name = "gdSession";
            // 
            // gdRange
            // 
            resources.ApplyResources(gdRange, "gdRange");
            gdRange.FieldName = "Range";
            gdRange.Name = "gdRange";
            gdRange.RowIndex = 1;
            gdRange.SortMode = ColumnSortMode.Custom;
            // 
            // gridBand3
            // 
            resources.ApplyResources(gridBand3, "gridBand3");
            gridBand3.Columns.Add(gdProgress);
            gridBand3.Columns.Add(gdStepInfo);
            gridBand3.VisibleIndex = -1;
            // 
            // gdProgress
            // 
            resources.ApplyResources(gdProgress, "gdProgress");
            gdProgress.ColumnEdit = repositoryItemProgressBar1;
            gdProgress.FieldName = "Progress";
            gdProgress.Name = "gdProgress";
            gdProgress.OptionsColumn.AllowEdit = false;
            // 
            // repositoryItemProgressBar1
            // 
            repositoryItemProgressBar1.Name = "repositoryItemProgressBar1";
            repositoryItemProgressBar1.ReadOnly = true;
            repositoryItemProgressBar1.ShowTitle = true;
            // 
            // gdStepInfo
            // 
            resources.ApplyResources(gdStepInfo, "gdStepInfo");
            gdStepInfo.FieldName = "StepInfo";
            gdStepInfo.Name = "gdStepInfo";
            gdStepInfo.OptionsColumn.AllowEdit = false;
            gdStepInfo.RowIndex = 1;
            // 
            // gridBand4
            // 
            resources.ApplyResources(gridBand4, "gridBand4");
            gridBand4.Columns.Add(gdTimeRemaining);
            gridBand4.Columns.Add(gdDownloadSpeed);
            gridBand4.VisibleIndex = -1;
            // 
            // gdTimeRemaining
            // 
            resources.ApplyResources(gdTimeRemaining, "gdTimeRemaining");
            gdTimeRemaining.FieldName = "ActualTimeRemaining";
            gdTimeRemaining.Name = "gdTimeRemaining";
            gdTimeRemaining.OptionsColumn.AllowEdit = false;
            // 
            // gdDownloadSpeed
            // 
            resources.ApplyResources(gdDownloadSpeed, "gdDownloadSpeed");
            gdDownloadSpeed.FieldName = "DownloadSpeed";
            gdDownloadSpeed.Name = "gdDownloadSpeed";
            gdDownloadSpeed.OptionsColumn.AllowEdit = false;
            gdDownloadSpeed.RowIndex = 1;
            // 
            // repositoryItemPopupContainerEdit1
            // 
            resources.ApplyResources(repositoryItemPopupContainerEdit1, "repositoryItemPopupContainerEdit1");
            repositoryItemPopupContainerEdit1.Buttons.AddRange(new EditorButton[] {
                new EditorButton((ButtonPredefines)resources.GetObject("repositoryItemPopupContainerEdit1.Buttons"))});
            repositoryItemPopupContainerEdit1.Name = "repositoryItemPopupContainerEdit1";
            repositoryItemPopupContainerEdit1.PopupSizeable = false;
            repositoryItemPopupContainerEdit1.ShowPopupCloseButton = false;
            repositoryItemPopupContainerEdit1.QueryPopUp += repositoryItemPopupContainerEdit1_QueryPopUp;
            // 
            // repositoryItemTextEdit1
            // 
            resources.ApplyResources(repositoryItemTextEdit1, "repositoryItemTextEdit1");
            repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.Controls.Add(btnExpand);
            flowLayoutPanel1.Controls.Add(btnCollapse);
            flowLayoutPanel1.Controls.Add(lblProgress);
            resources.ApplyResources(flowLayoutPanel1, "flowLayoutPanel1");
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // btnExpand
            // 
            btnExpand.Appearance.Font = (Font)resources.GetObject("btnExpand.Appearance.Font");
            btnExpand.Appearance.Options.UseFont = true;
            resources.ApplyResources(btnExpand, "btnExpand");
            btnExpand.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            btnExpand.LookAndFeel.UseDefaultLookAndFeel = false;
            btnExpand.Name = "btnExpand";
            btnExpand.Click += btnExpand_Click;
            // 
            // btnCollapse
            // 
            btnCollapse.Appearance.Font = (Font)resources.GetObject("btnCollapse.Appearance.Font");
            btnCollapse.Appearance.Options.UseFont = true;
            resources.ApplyResources(btnCollapse, "btnCollapse");
            btnCollapse.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            btnCollapse.LookAndFeel.UseDefaultLookAndFeel = false;
            btnCollapse.Name = "btnCollapse";
            btnCollapse.Click += btnCollapse_Click;
            // 
            // lblProgress
            // 
            resources.ApplyResources(lblProgress, "lblProgress");
            lblProgress.Name = "lblProgress";
            // 
            // DownloadDialog
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tableLayoutPanel1);
            Name = "DownloadDialog";
            ShowIcon = false;
            FormClosing += ImportDialog_FormClosing;
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            panel1.ResumeLayout(false);
            tableLayoutPanel3.ResumeLayout(false);
            gbGroup.ResumeLayout(false);
            gbGroup.PerformLayout();
            panel2.ResumeLayout(false);
            ((ISupportInitialize)gridControl1).EndInit();
            ((ISupportInitialize)gridView1).EndInit();
            ((ISupportInitialize)repositoryItemPictureEdit1).EndInit();
            ((ISupportInitialize)repositoryItemLookUpEdit1).EndInit();
            ((ISupportInitialize)repositoryItemProgressBar1).EndInit();
            ((ISupportInitialize)repositoryItemPopupContainerEdit1).EndInit();
            ((ISupportInitialize)repositoryItemTextEdit1).EndInit();
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
