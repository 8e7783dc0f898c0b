/*
 * Lets the user pick measurement records from a records folder and import them, in a grid of
 * selectable rows. OnLoad calls Start, which creates an InstrumentDataProvider, subscribes to its
 * events and points it at the folder through GetInstrumentModel; every provider event handler
 * re-posts itself to the UI thread before touching controls. Instrument detection starts a
 * record-list download, and the list fills _records and the grid. The import button sends the
 * selected rows to StartRecordsDownload, progress events update the rows, and RecordsDownloaded
 * passes the data on through the public event before the dialog closes. Stop detaches the handlers
 * and disposes the provider.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Analyzer.ViewControls;
using Elsalix.PowerView.V3.Common;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.Instrument.Instruments;
using Elsalix.PowerView.V3.Common.Base;

namespace Elsalix.PowerView.Analyzer.WindowsForms
{
    public partial class ImportDialog : Form, IInstrumentInterfaceForm
    {
        /// <summary>
        /// One id shared by every record when the Session grouping box is unchecked, so none of
        /// them gets an id of its own.
        /// </summary>
        private readonly Guid _nonGroupableGuid = Guid.NewGuid();
        /// <summary>
        /// Seed made once per dialog and mixed into the deterministic record guids, so one virtual
        /// path gives the same guid for the whole life of the dialog.
        /// </summary>
        private readonly string _randomGuidSeed = RandomStringGenerator.RandomString(10);
        private readonly List<ISiteNodeInfo> _listOfSiteNodes;
        private InstrumentDataProvider _myInstrumentDataProvider;
        private InstrumentProperties _instrumentProperties;
        private BindingList<RecordEntry> _records;
        private readonly ImportRange _rangeControl;
        private bool _anySelected;
        private bool _allSelected;
        private ShowRecordsFilter _filters;
        private string _selectedFolderLocation;
        /// <summary>
        /// Record list cached from the first RecordListDownloaded after detection and used as the
        /// filter source; InstrumentDetected resets it to null so the next list replaces it.
        /// </summary>
        private List<IntermediateData> _pqRecordEntries;
        /// <summary>
        /// Counts finished records against the number selected in downloadBtn_Click and supplies
        /// the text for lblProgress.
        /// </summary>
        private readonly IImportProgressTracker _importProgressTracker = new ImportProgressTracker();

        public event EventHandler<PQDataEventArgs> RecordsDownloaded;

        /// <summary>
        /// True while the mouse button is held after a press on a row cell; MouseMove then toggles
        /// each row it enters.
        /// </summary>
        private bool _enableTracking;

        /// <summary>
        /// Row handle last toggled or clicked, used to avoid toggling the same row twice and as the
        /// anchor for shift-click; int.MinValue means no row.
        /// </summary>
        private int _hotTrackRow = int.MinValue;

        /// <summary>
        /// Set while Shift is held down in the grid; RowClick then toggles a range, and MouseDown
        /// does nothing.
        /// </summary>
        private bool _shiftSelection;

        public ImportDialog(List<ISiteNodeInfo> listOfSiteNodes)
        {
            // The list is kept by reference; the first node becomes each record's default SiteNode
            // and the whole list feeds the lookup editor.
            _listOfSiteNodes = listOfSiteNodes;
            // The designer controls must exist before the popup editor and the Session column are
            // touched below.
            InitializeComponent();
            _rangeControl = new ImportRange();
            // The range control lives in the popup of repositoryItemPopupContainerEdit1, which
            // CustomRowCellEdit gives only to the Range cells of AdvMedium rows.
            _rangeControl.RangeChanged += OnRecordRangeChanged;
            _rangeControl.ForceClose += RangeControlOnForceClose;
            _rangeControl.Dock = DockStyle.Fill;
            var popupContainerControl = new DevExpress.XtraEditors.PopupContainerControl();
            popupContainerControl.Controls.Add(_rangeControl);
            repositoryItemPopupContainerEdit1.PopupControl = popupContainerControl;
            btnImport.Focus();
            // checkBox1 starts checked, so this groups the grid by Session from the start.
            OnCheckedChanged();
        }

        private void ClosePopup()
        {
            // OwnerEdit is the grid cell editor that currently shows the popup, so the popup
            // closes for whichever row opened it.
            repositoryItemPopupContainerEdit1.PopupControl.OwnerEdit.ClosePopup();
        }

        private void RangeControlOnForceClose(object sender, EventArgs e)
        {
            // The range control can raise this from another thread; the handler re-posts itself on
            // the UI thread and returns.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(RangeControlOnForceClose), sender, e);
                return;
            }

            ClosePopup();
        }

        private void FiltersOnRecordsFiltered(object sender, RecordListDownloadedEventArgs e)
        {
            // props is a lazy query over the event's list and is enumerated again for each record
            // tested.
            var props = e.RecordEntryList.Select(x => x.Properties.SubType);
            var filterEntries = _records.Where(x => props.Any(y => x.RecordType == y));
            // The grid gets a new list holding only the records whose RecordType matches a subtype
            // in the event's list; RecordListDownloaded calls this with the full list, so at first
            // every record shows.
            gridControl1.DataSource = filterEntries.Where(el => props.Any(x => el.RecordType == x)).ToList();
        }

        private void OnRecordRangeChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(OnRecordRangeChanged), sender, e);
                return;
            }

            // The focused row is taken as the row whose popup is open, since QueryPopUp filled the
            // range control from that same row.
            var row = (RecordEntry) gridView1.GetRow(gridView1.FocusedRowHandle);
            // Both the record indexes and the download times are copied from the range control,
            // then the popup closes and the row repaints with the new Range.
            row.StartIndex = _rangeControl.FirstRecord;
            row.EndIndex = _rangeControl.LastRecord;
            row.StartTimeDownload = _rangeControl.StartTimeDownload;
            row.EndTimeDownload = _rangeControl.EndTimeDownload;
            ClosePopup();
            gridView1.RefreshRow(gridView1.FocusedRowHandle);
        }

        protected override void OnLoad(EventArgs e)
        {
            // The grid and the expand/collapse bar stay hidden and the import controls disabled
            // until a record list arrives.
            gridView1.OptionsView.ColumnAutoWidth = true;
            gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridView1.OptionsSelection.EnableAppearanceFocusedRow = false;
            gridControl1.Visible = false;
            flowLayoutPanel1.Visible = false;
            SetActiveElements(false);
            OnCheckedChanged();
            // Subscribed here so that picking another folder in the header restarts detection on
            // the provider that Start is about to create.
            downloadHeader1.PathChanged += DownloadHeaderOnPathChanged;
            Start();
        }

        private void DownloadHeaderOnPathChanged(object sender, PathChangedEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<PathChangedEventArgs>(DownloadHeaderOnPathChanged), sender, e);
                return;
            }

            _selectedFolderLocation = e.Path;
            // The picked folder is saved as the default so a later dialog opens in it.
            SettingsHelper<ViewOptions>.Current.Config.DefaultRecordsFolder = _selectedFolderLocation;
            GetInstrumentModel();
        }

        /// <summary>
        /// Requires _myInstrumentDataProvider to be set, so Start must run before this and before
        /// any path change.
        /// </summary>
        private void GetInstrumentModel()
        {
            // With no folder picked yet, the default from the settings is used.
            if (string.IsNullOrEmpty(_selectedFolderLocation))
            {
                _selectedFolderLocation = SettingsHelper<ViewOptions>.Current.Config.DefaultRecordsFolder;
            }

            var scratchFolder = SettingsHelper<ViewOptions>.Current.Debug.ScratchFolderPath;
            // An empty scratch path in the debug settings falls back to the system temp folder.
            if (scratchFolder == string.Empty)
            {
                scratchFolder = Path.GetTempPath();
            }

            // The provider is pointed at the folder, searched to the configured directory depth;
            // the header is then updated to show that folder.
            _myInstrumentDataProvider.InitFakeFileSystem(_selectedFolderLocation,
                SettingsHelper<ViewOptions>.Current.Display.DirRecursiveDepth, scratchFolder);
            this.InvokeIfRequired(() => { downloadHeader1.SetPath(_selectedFolderLocation); });
        }

        protected void Start()
        {
            // Unit-prefix rescaling starts on; InstrumentDetected turns it off for the CMIPLUS
            // family.
            _myInstrumentDataProvider = new InstrumentDataProvider(null)
            {
                RescalePQDataUnitPrefixesOnDownload = true
            };
            // Handlers go on before GetInstrumentModel so events raised after the provider is
            // pointed at the folder reach this form.
            AttachHandlers();
            GetInstrumentModel();
        }

        /// <summary>
        /// Can be called more than once: with no provider it only sets the field to null again.
        /// </summary>
        private void Stop()
        {
            Log.DebugWriteLine(this, "Stopping");
            if (_myInstrumentDataProvider != null)
            {
                try
                {
                    // The parser is asked to stop and the handlers are removed before Dispose, so
                    // no more events reach this form from a provider being torn down.
                    _myInstrumentDataProvider.RequestParserStop();
                    DetachHandlers();

                    _myInstrumentDataProvider.Dispose();
                }
                catch (Exception ex)
                {
                    // A failure during shutdown is only logged; the provider reference is still
                    // cleared below.
                    Log.WriteException(this, ex);
                }
            }

            _myInstrumentDataProvider = null;
        }


        private void myInstrumentDataProvider_ProgressChanged(object sender, ProviderProgressUpdatedEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<ProviderProgressUpdatedEventArgs>(myInstrumentDataProvider_ProgressChanged),
                    sender,
                    e);
                return;
            }

            // The progress event names its record by entry number, which the EntryNo column holds;
            // after an import starts the grid shows only the selected rows.
            var rowHandle = gridView1.LocateByValue("EntryNo", e.RecordEntryNo);
            var entry = (RecordEntry) gridView1.GetRow(rowHandle);

            if (e.ProviderState == ProviderState.RecordsDownloadInProgress || e.ProviderState == ProviderState.OperationFinished)
            {
                if (e.ProviderState == ProviderState.OperationFinished)
                {
                    // OperationFinished means the transfer is over, so the row is forced to 100% and marked
                    // parsed whatever the event's own figures say.
                    entry.UpdateProgress(new ProgressData(100, 1, 1));
                    entry.StepInfo = StepInfo.GetStepInfo(ConvertStepInfo.Parsed);
                    entry.Stop();
                }
                else if (e.StepInfo != ConvertStepInfo.Unknown)
                {
                    // A known conversion step is shown as the row's step text and the event's byte
                    // counts go to the progress bar.
                    entry.StepInfo = StepInfo.GetStepInfo(e.StepInfo);
                    entry.UpdateProgress(new ProgressData(e.Progress, e.TotalBytesToDownload, e.ActualBytesDownloaded));
                }
                else
                {
                    // With no step reported, a download in progress is labelled as converting; the
                    // byte progress is applied either way.
                    if (e.ProviderState == ProviderState.RecordsDownloadInProgress)
                    {
                        entry.StepInfo = StepInfo.GetStepInfo(ConvertStepInfo.Converting);
                    }

                    entry.UpdateProgress(new ProgressData(e.Progress, e.TotalBytesToDownload, e.ActualBytesDownloaded));
                }
            }
            else if (e.ProviderState != ProviderState.InstrumentDetectionInProgress)
            {
                // Other states, except instrument detection, still update progress; with no
                // matching row a throwaway entry takes the update.
                if (entry == null)
                {
                    entry = new RecordEntry(new FileNamePresenter(string.Empty));
                }
                entry.UpdateProgress(new ProgressData(e.Progress, e.TotalBytesToDownload, e.ActualBytesDownloaded));
            }

            if (entry != null)
            {
                // Writing the Progress cell back makes the grid repaint the progress bar for that
                // row.
                gridView1.SetRowCellValue(rowHandle, "Progress", entry.Progress);
            }

        }

        private void myInstrumentDataProvider_InstrumentDetected(object sender, InstrumentDetectedEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<InstrumentDetectedEventArgs>(myInstrumentDataProvider_InstrumentDetected),
                    sender,
                    e);
                return;
            }

            // A newly detected instrument needs a new record list, so the cached entries are
            // dropped and RecordListDownloaded takes the next list as the filter source.
            _pqRecordEntries = null; //refresh needed 
            // Example: a CMIPLUS family turns rescaling off; any other family turns it on.
            _myInstrumentDataProvider.RescalePQDataUnitPrefixesOnDownload = 
                e.InstrumentModel.PQInstrumentDefinition.Family != Family.CMIPLUS;
            // Kept for the display entry numbers in RecordListDownloaded and the firmware version
            // in ShowParsingErrorInfo.
            _instrumentProperties = e.InstrumentModel;
            downloadHeader1.SetInfo(e.InstrumentModel);
            _myInstrumentDataProvider.StartRecordListDownload();
            downloadHeader1.ShowProgressBar();
            // Importing stays disabled while the record list downloads; RecordListDownloaded
            // enables it again.
            SetActiveElements(false);
            downloadHeader1.SetProgressText(Localization.GetString("StatusBarImportingRecordList"));
        }

        #region Event handler attach/detach

        /// <summary>
        /// Each subscription here has its removal in DetachHandlers; add or remove events in both
        /// places.
        /// </summary>
        private void AttachHandlers()
        {
            if (_myInstrumentDataProvider == null) return;

            _myInstrumentDataProvider.InstrumentDetected += myInstrumentDataProvider_InstrumentDetected;
            _myInstrumentDataProvider.RecordListDownloaded += myInstrumentDataProvider_RecordListDownloaded;
            _myInstrumentDataProvider.RecordsDownloaded += myInstrumentDataProvider_RecordsDownloaded;
            _myInstrumentDataProvider.ParserError += myInstrumentDataProvider_ParserError;
            _myInstrumentDataProvider.ProgressChanged += myInstrumentDataProvider_ProgressChanged;
            _myInstrumentDataProvider.SingleRecordImported += MyInstrumentDataProviderOnSingleRecordImported;
        }

        private void MyInstrumentDataProviderOnSingleRecordImported(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<EventArgs>(MyInstrumentDataProviderOnSingleRecordImported), sender,
                    e);
                return;
            }
            // One more record is counted and the label shows the new count against the number
            // selected.
            _importProgressTracker.RecordImported();
            lblProgress.Text = _importProgressTracker.GetText();
        }

        private void DetachHandlers()
        {
            if (_myInstrumentDataProvider == null) return;

            _myInstrumentDataProvider.InstrumentDetected -= myInstrumentDataProvider_InstrumentDetected;
            _myInstrumentDataProvider.RecordListDownloaded -= myInstrumentDataProvider_RecordListDownloaded;
            _myInstrumentDataProvider.ProgressChanged -= myInstrumentDataProvider_ProgressChanged;
            _myInstrumentDataProvider.RecordsDownloaded -= myInstrumentDataProvider_RecordsDownloaded;
            _myInstrumentDataProvider.ParserError -= myInstrumentDataProvider_ParserError;
            _myInstrumentDataProvider.SingleRecordImported -= MyInstrumentDataProviderOnSingleRecordImported;
        }

        private void myInstrumentDataProvider_ParserError(object sender, ParsingErrorEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<ParsingErrorEventArgs>(myInstrumentDataProvider_ParserError), sender, e);
                return;
            }

            ShowParsingErrorInfo(Localization.GetString("DownloadParserFailed"),
                e.ActualErrorType,
                e.ActualParserState,
                e.AdditionalInfo);

            // After a parser error the import button and grouping box are usable again, so the
            // user can retry.
            SetActiveElements(true);
        }

        private void ShowParsingErrorInfo(string errorMessage,
            ParsingErrorEventArgs.ErrorType errorType,
            string parserState,
            string additionalInfo)
        {
            // Uses _instrumentProperties, so it depends on an instrument having been detected
            // first.
            LocalizedErrorInfo info = Localization.GetParserErrorInfo(EnumHelper<ParsingErrorEventArgs.ErrorType>.ToString(errorType),
                additionalInfo,
                _instrumentProperties.PQInstrumentDefinition.FirmwareVersionExtended);
            downloadHeader1.ShowParserError(errorMessage, info, parserState);
        }

        private void myInstrumentDataProvider_RecordsDownloaded(object sender, PQDataEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<PQDataEventArgs>(myInstrumentDataProvider_RecordsDownloaded), sender, e);
                return;
            }
            // Stop runs before the data is passed on, so the provider is detached and disposed by
            // the time OnRecordsDownloaded runs and its null check skips the Close branch.
            SetActiveElements(true);
            Log.DebugWriteLine(this, "Records downloaded");
            Stop();
            try
            {
                OnRecordsDownloaded(this, e);
            }
            catch (Exception ex)
            {
                Log.WriteException(this, "OnRecordsDownloaded", ex);
                // Any exception from listeners or from closing is shown to the user in place of
                // being thrown on the UI thread.
                MessageBox.Show(ex.Message + " " + ex.StackTrace, "Error while downloading");
            }
        }

        #endregion

        protected virtual void OnRecordsDownloaded(object sender, PQDataEventArgs e)
        {
            // Listeners get the data before the dialog closes.
            RecordsDownloaded?.Invoke(this, e);
            Close();

            // Reached with a live provider when called from OnFormClosing for partial data; it is
            // closed and cleared here, so the Stop that follows finds nothing to dispose.
            if (_myInstrumentDataProvider != null)
            {
                _myInstrumentDataProvider.Close();
                _myInstrumentDataProvider = null;
            }
        }

        private void myInstrumentDataProvider_RecordListDownloaded(object sender, RecordListDownloadedEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<RecordListDownloadedEventArgs>(myInstrumentDataProvider_RecordListDownloaded), sender, e);
                return;
            }

            SetActiveElements(true);
            gridControl1.Visible = true;
            flowLayoutPanel1.Visible = true;

            // The generator turns each file's virtual path plus the per-dialog seed into a stable
            // guid, later used as the record id when grouping is on.
            var guidGenerator = new DeterministicGuidGenerator();
            // A fresh list on every record list, so rows from an earlier instrument or folder are
            // not kept.
            _records = new BindingList<RecordEntry>();

            if (_pqRecordEntries == null)
            {
                _pqRecordEntries = e.RecordEntryList.ToList();
            }

            foreach (var entry in e.RecordEntryList)
            {
                // The display entry number is stored on the record properties and parsed as an int
                // for EntryNo, which the progress events use to find the row.
                entry.Properties.DownloadedAsEntryNo = _instrumentProperties.GetDisplayRecordEntryNumber(entry);
                var fileNamePresenter = new FileNamePresenter(entry.Name, entry.VirtualName);

                var item = new RecordEntry(fileNamePresenter)
                {
                    EntryNo = int.Parse(entry.Properties.DownloadedAsEntryNo),
                    StartTime = entry.Properties.ActualStartTime,
                    EndTime = entry.Properties.ActualStopTime,
                    ByteSize = entry.FileSize,
                    RecordType = entry.Properties.SubType,
                    Guid = guidGenerator.Get(fileNamePresenter.VirtualPath, _randomGuidSeed).ToString(),
                    SiteNode = _listOfSiteNodes.FirstOrDefault(),
                    Interval = int.Parse(entry.Properties.AdvancedProperties["interval"]),
                    Icon = Localization.GetSmallRecordTypeIcon(entry.Properties)
                };
                // Lets a change in a record's checked state repaint its row through
                // EntryOnRecordChecked.
                item.RecordChecked += EntryOnRecordChecked;
                _records.Add(item);
            }

            PQSite.UnknownSiteName = Localization.SiteUnknown;
            PQSubSite.UnknownSubSiteName = Localization.SubSiteUnknown;

            repositoryItemLookUpEdit1.DataSource = _listOfSiteNodes;
            repositoryItemLookUpEdit1.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("FullName"));

            // The filter control is made and subscribed once; later lists only re-initialise it
            // with the cached entries and the current record types.
            if (_filters == null)
            {
                _filters = new ShowRecordsFilter();
                _filters.RecordsFiltered += FiltersOnRecordsFiltered;
            }

            _filters.Init(_pqRecordEntries, _records.Select(x => x.RecordType));
            tableLayoutPanel3.Controls.Add(_filters, 1, 0);

            // Running the filter handler with the full list puts every record into the grid.
            FiltersOnRecordsFiltered(this, new RecordListDownloadedEventArgs(e.RecordEntryList));

            downloadHeader1.HideProgressBar();
            SetActiveElements(true);
            // Sets the header check box from the Selected flags of the new records.
            CheckSelection();
        }

        private void EntryOnRecordChecked(object sender, EventArgs eventArgs)
        {
            if (sender is RecordEntry recordEntry)
            {
                // Every data row is scanned and each row equal to the changed record repaints;
                // rows hidden by the filter are not in the view and are not scanned.
                for (var i = 0; i < gridView1.DataRowCount; i++)
                {
                    var entry = gridView1.GetRow(i);
                    if (recordEntry.Equals(entry))
                    {
                        gridView1.RefreshRow(i);
                    }
                }
            }
        }

        /// <summary>
        /// Sets cbSelection from the Selected flags of all records, shown or not.
        /// </summary>
        private void CheckSelection()
        {
            _anySelected = true;
            _allSelected = false;

            // Example: with 3 records, 3 selected gives Checked, 0 gives Unchecked and 1 or 2 give
            // Indeterminate; an empty list matches the first test and gives Checked.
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

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            Log.DebugWriteLine(this, "Closing, reason: ", e.CloseReason.ToString());
            // Data already downloaded when the dialog closes is still handed to the listeners
            // before the provider is stopped.
            var partialData = _myInstrumentDataProvider?.GetPartialData();
            if (partialData != null)
            {
                OnRecordsDownloaded(this, new PQDataEventArgs(partialData));
            }
            Stop();
        }

        private void downloadBtn_Click(object sender, EventArgs e)
        {
            // Only records marked Selected are imported, including selected records hidden by the
            // filter.
            var selectedRows = _records.Where(x => x.Selected).ToList();

            _importProgressTracker.Init(selectedRows.Count);
            lblProgress.Text = _importProgressTracker.GetText();
            lblProgress.Visible = true;
            // The progress band appears and the grid shows just the selected rows, so progress
            // events find their rows by entry number.
            gridBand3.Visible = true;
            SetActiveElements(false);
            var filteredData = new BindingList<RecordEntry>(selectedRows);
            gridControl1.DataSource = filteredData;

            try
            {
                IList<IRecordEntryInfo> entries = new List<IRecordEntryInfo>();
                // Records go to the provider in start-time order.
                foreach (var rec in selectedRows.OrderBy(x => x.StartTime))
                {
                    var entry = rec;
                    // With grouping on, each record uses its own guid; with grouping off, all
                    // share _nonGroupableGuid; a record with a site node uses that node's ID in
                    // place of either.
                    var id = checkBox1.Checked
                        ? rec.Guid
                        : _nonGroupableGuid.ToString();
                    if (entry.SiteNode?.SiteNode != null)
                    {
                        id = ((IPQSimpleProperties) entry.SiteNode.SiteNode.ActualData).ID;
                    }
                    // StartIndex and EndIndex come from the range popup; PQType is left undefined.
                    var info = new RecordEntryInfo(entry.EntryNo,
                        entry.FullName,
                        entry.ByteSize,
                        id,
                        PQType.Undefined,
                        entry.StartIndex,
                        rec.EndIndex);

                    entries.Add(info);
                }

                // The second argument is passed as false; progress and completion come back
                // through the handlers attached in Start.
                _myInstrumentDataProvider.StartRecordsDownload(entries, false);
                downloadHeader1.SetProgressText(Localization.GetString("StatusBarDetectingInstrument"));
            }
            catch (Exception ex)
            {
                // If building or starting the import throws, the error is logged and the provider
                // is stopped.
                Log.WriteException(this, ex);
                Stop();
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Closing runs OnFormClosing, which hands any partial data to the listeners and stops
            // the provider.
            Close();
        }

        private void repositoryItemPopupContainerEdit1_QueryPopUp(object sender, CancelEventArgs e)
        {
            // The popup is sized to the hosted ImportRange before it opens.
            var popupContainerControl = (sender as DevExpress.XtraEditors.PopupContainerEdit).Properties.PopupControl;
            if (popupContainerControl != null)
            {
                var selectDateTime = popupContainerControl.Controls.OfType<ImportRange>().FirstOrDefault();
                if (selectDateTime != null)
                {
                    popupContainerControl.Size = selectDateTime.Size;
                }
            }

            // The range control is filled from the focused row: its time span and interval set the
            // bounds and its current download times set the selection.
            var row = (RecordEntry) gridView1.GetRow(gridView1.FocusedRowHandle);
            var bounds = new ImportRecordIndexBoundsProvider(row.StartTime, row.EndTime, row.Interval);
            _rangeControl.InitValues(bounds, row.StartTimeDownload, row.EndTimeDownload);
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            OnCheckedChanged();
        }

        private void OnCheckedChanged()
        {
            // Grouping on Session is on while checkBox1 is checked; a GroupIndex of -1 removes the
            // grouping.
            if (checkBox1.Checked)
            {
                gridView1.Columns["Session"].GroupIndex = 0;
            }
            else
            {
                gridView1.Columns["Session"].GroupIndex = -1;
            }
        }

        private void gridView1_CustomDrawGroupRow(object sender, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs e)
        {
            if (!(e.Info is DevExpress.XtraGrid.Views.Grid.ViewInfo.GridGroupRowInfo info))
            {
                return;
            }

            // Group rows show only the Session value, cast to string.
            info.GroupText = (string) info.EditValue;
        }

        /// <summary>
        /// The box only shows the selection (CheckSelection); it does not check itself, because
        /// runtimes cycle a three-state box in different orders. A click selects every record,
        /// or clears them all when all are selected.
        /// </summary>
        private void cbSelection_Click(object sender, EventArgs e)
        {
            bool select = cbSelection.CheckState != CheckState.Checked;
            _records.ForEach(x => x.Selected = select);
            CheckSelection();
        }

        private void gridView1_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            // Group rows have no data row, so only data rows get the selection colour.
            var item = (RecordEntry)gridView1.GetRow(e.RowHandle);
            if (item == null) return;

            if (gridView1.IsDataRow(e.RowHandle))
            {
                // Selected rows get a light blue background, others none.
                if (item.Selected)
                {
                    e.Appearance.BackColor = Color.LightSkyBlue;
                }
                else
                {
                    e.Appearance.BackColor = Color.Transparent;
                }
            }
        }

        /// <summary>
        /// The import button and the grouping box are always enabled or disabled together.
        /// </summary>
        private void SetActiveElements(bool state)
        {
            btnImport.Enabled = state;
            gbGroup.Enabled = state;
        }

        private void gridView1_MouseMove(object sender, MouseEventArgs e)
        {
            if (!_enableTracking)
            {
                return;
            }

            // While the button is held, each data row the pointer enters is toggled once; moving
            // inside the row already toggled does nothing.
            var hitView = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            var hitInfo = hitView.CalcHitInfo(new Point(e.X, e.Y));

            if (_hotTrackRow == hitInfo.RowHandle || hitInfo.RowHandle == int.MinValue)
            {
                return;
            }

            if (hitInfo != null && hitInfo.InDataRow)
            {
                SelectRow(hitInfo.RowHandle);
            }

            // The row entered becomes the last tracked row, so it is not toggled again until
            // another row is entered.
            _hotTrackRow = hitInfo.RowHandle;
        }

        private void gridView1_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing the button ends drag-toggling and keeps the released row as the anchor for
            // a later shift-click.
            _enableTracking = false;
            //get row on mouse up and that will enable us to select multiple rows with shift
            var pt = new Point(e.X, e.Y);
            var hitInfo = gridView1.CalcHitInfo(pt);
            if (hitInfo != null)
            {
                _hotTrackRow = hitInfo.RowHandle;
            }
        }

        private void gridView1_RowClick(object sender, DevExpress.XtraGrid.Views.Grid.RowClickEventArgs e)
        {
            //multiple select of rows when shift is pressed
            if (_shiftSelection && _hotTrackRow != int.MinValue)
            {
                // Rows are toggled from the anchor to the clicked row. Example: anchor 2, click 5
                // toggles 3, 4 and 5, since SelectRow skips the anchor; anchor 5, click 2 toggles
                // 2, 3 and 4, because end is set to 4.
                var start = _hotTrackRow;
                var end = e.RowHandle;

                if (_hotTrackRow > e.RowHandle)
                {
                    start = e.RowHandle;
                    end = _hotTrackRow - 1;
                }

                for (int i = start; i <= end; i++)
                {
                    SelectRow(i);
                }

                // One range per Shift press; KeyDown sets the flag again on the next press.
                _shiftSelection = false;
            }
        }

        //select one row from mouse over (no mouse down)
        //it is disabled for range or sitenode click , when track mouse is over row that was selected
        private void SelectRow(int handle)
        {
            var rowObject = gridView1.GetRow(handle);
            // The row equal to _hotTrackRow is skipped, so the anchor or the row just toggled does
            // not flip back.
            if (_hotTrackRow == handle)
            {
                return;
            }

            // Group rows have no RecordEntry behind them and are left alone.
            if (!gridView1.IsDataRow(handle))
            {
                return;
            }

            var item = (RecordEntry) rowObject;
            item.Selected = !item.Selected;
            CheckSelection();
            gridView1.RefreshRow(handle);
        }

        //single click/select on one row
        private void gridView1_MouseDown(object sender, MouseEventArgs e)
        {
            //exit if we use multiselect because of multiple gridView mouse Up/Down events
            if (_shiftSelection)
            {
                return;
            }

            var info = gridView1.CalcHitInfo(e.Location);
            if (info.Column == null)
            {
                return;
            }

            var colname = info.Column.FieldName;
            // Clicks on the Range and SiteNode cells open their editors and do not toggle the row.
            if (colname == "Range" || colname == "SiteNode")
            {
                return;
            }

            var pt = new Point(e.X, e.Y);
            var hitInfo = gridView1.CalcHitInfo(pt);

            // Drag-toggling starts only when the press lands on a row cell.
            if (hitInfo != null && hitInfo.HitTest == DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.RowCell)
            {
                _enableTracking = true;
            }

            var rowObject = gridView1.GetRow(hitInfo.RowHandle);
            // The pressed row becomes the anchor, so the drag handler does not toggle it a second
            // time.
            _hotTrackRow = hitInfo.RowHandle;

            if (!gridView1.IsDataRow(hitInfo.RowHandle))
            {
                return;
            }

            var item = (RecordEntry) rowObject;
            item.Selected = !item.Selected;
            CheckSelection();
            gridView1.RefreshRow(hitInfo.RowHandle);
        }

        //used for multiple select of rows
        private void gridView1_KeyDown(object sender, KeyEventArgs e)
        {
            // Shift is tracked on the grid view, so it only counts while the grid has focus.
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

        private void gridView1_ShownEditor(object sender, System.EventArgs e)
        {
            // An open cell editor ends drag and shift selection so editing does not toggle rows.
            _enableTracking = false;
            _shiftSelection = false;
        }

        ///tailor check for only one popup control for RecordType = Adv DMP
        private void gridView1_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            // Cells with no value keep their default editor.
            if (e.CellValue == null)
            {
                return;
            }

            var vRow = gridView1.GetRow(e.RowHandle);
            var mRow = vRow as RecordEntry;
            var recType = mRow.RecordType;

            // Only AdvMedium rows get the range popup; their Range cell uses
            // repositoryItemPopupContainerEdit1 and other rows keep the default editor.
            if (recType != RecordSubType.AdvMedium) return;

            if (e.Column.FieldName == "Range")
            {
                e.RepositoryItem = repositoryItemPopupContainerEdit1;
            }
        }

        private void repositoryItemLookUpEdit1_EditValueChanged(object sender, EventArgs e)
        {
            // The picked site node is committed to the row at once, without waiting for the cell
            // to lose focus.
            gridView1.PostEditor();
        }

        private void btnCollapse_Click(object sender, EventArgs e)
        {
            // Acts on the Session groups; with grouping off there are none to collapse.
            gridView1.CollapseAllGroups();
        }

        private void btnExpand_Click(object sender, EventArgs e)
        {
            // Opens every Session group again after a collapse.
            gridView1.ExpandAllGroups();
        }
    }
}
