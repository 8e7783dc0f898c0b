using System;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer.Views {
    /// <summary>
    /// Base for commands shown as a checkable toolbar button and a checkable menu item. Subclasses
    /// supply the checked state through IsChecked.
    /// </summary>
    public abstract class CheckStateMenuItem : MenuAndToolbarItem {
        
        
        /// <summary>
        /// The sender's Checked value is read back after the click, so IsChecked follows whichever
        /// of the two controls was clicked.
        /// </summary>
        protected override void MenuItemClickedEventHandler(object sender, EventArgs e) {
			ToolStripButton button = sender as ToolStripButton;
            if(button != null) {
                IsChecked = button.Checked;
                return;
            }

			ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
			if(menuItem != null) {
				IsChecked = menuItem.Checked;
			}
        }

        /// <summary>
        /// Both items are built from one read of IsEnabled and IsChecked, so the toolbar and menu
        /// start in the same state.
        /// </summary>
        public void AttachItems(ToolStripItemCollection menu, ToolStripItemCollection toolbar) {
            bool enabled = this.IsEnabled;
            bool isChecked = this.IsChecked;
            // The cast result is used without a null check, so the base must return a
            // ToolStripButton here.
            ToolStripButton tool = base.GetToolbarItem(enabled) as ToolStripButton;
            tool.Checked = isChecked;

            toolbar.Add(ApplyDefaultSettings(tool,enabled));

            ToolStripMenuItem item = base.GetMenuItem(enabled) as ToolStripMenuItem;
            item.Checked = isChecked;
            menu.Add(ApplyDefaultSettings(item, enabled));
        }

        protected virtual bool IsEnabled {
            get { return true; }
        }

        protected virtual bool IsChecked {
            get { return false; }
            set { /* no default implementation */ }
        }
    }

    public abstract class CheckStateDelegateMenuItem : CheckStateMenuItem {
        readonly Action<bool> _setState;
        readonly Func<bool> _getState;

        /// <summary>
        /// Reads and writes go straight to the delegates, so the checked state lives with their
        /// owner and not in this item.
        /// </summary>
        protected override bool IsChecked {
            get { return _getState(); }
            set { _setState(value); }
        }

        public CheckStateDelegateMenuItem(Func<bool> getState, Action<bool> setState) {
            // Both delegates are required because IsChecked calls them without checking for null.
            if(getState == null || setState == null) throw new ArgumentNullException();
            this._setState = setState;
            this._getState = getState;
        }
    }
}
