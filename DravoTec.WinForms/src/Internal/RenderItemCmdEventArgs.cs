/*
 * Mutable event data that a handler fills in to render a command item: an inner HTML string, an
 * image name, and item and sub-item indices.
 */
using System;

namespace DravoTec.WinForms.Internal
{
	public sealed class RenderItemCmdEventArgs : System.EventArgs
	{
		private string			innerHtml;
		private int				index, subIndex;
		private string			imageName;

		public RenderItemCmdEventArgs()
		{}

		public string InnerHtml{set { innerHtml = value;}get { return innerHtml;}}
		public int Index{set { index = value;}get { return index;}}
		public int SubIndex{set { subIndex = value;}get { return subIndex;}}
		public string ImageName{set {imageName = value;}get {return imageName;}}
	}
}
