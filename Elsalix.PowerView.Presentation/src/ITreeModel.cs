/*
 * Tree data source queried by TreePath for children and leaf status, and for the checked data
 * nodes. Events report node changes, insertions, removals, structure changes, additions to and
 * removals from the checked list, and expand requests.
 */
using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.Presentation
{
    public interface ITreeModel
    {
        System.Collections.IEnumerable GetChildren(TreePath treePath);
        IEnumerable<DataNode> GetCheckedNodes();
        bool IsLeaf(TreePath treePath);

        event EventHandler<TreeModelEventArgs> NodesChanged;
        event EventHandler<TreeModelEventArgs> NodesInserted;
        event EventHandler<TreeModelEventArgs> NodesRemoved;
        event EventHandler<TreePathEventArgs> StructureChanged;

        event EventHandler<DataNodeEventArgs> NodeAddedToCheckedList;
        event EventHandler<DataNodeEventArgs> NodeRemovedFromCheckedList;
        event EventHandler<DataNodeEventArgs> NodeExpandRequested;
    }
}
