/*
 * Groups edits in a RichTextBox into undo commands on an ICommandManager and supplies its
 * clipboard menu items. A TextBoxEditCommand is created on focus and after every push; it is
 * executed on the manager only when its CanUndo is true. Pushes happen on the first text change
 * after focus, on a change with no key press before it, after more than 50 counted keys, and on
 * leaving with keys counted. While the manager runs an undo, redo or execute, changes are ignored,
 * and a new command is created afterwards. Dispose detaches every handler.
 */
using System;
using Elsalix.PowerView.Controls.CommonCommands;
using Elsalix.PowerView.Analyzer.Properties;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.Analyzer.WindowsForms;
using Elsalix.PowerView.Presentation;
using EditableControlCommand=Elsalix.PowerView.Controls.CommonCommands.EditableControlCommand;
using Elsalix.PowerView.Presentation.Commands;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Carries the ToolStrip item collection that ClipboardMenuItemsRequired handlers append
    /// clipboard entries to.
    /// </summary>
    public class ToolStripItemsEventArgs : EventArgs
    {
        private readonly System.Windows.Forms.ToolStripItemCollection _items;
        public System.Windows.Forms.ToolStripItemCollection Items
        {
            get { return _items; }
        }
        public ToolStripItemsEventArgs(System.Windows.Forms.ToolStripItemCollection items)
        {
            _items = items;
        }
    }

    public class RichTextBoxUndoManager : IDisposable
    {

        private readonly ICommandManager _commandManager;
        private readonly TextBoxClipboardMenuProvider _clipboardProvider;
        private readonly RicherTextBox _richerTextBox;
        private readonly System.Windows.Forms.RichTextBox _richTextBox;
        /// <summary>
        /// True between the manager's Started and Done events, so the text changes the manager
        /// itself makes create no undo commands.
        /// </summary>
        private bool clipboardCommandExecuting;

        private bool _justFocused;
        private bool _keyPressed;
        /// <summary>
        /// Counts keys since the last push; Escape and arrow keys are not counted.
        /// </summary>
        private int _numberOfCharsPressed;

        TextBoxEditCommand _undoCheckpointCommand;
       
        public RichTextBoxUndoManager(ICommandManager commandManager, RicherTextBox richerTb)
        {
            _richerTextBox = richerTb;
            _richTextBox = richerTb.RichTextBox;
            _commandManager = commandManager;
            _clipboardProvider = new TextBoxClipboardMenuProvider(commandManager, 
                                                                  new RichTextBoxEditableWrapper(_richTextBox));
            AttachHandlers();
        }

        private void AttachHandlers()
        {
            _commandManager.UndoStarted += _clipboardProvider_MenuItemClicking;
            _commandManager.UndoDone += _clipboardProvider_MenuItemClicked;

            _commandManager.RedoStarted += _clipboardProvider_MenuItemClicking;
            _commandManager.RedoDone += _clipboardProvider_MenuItemClicked;

            _commandManager.ExecuteStarted += _clipboardProvider_MenuItemClicking;
            _commandManager.ExecuteDone += _clipboardProvider_MenuItemClicked;

            _richTextBox.Enter += _richTextBox_Enter;
            _richTextBox.Leave += _richTextBox_Leave;
            _richTextBox.KeyDown += _richTextBox_KeyDown;
            _richTextBox.TextChanged += _richTextBox_TextChanged;

            _richerTextBox.ClipboardMenuItemsRequired += _richerTextBox_ClipboardMenuItemsRequired;

        }

        private void DetachHandlers()
        {
            _commandManager.UndoStarted -= _clipboardProvider_MenuItemClicking;
            _commandManager.UndoDone -= _clipboardProvider_MenuItemClicked;

            _commandManager.RedoStarted -= _clipboardProvider_MenuItemClicking;
            _commandManager.RedoDone -= _clipboardProvider_MenuItemClicked;

            _commandManager.ExecuteStarted -= _clipboardProvider_MenuItemClicking;
            _commandManager.ExecuteDone -= _clipboardProvider_MenuItemClicked;

            _richTextBox.Enter -= _richTextBox_Enter;
            _richTextBox.Leave -= _richTextBox_Leave;
            _richTextBox.KeyDown -= _richTextBox_KeyDown;
            _richTextBox.TextChanged -= _richTextBox_TextChanged;

            _richerTextBox.ClipboardMenuItemsRequired -= _richerTextBox_ClipboardMenuItemsRequired;
        }

        private void _richTextBox_Leave(object sender, EventArgs e)
        {
            if(_numberOfCharsPressed > 0)
            {
                AddEditUndoCommand();
            }

            _commandManager.ValidateUndoStack();
        }

        private void _richTextBox_Enter(object sender, EventArgs e)
        {
            _justFocused = true;
            _undoCheckpointCommand = new TextBoxEditCommand(new RichTextBoxEditableWrapper(_richTextBox));
        }

        /// <summary>
        /// Reuses the Enter logic so the first change after an undo, redo or execute is pushed on
        /// its own, starting from a fresh command.
        /// </summary>
        private void _clipboardProvider_MenuItemClicked(object sender, EventArgs e)
        {
            clipboardCommandExecuting = false;
            _richTextBox_Enter(sender, e);
        }

        private void _clipboardProvider_MenuItemClicking(object sender, EventArgs e)
        {
            clipboardCommandExecuting = true;
        }

        private void _richTextBox_TextChanged(object sender, EventArgs e)
        {
            // _keyPressed is cleared after every change, so each change is classed by whether a
            // KeyDown came since the previous change.
            if(!clipboardCommandExecuting)
            {
                // typing is always trigeres _richTextBox_KeyDown, but undo/redo is not
                if (!_keyPressed || _numberOfCharsPressed > 50)
                {
                    // Example: KeyDown counts before TextChanged fires, so the 51st counted key
                    // makes the count 51, which is over 50; that pushes the command and resets the
                    // count.
                    _numberOfCharsPressed = 0;
                    AddEditUndoCommand();
                }
                else if (_justFocused)
                {
                    _numberOfCharsPressed = 0;
                    AddEditUndoCommand();
                }
            }

            _justFocused = false;
            _keyPressed = false;
        }

        private void _richTextBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            _keyPressed = true;

            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Escape:
                case System.Windows.Forms.Keys.Right:
                case System.Windows.Forms.Keys.Left:
                case System.Windows.Forms.Keys.Down:
                case System.Windows.Forms.Keys.Up:
                    break;
                default:
                    // Every other key counts, including keys that change no text, such as Shift.
                    _numberOfCharsPressed++;
                    break;
            }

        }

        private void AddEditUndoCommand()
        {
            if(_undoCheckpointCommand != null && _undoCheckpointCommand.CanUndo) // no empty commands
            {
                _commandManager.Execute( _undoCheckpointCommand );
            }
            
            _undoCheckpointCommand = new TextBoxEditCommand(new RichTextBoxEditableWrapper(_richTextBox));
        }

        public IClipboardMenuProvider ClipboardMenuProvider
        {
            get { return _clipboardProvider; }
        }

        private void _richerTextBox_ClipboardMenuItemsRequired(object sender, ToolStripItemsEventArgs e)
        {
            _clipboardProvider.AppendMenuItems(e.Items);
        }

        ~RichTextBoxUndoManager()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Both Dispose and the finalizer come here; the flag is not read and handlers are detached
        /// either way.
        /// </summary>
        protected void Dispose(Boolean disposing)
        {
            DetachHandlers();
        }
    }
}
