/*
 * Checks the text box delete and typing commands through a TextBoxEditableWrapper around a real
 * TextBox. A delete command removes the selection, and undo and redo swap the old and new text. A
 * typing checkpoint taken before an edit becomes undoable only once the content has changed.
 */
using System.Windows.Forms;
using Elsalix.PowerView.Controls.CommonCommands;
using Xunit;

namespace PowerView.Tests.Controls
{
    /// <summary>
    /// The clipboard and typing commands of text boxes, as the clipboard menu and the rich text
    /// undo manager run them through the command manager.
    /// </summary>
    public class EditCommandsTests
    {
        /// <summary>
        /// The box is selected before it is wrapped, so the commands start from that selection.
        /// </summary>
        private static TextBoxEditableWrapper Wrap(string text, int start, int length)
        {
            var box = new TextBox { Text = text };
            box.Select(start, length);
            return new TextBoxEditableWrapper(box);
        }

        [Fact]
        public void DeleteRemovesTheSelectionAndUndoRedoSwitchBetweenBothTexts()
        {
            // Start 7 and length 4 select the last four characters, so deleting them leaves the
            // first seven.
            var editable = Wrap("voltage sag", 7, 4);
            var command = new TextBoxDeleteCommand(editable);

            Assert.True(command.Execute());
            Assert.Equal("voltage", editable.Content);
            Assert.True(command.CanUndo);

            // Undo must bring back the selection as well as the text.
            command.Undo();
            Assert.Equal("voltage sag", editable.Content);
            Assert.Equal(7, editable.SelectionStart);
            Assert.Equal(4, editable.SelectionLength);

            command.Redo();
            Assert.Equal("voltage", editable.Content);
        }

        [Fact]
        public void TypingCheckpointIsUndoableOnlyOnceTheTextHasChanged()
        {
            var editable = Wrap("abc", 3, 0);
            var checkpoint = new TextBoxEditCommand(editable);
            Assert.False(checkpoint.CanUndo);

            // The checkpoint was created when the content was "abc", so it has nothing to undo
            // until the content differs.
            editable.Content = "abcdef";
            Assert.True(checkpoint.CanUndo);
            checkpoint.Execute();
            checkpoint.Undo();
            Assert.Equal("abc", editable.Content);
        }
    }
}
