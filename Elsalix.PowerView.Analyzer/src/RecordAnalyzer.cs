using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.Reports;
using Elsalix.PowerView.Analyzer.ViewControls;
using Elsalix.PowerView.Analyzer.ViewSnapshots;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Commands;
using Elsalix.PowerView.Presentation.ModelCommands;
using Elsalix.PowerView.Presentation.TreeModel;
using WeifenLuo.WinFormsUI.Docking;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// The document window of one record: the tabs that ViewsFactory builds for the record's
    /// kind, showing the record's checked nodes. It keeps the snapshot of its views (annotations,
    /// zoom), reports the requests of its views to the document and makes reports of its views.
    /// </summary>
    public class RecordAnalyzer : BaseDocument
    {
        private readonly TabControl _tabControl = new TabControl { Dock = DockStyle.Fill };
        private readonly ViewSnapshotManager _snapshotManager;
        private readonly ReportManager _reportManager = new ReportManager();
        private readonly Action<RecordAnalyzer> _postLoadCallback;
        private IViewsFactory _viewsFactory;
        private bool _hasUnsavedAnnotations;
        private bool _applyingSnapshot;

        /// <summary>
        /// A view asks the explorer to show another record (a jump to a dependent record).
        /// </summary>
        public event EventHandler<DataNodeWithPhasesEventArgs> ActiveRecordRequest;

        public event EventHandler ActiveViewChanged;

        /// <summary>
        /// The first change of the shown snapshot since it was loaded or saved.
        /// </summary>
        public event EventHandler StartedEditingAnnotations;

        public event EventHandler ViewSnapshotDataChanged;

        internal event EventHandler<TooltipContextArgs> TooltipRequested;

        internal event EventHandler<TooltipContextArgs> MeasurementRequested;

        public event EventHandler<TableRangeEventArgs> PartialDeleteRequested;

        internal RecordAnalyzer(DataNode recordNode, ICommandManager commandManager, Action<RecordAnalyzer> postLoadCallback, MarkedMeasurementForm measurementForm)
        {
            RecordDataNode = recordNode;
            CommandManager = commandManager;
            _postLoadCallback = postLoadCallback;
            _snapshotManager = new ViewSnapshotManager(CreateEmptySnapshot());
            // The markers measured on this record's charts go to the document's measurement panel.
            ValueMeasurementRenderer = new ValueMeasurementDistanceRenderer();
            if (measurementForm != null)
            {
                ValueMeasurementRenderer.MarkersUpdated += measurementForm.ShowMarkers;
            }
            Text = recordNode.Text;
            Controls.Add(_tabControl);
            _reportManager.ReportAdded += ReportManager_ReportAdded;
        }

        public DataNode RecordDataNode { get; }

        /// <summary>
        /// The document's command manager, which the views' commands go through.
        /// </summary>
        public ICommandManager CommandManager { get; }

        public IViewSnapshotManager SnapshotManager => _snapshotManager;

        internal ValueMeasurementDistanceRenderer ValueMeasurementRenderer { get; }

        public TabbedViewComposite TabbedViews { get; private set; }

        public bool FormDisposed => IsDisposed || Disposing;

        public bool HasUnsavedAnnotations => _hasUnsavedAnnotations;

        public Views.View ActiveView => TabbedViews?.ActiveView;

        public IClipboardMenuProvider CurrentViewClipboard =>
            TabbedViews?.CurrentViewClipboard ?? Views.View.ClipboardNotSupported.Default;

        public IViewMenuProvider CurrentViewMenuProvider(MenuGroupType menuGroupType) =>
            TabbedViews?.CurrentViewMenuProvider(menuGroupType) ?? Views.View.ClipboardNotSupported.Default;

        public IViewInfo CurrentViewInfo => TabbedViews?.CurrentViewInfo ?? EmptyViewInfo.Instance;

        /// <summary>
        /// An interval type can be filtered while a chart shows a checked channel that holds
        /// intervals of that type.
        /// </summary>
        public Func<IntervalType, bool> ShouldEnableIntervalFilter => intervalType =>
            GetChartState() != null &&
            RecordDataNode.GetAllChildren(n => n.IsLeaf && n.IsChecked)
                .Any(n => (n.ActualData as PQChannel)?.FindMeasurement(intervalType) != null);

        internal IChartState GetChartState() => TabbedViews?.GetChartState();

        /// <summary>
        /// The command manager of the active view where it has its own (a report's text), else
        /// the document's.
        /// </summary>
        public ICommandManager GetActiveCommandManager()
        {
            return ActiveView?.CommandManager ?? CommandManager;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _viewsFactory = new ViewsFactory(this).Get();
            TabbedViews = new TabbedViewComposite(_tabControl, _viewsFactory.CreateViews(), RecordDataNode.DataNodeView, CommandManager, _snapshotManager);
            TabbedViews.ActiveViewChanged += TabbedViews_ActiveViewChanged;
            TabbedViews.SnapshotPropertyChanged += TabbedViews_SnapshotPropertyChanged;
            _postLoadCallback?.Invoke(this);
        }

        #region Updating the views

        public void UpdateViews()
        {
            TabbedViews?.UpdateViews();
            _viewsFactory?.TableToChartZoom?.Synchronize();
        }

        public void UpdateViewsImmediately()
        {
            TabbedViews?.UpdateViewsImmediately();
        }

        public void UpdateSingleViews(IDataNodeView dataNodeView)
        {
            TabbedViews?.UpdateSingleViews(dataNodeView);
        }

        public void UpdateStaticViews()
        {
            TabbedViews?.UpdateStaticViews();
        }

        public void ToggleViewVisibility()
        {
            TabbedViews?.ToggleViewVisibility();
        }

        #endregion

        #region View snapshots

        private ViewSnapshot CreateEmptySnapshot()
        {
            var record = RecordDataNode.ActualData as PQDataSingleRecord;
            return record != null ? new ViewSnapshot(RecordDataNode.Text, record) : new ViewSnapshot(RecordDataNode.Text);
        }

        /// <summary>
        /// A copy of the shown snapshot, tied to this record, for the record's snapshot list.
        /// </summary>
        public ViewSnapshot GetViewSnapshot()
        {
            var record = RecordDataNode.ActualData as PQDataSingleRecord;
            var active = _snapshotManager.ActiveSnapshot;
            if (record == null) return active;
            var copy = active.GetCopyAndRewire(record, record);
            copy.Name = string.Format("{0} {1}", RecordDataNode.Text, record.ViewSnaphots.Count + 1);
            return copy;
        }

        /// <summary>
        /// Shows a saved snapshot: the views take their properties from a copy of it, so edits do
        /// not change the saved one until it is added again.
        /// </summary>
        public void SetViewSnapshot(ViewSnapshot viewSnapshot)
        {
            var record = RecordDataNode.ActualData as PQDataSingleRecord;
            if (viewSnapshot == null || record == null) return;
            _applyingSnapshot = true;
            try
            {
                _snapshotManager.SetActiveSnapshot(viewSnapshot.GetCopyAndRewire(record, record));
                _hasUnsavedAnnotations = false;
                UpdateViewsImmediately();
            }
            finally
            {
                _applyingSnapshot = false;
            }
            OnViewSnapshotDataChanged();
        }

        /// <summary>
        /// Adds the shown snapshot to the record's snapshots through the document's command
        /// manager, so the addition can be undone.
        /// </summary>
        public void AddActiveSnapshotToRecord()
        {
            var model = RecordDataNode.Model as PresentationModel;
            if (model == null) return;
            CommandManager.Execute(new ViewSnapshotAddCommand(model, GetViewSnapshot()));
            _hasUnsavedAnnotations = false;
        }

        private void TabbedViews_SnapshotPropertyChanged(object sender, SnapshotPropertyEventArgs e)
        {
            if (_applyingSnapshot) return;
            if (!_hasUnsavedAnnotations)
            {
                _hasUnsavedAnnotations = true;
                StartedEditingAnnotations?.Invoke(this, EventArgs.Empty);
            }
            OnViewSnapshotDataChanged();
        }

        private void OnViewSnapshotDataChanged()
        {
            ViewSnapshotDataChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Reports

        /// <summary>
        /// The print components of the views that hold data.
        /// </summary>
        public List<ISimpleReportComponent> GetReportComponents()
        {
            return TabbedViews?.GetSimpleReportComponents() ?? new List<ISimpleReportComponent>();
        }

        /// <summary>
        /// Writes the views that hold data into a new report tab.
        /// </summary>
        public void CreateReport()
        {
            if (TabbedViews == null) return;
            _reportManager.CreateNewReport(TabbedViews.GetRichReportComponents().ToList());
        }

        private void ReportManager_ReportAdded(object sender, ReportViewEventArgs e)
        {
            TabbedViews.AddView(e.ReportView);
            e.ReportView.Init(TabbedViews);
            TabbedViews.SetActiveTab(e.ReportView);
        }

        #endregion

        #region Requests of the views, passed on to the document

        internal void OnActiveRecordRequest(DataNodeWithPhasesEventArgs e)
        {
            ActiveRecordRequest?.Invoke(this, e);
        }

        internal void OnTooltipRequested(TooltipContextArgs e)
        {
            TooltipRequested?.Invoke(this, e);
        }

        internal void OnMeasurementRequested(TooltipContextArgs e)
        {
            MeasurementRequested?.Invoke(this, e);
        }

        internal void OnPartialDeleteRequested(TableRangeEventArgs e)
        {
            PartialDeleteRequested?.Invoke(this, e);
        }

        #endregion

        private void TabbedViews_ActiveViewChanged(object sender, EventArgs e)
        {
            ActiveViewChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// True while a view cannot close now (an unsaved report).
        /// </summary>
        public bool PreventsFromClosing => TabbedViews != null && TabbedViews.PreventsFromClosing;

        private bool _forceClose;

        /// <summary>
        /// Closes the window even if a view would keep it open.
        /// </summary>
        public void ForceClose()
        {
            _forceClose = true;
            Close();
        }

        /// <summary>
        /// A view that cannot close now (an unsaved report) keeps the window open, unless it is
        /// force-closed.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!_forceClose && PreventsFromClosing)
            {
                e.Cancel = true;
            }
            base.OnFormClosing(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _reportManager.ReportAdded -= ReportManager_ReportAdded;
                if (TabbedViews != null)
                {
                    TabbedViews.ActiveViewChanged -= TabbedViews_ActiveViewChanged;
                    TabbedViews.SnapshotPropertyChanged -= TabbedViews_SnapshotPropertyChanged;
                    TabbedViews.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
