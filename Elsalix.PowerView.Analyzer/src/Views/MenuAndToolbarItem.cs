/*
 * Builds a ToolStripMenuItem and a ToolStripButton from the same text, image, click handler and
 * enabled state, then passes each through ApplyDefaultSettings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer.Views
{
    public abstract class MenuAndToolbarItem : LocalizedMenuItem
    {
        protected virtual ToolStripItem GetMenuItem(bool enabled)
        {
            Image image = null;
            // Each new item gets its own clone of the image instead of sharing the source image.
            if (this.MenuItemImage != null)
                image = (Image)this.MenuItemImage.Clone();
            ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem(this.MenuItemText, image, new EventHandler(this.MenuItemClickedEventHandler), this.ShortcutKeys);
            return this.ApplyDefaultSettings(toolStripMenuItem, enabled);
        }

        protected virtual ToolStripItem GetToolbarItem(bool enabled)
        {
            Image image = null;
            if (this.MenuItemImage != null)
                image = (Image)this.MenuItemImage.Clone();
            ToolStripButton toolStripButton = new ToolStripButton(this.MenuItemText, image, new EventHandler(this.MenuItemClickedEventHandler));
            // The button shows only the image, although its text is still set.
            toolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            return this.ApplyDefaultSettings(toolStripButton, enabled);
        }
    }
}
