/*
 * Wraps a simple report component so that its name and print order can be replaced. Record
 * support, default inclusion and appending to the print report all pass through to the wrapped
 * component. The two-argument constructors copy the missing value from the component at
 * construction, so later changes to it are not seen.
 */
using Elsalix.PowerView.Presentation.TreeModel;
using ReportPrinting;

namespace Elsalix.PowerView.Analyzer.Reports
{
    public class SimpleReportComponentWrapper : ISimpleReportComponent
    {
        private readonly string _name;
        private readonly int _printOrder;

        private readonly ISimpleReportComponent _component;

        public SimpleReportComponentWrapper(ISimpleReportComponent component, string name, int printOrder)
        {
            _name = name;
            _printOrder = printOrder;

            _component = component;
        }

        public SimpleReportComponentWrapper(ISimpleReportComponent component, string name)
            : this(component, name, component.ComponentPrintOrder)
        {
        }

        public SimpleReportComponentWrapper(ISimpleReportComponent component, int printOrder)
            : this(component, component.Name, printOrder)
        {
        }

        /// <summary>
        /// Support is delegated, so wrapping never changes which records the component accepts.
        /// </summary>
        public bool IsRecordSupported(IDataNodeView recordNode)
        {
            return _component.IsRecordSupported(recordNode);
        }

        /// <summary>
        /// Read from the wrapped component on every access, unlike the name and print order, which
        /// are fixed at construction.
        /// </summary>
        public bool ShouldIncludeByDefault => _component.ShouldIncludeByDefault;

        /// <summary>
        /// The wrapped component writes its own content into the shared builder; the wrapper adds
        /// nothing of its own.
        /// </summary>
        public void AppendComponent(PrintReportBuilder reportBuilder)
        {
            _component.AppendComponent(reportBuilder);
        }

        public int ComponentPrintOrder
        {
            get { return _printOrder; }
        }

        public string Name
        {
            get { return _name; }
        }
    }
}
