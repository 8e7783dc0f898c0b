/*
 * Wraps a command so that its execute, undo and redo run inside a BeginUpdate/EndUpdate pair on a
 * tree view, while its name and undo availability pass straight through. The finally blocks end
 * the update even when the wrapped call throws, so the tree view is not left in update mode.
 */
using System;
using Elsalix.PowerView.Presentation.Commands;

namespace Elsalix.PowerView.Controls
{

    public sealed class TreeViewEditCommand : ICommand
    {
        private ICommand Instance { get; }
        private readonly TreeViewAdv _treeView;

        public TreeViewEditCommand(TreeViewAdv treeView, ICommand command)
        {
            this._treeView = treeView;
            this.Instance = command;
        }

        public string Name => this.Instance.Name;

        public bool Execute()
        {
            return this.WrapBoolean(Instance.Execute);
        }

        public void Undo()
        {
            this.WrapAction(Instance.Undo);
        }

        public void Redo()
        {
            this.WrapAction(Instance.Redo);
        }

        public bool CanUndo => this.Instance.CanUndo;

        private void WrapAction(Action action)
        {
            try
            {
                _treeView.BeginUpdate();
                action();
            }
            finally
            {
                _treeView.EndUpdate();
            }
        }

        /// <summary>
        /// Returns the wrapped command's result once the update has been ended in finally.
        /// </summary>
        private bool WrapBoolean(Func<bool> action)
        {
            try
            {
                _treeView.BeginUpdate();
                return action();
            }
            finally
            {
                _treeView.EndUpdate();
            }
        }
    }
}
