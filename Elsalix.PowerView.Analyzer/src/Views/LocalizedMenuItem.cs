/*
 * Base for menu entries that supply localized text, an image, a menu group and a click handler,
 * and that share common ToolStrip settings.
 */
using Elsalix.PowerView.Presentation;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer.Views
{
    public abstract class LocalizedMenuItem : ILocalizedMenuInfo
    {
        public abstract MenuGroupType MenuGroupType { get; }

        public abstract string MenuItemText { get; }

        public abstract Image MenuItemImage { get; }

        protected abstract void MenuItemClickedEventHandler(object sender, EventArgs e);

        public virtual Keys ShortcutKeys
        {
            get
            {
                return Keys.None;
            }
        }

        /// <summary>
        /// Images are drawn unscaled with magenta treated as transparent; the same item is returned
        /// so the call can be chained.
        /// </summary>
        protected ToolStripItem ApplyDefaultSettings(ToolStripItem menuItem, bool enabled)
        {
            menuItem.ImageScaling = ToolStripItemImageScaling.None;
            menuItem.ImageTransparentColor = Color.Magenta;
            menuItem.Enabled = enabled;
            return menuItem;
        }
    }
}
