/*
 * Turns a grid's selected cells into a bounding row and column range, and routes clipboard menu
 * clicks for an editable text control into commands run through a command manager. The range is
 * computed once in the constructor from the smallest and largest cell indices, and is then only
 * read through the Start and End properties. The text box provider raises MenuItemClicking before
 * it runs a command and MenuItemClicked after it, and ignores clicks when the control was hidden
 * at construction or has since been disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.Properties;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.Controls.CommonCommands;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Commands;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Holds a fixed bounding block of a cell selection, and both ends of each range are indices of
    /// selected cells.
    /// </summary>
    public class DataGridViewSelectionRange : Common.IPartialTableRange
    {
        private readonly int _endMeasIdx;
        private readonly int _endTimeIdx;
        private readonly int _startMeasIdx;
        private readonly int _startTimeIdx;

        /// <summary>
        /// The range covers the smallest block that holds every selected cell, not the cells
        /// themselves: cells at (row 2, col 1) and (row 5, col 3) give rows 2 to 5 and columns 1 to
        /// 3.
        /// </summary>
        public DataGridViewSelectionRange(System.Collections.IEnumerable selectedCells, bool rowHeadersVisible)
        {
            var typedCells = selectedCells.Cast<DataGridViewCell>();
            var cell = typedCells.FirstOrDefault();
            // With no selected cells every bound stays at its default of 0, so an empty selection
            // reads as the single cell (0, 0).
            if (cell == null)
                return;

            // Both ends start at the first cell, so the loop below only ever widens the range.
            _startMeasIdx = cell.ColumnIndex;
            _endMeasIdx = _startMeasIdx;
            _startTimeIdx = cell.RowIndex;
            _endTimeIdx = _startTimeIdx;

            foreach (var viewCell in typedCells)
            {
                if (viewCell.RowIndex < _startTimeIdx) _startTimeIdx = viewCell.RowIndex;
                if (viewCell.RowIndex > _endTimeIdx) _endTimeIdx = viewCell.RowIndex;
                if (viewCell.ColumnIndex < _startMeasIdx) _startMeasIdx = viewCell.ColumnIndex;
                if (viewCell.ColumnIndex > _endMeasIdx) _endMeasIdx = viewCell.ColumnIndex;
            }

            // When row headers are shown, both column bounds move up by one, so the example above
            // becomes columns 2 to 4; the row bounds are never shifted.
            if (!rowHeadersVisible) return;
            _startMeasIdx++;
            _endMeasIdx++;
        }

        public DataGridViewSelectionRange(DataGridView dataGridView)
            : this(dataGridView.SelectedCells, dataGridView.RowHeadersVisible)
        {
        }

        public int EndCol
        {
            get { return _endMeasIdx; }
        }

        public int EndRow
        {
            get { return _endTimeIdx; }
        }

        public int StartCol
        {
            get { return _startMeasIdx; }
        }

        public int StartRow
        {
            get { return _startTimeIdx; }
        }

        public override string ToString()
        {
            return "[Row: " + _startTimeIdx + " to " + _endTimeIdx + "], " + "[Col: " + _startMeasIdx + " to " + _endMeasIdx + "]";
        }
    }

    class TextBoxClipboardMenuProvider : BasicClipboardMenuProvider
    {
        public event EventHandler<ClipboardItemsEventArgs> MenuItemClicking;
        public event EventHandler<ClipboardItemsEventArgs> MenuItemClicked;

        private readonly ICommandManager _commandManager;
        private readonly IEditableControlWrapper _textBox;
        /// <summary>
        /// Captured once from the control's Visible state in the constructor and never updated
        /// afterwards.
        /// </summary>
        private readonly bool _visible = true;

        public TextBoxClipboardMenuProvider(ICommandManager commandManager, IEditableControlWrapper textBox)
        {
            _commandManager = commandManager;
            _textBox = textBox;
            _visible = textBox.Control.Visible;

            AttachHandlers(textBox.Control);
        }

        private void AttachHandlers(Control textBox)
        {
            textBox.VisibleChanged += textBox_Disposed;
            textBox.Disposed += textBox_Disposed;
        }

        private void DetachHandlers(Control textBox)
        {
            textBox.VisibleChanged -= textBox_Disposed;
            textBox.Disposed -= textBox_Disposed;
        }

        /// <summary>
        /// Runs for both VisibleChanged and Disposed, so the first change of visibility already
        /// removes both subscriptions.
        /// </summary>
        private void textBox_Disposed(object sender, EventArgs e)
        {
            DetachHandlers(_textBox.Control);
        }

        protected override ClipboardCommandType ItemsToEnable
        {
            get { return ClipboardCommandType.All; }
        }

        /// <summary>
        /// A click that passes both guards always raises MenuItemClicked, because the call sits in
        /// finally, even when the command throws; a click stopped by a guard raises neither event.
        /// Any type other than the four handled ones runs no command but still raises both events.
        /// </summary>
        protected override void MenuClicked(ClipboardCommandType typeOfClickedItem)
        {
            if (!_visible) return;
            if (_textBox.Control.IsDisposed) return;
            try
            {
                OnMenuItemClicking(typeOfClickedItem);
                switch (typeOfClickedItem)
                {
                    case ClipboardCommandType.Cut:
                        _commandManager.Execute(new TextBoxCutCommand(_textBox));
                        break;
                    case ClipboardCommandType.Copy:
                        _commandManager.Execute(new TextBoxCopyCommand(_textBox));
                        break;
                    case ClipboardCommandType.Paste:
                        _commandManager.Execute(new TextBoxPasteCommand(_textBox));
                        break;
                    case ClipboardCommandType.Delete:
                        _commandManager.Execute(new TextBoxDeleteCommand(_textBox));
                        break;
                }
            }
            finally
            {
                OnMenuItemClicked(typeOfClickedItem);
            }
        }

        protected void OnMenuItemClicking(ClipboardCommandType itemtype)
        {
            if (MenuItemClicking != null)
            {
                MenuItemClicking(this, new ClipboardItemsEventArgs(itemtype));
            }
        }

        protected void OnMenuItemClicked(ClipboardCommandType itemtype)
        {
            if (MenuItemClicked != null)
            {
                MenuItemClicked(this, new ClipboardItemsEventArgs(itemtype));
            }
        }
    }
}
