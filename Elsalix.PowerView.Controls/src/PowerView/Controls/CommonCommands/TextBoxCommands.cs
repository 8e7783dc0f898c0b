namespace Elsalix.PowerView.Controls.CommonCommands
{
    /// <summary>
    /// Text typed since the command was made (the undo manager makes it when the control gets the
    /// focus and after each step). Execute changes nothing; it records the present text.
    /// </summary>
    public class TextBoxEditCommand : EditableControlCommand
    {
        public TextBoxEditCommand(IEditableControlWrapper editable) : base(editable) { }
        public override string Name => "Typing";
        protected override void Apply() { }
    }

    public class TextBoxCutCommand : EditableControlCommand
    {
        public TextBoxCutCommand(IEditableControlWrapper editable) : base(editable) { }
        public override string Name => "Cut";
        protected override void Apply() => Editable.Cut();
    }

    /// <summary>
    /// Copying leaves the text as it is, so there is nothing to undo.
    /// </summary>
    public class TextBoxCopyCommand : EditableControlCommand
    {
        public TextBoxCopyCommand(IEditableControlWrapper editable) : base(editable) { }
        public override string Name => "Copy";
        protected override void Apply() => Editable.Copy();
    }

    public class TextBoxPasteCommand : EditableControlCommand
    {
        public TextBoxPasteCommand(IEditableControlWrapper editable) : base(editable) { }
        public override string Name => "Paste";
        protected override void Apply() => Editable.Paste();
    }

    public class TextBoxDeleteCommand : EditableControlCommand
    {
        public TextBoxDeleteCommand(IEditableControlWrapper editable) : base(editable) { }
        public override string Name => "Delete";
        protected override void Apply() => Editable.SelectedText = string.Empty;
    }
}
