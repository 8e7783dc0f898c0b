using System.Windows.Forms;

namespace Elsalix.PowerView.Controls.CommonCommands
{
    /// <summary>
    /// A text control seen by the edit commands: its content, its selection and its clipboard
    /// actions. Content is the plain text of a text box and the RTF of a rich text box.
    /// </summary>
    public interface IEditableControlWrapper
    {
        Control Control { get; }
        string Content { get; set; }
        int SelectionStart { get; set; }
        int SelectionLength { get; set; }
        string SelectedText { get; set; }
        void Cut();
        void Copy();
        void Paste();
    }
}
