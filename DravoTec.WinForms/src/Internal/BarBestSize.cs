/*
 * Holds the inputs and outputs of one bar size calculation as plain, mutable public fields.
 */
using System.Drawing;

namespace DravoTec.WinForms.Internal
{
	public sealed class BarBestSize
	{
		public Size size;
		public Size sizeAvail;
		public DockArea nDockPos, nCurrDockPos;
		public Rectangle rTotal;
		public IGraphicsEx gx;
		public bool printing;
	}
}
