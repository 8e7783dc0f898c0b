/*
 * Supplies the cut, copy, paste and delete actions both as menu entries with shortcut keys and as
 * image-only toolbar buttons. Subclasses say which actions are enabled through the ItemsToEnable
 * flags. Every click, from either a menu entry or a button, reaches the subclass as a single
 * ClipboardCommandType through MenuClicked, so one method handles all four actions. Each append
 * call builds fresh items, so appending twice to the same collection adds a second set.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Elsalix.PowerView.Analyzer.Properties;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Builds the cut, copy, paste and delete items for menus and toolbars, enabling each by the
    /// ItemsToEnable flags.
    /// </summary>
    abstract class BasicClipboardMenuProvider : IClipboardMenuProvider, IViewMenuProvider
    {
        /// <summary>
        /// Enabled is fixed from ItemsToEnable when the items are built; a later change to the
        /// flags does not update items that were already appended.
        /// </summary>
        public void AppendMenuItems(ToolStripItemCollection menu)
        {
            ToolStripMenuItem cut = new ToolStripMenuItem(Localization.GetString("ContextMenuCut"),
                                                          Resources.CutHS,
                                                          CutMenu_Click,
                                                          Keys.X | Keys.Control);
            // Any set Cut bit gives a non-zero result, which enables the item.
            cut.Enabled = (ItemsToEnable & ClipboardCommandType.Cut) > 0;
            ToolStripMenuItem copy = new ToolStripMenuItem(Localization.GetString("ContextMenuCopy"),
                                                           Resources.CopyHS,
                                                           CopyMenu_Click,
                                                           Keys.C | Keys.Control);
            copy.Enabled = (ItemsToEnable & ClipboardCommandType.Copy) > 0;
            ToolStripMenuItem paste = new ToolStripMenuItem(Localization.GetString("ContextMenuPaste"),
                                                            Resources.PasteHS,
                                                            PasteMenu_Click,
                                                            Keys.V | Keys.Control);
            paste.Enabled = (ItemsToEnable & ClipboardCommandType.Paste) > 0;
            ToolStripMenuItem delete = new ToolStripMenuItem(Localization.GetString("ContextMenuDelete"),
                                                             Resources.DeleteHS,
                                                             DeleteMenu_Click,
                                                             Keys.Delete);
            delete.Enabled = (ItemsToEnable & ClipboardCommandType.Delete) > 0;

            // The order cut, copy, paste, delete is the order shown.
            menu.AddRange(new[] { cut, copy, paste, delete });
        }

        /// <summary>
        /// Uses the same four click handlers as the menu, so a button click and a menu click reach
        /// MenuClicked in the same way.
        /// </summary>
        public void AppendToolbarItems(ToolStripItemCollection toolbar)
        {
            // Toolbar buttons have no shortcut keys; the menu items carry them.
            ToolStripItem cut = ApplyDefaultSettings(new ToolStripButton(Localization.GetString("ContextMenuCut"), Resources.CutHS, CutMenu_Click));
            cut.Enabled = (ItemsToEnable & ClipboardCommandType.Cut) > 0;

            ToolStripItem copy = ApplyDefaultSettings(new ToolStripButton(Localization.GetString("ContextMenuCopy"), Resources.CopyHS, CopyMenu_Click));
            copy.Enabled = (ItemsToEnable & ClipboardCommandType.Copy) > 0;

            ToolStripItem paste = ApplyDefaultSettings(new ToolStripButton(Localization.GetString("ContextMenuPaste"), Resources.PasteHS, PasteMenu_Click)); 
            paste.Enabled = (ItemsToEnable & ClipboardCommandType.Paste) > 0;

            ToolStripItem delete = ApplyDefaultSettings(new ToolStripButton(Localization.GetString("ContextMenuDelete"), Resources.DeleteHS, DeleteMenu_Click));
            delete.Enabled = (ItemsToEnable & ClipboardCommandType.Delete) > 0;

            toolbar.AddRange(new[] { cut, copy, paste, delete });
        }

        /// <summary>
        /// Shows the image only, at its native size, and returns the same item so the call can wrap
        /// the constructor inline.
        /// </summary>
        private ToolStripItem ApplyDefaultSettings(ToolStripItem toolStripMenuItem)
        {
            toolStripMenuItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripMenuItem.ImageScaling = ToolStripItemImageScaling.None;

            // Magenta pixels in the bitmaps are drawn as transparent.
            toolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            // Enabling here is overwritten right after by the flag check.
            toolStripMenuItem.Enabled = true;

            return toolStripMenuItem;
        }

        /// <summary>
        /// Defaults to true; subclasses can override it to report that they have no clipboard menu.
        /// </summary>
        public virtual bool SupportsClipboardMenu
        {
            get { return true; }
        }

        /// <summary>
        /// A flags value; each item checks its own bit, e.g. Cut | Copy enables only those two
        /// items and leaves paste and delete disabled.
        /// </summary>
        protected abstract ClipboardCommandType ItemsToEnable { get; }

        /// <summary>
        /// Receives exactly one action per click, whichever of the four items was pressed.
        /// </summary>
        protected abstract void MenuClicked(ClipboardCommandType typeOfClickedItem);

        /// <summary>
        /// The four handlers ignore sender and e and differ only in the action they pass on.
        /// </summary>
        private void CutMenu_Click(object sender, EventArgs e)
        {
            MenuClicked(ClipboardCommandType.Cut);
        }

        private void CopyMenu_Click(object sender, EventArgs e)
        {
            MenuClicked(ClipboardCommandType.Copy);
        }

        private void PasteMenu_Click(object sender, EventArgs e)
        {
            MenuClicked(ClipboardCommandType.Paste);
        }

        private void DeleteMenu_Click(object sender, EventArgs e)
        {
            MenuClicked(ClipboardCommandType.Delete);
        }
    }
}
