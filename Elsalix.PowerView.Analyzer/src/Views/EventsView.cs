/*
 * Shows a record's voltage events in a sortable, filterable grid, with an event chart alongside,
 * both hosted in one EventViewer. GetDefaultGuiControl or SetSupportedGuiControl must run first:
 * they store the viewer and pass only its grid to the base class. Update fills the grid through
 * the base class, draws the chart from every event of the parent record, and then scrolls the
 * chart to the time span of the rows that are currently shown. The
 * ShowNativeEventsInRecordAnalyzer setting picks both the event filter used to fetch rows and the
 * grid columns. A context-menu entry raises ChartLinkRequested with the grid's table range.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Analyzer.Reports;
using Elsalix.PowerView.Analyzer.ViewSnapshots;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class EventsView : SortedFilteredGridView<LocalizedPQEvent>, ICanRequestChartZoom, IView, IDisposable, IViewSnapshotSource
    {
        #region Private variables

        /// <summary>
        /// Set by SetSupportedGuiControl and read without null checks by Control, Update and
        /// AppendMenuItems.
        /// </summary>
        private EventViewer _eventViewer;

        #endregion

        #region Public methods

        public override Control GetDefaultGuiControl()
        {
            // Each call builds a new viewer and makes it the current one.
            EventViewer surface = new EventViewer();

            SetSupportedGuiControl(surface);

            return surface;
        }

        public override void SetSupportedGuiControl(Control control)
        {
            // The control must be an EventViewer. With any other control the cast yields null and
            // reading DataGridView throws.
            _eventViewer = control as EventViewer;

            // The base class binds only the inner grid, while Control returns the whole viewer.
            base.SetSupportedGuiControl(_eventViewer.DataGridView);
        }

        #endregion

        #region Public properties

        public override Control Control
        {
            get { return _eventViewer; }
        }

        public override void Update(BindingList<LocalizedPQEvent> localizedList)
        {
            base.Update(localizedList);
            // A filter that leaves the list empty, or a node without a parent record, skips the
            // chart update, so the chart keeps showing what it last drew.
            if (LastDataNode == null || localizedList.Count == 0 || LastDataNode.GetParentRecordView() == null)
            {
                return;
            }

            // Only the first row is checked. A multiphase or system event there hides the chart
            // for the whole list.
            if ((localizedList[0] is LocalizedPQMultiphaseEvent) || localizedList[0].ActualEvent.IsEventTypeSystem)
            {
                _eventViewer.ChartVisible = false;
                return;
            }
            PhaseType phaseType = LastDataNode.ParentRecord.PQRecordProperties.ActualSettingsUsed.PhaseType;
            _eventViewer.ChartVisible = true;
            IDataNodeView parentRecord = LastDataNode.GetParentRecordView();
            // This falls back to the filtered rows when the parent record's full list is null or
            // empty.
            BindingList<LocalizedPQEvent> entireEventList = localizedList;
            if (parentRecord != null)
            {
                // GetLocalizedRowList sets the event filter on the parent record before it fetches
                // the list. The chart therefore shows all of the record's events under the current
                // setting, whatever the grid filter is.
                BindingList<LocalizedPQEvent> allEvents = GetLocalizedRowList(parentRecord);
                if (allEvents != null && allEvents.Count > 0)
                {
                    entireEventList = allEvents;
                }
            }

            // This takes the earliest start and the latest end. An event whose EndTime is not
            // after MinUnixDateTime counts as open and maps to DateTime.MaxValue. For example,
            // events 10:00–10:05 and 10:20 with no end give 10:00..MaxValue, and FixIntervals
            // turns that into 10:00..record stop.
            Range<DateTime> entireRange = entireEventList.FindMinMax(
                e => e.StartTime,
                e => e.EndTime > UnixTime.MinUnixDateTime ? e.EndTime : DateTime.MaxValue);
            
            entireRange = FixIntervals(entireRange, parentRecord.RecordProperties.ActualStartTime, parentRecord.RecordProperties.ActualStopTime);

            // The row count is passed on to SetEvents. Family MI___2883 uses 2 rows and every
            // other family uses 3.
            int rows = 3;//the default for Power Logger
            if (parentRecord.RecordProperties.ActualInstrumentUsed.Family == Family.MI___2883)
            {
                rows = 2;
            }

            // ProjectToChartEvents is lazy, so its events are built only when SetEvents enumerates
            // them.
            _eventViewer.EventChart.SetEvents(ProjectToChartEvents(entireEventList), entireRange.From, entireRange.To, phaseType, rows);

            // This uses the same min/max rule as above, applied only to the filtered rows, so the
            // scroll covers just what the grid lists.
            Range<DateTime> visibleRange = localizedList.FindMinMax(
                e => e.StartTime,
                e => e.EndTime > UnixTime.MinUnixDateTime ? e.EndTime : DateTime.MaxValue);
            
            visibleRange = FixIntervals(visibleRange, parentRecord.RecordProperties.ActualStartTime, parentRecord.RecordProperties.ActualStopTime);

            _eventViewer.EventChart.ScrollTo(visibleRange.From, visibleRange.To);
        }
        /// <summary>
        /// Each end is handled on its own. An end equal to DateTime.MinValue, DateTime.MaxValue or
        /// UnixTime.MinUnixDateTime is replaced by the record start or stop. When neither end
        /// changes, the same instance is returned.
        /// </summary>
        private static Range<DateTime> FixIntervals(Range<DateTime> range, DateTime start, DateTime stop)
        {
            DateTime newStart = range.From;
            DateTime newStop = range.To;

            if (range.From == DateTime.MinValue || range.From == DateTime.MaxValue || range.From == UnixTime.MinUnixDateTime)
            {
                newStart = start;
            }

            if (range.To == DateTime.MinValue || range.To == DateTime.MaxValue || range.To == UnixTime.MinUnixDateTime)
            {
                newStop = stop;
            }

            if (newStart != range.From || newStop != range.To)
            {
                return new Range<DateTime>(newStart, newStop);
            }

            return range;
        }

        /// <summary>
        /// System events are dropped. A group event is replaced by its sub-events, each wrapped in
        /// a new LocalizedPQEvent, and the sub-events are yielded without further type checks.
        /// Every other event maps one-to-one.
        /// </summary>
        private static IEnumerable<IEventInfo> ProjectToChartEvents(IEnumerable<LocalizedPQEvent> localizedList)
        {
            foreach (var localizedEvent in localizedList)
            {
                if (!localizedEvent.ActualEvent.IsEventTypeSystem)
                {
                    if (!localizedEvent.ActualEvent.IsEventTypeGroup)
                    {
                        yield return new ChartEventInfo(localizedEvent);
                    }
                    else //IsEventTypeGroup == true condition (Display the group event sub events)
                    {
                        foreach (var subEvent in localizedEvent.ActualEvent.SubEvents)
                        {
                            yield return new ChartEventInfo(new LocalizedPQEvent(subEvent));
                        }
                    }
                }
            }
        }
        #endregion

        #region Protected methods

        protected override DataGridInfo GetDataGridInfo(LocalizedPQEvent instance)
        {
            DataGridInfo info = base.GetDataGridInfo(instance);
            var sho = SettingsHelper<ViewOptions>.Current;

            // When native events are shown, the columns stay as the base class built them.
            // Otherwise EventActualCode and Number are removed.
            if (sho.Display.ShowNativeEventsInRecordAnalyzer)
                return info;

            return info.WithoutColumns
            (	
                nameof(LocalizedPQEvent.EventActualCode),
                nameof(LocalizedPQEvent.Number)
            );
        }
        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            // A null event-group collection counts as zero, so the record is supported only if it
            // has at least one group.
            return ((recordDataNode.ParentRecord.PQRecord.PQEventGroups?.Count ?? 0) > 0);
        }

        protected override bool AllowSorting
        {
            get { return true; }
        }

        protected override bool AllowFiltering
        {
            get { return true; }
        }

        protected override BindingList<LocalizedPQEvent> GetLocalizedRowList(IDataNodeView dataNode)
        {
            // The filter must be set on the node before GetEventList, because the returned list
            // depends on it.
            if (SettingsHelper<ViewOptions>.Current.Display.ShowNativeEventsInRecordAnalyzer)
                dataNode.SetEventFilter(NativeServiceEvents.None);
            else
                dataNode.SetEventFilter(NativeServiceEvents.EnergyAnalyzerAreas);

            return dataNode.GetEventList();
        }

        #endregion

        #region Generic View implementation

        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            return dataNodeType == DataNodeType.VoltageEventsGroup || dataNodeType == DataNodeType.VoltageEventsGroupNative;
        }

        public override string Text
        {
            get { return Localization.GetString("ViewNameEvents"); }
        }

        public override string Name
        {
            get { return Localization.GetInvariantString("ViewNameEvents"); }
        }

        public override int SortOrder
        {
            get { return 500; }
        }

        public override int FocusPriority
        {
            get { return 400; }
        }

        [Description("Raised when ChartLinkRequested.")]
        public event EventHandler<TableRangeEventArgs> ChartLinkRequested;
        /// <summary>
        /// The empty accessors drop subscribers, so handlers added here are never called.
        /// </summary>
        public event EventHandler<TableSelectionEventArgs> ChartHighlightRequested
        {
            add { }
            remove { }
        }
        [Description("Raised when PartialDeleteRequested.")]
        public event EventHandler<TableRangeEventArgs> PartialDeleteRequested;

        public override IEnumerable<ISimpleReportComponent> SimpleReportComponents
        {
            get { return new[] { new SortedFilteredGridViewReportComponent<LocalizedPQEvent>(this) }; }
        }

        protected override void AppendMenuItems(ContextMenuStrip contextMenuStrip)
        {
            base.AppendMenuItems(contextMenuStrip);

            // A separator is added only after existing items, so the menu never starts with one.
            if (contextMenuStrip.Items.Count > 0)
                contextMenuStrip.Items.Add(new ToolStripSeparator());

            // The range source reads LastDataNode and the viewer when the menu item is used. The
            // item then reports through OnChartLinkRequested.
            IGetTableRange sourse = new GridViewTableRange(LastDataNode, _eventViewer);
            TableToChartLink chartLink = new TableToChartLink(OnChartLinkRequested, sourse);
            chartLink.AppendMenuItems(contextMenuStrip.Items);
        }
        public void RequestHighLightNow() { }
        #endregion
        [DebuggerStepThrough]
        protected virtual void OnChartLinkRequested(TableRangeEventArgs e)
        {
            // Copying the delegate to a local first keeps the null check and the call on the same
            // value, even if a handler unsubscribes in between.
            EventHandler<TableRangeEventArgs> handler = ChartLinkRequested;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        [DebuggerStepThrough]
        protected virtual void OnPartialDeleteRequested(TableRangeEventArgs e)
        {
            EventHandler<TableRangeEventArgs> handler = PartialDeleteRequested;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
