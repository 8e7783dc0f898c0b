using System.Windows.Forms;

namespace Elsalix.PowerView.Controls.CommonCommands
{
    /// <summary>
    /// Wraps a rich text box; its content is its RTF, so undo also restores the formatting.
    /// </summary>
    public class RichTextBoxEditableWrapper : TextBoxEditableWrapper
    {
        public RichTextBoxEditableWrapper(RichTextBox richTextBox) : base(richTextBox)
        {
        }

        public override string Content
        {
            get => ((RichTextBox)TextBox).Rtf;
            set => ((RichTextBox)TextBox).Rtf = value;
        }
    }
}
