namespace Elsalix.PowerView.Presentation.Commands
{
    /// <summary>
    ///     Abstract command that will be used for implementing all commands that need
    ///     to return a dataset of some type.
    /// </summary>
    public abstract class ACommand : ICommand
    {
        /// <summary>
        ///     Name of the command
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// The bool result reports whether execution succeeded.
        /// </summary>
        public abstract bool Execute();
        public abstract void Undo();
        public abstract void Redo();

        /// <summary>
        /// Callers should check this before calling Undo.
        /// </summary>
        public abstract bool CanUndo { get; }
    }
}
