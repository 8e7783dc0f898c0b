/*
 * Configures a dock panel child that can sit in the document area or float, titled "BaseDocument".
 */
namespace Elsalix.PowerView.Analyzer
{
	/// <summary>
	/// Represents base document class
	/// </summary>
	public class BaseDocument : DockChild
	{
		public BaseDocument()
			: base()
		{
			DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Document
								| WeifenLuo.WinFormsUI.Docking.DockAreas.Float;
			Text = "BaseDocument";
		}
	}
}
