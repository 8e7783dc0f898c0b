using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// The phase vector diagram of a record: voltage and current vectors on their own axes,
    /// rotated to the record's synchronisation quantity, with the table of their values (drawn by
    /// the controls' VectorDiagram).
    /// </summary>
    public class VectorSymmetryDiagram : VectorSymmetryDiagramBase
    {
        private readonly VectorDiagram _diagram = new VectorDiagram { Dock = DockStyle.Fill };

        public VectorSymmetryDiagram()
        {
            Controls.Add(_diagram);
        }

        public override void PrintToGraphics(Graphics g, RectangleF rectangleF, bool withTable = true)
        {
            _diagram.PrintToGraphics(g, rectangleF, withTable);
        }

        /// <summary>
        /// A record without voltage vectors (the diagram's reference) leaves the diagram as it is.
        /// </summary>
        public override void DisplayVectors(IQUantityDisplayVectorText vectorText, IEnumerable<VectorValue> vectors, QuantityType sync)
        {
            var list = vectors == null ? new List<VectorValue>() : vectors.ToList();
            if (!list.Any(v => v.QuantityInfo.QuantityTypeWithoutQualifierAndSign == QuantityType.VoltageDouble))
                return;
            _diagram.DisplayVectors(vectorText, list, sync, QuantityType.Voltage, QuantityType.Current);
        }
    }
}
