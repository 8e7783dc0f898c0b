/*
 * Event data for measuring a command item. The handler reads the graphics, font and indices and
 * writes back ItemWidth and ItemHeight, which stay zero if it sets nothing.
 */
using System;
using System.Drawing;
namespace DravoTec.WinForms.Internal
{
	public sealed class MeasureItemCmdEventArgs : System.EventArgs
	{
		private Graphics graphics;
		private int index, itemWidth, itemHeight, subIndex;
		/// <summary>
		/// Internal, so code in the assembly can replace the font after construction.
		/// </summary>
		internal Font font;
		public MeasureItemCmdEventArgs(Graphics g, Font font, int nIndex, int nSubIndex)
		{
			this.graphics = g;
			this.index = nIndex;
			this.font = font;
			this.subIndex = nSubIndex;
		}

		public Graphics Graphics {get {return graphics;}}
		public int Index {get {return index;}}
		public int ItemWidth {set {itemWidth = value;}get {return itemWidth;}}
		public int ItemHeight {set {itemHeight = value;}get {return itemHeight;}}
		public Font Font {get {return font;}}
		public int SubIndex {get { return subIndex;}}
	}
}
