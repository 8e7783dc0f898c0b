/*
 * Event data for a tree node, with a writable Cancel flag that stays false until a handler sets
 * it.
 */
namespace Elsalix.PowerView.Controls
{
    public class TreeViewAdvCancelEventArgs : TreeViewAdvEventArgs
    {
        private bool _cancel;

        public bool Cancel
        {
            get => _cancel;
            set => _cancel = value;
        }

        public TreeViewAdvCancelEventArgs(TreeNodeAdv node) : base(node)
        {
        }
    }
}
