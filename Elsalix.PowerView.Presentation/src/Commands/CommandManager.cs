using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Elsalix.PowerView.Presentation.Commands
{
    /// <summary>
    /// Runs commands and keeps the undo and redo stacks of one document.
    /// </summary>
    public class CommandManager : ICommandManager
    {
        private readonly Stack<ICommand> _undoStack = new Stack<ICommand>();
        private readonly Stack<ICommand> _redoStack = new Stack<ICommand>();

        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler CommandStackChanged;
        public event EventHandler UndoStarted;
        public event EventHandler UndoDone;
        public event EventHandler RedoStarted;
        public event EventHandler RedoDone;
        public event EventHandler ExecuteStarted;
        public event EventHandler ExecuteDone;

        /// <summary>
        /// A command that succeeds goes on the undo stack and empties the redo stack; a command
        /// that fails, or cannot be undone, leaves both stacks as they were.
        /// </summary>
        public void Execute(ICommand commmand)
        {
            ExecuteStarted?.Invoke(this, EventArgs.Empty);
            try
            {
                if (commmand.Execute() && commmand.CanUndo)
                {
                    _undoStack.Push(commmand);
                    _redoStack.Clear();
                    OnStackChanged();
                }
            }
            finally
            {
                ExecuteDone?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Undo()
        {
            if (!CanUndo)
                return;
            UndoStarted?.Invoke(this, EventArgs.Empty);
            try
            {
                var command = _undoStack.Pop();
                command.Undo();
                _redoStack.Push(command);
                OnStackChanged();
            }
            finally
            {
                UndoDone?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Redo()
        {
            if (!CanRedo)
                return;
            RedoStarted?.Invoke(this, EventArgs.Empty);
            try
            {
                var command = _redoStack.Pop();
                command.Redo();
                _undoStack.Push(command);
                OnStackChanged();
            }
            finally
            {
                RedoDone?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool CanUndo
        {
            get { return _undoStack.Count > 0; }
        }

        public bool CanRedo
        {
            get { return _redoStack.Count > 0; }
        }

        /// <summary>
        /// Keeps the newest commands down to the first one that can no longer be undone; that one
        /// and every older command are dropped, and the redo stack with them.
        /// </summary>
        public void ValidateUndoStack()
        {
            var commands = _undoStack.ToArray(); // newest first
            int keep = 0;
            while (keep < commands.Length && commands[keep].CanUndo)
                keep++;
            if (keep == commands.Length)
                return;
            _undoStack.Clear();
            for (int i = keep - 1; i >= 0; i--)
                _undoStack.Push(commands[i]);
            _redoStack.Clear();
            OnStackChanged();
        }

        public string UndoCommandName
        {
            get { return CanUndo ? _undoStack.Peek().Name : ""; }
        }

        public string RedoCommandName
        {
            get { return CanRedo ? _redoStack.Peek().Name : ""; }
        }

        public ICommand LastAddedCommand
        {
            get { return CanUndo ? _undoStack.Peek() : null; }
        }

        public void Clear()
        {
            _undoStack.Clear();
            _redoStack.Clear();
            OnStackChanged();
        }

        private void OnStackChanged()
        {
            CommandStackChanged?.Invoke(this, EventArgs.Empty);
            var changed = PropertyChanged;
            if (changed == null)
                return;
            foreach (var name in new[] { "CanUndo", "CanRedo", "UndoCommandName", "RedoCommandName", "LastAddedCommand" })
                changed(this, new PropertyChangedEventArgs(name));
        }
    }
}
