/*
 * Adapts a TextBoxBase to IEditableControlWrapper by passing every member straight to the text
 * box, so selection, clipboard and content changes act on the box at once.
 */
using System.Windows.Forms;

namespace Elsalix.PowerView.Controls.CommonCommands
{
    /// <summary>
    /// Wraps a plain text box; its content is its text.
    /// </summary>
    public class TextBoxEditableWrapper : IEditableControlWrapper
    {
        protected readonly TextBoxBase TextBox;

        public TextBoxEditableWrapper(TextBoxBase textBox)
        {
            TextBox = textBox;
        }

        public Control Control => TextBox;

        /// <summary>
        /// Virtual, and TextBox is protected, so a derived wrapper can map content to the box's
        /// text differently; this one reads and sets Text unchanged.
        /// </summary>
        public virtual string Content
        {
            get => TextBox.Text;
            set => TextBox.Text = value;
        }

        public int SelectionStart
        {
            get => TextBox.SelectionStart;
            set => TextBox.SelectionStart = value;
        }

        public int SelectionLength
        {
            get => TextBox.SelectionLength;
            set => TextBox.SelectionLength = value;
        }

        public string SelectedText
        {
            get => TextBox.SelectedText;
            set => TextBox.SelectedText = value;
        }

        public void Cut() => TextBox.Cut();

        public void Copy() => TextBox.Copy();

        public void Paste() => TextBox.Paste();
    }
}
