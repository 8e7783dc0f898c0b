using System;
using System.ComponentModel;

namespace Elsalix.PowerView.Presentation.Commands
{
    /// <summary>
    /// Command manager stands between main program and its commands
    /// </summary>
    public interface ICommandManager : INotifyPropertyChanged
    {
        /// <summary>
        /// Executes the specified command.
        /// </summary>
        /// <param name="commmand">The commmand.</param>
        void Execute(ICommand commmand);

        /// <summary>
        /// Undoes the most recently executed command.
        /// </summary>
        void Undo();

        /// <summary>
        /// Redoes the next command.
        /// </summary>
        void Redo();

        /// <summary>
        /// Gets a value indicating whether this instance can undo last executed command.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is undo executable; otherwise, <c>false</c>.
        /// </value>
        bool CanUndo { get; }

        /// <summary>
        /// Gets a value indicating whether this instance can redo last undone command.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can redo; otherwise, <c>false</c>.
        /// </value>
        bool CanRedo { get; }

        /// <summary>
        /// Remove commands from the stack that can not undo (e.g. changes that have been already saved)
        /// </summary>
        void ValidateUndoStack();

        /// <summary>
        /// Gets the name of the undo command.
        /// </summary>
        string UndoCommandName { get; }

        /// <summary>
        /// Gets the name of the redo command.
        /// </summary>
        string RedoCommandName { get; }

        /// <summary>
        /// Gets the last command added on the undo stack.
        /// </summary>
        /// <remarks>This command is null when stack is empty.</remarks>
        ICommand LastAddedCommand { get; }

        /// <summary>
        /// Clear undo/redo command stack.
        /// </summary>
        void Clear();

        /// <summary>
        /// Occurs when command is added or removed to command stack.
        /// </summary>
        event EventHandler CommandStackChanged;

        /// <summary>
        /// Occurs when undo process starts.
        /// </summary>
        event EventHandler UndoStarted;

        /// <summary>
        /// Occurs when undo process is completed.
        /// </summary>
        event EventHandler UndoDone;

        /// <summary>
        /// Occurs when redo process starts.
        /// </summary>
        event EventHandler RedoStarted;

        /// <summary>
        /// Occurs when redo process is completed.
        /// </summary>
        event EventHandler RedoDone;

        /// <summary>
        /// Occurs when execute process starts.
        /// </summary>
        event EventHandler ExecuteStarted;

        /// <summary>
        /// Occurs when execute process is completed
        /// </summary>
        event EventHandler ExecuteDone;
    }
}
