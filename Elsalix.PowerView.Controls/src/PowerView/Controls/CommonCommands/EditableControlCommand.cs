using Elsalix.PowerView.Presentation.Commands;

namespace Elsalix.PowerView.Controls.CommonCommands
{
    /// <summary>
    /// An undoable change of a text control. The content and selection are kept from when the
    /// command was made; Execute runs the change and keeps the state after it. Undo and Redo put
    /// back one state or the other. Only a change of the content can be undone.
    /// </summary>
    public abstract class EditableControlCommand : ICommand
    {
        protected readonly IEditableControlWrapper Editable;
        private readonly State _before;
        private State _after;

        private sealed class State
        {
            public string Content;
            public int SelectionStart;
            public int SelectionLength;
        }

        protected EditableControlCommand(IEditableControlWrapper editable)
        {
            Editable = editable;
            _before = Capture();
        }

        public abstract string Name { get; }

        /// <summary>
        /// The change itself, on the control as it is now.
        /// </summary>
        protected abstract void Apply();

        public bool Execute()
        {
            Apply();
            _after = Capture();
            return true;
        }

        public void Undo()
        {
            Restore(_before);
        }

        public void Redo()
        {
            Restore(_after);
        }

        /// <summary>
        /// Before Execute this compares with the control's present content.
        /// </summary>
        public bool CanUndo => _before.Content != (_after ?? Capture()).Content;

        private State Capture()
        {
            return new State { Content = Editable.Content, SelectionStart = Editable.SelectionStart, SelectionLength = Editable.SelectionLength };
        }

        private void Restore(State state)
        {
            if (state == null) return;
            Editable.Content = state.Content;
            Editable.SelectionStart = state.SelectionStart;
            Editable.SelectionLength = state.SelectionLength;
        }
    }
}
