/*
 * Event data holding the tree node an event concerns, set once at construction.
 */
using System;
namespace Elsalix.PowerView.Controls
{
    public class TreeViewAdvEventArgs : EventArgs
    {
        private TreeNodeAdv _node;

        public TreeNodeAdv Node => _node;

        public TreeViewAdvEventArgs(TreeNodeAdv node)
        {
            _node = node;
        }
    }
}
