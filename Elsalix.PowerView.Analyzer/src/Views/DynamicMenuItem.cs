/*
 * Adds a menu item, and optionally a toolbar button, to the given ToolStrip collections in an
 * enabled or disabled state, with optional separators around the menu item. Passing null for the
 * menu or the toolbar skips that target.
 */
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer.Views
{
    public abstract class DynamicMenuItem : MenuAndToolbarItem
    {
        /// <summary>
        /// These flags add separators only to the menu, never to the toolbar.
        /// </summary>
        protected bool PlaceSeparatorBeforeItem;
        protected bool PlaceSeparatorAfterItem;

        public void AttachEnabledItems(ToolStripItemCollection menu, ToolStripItemCollection toolbar)
        {
            // The menu is filled before the toolbar button is added.
            this.AttachEnabledItems(menu);
            if (toolbar != null)
            {
                ToolStripItem toolbarItem = this.GetToolbarItem(true);
                if (toolbarItem != null)
                    toolbar.Add(toolbarItem);
            }
        }

        public void AttachEnabledItems(ToolStripItemCollection menu)
        {
            if (menu != null)
                this.AttachItems(menu, true);
        }

        public void AttachDisabledItems(ToolStripItemCollection menu, ToolStripItemCollection toolbar)
        {
            this.AttachDisabledItems(menu);
            if (toolbar != null)
            {
                ToolStripItem toolbarItem = this.GetToolbarItem(false);
                if (toolbarItem != null)
                    toolbar.Add(toolbarItem);
            }
        }

        public void AttachDisabledItems(ToolStripItemCollection menu)
        {
            if (menu != null)
                this.AttachItems(menu, false);
        }

        /// <summary>
        /// Separators depend only on the two flags, not on whether GetMenuItem returns an item.
        /// </summary>
        protected virtual void AttachItems(ToolStripItemCollection menu, bool enabled)
        {
            if (PlaceSeparatorBeforeItem)
                menu.Add(new ToolStripSeparator());
            ToolStripItem menuItem = this.GetMenuItem(enabled);
            if (menuItem != null)
                menu.Add(menuItem);
            if (!PlaceSeparatorAfterItem)
                return;
            menu.Add(new ToolStripSeparator());
        }
    }
}
