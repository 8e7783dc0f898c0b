/*
 * Extends an axis region with a cell format and a text, so a span between two axis values carries
 * its bounds and how it is shown and labelled.
 */
using Elsalix.PowerView.Analyzer.ViewSnapshots;

namespace Elsalix.PowerView.Analyzer {
    public class AxisHighlightDefinition : AxisRegionDefinition {
        private CellFormat _fmt;
        private string _text;

        public CellFormat Format {
            get { return _fmt; }
            set { _fmt = value; }
        }

        public string Text {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>
        /// The desc argument becomes Text, and from and to go to the base as Min and Max.
        /// </summary>
        public AxisHighlightDefinition(IAxisProperties axisProps, double from, double to, CellFormat fmt, string desc)
            : base(axisProps, from, to) {
            _text = desc;
            _fmt = fmt;
        }
    }
}
