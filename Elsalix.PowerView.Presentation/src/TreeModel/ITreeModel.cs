/*
 * Tree data source addressed by TreePath that lists children, tells leaves apart and returns the
 * checked DataNode objects. Its events report node changes, inserts, removals and structure
 * changes, additions to and removals from the checked list, and expand requests.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Elsalix.PowerView.Presentation.TreeModel
{
	public interface ITreeModel
	{
		IEnumerable GetChildren(TreePath treePath);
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
