/*
 * Menu entry that renders as a divider: both menu and toolbar get a plain ToolStripSeparator, with
 * no text, image or group, and clicks do nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class SeparatorMenuItem : DynamicMenuItem
    {
        public override MenuGroupType MenuGroupType
        {
            get { return MenuGroupType.None; }
        }

        public override string MenuItemText
        {
            get { return string.Empty; }
        }

        public override Image MenuItemImage
        {
            get { return null; }
        }

        /// <summary>
        /// The enabled flag is ignored; each call creates a new separator, so each menu gets its
        /// own.
        /// </summary>
        protected override ToolStripItem GetMenuItem(bool enabled)
        {
            return new ToolStripSeparator();
        }

        protected override ToolStripItem GetToolbarItem(bool enabled)
        {
            return new ToolStripSeparator();
        }

        protected override void MenuItemClickedEventHandler(object sender, EventArgs e)
        {
        }    
    }
}
