/*
 * Prints a grouped RMS grid into a report as a series of small tables, one for each TableIndex
 * value in the parent's bound DataTable. Each group keeps eight fixed columns. Its first row is
 * used as column captions rather than data. The wiring filter gives each table a localized title,
 * chosen by the group's position. Nothing is added when the parent reports no data.
 */
using Elsalix.PowerView.Analyzer.Views.PowerPV;
using Elsalix.PowerView.Analyzer.ViewControls;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.ClassLocalization;
using ReportPrinting;
using System.Data;
using System.Linq;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// Detailed RMS table report component, subclass of SortedFilteredXtraGridViewReportComponent.
    /// </summary>
    /// <typeparam name="T">Type of a model (RMS) that can be displayed on the grid.</typeparam>
    public class SortedFilteredXtraGridViewRmsTableReportComponent<T> : SortedFilteredXtraGridViewReportComponent<T> where T : ISupportDataGridInfo, new()
    {
        /// <summary>
        /// Supplies the title for each printed table, looked up by the group's zero-based position.
        /// </summary>
        private readonly IWiringTableFilter _filter;

        /// <summary>
        /// Implicit ctor.
        /// </summary>
        /// <param name="parent">A parent class owning instance of SortedFilteredXtraGridViewEvents table.</param>
        /// <param name="filter"></param>
        public SortedFilteredXtraGridViewRmsTableReportComponent(SortedFilteredXtraGridView<T> parent, IWiringTableFilter filter) : base(parent)
        {
            _filter = filter;
        }

        /// <summary>
        /// Appends a report component (table title, table headers, table data).
        /// </summary>
        /// <param name="reportBuilder"></param>
        public override void AppendComponent(PrintReportBuilder reportBuilder)
        {
            if (!_parent.ContainsData)
            {
                return;
            }

            DataTable mainDataTable = _parent._dataGridView.DataSource as DataTable;

            // These are the columns kept in each printed table, in this order. Each one must exist
            // in the bound table, or ToTable throws.
            string[] columnFilter = { 
                "Symbol",
                "Name",
                "PhaseNum1",
                "PhaseNum2",
                "PhaseNum3",
                "PhaseNum0",
                "Total",
                "Unit"};

            // GroupBy keeps groups in the order in which each TableIndex first appears. For
            // example, rows with indexes 0, 0, 0, 1, 1 give two groups, and the first has three
            // rows.
            var tables = mainDataTable.AsEnumerable().GroupBy(x => x["TableIndex"]);

            reportBuilder.AddText(this.Name, TextStyle.Heading1);

            // The title is chosen by group position, not by the TableIndex value itself.
            var i = 0;

            foreach (var group in tables)
            {
                DataRow[] rows = group.ToArray();
                var t = rows.CopyToDataTable();
                // Projects the rows onto the columns in columnFilter; passing false keeps
                // duplicate rows.
                var table = t.DefaultView.ToTable(false, columnFilter);
                // The first row of each group holds the caption texts, so it is read as the header
                // and then removed. In the example above, group 0 prints two data rows.
                var header = table.Rows[0].ItemArray;
                table.Rows.RemoveAt(0);

                for (var j = 0; j < header.Length; j++)
                {
                    table.Columns[j].Caption = header[j].ToString();
                }

                reportBuilder.AddText(Localization.GetString(_filter.GetTableHeader(i).Name), TextStyle.TableHeader);

                var hierarchicalTable = new DataXtraGridViewHierarchicalTable(table);
                IHierarchicalTableRenderer hierarchicalTableRenderer = new SimpleHierarchicalTableRenderer();
                IHierarchicalTableCalculator hierarchicalTableCalculator = new HierarchicalTableCalculator(hierarchicalTable, hierarchicalTableRenderer);
                var sectionHierarchical = new SectionHierachicalTable(hierarchicalTable, hierarchicalTableRenderer, hierarchicalTableCalculator);
                sectionHierarchical.WrapShortTables = false;
                reportBuilder.AddSection(sectionHierarchical);

                i++;
            }
        }
    }
}
