/*
 * Base for charts that plot a record's voltage events against a limit curve chosen by each
 * subclass. The constructor reads the grid frequency from the record settings.
 * GetDefaultGuiControl builds the EventCurve control with that frequency and the subclass limits,
 * and it takes over the tooltip. Update then fills the chart from the record's sub-events. _chart
 * is set only by GetDefaultGuiControl or SetSupportedGuiControl, so Update needs one of them to
 * run first.
 */
using System.Windows.Forms;

using System.Linq;

using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Curves;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal abstract class EventsCurveView : SingleView
    {
        private EventCurve _chart;
        /// <summary>
        /// The cast truncates the nominal frequency, so 50.0 gives 50 and 59.94 would give 59; the
        /// field stays 0 when the node has no parent record.
        /// </summary>
        private readonly int _gridFrequency;

        protected abstract IEventCurveLimits EventCurveLimitsProvider { get; }

        public EventsCurveView(IDataNodeView recDataNode)
        {
            var records = recDataNode.ParentRecord;
            if (records == null)
            {
                return;
            }

            var settings = records.PQRecordProperties.ActualSettingsUsed;
            _gridFrequency = (int)settings.NominalFrequency;
        }

        public override Control Control => _chart;

        public override void SetSupportedGuiControl(Control control)
        {
            _chart = control as EventCurve;
        }

        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            return dataNodeType == DataNodeType.VoltageEventsGroup || dataNodeType == DataNodeType.VoltageEventsGroupNative;
        }

        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            return recordDataNode.DataNodeType.IsNodeTypeRecordIp();
        }

        public override Control GetDefaultGuiControl()
        {
            // The renderer is built from values fixed at construction, so a limits provider chosen
            // later has no effect on this control.
            EventCurve retVal = new EventCurve( new EventCurveRenderer(_gridFrequency, EventCurveLimitsProvider));
            SetSupportedGuiControl(retVal);
            AttachHandlers(retVal);
            return retVal;
        }

        private void AttachHandlers(EventCurve chart)
        {
            // let's take over the tooltip
            chart.TooltipRequested += Chart_TooltipRequested;
        }

        private void DetachHandlers(EventCurve chart)
        {
            chart.TooltipRequested -= Chart_TooltipRequested;
        }

        private void Chart_TooltipRequested(object sender, EventCurve.TooltipCaptionArgs hoverArgs)
        {
            // With no hovered events the tooltip text is left unchanged; one event gets a single
            // description and two or more get a combined one.
            if (hoverArgs.HoveredEvents.Count == 0)
            {
                return;
            }

            if (hoverArgs.HoveredEvents.Count == 1)
            {
                hoverArgs.TooltipText = Localization.GetEventDescription(hoverArgs.HoveredEvents[0].Tag as PQEvent);
                return;
            }

            // A Tag that is not a PQEvent becomes null in this array.
            var hoveredPqEvents = hoverArgs.HoveredEvents.Select(e => e.Tag as PQEvent).ToArray();
            hoverArgs.TooltipText = Localization.GetMultipleEventDescription(hoveredPqEvents);
        }

        public override void Update(IDataNodeView dataNode)
        {
            var record = dataNode.ParentRecord;

            // Every sub-event of the record is plotted, and each one is converted with the
            // record's nominal voltage before display.
            var allEvents = record.PQRecord.GetAllSubEvents();
            var nominalVoltage = record.PQRecordProperties.ActualSettingsUsed.NominalVoltage;
            _chart.DisplayEvents(record.GetPhaseType(), allEvents.Select(e => EventInfo.FromPQEvent(e, nominalVoltage)));
        }

        public override bool ContainsData => _chart != null && _chart.ContainsData;

        protected override void InitInternal()
        {
        }

        protected override void Dispose(bool disposing)
        {
            // The handler is detached only when a chart was created or set.
            if (_chart != null)
            {
                DetachHandlers(_chart);
            }
            base.Dispose(disposing);
        }

        public override int SortOrder => 550;

        public override int FocusPriority => 450;
    }
}
