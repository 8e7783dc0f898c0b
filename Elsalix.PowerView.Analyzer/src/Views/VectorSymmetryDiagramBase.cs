/*
 * Abstract user control for vector symmetry diagrams, whose subclasses take vectors through
 * DisplayVectors and draw themselves onto any Graphics through PrintToGraphics.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.Views
{
	/// <summary>
	/// Describes this type through UserControl, since an abstract class cannot be instantiated.
	/// </summary>
	[TypeDescriptionProvider(typeof(AbstractControlDescriptionProvider<VectorSymmetryDiagramBase, UserControl>))]
	public abstract class VectorSymmetryDiagramBase : UserControl
	{
		public VectorSymmetryDiagramBase()
		{
		}

		public abstract void PrintToGraphics(Graphics g, RectangleF rectangleF, bool withTable=true);

		public abstract void DisplayVectors(IQUantityDisplayVectorText vectorText, IEnumerable<VectorValue> vectors, QuantityType sync);
	}
}
