/*
 * Read-only event data for owner-drawing one command item. The constructor fixes the graphics,
 * font, bounds, item and sub-item indices, draw state and an extra integer parameter.
 */
using System;
using System.Drawing;
namespace DravoTec.WinForms.Internal
{
	public class DrawItemCmdEventArgs : System.EventArgs
	{
		private Graphics graphics;
		private int index;
		private Rectangle rect;
		private DrawItemCmdState state;
		private int subIndex;
		private int nParam;
		private Font font;
		public DrawItemCmdEventArgs(
			Graphics g, Font font, Rectangle r, int nIndex, DrawItemCmdState nState, int nSubIndex, int nParam)
		{
			this.graphics = g;
			this.index = nIndex;
			this.rect = r;
			this.state = nState;
			this.subIndex = nSubIndex;
			this.nParam = nParam;
			this.font = font;
		}

		public Graphics Graphics {get {return graphics; }}
		public int Index {get { return index; }}
		public Rectangle Bounds { get { return rect; }}
		public DrawItemCmdState State {get { return state; }}
		public int SubIndex {get { return subIndex; }}
		public int Param {get { return nParam; }}
		public Font Font {get { return font; }}
	}
}
