/*
 * Stands in as an ICommandManager that keeps no command history. Execute runs the command directly
 * between its two events, and every undo, redo and stack member is a no-op or returns a fixed
 * empty answer.
 */
using System;
using System.ComponentModel;
using Elsalix.PowerView.Presentation.Commands;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// The command manager where no document is active: commands run at once and keep no
    /// history, so there is nothing to undo or redo.
    /// </summary>
    public sealed class DummyCommandManager : ICommandManager
    {
        /// <summary>
        /// The private constructor allows no other instance, so every caller shares this one,
        /// including the handlers of the two Execute events.
        /// </summary>
        public static readonly DummyCommandManager Instance = new DummyCommandManager();

        private DummyCommandManager()
        {
        }

        public void Execute(ICommand commmand)
        {
            // ExecuteDone is raised only if the command returns normally; an exception from
            // Execute skips it.
            ExecuteStarted?.Invoke(this, EventArgs.Empty);
            commmand.Execute();
            ExecuteDone?.Invoke(this, EventArgs.Empty);
        }

        public void Undo()
        {
        }

        public void Redo()
        {
        }

        public bool CanUndo => false;

        public bool CanRedo => false;

        public void ValidateUndoStack()
        {
        }

        public string UndoCommandName => string.Empty;

        public string RedoCommandName => string.Empty;

        public ICommand LastAddedCommand => null;

        public void Clear()
        {
        }

        /// <summary>
        /// These events have empty accessors, so subscribing stores nothing and they never fire;
        /// only ExecuteStarted and ExecuteDone keep handlers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged { add { } remove { } }
        public event EventHandler CommandStackChanged { add { } remove { } }
        public event EventHandler UndoStarted { add { } remove { } }
        public event EventHandler UndoDone { add { } remove { } }
        public event EventHandler RedoStarted { add { } remove { } }
        public event EventHandler RedoDone { add { } remove { } }
        public event EventHandler ExecuteStarted;
        public event EventHandler ExecuteDone;
    }
}
