/*
 * Wraps a rich report component so that its name, its print order, or both can be replaced, while
 * Render still forwards to the wrapped component.
 */
using DW.RtfWriter;

namespace Elsalix.PowerView.Analyzer.Reports
{
    public class RichReportComponentWrapper : IRichReportComponent
    {
        private readonly string _name;
        private readonly int _printOrder;
        private readonly IRichReportComponent _component;

        public RichReportComponentWrapper(IRichReportComponent component, string name, int printOrder)
        {
            _name = name;
            _printOrder = printOrder;
            _component = component;
        }

        /// <summary>
        /// Copies the wrapped component's print order once at construction, so later changes to
        /// that order are not reflected.
        /// </summary>
        public RichReportComponentWrapper(IRichReportComponent component, string name)
            :this(component,name, component.ComponentPrintOrder)
        {   
        }

        /// <summary>
        /// Copies the wrapped component's name once at construction and replaces only the print
        /// order.
        /// </summary>
        public RichReportComponentWrapper(IRichReportComponent component, int printOrder)
            :this(component, component.Name, printOrder)
        {
        }

        public void Render(RtfDocument rtb)
        {
            _component.Render(rtb);
        }

        /// <summary>
        /// Both members are virtual, so a subclass can return values other than the ones stored at
        /// construction.
        /// </summary>
        public virtual int ComponentPrintOrder => _printOrder;

        public virtual string Name => _name;
    }
}
