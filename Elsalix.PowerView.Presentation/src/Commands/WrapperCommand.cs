namespace Elsalix.PowerView.Presentation.Commands
{
    /// <summary>
    /// A command that hands every call on to the command its subclass chooses (Instance).
    /// </summary>
    public abstract class WrapperCommand : ICommand
    {
        protected abstract ICommand Instance { get; }

        public virtual string Name
        {
            get { return Instance.Name; }
        }

        public bool Execute()
        {
            return Instance.Execute();
        }

        public void Undo()
        {
            Instance.Undo();
        }

        public void Redo()
        {
            Instance.Redo();
        }

        public bool CanUndo
        {
            get { return Instance.CanUndo; }
        }
    }

    /// <summary>
    /// Runs another command under a name of its own (the name shown in the undo/redo menu).
    /// </summary>
    public class NamedWrapperCommand : WrapperCommand
    {
        private readonly string _name;

        public NamedWrapperCommand(string name, ICommand command)
        {
            _name = name;
            Instance = command;
        }

        protected override ICommand Instance { get; }

        public override string Name
        {
            get { return _name; }
        }
    }
}
