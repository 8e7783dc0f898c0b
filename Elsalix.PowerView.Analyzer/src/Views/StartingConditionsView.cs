/*
 * Report components and a view for the starting conditions taken from a SystemAdvancedAlarmsPanel.
 * StartingConditionsView keeps no rows of its own: it wraps the panel, reports data once the
 * panel's system-information grid has a data source, and returns an empty row list. The two report
 * components print a grid as a hierarchical table under a heading. One uses the parent's own grid,
 * the other the panel's system-information grid.
 */
using System.Data;
using Elsalix.PowerView.Analyzer.Reports;
using Elsalix.PowerView.Analyzer.ViewControls;
using Elsalix.PowerView.Analyzer.WindowsForms.Resources;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Presentation.ClassLocalization;
using ReportPrinting;
using System.ComponentModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// Prints the parent's grid, and only when it has data and is bound to a DataTable.
    /// </summary>
    public class SortedFilteredXtraGridViewSystemEventsTableReportComponent<T> : SortedFilteredXtraGridViewReportComponent<T> where T : ISupportDataGridInfo, new()
    {
        public SortedFilteredXtraGridViewSystemEventsTableReportComponent(SortedFilteredXtraGridView<T> parent) :
            base(parent)
        {
        }

        public override void AppendComponent(PrintReportBuilder reportBuilder)
        {
            if (_parent.ContainsData == false)
                return;

            if(!(_parent._dataGridView.DataSource is DataTable))
                return;

            reportBuilder.AddText(Name, TextStyle.Heading1);
            // The grid's main view is wrapped as a hierarchical table, then measured and rendered
            // through a calculator and renderer into one report section.
            var table = new DataXtraGridViewHierarchicalTable(_parent._dataGridView.MainView as DevExpress.XtraGrid.Views.Grid.GridView);
            var tableRenderer = new SimpleHierarchicalTableRenderer();
            var tableCalculator = new HierarchicalTableCalculator(table, tableRenderer);
            var tableObject = new SectionHierachicalTable(table, tableRenderer, tableCalculator);
            tableObject.WrapShortTables = false;
            reportBuilder.AddSection(tableObject);
        }
    }

    public class SortedFilteredXtraGridViewInitialConditionsTableReportComponent<T> : SortedFilteredXtraGridViewReportComponent<T> where T : ISupportDataGridInfo, new()
    {
        private readonly DevExpress.XtraGrid.GridControl _gridControl;

        public SortedFilteredXtraGridViewInitialConditionsTableReportComponent(SortedFilteredXtraGridView<T> parent) :
            base(parent)
        {
            // The parent must be a StartingConditionsView; the panel's grid is captured here once,
            // when the component is built.
            _gridControl = (_parent as StartingConditionsView).SystemAdvancedAlarmsPanel.SystemInformation;
        }

        public override void AppendComponent(PrintReportBuilder reportBuilder)
        {
            // Unlike the system-events component, no DataTable check is made before printing.
            if (_parent.ContainsData == false)
                return;

            reportBuilder.AddText(Name, TextStyle.Heading1);
            var table = new DataXtraGridViewHierarchicalTable(_gridControl.MainView as DevExpress.XtraGrid.Views.Grid.GridView);
            var tableRenderer = new SimpleHierarchicalTableRenderer();
            var tableCalculator = new HierarchicalTableCalculator(table, tableRenderer);
            var tableObject = new SectionHierachicalTable(table, tableRenderer, tableCalculator);
            tableObject.WrapShortTables = false;
            reportBuilder.AddSection(tableObject);
        }
    }

    public class StartingConditionsView : SortedFilteredXtraGridView<InstrumentSystemAlarmInfo>
    {
        public SystemAdvancedAlarmsPanel SystemAdvancedAlarmsPanel { get; private set; }

        public StartingConditionsView(SystemAdvancedAlarmsPanel systemAdvancedAlarmsPanel)
        {
            SystemAdvancedAlarmsPanel = systemAdvancedAlarmsPanel;
        }

        public override bool ContainsData
        {
            // True as soon as the panel's grid is bound to any source, whatever that source holds.
            get { return SystemAdvancedAlarmsPanel.SystemInformation.DataSource != null; }
        }

        public override string Name
        {
            get { return SystemAdvancedAlarmsPanelResources.StartingConditions; }
        }

        public override string Text
        {
            get { return SystemAdvancedAlarmsPanelResources.StartingConditions; }
        }

        /// <summary>
        /// Neither value is ever assigned, so both stay 0.
        /// </summary>
        public override int SortOrder { get; }
        public override int FocusPriority { get; }

        protected override bool AllowSorting
        {
            get
            {
                return false;
            }
        }

        protected override bool AllowFiltering { get { return false; } }

        /// <summary>
        /// The view only lends the panel's system-information grid to the report; it follows no
        /// node of its own.
        /// </summary>
        public override bool IsDataSupported(DataNodeType dataNodeType) { return false; }

        /// <summary>
        /// Any record is accepted.
        /// </summary>
        public override bool IsRecordSupported(IDataNodeView recordDataNode) { return true; }

        protected override BindingList<InstrumentSystemAlarmInfo> GetLocalizedRowList(IDataNodeView dataNode)
        {
            // A new empty list on each call; the shown data lives in the panel's grid.
            return new BindingList<InstrumentSystemAlarmInfo>();
        }
    }
}
