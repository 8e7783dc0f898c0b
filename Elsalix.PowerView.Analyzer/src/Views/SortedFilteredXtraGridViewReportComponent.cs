/*
 * Turns a sorted, filtered grid view into a printable report component. Its name, record support
 * check and print order all come from the wrapped view. When the report is built, it prints a
 * heading and then the grid's main view as a hierarchical table section.
 */
using System.Reactive;

using System.Windows.Forms;

using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.Analyzer.Reports;
using Elsalix.PowerView.Analyzer.ViewControls;

using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer.Views
{
    public class SortedFilteredXtraGridViewReportComponent<T3> : ISimpleReportComponent, IViewComponent
        where T3 : ISupportDataGridInfo, new()
    {
        /// <summary>
        /// The wrapped view, set once in the constructor; every member reads from it.
        /// </summary>
        internal readonly SortedFilteredXtraGridView<T3> _parent;

        public SortedFilteredXtraGridViewReportComponent(SortedFilteredXtraGridView<T3> parent)
        {
            _parent = parent;
        }


        public virtual string Name
        {
            get
            {
                return _parent.Text;
            }
        }

        public virtual bool IsRecordSupported(IDataNodeView recordNode)
        {
            return _parent.IsRecordSupported(recordNode);
        }

        /// <summary>
        /// Offered for inclusion without the user opting in.
        /// </summary>
        public virtual bool ShouldIncludeByDefault
        {
            get
            {
                return true;
            }
        }

        public virtual void AppendComponent(ReportPrinting.PrintReportBuilder reportBuilder)
        {
            // A grid with no data adds nothing to the report, not even its heading.
            if (!_parent.ContainsData)
            {
                return;
            }

            reportBuilder.AddText(Name, ReportPrinting.TextStyle.Heading1);

            DataXtraGridViewHierarchicalTable table = new DataXtraGridViewHierarchicalTable(_parent._dataGridView.MainView as DevExpress.XtraGrid.Views.Grid.GridView);

            IHierarchicalTableRenderer renderer = new SimpleHierarchicalTableRenderer();
            // The table, renderer and calculator are built for each call, and the section shares
            // the same table and renderer instances.
            IHierarchicalTableCalculator calculator = new HierarchicalTableCalculator(table, renderer);
            ReportPrinting.SectionHierachicalTable resultTable = new ReportPrinting.SectionHierachicalTable(table, renderer, calculator);
            resultTable.WrapShortTables = false;

            reportBuilder.AddSection(resultTable);
        }

        /// <summary>
        /// The report orders its components by this value, taken from the parent's SortOrder.
        /// </summary>
        public virtual int ComponentPrintOrder
        {
            get
            {
                return _parent.SortOrder;
            }
        }
    }
}
