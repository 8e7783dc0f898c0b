/*
 * Groups several rich report components under one name and print order and renders them in
 * sequence into one RTF document, adding a newline paragraph after each. Constructors that take no
 * print order forward to the full constructor with 32000.
 */
using DW.RtfWriter;
using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.Analyzer.Reports
{
    public class CompositeRichReportComponent : IRichReportComponent
    {
        private readonly string _name;
        private readonly int _printOrder;
        private readonly IEnumerable<IRichReportComponent> _components;

        public CompositeRichReportComponent(string name, IEnumerable<IRichReportComponent> components)
            : this(name, 32000, components)
        {
        }

        public CompositeRichReportComponent(string name, params IRichReportComponent[] components)
            : this(name, 32000, (IEnumerable<IRichReportComponent>)components)
        {
        }

        /// <summary>
        /// The cast in the chained call binds it to the IEnumerable constructor; without it, the
        /// array would match this same params constructor again.
        /// </summary>
        public CompositeRichReportComponent(string name, int printOrder, params IRichReportComponent[] components)
            : this(name, printOrder, (IEnumerable<IRichReportComponent>)components)
        {
        }

        public CompositeRichReportComponent(string name, int printOrder, IEnumerable<IRichReportComponent> components)
        {
            _name = name;
            _printOrder = printOrder;
            _components = components;
        }

        public void Render(RtfDocument rtb)
        {
            // The stored sequence is enumerated on every render, so a lazy enumerable is
            // re-evaluated each time, and an empty one writes nothing.
            foreach (var component in _components)
            {
                component.Render(rtb);
                rtb.AddParagraph(Environment.NewLine);
            }
        }

        public int ComponentPrintOrder => _printOrder;

        public string Name => _name;
    }
}
