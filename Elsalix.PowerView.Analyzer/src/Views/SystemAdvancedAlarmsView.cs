/*
 * Shows system alarm information and system events for records whose node type passes
 * IsNodeTypeRecordIp. GetDefaultGuiControl creates the panel and wires its grid into the base grid
 * view. Update then fills the panel's two parts from the record's PQSystemAlarms, and ContainsData
 * reports whether either part holds data. Rows for the sortable grid come from the node's system
 * alarm list, and the report exposes the events table plus the initial conditions.
 */
namespace Elsalix.PowerView.Analyzer.Views
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    using Elsalix.PowerView.Analyzer.Reports;
    using Elsalix.PowerView.Analyzer.ViewSnapshots;
    using Elsalix.PowerView.Presentation;
    using Elsalix.PowerView.Presentation.ClassLocalization;
    using Elsalix.PowerView.Presentation.TreeModel;

    public class SystemAdvancedAlarmsView : SortedFilteredXtraGridView<LocalizedPQSystemAlarm>
    {
        /// <summary>
        /// Set through SetSupportedGuiControl with an as cast, so a control that is not a
        /// SystemAdvancedAlarmsPanel leaves it null.
        /// </summary>
        private SystemAdvancedAlarmsPanel _systemAlarmsViewer;

        public override Control Control
        {
            get { return this._systemAlarmsViewer; }
        }

        public override bool IsStatic
        {
            get { return true; }
        }

        /// <summary>
        /// Get-only with no initializer, so it reads false.
        /// </summary>
        protected override bool AllowFiltering
        {
            get;
        }

        public override void SetSupportedGuiControl(Control control)
        {
            this._systemAlarmsViewer = control as SystemAdvancedAlarmsPanel;
        }

        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            return dataNodeType.IsNodeTypeRecordIp();
        }

        public override bool ContainsData
        {
            // True when either the system information part or the events grid has a data source.
            get { return null != _systemAlarmsViewer.SystemInformation.DataSource || null != _systemAlarmsViewer.GridControl.DataSource; }
        }

        /// <summary>
        /// Each part is assigned when it has data and cleared otherwise, so an empty record leaves
        /// the panel empty.
        /// </summary>
        public override void Update(IDataNodeView dataNode)
        {
            // The presenter is built from the record's system alarms; its ContainsData decides
            // whether the panel gets it.
            var systemInformation = new InstrumentInformationPresenter(
                dataNode.ParentRecord.PQRecord.PQSystemAlarms);
            if (systemInformation.ContainsData)
            {
                _systemAlarmsViewer.SystemInformationData = systemInformation;
            }
            else
            {
                _systemAlarmsViewer.SystemInformationData = null;
            }

            var systemEvents = dataNode.ParentRecord.PQRecord.PQSystemAlarms.SystemEvents;
            if (systemEvents.Count > 0)
            {
                _systemAlarmsViewer.EventsData = systemEvents;
            }
            else
            {
                _systemAlarmsViewer.EventsData = null;
            }
        }

        protected override BindingList<LocalizedPQSystemAlarm> GetLocalizedRowList(IDataNodeView dataNode)
        {
            return dataNode.GetSystemAlarmList();
        }

        public override IEnumerable<ISimpleReportComponent> SimpleReportComponents
        {
            get
            {
                // The initial-conditions component reads through a StartingConditionsView that
                // wraps the same panel, so both components draw on that panel's data.
                return EnumerableHelper.From<ISimpleReportComponent>(new ISimpleReportComponent[] {
					new SortedFilteredXtraGridViewSystemEventsTableReportComponent<LocalizedPQSystemAlarm>(this),
					new SortedFilteredXtraGridViewInitialConditionsTableReportComponent<InstrumentSystemAlarmInfo>(
						new StartingConditionsView(this._systemAlarmsViewer)),
				});
            }
        }

        protected override bool AllowSorting
        {
            get;
        }

        public override string Name
        {
            get { return Localization.GetString("SystemAlarmsGroup"); }
        }

        public override string Text
        {
            get { return Localization.GetString("SystemAlarmsGroup"); }
        }

        public override int SortOrder
        {
            get { return 1002; }
        }

        public override int FocusPriority
        {
            get { return 10001; }
        }

        public override Control GetDefaultGuiControl()
        {
            this._systemAlarmsViewer = new SystemAdvancedAlarmsPanel();

            // The grid goes to the base implementation directly, because this class's override
            // would cast it to the panel type and store null. The override is then called with the
            // panel itself.
            base.SetSupportedGuiControl(this._systemAlarmsViewer.GridControl);
            this.SetSupportedGuiControl(this._systemAlarmsViewer);

            return this._systemAlarmsViewer;
        }

        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            return recordDataNode.DataNodeType.IsNodeTypeRecordIp();
        }
    }
}
