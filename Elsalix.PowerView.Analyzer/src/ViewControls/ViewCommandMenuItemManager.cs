using System;
using System.Windows.Forms;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Common;


namespace Elsalix.PowerView.Analyzer.ViewControls {
	/// <summary>
	/// Handles clicks on several tool strip items by sending one view notification with a fixed
	/// impact and property name.
	/// </summary>
	class ViewCommandMenuItemManager : MultipleMenuItemsManager{
		readonly string _propertyName;
		readonly ChangedDataImpact _impact;

		public ViewCommandMenuItemManager(ChangedDataImpact impact, string propertyName, params ToolStripItem[] toolStripItems)
			: base(toolStripItems) {
			_propertyName = propertyName;
			_impact = impact;
		}

		protected override void toolStripItem_Click(object sender, EventArgs e) {
            // This is a one-shot notification, and it carries no value from the clicked item.
            SettingsHelper<ViewOptions>.Current.Display.NotifyViewsOneShot(_impact, _propertyName);

		}
	}
}
