/*
 * Presents a named group of report components as one component. It reports support and default
 * inclusion if any member does, appends every member in sequence order and takes the highest
 * member print order.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Presentation;
using ReportPrinting;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Reports
{
    internal class CompositeSimpleReportComponent : ISimpleReportComponent
    {
        private readonly string _name;
        /// <summary>
        /// Stored as given and enumerated again on every call, so a lazy sequence is re-evaluated
        /// each time.
        /// </summary>
        private readonly IEnumerable<ISimpleReportComponent> _components;

        public CompositeSimpleReportComponent(string name, IEnumerable<ISimpleReportComponent> components)
        {
            _name = name;
            _components = components;
        }

        public bool IsRecordSupported(IDataNodeView recordNode)
        {
            // Any returns false for an empty group.
            return _components.Any(c=>c.IsRecordSupported(recordNode));
        }

        public bool ShouldIncludeByDefault
        {
            get { return _components.Any(c => c.ShouldIncludeByDefault); }
        }

        public void AppendComponent(PrintReportBuilder reportBuilder)
        {
            foreach (var component in _components)
            {
                component.AppendComponent(reportBuilder);
            }
        }

        public int ComponentPrintOrder {
            get { return _components.MaxBy(c=>c.ComponentPrintOrder).ComponentPrintOrder; }
        }

        public string Name
        {
            get { return _name; }
        }
    }
}
