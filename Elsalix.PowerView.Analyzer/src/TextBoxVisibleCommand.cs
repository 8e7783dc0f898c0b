using System.Windows.Forms;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Commands;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// The opening of an edit box as an undo step: undo hides the box again (leaving its text),
    /// redo shows it.
    /// </summary>
    public class TextBoxVisibleCommand : ICommand
    {
        private readonly TextBox _textBox;

        public TextBoxVisibleCommand(TextBox textBox)
        {
            _textBox = textBox;
        }

        public string Name => Localization.GetString("CommandEditText");

        public bool Execute()
        {
            _textBox.Visible = true;
            return true;
        }

        public void Undo()
        {
            _textBox.Visible = false;
        }

        public void Redo()
        {
            Execute();
        }

        public bool CanUndo => true;
    }
}
