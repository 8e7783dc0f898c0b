/*
 * Configures a dock panel child that can float or dock to any of the four window edges, titled
 * "BaseToolbar".
 */
namespace Elsalix.PowerView.Analyzer
{
	public class BaseToolbar : DockChild
	{
		public BaseToolbar()
			: base()
		{
			DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Float
				| WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft
				| WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight
				| WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop
				| WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom;
			Text = "BaseToolbar";
		}
	}
}
