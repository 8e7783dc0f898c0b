/*
 * The constructor docks the given rich text box to fill the control, puts the formatting buttons
 * in a tool strip on top, and gives the box a context menu that is rebuilt on every opening. The
 * buttons act only on the current selection. The menu's contents come entirely from the
 * subscribers of ClipboardMenuItemsRequired.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// A rich text box with a small formatting tool strip (bold, italic, underline, alignment)
    /// above it. Its context menu is filled on opening by the handlers of
    /// ClipboardMenuItemsRequired (RichTextBoxUndoManager adds the clipboard commands there).
    /// </summary>
    public class RicherTextBox : UserControl
    {
        private readonly RichTextBox _richTextBox;
        private readonly ContextMenuStrip _contextMenu = new ContextMenuStrip();

        /// <summary>
        /// Without an argument the control creates its own rich text box.
        /// </summary>
        public RicherTextBox() : this(new RichTextBox())
        {
        }

        public RicherTextBox(RichTextBox richTextBox)
        {
            _richTextBox = richTextBox;
            _richTextBox.Dock = DockStyle.Fill;
            _richTextBox.ContextMenuStrip = _contextMenu;
            _contextMenu.Opening += ContextMenu_Opening;

            var toolStrip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
            toolStrip.Items.Add(StyleButton("B", FontStyle.Bold));
            toolStrip.Items.Add(StyleButton("I", FontStyle.Italic));
            toolStrip.Items.Add(StyleButton("U", FontStyle.Underline));
            toolStrip.Items.Add(new ToolStripSeparator());
            toolStrip.Items.Add(AlignButton("Left", HorizontalAlignment.Left));
            toolStrip.Items.Add(AlignButton("Center", HorizontalAlignment.Center));
            toolStrip.Items.Add(AlignButton("Right", HorizontalAlignment.Right));

            // The fill control must be added before the tool strip: WinForms docks the last added
            // control first, so the strip takes the top and the box gets what remains.
            Controls.Add(_richTextBox);
            Controls.Add(toolStrip);
        }

        public RichTextBox RichTextBox
        {
            get { return _richTextBox; }
        }

        public event EventHandler<ToolStripItemsEventArgs> ClipboardMenuItemsRequired;

        private void ContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Clearing first stops items from an earlier opening piling up, since subscribers add
            // their items afresh each time.
            _contextMenu.Items.Clear();
            ClipboardMenuItemsRequired?.Invoke(this, new ToolStripItemsEventArgs(_contextMenu.Items));
            // With no subscriber, or no item added, the opening is cancelled so that no empty menu
            // shows.
            e.Cancel = _contextMenu.Items.Count == 0;
        }

        private ToolStripButton StyleButton(string text, FontStyle style)
        {
            var button = new ToolStripButton(text);
            button.Click += (s, e) =>
            {
                // SelectionFont is null when the selection mixes fonts, and the control's own font
                // is used then.
                Font font = _richTextBox.SelectionFont ?? _richTextBox.Font;
                // XOR toggles only the button's style: Bold applied to Bold|Italic leaves Italic,
                // and pressing it again gives Bold|Italic.
                _richTextBox.SelectionFont = new Font(font, font.Style ^ style);
            };
            return button;
        }

        private ToolStripButton AlignButton(string text, HorizontalAlignment alignment)
        {
            var button = new ToolStripButton(text);
            button.Click += (s, e) => _richTextBox.SelectionAlignment = alignment;
            return button;
        }
    }
}
