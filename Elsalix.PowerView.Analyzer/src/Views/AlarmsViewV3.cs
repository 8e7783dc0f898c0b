/*
 * Shows a record's alarm list in an AlarmViewerV3 grid next to an EventPreview that is fed by
 * inrush and long-waveform providers. GetDefaultGuiControl must run first. It builds the preview
 * and the viewer, subscribes to the viewer's selected-event stream, and stores the viewer that
 * Control, Update and the context menu use. Update reads the alarms from the data node, refreshes
 * the preview and fills the grid once from PQAlarmGridAdapter rows converted to a table. Jump
 * requests from the preview go to the RecordAnalyzer, and table ranges picked from the context
 * menu are raised as ChartLinkRequested.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Disposables;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.Reports;
using Elsalix.PowerView.Analyzer.ViewSnapshots;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.PV;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal sealed class AlarmsViewV3 : SortedFilteredXtraGridView<LocalizedPQAlarm>, ICanRequestChartZoom
    {
        /// <summary>
        /// Stays null until GetDefaultGuiControl has run.
        /// </summary>
        public override Control Control => _alarmViewerV3;

        private readonly RecordAnalyzer _recordAnalyzer;
        private readonly DataNode _parentDataNode;
        /// <summary>
        /// Holds the ParentEventChanged subscription so that Dispose can end it.
        /// </summary>
        private readonly CompositeDisposable _disposables = new CompositeDisposable();
        private AlarmViewerV3 _alarmViewerV3;
        private EventPreview _eventPreview;

        public AlarmsViewV3(RecordAnalyzer recordAnalyzer, DataNode parent)
        {
            _recordAnalyzer = recordAnalyzer;
            _parentDataNode = parent;
        }

        public override Control GetDefaultGuiControl()
        {
            // The flag is true only when AlarmsCaptureExtended equals IncludeEnum.Suppressed, and
            // it is passed to the viewer's constructor.
            var emptyEventList = ((PQDataSingleRecord) _parentDataNode.ActualData).PQRecordProperties
                .AlarmsCaptureExtended == IncludeEnum.Suppressed;

            // Inrush candidates come from the nodes under this alarms node's parent, while long
            // waveforms are looked up from the alarms node itself.
            var inrushProvider = new ApplicableInrushProvider(_parentDataNode.Parent.DataNodes);
            var waveformProvider = new ApplicableLongWaveformProvider(_parentDataNode);

            _eventPreview = new EventPreview(inrushProvider, waveformProvider);
            _eventPreview.DataNodeRequested += EventPreviewOnDataNodeRequested;

            var eventViewerV3 = new AlarmViewerV3(_eventPreview, emptyEventList);
            // Each change of the selected event in the viewer updates the preview, and the
            // subscription is kept in _disposables so that it ends on Dispose.
            _disposables.Add(eventViewerV3.ParentEventChanged.Subscribe(EventViewerOnParentEventChanged));
            // The inner grid goes to the base class implementation, then the override below stores
            // the viewer itself in _alarmViewerV3, which Control and Update depend on.
            base.SetSupportedGuiControl(eventViewerV3.GridControl);
            SetSupportedGuiControl(eventViewerV3);
            return eventViewerV3;
        }
        
        /// <summary>
        /// Passes the preview's request, phases included, unchanged to
        /// RecordAnalyzer.OnActiveRecordRequest.
        /// </summary>
        private void EventPreviewOnDataNodeRequested(object sender, DataNodeWithPhasesEventArgs requestedDataNodeArgs)
        {
            _recordAnalyzer.OnActiveRecordRequest(requestedDataNodeArgs);
        }

        /// <summary>
        /// Runs for every ParentEventChanged value and hands the start, end and phases of the
        /// chosen event to the preview.
        /// </summary>
        private void EventViewerOnParentEventChanged(SelectedEventIdArgs selectedEventIdArgs)
        {
            _eventPreview.UpdatePreview(selectedEventIdArgs.StartTime, selectedEventIdArgs.EndTime, selectedEventIdArgs.Phases);
        }

        public override void SetSupportedGuiControl(Control control)
        {
            // The as-cast gives null for any control that is not an AlarmViewerV3, so only a
            // viewer is ever kept here.
            _alarmViewerV3 = control as AlarmViewerV3;
        }
        
        /// <summary>
        /// The filter is set on the node itself and IsRecordSupported sets a different one, so each
        /// reader sets AlarmType.All immediately before GetAlarmList.
        /// </summary>
        protected override BindingList<LocalizedPQAlarm> GetLocalizedRowList(IDataNodeView dataNode)
        {
            dataNode.SetAlarmFilter(AlarmType.All);

            return dataNode.GetAlarmList();
        }

        protected override DataGridInfo GetDataGridInfo(LocalizedPQAlarm instance)
        {
            // The AlarmType column is dropped unless ShowNativeEventsInRecordAnalyzer is on. The
            // setting is read on each call, so a change applies to the next grid info request.
            var dataGridInfo = base.GetDataGridInfo(instance);
           
            if (SettingsHelper<ViewOptions>.Current.Display.ShowNativeEventsInRecordAnalyzer)
            {
                return dataGridInfo;
            }

            return dataGridInfo.WithoutColumns("AlarmType");
        }

        protected override bool AllowSorting => true;

        protected override bool AllowFiltering => true;
        
        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            return dataNodeType == DataNodeType.AlarmsGroup || dataNodeType == DataNodeType.Alarm;
        }

        public override void UpdateImmediately(IDataNodeView recordDataNode)
        {
            Update(recordDataNode);
        }

        /// <summary>
        /// LastDataNode moves to the new node only when a list came back, so context-menu table
        /// ranges keep pointing at the last node that had data.
        /// </summary>
        public override void Update(IDataNodeView dataNode)
        {
            _listOfRows = GetLocalizedRowList(dataNode);

            if (_listOfRows != null)
            {
                LastDataNode = dataNode;
            }
            
            // The preview is refreshed on every update, even when the grid keeps its old table.
            _eventPreview.Refresh();

            // The grid table is built only while DataSource is still null. The first update fills
            // it, and later updates replace _listOfRows but leave the displayed table as it is.
            if (_alarmViewerV3.GridControl.DataSource == null)
            {
                // Each alarm is copied field by field into a PQAlarmGridAdapter in list order, and
                // the adapters are then turned into a table for the grid.
                var pqAlarmGridAdapters = new BindingList<PQAlarmGridAdapter>();
                for (int i = 0; i < _listOfRows.Count; i++)
                {
                    LocalizedPQAlarm localizedPQAlarm = _listOfRows[i];
                    pqAlarmGridAdapters.Add(new PQAlarmGridAdapter(localizedPQAlarm.AlarmType, localizedPQAlarm.AlarmQuantityType, localizedPQAlarm.StartTime, localizedPQAlarm.EndTime, localizedPQAlarm.Duration, localizedPQAlarm.AlarmThresholdValue, localizedPQAlarm.AlarmTriggerDelay, localizedPQAlarm.AlarmRecordedValue, localizedPQAlarm.Unit, localizedPQAlarm.Phase, localizedPQAlarm.PhaseList));
                }
                _alarmViewerV3.GridControl.DataSource = DataTableHelper.ConvertToDataTable(pqAlarmGridAdapters);
            }
        }

        /// <summary>
        /// Inrush records never get this view. For any other record, the view is offered only when
        /// the alarm list read with the AlarmType.Unknown filter has at least one entry, and that
        /// filter stays set on the node afterwards.
        /// </summary>
        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            if (recordDataNode.DataNodeType == DataNodeType.RecordInrush)
            {
                return false;
            }

            recordDataNode.SetAlarmFilter(AlarmType.Unknown);
            return recordDataNode.GetAlarmList().Count > 0;
        }

        public override string Text => Localization.GetString("ViewNameAlarms");

        public override string Name => Localization.GetInvariantString("ViewNameAlarms");

        public override int SortOrder => 600;

        public override int FocusPriority => 500;

        public override IEnumerable<ISimpleReportComponent> SimpleReportComponents => 
            new SortedFilteredXtraGridViewReportComponent<LocalizedPQAlarm>(this).FromSingleItem();
        
        protected override void AppendMenuItems(ContextMenuStrip contextMenuStrip)
        {
            base.AppendMenuItems(contextMenuStrip);

            // The separator is added only when the base class added items, so the menu never
            // starts with one.
            if (contextMenuStrip.Items.Count > 0)
            {
                contextMenuStrip.Items.Add(new ToolStripSeparator());
            }

            // The range reads from LastDataNode and the viewer. The link calls
            // OnChartLinkRequested with the chosen range, which raises ChartLinkRequested with
            // this view as sender.
            IGetTableRange tableRange = new XtraGridViewTableRange(LastDataNode, _alarmViewerV3);

            var tableToChartLink = new TableToChartLink(OnChartLinkRequested, tableRange);
            tableToChartLink.AppendMenuItems(contextMenuStrip.Items);
        }

        public event EventHandler<TableRangeEventArgs> ChartLinkRequested;

        public event EventHandler<TableSelectionEventArgs> ChartHighlightRequested;

        /// <summary>
        /// Raised when PartialDeleteRequested.
        /// </summary>
        [System.ComponentModel.Description("Raised when PartialDeleteRequested.")]
        public event EventHandler<TableRangeEventArgs> PartialDeleteRequested;

        public void RequestHighLightNow()
        {
        }

        [DebuggerStepThrough]
        private void OnChartLinkRequested(TableRangeEventArgs e)
        {
            ChartLinkRequested?.Invoke(this, e);
        }

        [DebuggerStepThrough]
        private void OnPartialDeleteRequested(TableRangeEventArgs e)
        {
            PartialDeleteRequested?.Invoke(this, e);
        }

        private void OnChartHighlightRequested(TableSelectionEventArgs e)
        {
            ChartHighlightRequested?.Invoke(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            // The base class is disposed first, and the managed cleanup below runs only for
            // explicit disposal.
            base.Dispose(disposing);

            if (!disposing)
            {
                return;
            }

            // _eventPreview is null when GetDefaultGuiControl never ran, so it is checked before
            // it is unhooked and disposed.
            _disposables?.Dispose();
            if(_eventPreview != null)
            {
                _eventPreview.DataNodeRequested -= EventPreviewOnDataNodeRequested;
                _eventPreview.Dispose();
            }
        }
    }
}
