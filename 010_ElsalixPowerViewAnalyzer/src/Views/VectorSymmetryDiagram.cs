using System.Collections.Generic;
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

        public override void DisplayVectors(IQUantityDisplayVectorText vectorText, IEnumerable<VectorValue> vectors, QuantityType sync)
        {
            _diagram.DisplayVectors(vectorText, vectors, sync, QuantityType.Voltage, QuantityType.Current);
        }
    }
}
