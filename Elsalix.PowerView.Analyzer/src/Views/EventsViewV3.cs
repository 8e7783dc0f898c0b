/*
 * Shows a record's power-quality events in an EventViewerV3 control that holds a grid, two
 * timeline charts and a preview. GetDefaultGuiControl must run first: it builds the preview and
 * the viewer, gives the viewer's grid to the base class and subscribes to the viewer's selection
 * events. Loading a data node fills the rows. Choosing a parent event in the viewer finds the
 * matching row and passes it to Update, which plots every event of the parent record on both
 * charts and scrolls them to the selection. Hovering a sub-event only highlights its span and
 * refreshes the preview.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Elsalix.PowerView.Analyzer.Reports;
using Elsalix.PowerView.Analyzer.ViewSnapshots;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.Presentation.PQProperties;
using Elsalix.PowerView.Presentation.TreeModel;
using DateConverter = Elsalix.PowerView.Presentation.PQProperties.DateConverter;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class EventsViewV3 : SortedFilteredXtraGridView<LocalizedPQEvent>, ICanRequestChartZoom, IViewSnapshotSource
    {
        private readonly RecordAnalyzer _recordAnalyzer;
        private readonly DataNode _parentDataNode;
        /// <summary>
        /// Null until GetDefaultGuiControl runs; Update(IDataNodeView) and AppendMenuItems
        /// dereference it without a check.
        /// </summary>
        private EventViewerV3 _eventViewer;
        /// <summary>
        /// Built in GetDefaultGuiControl, and its EventPreview is handed to the viewer builder; the
        /// handlers update the preview only when EventPreview is not null.
        /// </summary>
        private IPreviewControl _previewControl;

        public EventsViewV3(RecordAnalyzer recordAnalyzer, DataNode parentDataNode)
        {
            _recordAnalyzer = recordAnalyzer;
            _parentDataNode = parentDataNode;
        }

        public override Control GetDefaultGuiControl()
        {
            _previewControl = new EventPreviewControlBuilder(_parentDataNode, _recordAnalyzer).GetControl();
            var control = new EventViewerBuilder(_parentDataNode, _previewControl.EventPreview).GetViewer();
            // The base implementation receives the inner grid and the override receives the whole
            // viewer, because the override casts its argument to EventViewerV3 and would throw on
            // the grid.
            base.SetSupportedGuiControl(control.GridControl);
            SetSupportedGuiControl(control);
            return control;
        }

        /// <summary>
        /// A getter-only auto-property with no initializer, so it always returns false and
        /// filtering is off.
        /// </summary>
        protected override bool AllowFiltering { get; }

        public override void SetSupportedGuiControl(Control control)
        {
            // The cast throws InvalidCastException for any control that is not an EventViewerV3.
            _eventViewer = (EventViewerV3)control;
            _eventViewer.ParentEventChanged += EventViewerOnParentEventChanged;
            _eventViewer.SubEventChanged += EventViewerOnSubEventChanged;
        }

        private void EventViewerOnSubEventChanged(object sender, SelectedEventIdArgs eventArgs)
        {
            // Hovering highlights the span and refreshes the preview without touching the grid
            // rows or the chart range.
            _eventViewer.OnEventHovered(eventArgs.StartTime, eventArgs.EndTime);
            _previewControl.EventPreview?.UpdatePreview(eventArgs.StartTime, eventArgs.EndTime, eventArgs.Phases);
        }

        private void EventViewerOnParentEventChanged(object sender, SelectedEventIdArgs eventArgs)
        {
            var select = new List<LocalizedPQEvent>();
            // Matches the event by exact start and end time. If nothing matches, the selection
            // stays empty and Update ignores it.
            var match = _listOfRows.FirstOrDefault(x => x.StartTime == eventArgs.StartTime && x.EndTime == eventArgs.EndTime);
            if (match != null)
                select.Add(match);
            // Update(BindingList) only refocuses the charts; _listOfRows keeps the rows of the
            // loaded node.
            Update(new BindingList<LocalizedPQEvent>(select));
            _previewControl.EventPreview?.UpdatePreview(eventArgs.StartTime, eventArgs.EndTime, eventArgs.Phases);
        }

        public override Control Control => _eventViewer;

        /// <summary>
        /// Replaces a bound holding DateTime.MinValue, DateTime.MaxValue or
        /// UnixTime.MinUnixDateTime with the record's start or stop time; newTo carries the lower
        /// bound and newFrom the upper one. For example, a range from time T to DateTime.MaxValue
        /// becomes T to stop, while a range with no such bound is returned as the same instance.
        /// </summary>
        private static Range<DateTime> FixIntervals(Range<DateTime> range, DateTime start, DateTime stop)
        {
            var newTo = range.From;
            var newFrom = range.To;

            if (range.From == DateTime.MinValue || range.From == DateTime.MaxValue || range.From == UnixTime.MinUnixDateTime)
                newTo = start;

            if (range.To == DateTime.MinValue || range.To == DateTime.MaxValue || range.To == UnixTime.MinUnixDateTime)
                newFrom = stop;

            if (newTo != range.From || newFrom != range.To)
                return new Range<DateTime>(newTo, newFrom);

            return range;
        }

        public override IEnumerable<ISimpleReportComponent> SimpleReportComponents
            => new[] { new SortedFilteredXtraGridViewEventsTableReportComponent<LocalizedPQEvent>(this) };

        /// <summary>
        /// Flattens event groups: a group adds one chart entry per sub-event and is not plotted
        /// itself, while any other event is wrapped as it is. Being an iterator, it reruns the
        /// projection and builds new ChartEventInfo objects each time the result is enumerated.
        /// </summary>
        private static IEnumerable<IEventInfo> ProjectToChartEvents(IEnumerable<LocalizedPQEvent> localizedList)
        {
            foreach (var localizedPqEvent in localizedList)
            {
                if (localizedPqEvent.ActualEvent.IsEventTypeGroup)
                {
                    foreach (var pqEvent in localizedPqEvent.ActualEvent.SubEvents)
                    {
                        yield return new ChartEventInfo(new LocalizedPQEvent(pqEvent));
                    }
                }
                else
                {
                    yield return new ChartEventInfo(localizedPqEvent);
                }
            }
        }

        /// <summary>
        /// A null PQEventGroups makes the lifted comparison false, the same as an empty collection.
        /// </summary>
        public override bool IsRecordSupported(IDataNodeView recordDataNode)
            => recordDataNode.ParentRecord.PQRecord.PQEventGroups?.Count > 0;

        public override bool IsDataSupported(DataNodeType dataNodeType)
            => dataNodeType == DataNodeType.VoltageEventsGroup || dataNodeType == DataNodeType.VoltageEventsGroupNative;

        public override string Text => Localization.GetString("ViewNameEvents");

        public override void UpdateImmediately(IDataNodeView recordDataNode)
        {
            Update(recordDataNode);
        }

        public override void Update(IDataNodeView dataNode)
        {
            // A null node is ignored, and the previous rows stay loaded.
            if (dataNode == null)
                return;

            // Replaces the rows that EventViewerOnParentEventChanged searches, then keeps the node
            // so Update(BindingList) can reach its parent record.
            _listOfRows = GetLocalizedRowList(dataNode);
            LastDataNode = dataNode;
            _eventViewer.SetDataSource(_listOfRows);
        }

        protected override BindingList<LocalizedPQEvent> GetLocalizedRowList(IDataNodeView dataNode)
        {
            return dataNode.GetEventList();
        }

        /// <summary>
        /// Getter-only with no initializer, so it always returns false and sorting is off.
        /// </summary>
        protected override bool AllowSorting { get; }

        /// <summary>
        /// Ignored until a data node has been loaded, and also for an empty selection. The charts
        /// always show every event of the parent record when that list is available, and fall back
        /// to the selection otherwise. Without a parent record they are left as they are.
        /// </summary>
        public override void Update(BindingList<LocalizedPQEvent> localizedList)
        {
            if (LastDataNode == null || localizedList.Count == 0)
                return;

            var parentRecView = LastDataNode.GetParentRecordView();

            var fullList = localizedList;
            if (parentRecView != null)
            {
                var completeList = GetLocalizedRowList(parentRecView);
                if (completeList != null && completeList.Count > 0)
                    fullList = completeList;
            }
            if (parentRecView != null)
                FocusChart(localizedList, fullList, parentRecView);
        }

        private void FocusChart(IEnumerable<LocalizedPQEvent> localizedList, BindingList<LocalizedPQEvent> fullList, IDataNodeView parentRecView)
        {
            // An event whose EndTime is not later than UnixTime.MinUnixDateTime counts as ending
            // at DateTime.MaxValue, so the range reaches that bound and FixIntervals then replaces
            // it with the record's stop time.
            var minMaxMain = fullList.FindMinMax(e => e.StartTime, e => e.EndTime > UnixTime.MinUnixDateTime ? e.EndTime : DateTime.MaxValue);
            minMaxMain = FixIntervals(minMaxMain, parentRecView.RecordProperties.ActualStartTime, parentRecView.RecordProperties.ActualStopTime);

            var maxRows = 3;
            var phaseType = parentRecView.ParentRecord.PQRecordProperties.ActualSettingsUsed.PhaseType;
            var projectedEvents = ProjectToChartEvents(fullList);
            _eventViewer.EventChart.SetEvents(projectedEvents, minMaxMain.From, minMaxMain.To, phaseType, maxRows);
            _eventViewer.DetailedEventChart.SetEvents(projectedEvents, minMaxMain.From, minMaxMain.To, phaseType, maxRows);

            // Both charts keep the full record range as their extent and only scroll to the span
            // of the selected events, which is found with the same end-time rule.
            var minMaxSelected = localizedList.FindMinMax(e => e.StartTime, e => e.EndTime > UnixTime.MinUnixDateTime ? e.EndTime : DateTime.MaxValue);
            minMaxSelected = FixIntervals(minMaxSelected, parentRecView.RecordProperties.ActualStartTime, parentRecView.RecordProperties.ActualStopTime);

            _eventViewer.EventChart.ScrollTo(minMaxSelected.From, minMaxSelected.To);
            _eventViewer.DetailedEventChart.ScrollTo(minMaxSelected.From, minMaxSelected.To);
        }

        public override string Name => Localization.GetInvariantString("ViewNameEvents");

        public override int SortOrder => 500;

        public override int FocusPriority => 400;

        protected override void AppendMenuItems(ContextMenuStrip contextMenuStrip)
        {
            base.AppendMenuItems(contextMenuStrip);

            // A separator is added only after items from the base menu, so the menu never starts
            // with one.
            if (contextMenuStrip.Items.Count > 0)
                contextMenuStrip.Items.Add(new ToolStripSeparator());

            // The range source captures LastDataNode and the viewer as they are when the menu is
            // built; OnChartLinkRequested is the callback that raises ChartLinkRequested.
            var tableRange = new XtraGridViewTableRange(LastDataNode, _eventViewer);
            var tableToChartLink = new TableToChartLink(OnChartLinkRequested, tableRange);
            tableToChartLink.AppendMenuItems(contextMenuStrip.Items);
        }

        public void RequestHighLightNow()
        {
        }
        
        [Description("Raised when ChartLinkRequested.")]
        public event EventHandler<TableRangeEventArgs> ChartLinkRequested;
        [System.Diagnostics.DebuggerStepThrough]
        protected virtual void OnChartLinkRequested(TableRangeEventArgs e)
            => ChartLinkRequested?.Invoke(this, e);

        public event EventHandler<TableSelectionEventArgs> ChartHighlightRequested
        {
            add { }
            remove { }
        }

        [Description("Raised when PartialDeleteRequested.")]
        public event EventHandler<TableRangeEventArgs> PartialDeleteRequested;
        [System.Diagnostics.DebuggerStepThrough]
        protected virtual void OnPartialDeleteRequested(TableRangeEventArgs e)
            => PartialDeleteRequested?.Invoke(this, e);

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // _eventViewer is null when GetDefaultGuiControl never ran; the handlers are detached
            // before the viewer is disposed, so the viewer holds no delegates pointing back to
            // this view.
            if (_eventViewer != null)
            {
                _eventViewer.ParentEventChanged -= EventViewerOnParentEventChanged;
                _eventViewer.SubEventChanged -= EventViewerOnSubEventChanged;
                _eventViewer.Dispose();
            }
        }
    }
}
