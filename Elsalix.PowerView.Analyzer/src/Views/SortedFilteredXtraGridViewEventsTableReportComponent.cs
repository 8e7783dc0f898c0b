/*
 * Prints an events grid into a report: first the top-level events table, then a heading and
 * drill-down table with the subevents of each event row. Both steps read the parent's bound
 * DataTable and its DevExpress main GridView, and both add nothing when the parent reports no
 * data. The subevent step renames the shared DataTable for each row and briefly expands collapsed
 * master rows. The main table is therefore appended first, while the table still has its own name,
 * and each row's expansion state is put back after it is printed.
 */
using Elsalix.PowerView.Analyzer.ViewControls;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.ClassLocalization;
using ReportPrinting;
using System.Collections.Generic;
using System.Data;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// Events table report component, subclass of SortedFilteredXtraGridViewReportComponent.
    /// </summary>
    /// <typeparam name="T">Type of a model (event) that can be displayed on the grid.</typeparam>
    public class SortedFilteredXtraGridViewEventsTableReportComponent<T> : SortedFilteredXtraGridViewReportComponent<T> where T : ISupportDataGridInfo, new()
    {
        /// <summary>
        /// Implicit ctor.
        /// </summary>
        /// <param name="parent">A parent class owning instance of SortedFilteredXtraGridViewEvents table.</param>
        public SortedFilteredXtraGridViewEventsTableReportComponent(SortedFilteredXtraGridView<T> parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Appends a report component (table title, table headers, table data).
        /// </summary>
        /// <param name="reportBuilder"></param>
        public override void AppendComponent(PrintReportBuilder reportBuilder)
        {
            //Print events table for PQ Events 
            AppendMainEvents(reportBuilder);

            //Print sub-events table
            AppendSubEvents(reportBuilder);
        }

        /// <summary>
        /// Append events table for PQ Events
        /// </summary>
        /// <param name="reportBuilder"></param>
        private void AppendMainEvents(PrintReportBuilder reportBuilder)
        {
            // Without data there is no bound table or grid rows to print, so this section is
            // skipped entirely.
            if (!_parent.ContainsData)
            {
                return;
            }

            // The grid is expected to be bound to a DataTable, and its name becomes the second
            // heading below.
            DataTable mainDataTable = _parent._dataGridView.DataSource as DataTable;

            reportBuilder.AddText(this.Name, TextStyle.Heading1);

            reportBuilder.AddText(mainDataTable.TableName, TextStyle.Heading1);

            // The table model, renderer and layout calculator are wired together and wrapped in
            // one report section. The same chain is built again for each subevent table.
            var hierarchicalTable = new DataXtraGridViewHierarchicalTable(_parent._dataGridView.MainView as DevExpress.XtraGrid.Views.Grid.GridView);
            IHierarchicalTableRenderer hierarchicalTableRenderer = new SimpleHierarchicalTableRenderer();
            IHierarchicalTableCalculator hierarchicalTableCalculator = new HierarchicalTableCalculator(hierarchicalTable, hierarchicalTableRenderer);
            var sectionHierarchical = new SectionHierachicalTable(hierarchicalTable, hierarchicalTableRenderer, hierarchicalTableCalculator);
            sectionHierarchical.WrapShortTables = false;
            reportBuilder.AddSection(sectionHierarchical);
        }

        /// <summary>
        /// Append drilldown table for each PQ event subevents
        /// </summary>
        /// <param name="reportBuilder"></param>
        private void AppendSubEvents(PrintReportBuilder reportBuilder)
        {

            if (!_parent.ContainsData)
            {
                return;
            }

            DataTable mainDataTable = _parent._dataGridView.DataSource as DataTable;

            // Rows are walked by grid row handle, in the grid's sorted and filtered order.
            var gridView = _parent._dataGridView.MainView as DevExpress.XtraGrid.Views.Grid.GridView;
            // DataRowCount counts data rows only, so i runs over the data row handles. For
            // example, three events give handles 0, 1 and 2.
            for (int i = 0; i < gridView.DataRowCount; i++)
            {
                var dataRow = gridView.GetDataRow(i);
                var subeventList = dataRow["SubEvents"] as IList<LocalizedPQEventGridAdapter>;

                // This renames the bound main DataTable itself, and after the loop it keeps the
                // last row's Id.
                mainDataTable.TableName = dataRow["Id"].ToString();

                // The subevent list is converted only so that its DataTable name can be used as a
                // heading; the printed rows come from the grid's detail view.
                DataTable subeventDataTable = DataTableHelper.ConvertToDataTable(subeventList);

                reportBuilder.AddText(Localization.GetString("Subevents") + " " + mainDataTable.TableName + ":", TextStyle.TableHeader);

                reportBuilder.AddText(subeventDataTable.TableName, TextStyle.Heading1);

                // Records whether this row was already expanded, so the grid can be put back as it
                // was afterwards.
                var masterRowExpanded = (_parent._dataGridView.MainView as DevExpress.XtraGrid.Views.Grid.GridView).GetMasterRowExpanded(i);

                // The grid has a detail view only for an expanded master row, so a collapsed row
                // is opened to let GetDetailView below return its subevents.
                if (!masterRowExpanded)
                {
                    (_parent._dataGridView.MainView as DevExpress.XtraGrid.Views.Grid.GridView).SetMasterRowExpanded(i, true);
                }

                // Takes the detail view of the relation currently visible for row i and prints
                // that detail grid as the subevent table.
                var detailRowHierarchicalTable = new DataXtraGridViewHierarchicalTable((_parent._dataGridView.MainView as DevExpress.XtraGrid.Views.Grid.GridView).GetDetailView(i, (_parent._dataGridView.MainView as DevExpress.XtraGrid.Views.Grid.GridView).GetVisibleDetailRelationIndex(i)) as DevExpress.XtraGrid.Views.Grid.GridView);
                IHierarchicalTableRenderer hierarchicalTableRenderer = new SimpleHierarchicalTableRenderer();
                IHierarchicalTableCalculator hierarchicalTableCalculator = new HierarchicalTableCalculator(detailRowHierarchicalTable, hierarchicalTableRenderer);
                var sectionHierarchical = new SectionHierachicalTable(detailRowHierarchicalTable, hierarchicalTableRenderer, hierarchicalTableCalculator);
                sectionHierarchical.WrapShortTables = false;
                reportBuilder.AddSection(sectionHierarchical);

                // Only rows that were opened here are collapsed again, so the expansion state the
                // grid had before printing is unchanged.
                if (!masterRowExpanded)
                {
                    (_parent._dataGridView.MainView as DevExpress.XtraGrid.Views.Grid.GridView).SetMasterRowExpanded(i, false);
                }
            }
        }
    }
}
