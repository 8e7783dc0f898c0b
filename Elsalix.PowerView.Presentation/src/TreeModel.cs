using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;


namespace Elsalix.PowerView.Presentation.TreeModel
{

	public class TreeModel : ITreeModel
	{

		protected DataNode _root;
        protected bool suspendNodeCheckboxEvents;
        private GroupOptions _groupOptions;

        public DataNode Root
        {
            get { return _root; }
        }

        public Collection<DataNode> DataNodes 
        { 
            get 
            {
                return _root.DataNodes;
            }
        }

        GroupCriteria _groupCriteria = GroupCriteria.TopParentRecord;


		public TreeModel()
		{
            // The root holds no data itself; the top-level nodes are its children.
            _root = new DataNode(DataNodeType.Root,null) { Model = this };
		}

        public TreeModel(DataNodeType dataNodeType, object actualData)
        {
            _root = new DataNode(dataNodeType, actualData);
            _root.Model = this;
        }

        /// <summary>
        /// Add a passed node to the model.
        /// </summary>
        /// <param name="node"></param>
        /// <returns>Added node.</returns>
        public DataNode AddNode(DataNode node)
        {
            DataNodes.Add(node);
            return node;
        }

        /// <summary>
        /// Take the properties of the node and construct it.
        /// </summary>
        /// <param name="dataNodeType"></param>
        /// <param name="actualData"></param>
        /// <returns>Added node.</returns>
        public DataNode AddNode(DataNodeType dataNodeType, object actualData)
        {
            // create
            DataNode node = new DataNode(dataNodeType, actualData);

            // add
            DataNodes.Add(node);

            // return
            return node;
        }

		public TreePath GetPath(DataNode node)
		{
            // start from root
			if (node == _root)
				return TreePath.Empty;

			Stack<DataNode> stack = new Stack<DataNode>();

			// Walks up to the root, which is left out of the path. The stack gives root-side-first
			// order, matching LastNode being the node itself.
			while (node != _root && node != null)
			{
				stack.Push(node);
				node = node.Parent;
			}

			return new TreePath(stack.ToArray());
		}

        /// <summary>
        /// Find node by the tree path.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public DataNode FindNode(TreePath path)
		{
			if (path.IsEmpty())
				return _root;
			else
				return FindNode(_root, path, 0);
        }

        /// <summary>
        /// Finds node returns first in a tree that matches the given predicate.
        /// </summary>
        /// <param name="match"></param>
        /// <returns></returns>
        public DataNode FindNode(Predicate<DataNode> match)
        {
            foreach (var level1Node in DataNodes)
            {
                if (match(level1Node))
                {
                    return level1Node;
                }

                // Top-level nodes are visited in order, each one before its descendants; the first
                // match ends the search.
                foreach (var node in level1Node.GetAllChildren())
                {
                    if (match(node))
                    {
                        return node;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Uses only the path's last node and checks that it hangs below root; the nodes in between
        /// and the level argument are not looked at.
        /// </summary>
        private DataNode FindNode(DataNode root, TreePath path, int level)
        {
            // get the node from path and TryParent..
            // because they should be the same
            level = path.FullPath.Length - 1;
            DataNode currentNode = path.LastNode, node = currentNode;

            if (node == null)
            {
                return null;
            }

            while (node != root)
            {
                node = node.Parent;
                if (node == null)
                    return null;          
            }

            return currentNode;
        }

        /// <summary>
        /// Find actual data in a tree
        /// </summary>
        /// <param name="actualData"></param>
        /// <returns></returns>
        public DataNode FindNodeByActualData(object actualData)
        {
            try
            {
                Stack<DataNode> stack = new Stack<DataNode>();

                // start from top, go down and right
                if (this.HasChildren)
                {
                    DataNode p = this.DataNodes[0];

                    // the break condition is that the checked was found or that the iterator pulled out of the tree
                    while (p != null || stack.Count > 0)
                    {
                        // try it's children
                        if (p != null)
                        {
                            // Compares references, not Equals, unlike Find1stLevelNode.
                            if (p.ActualData == actualData)
                            {
                                return p;
                            }
                            else
                            {
                                // not interested in leaves
                                if (p.HasChildren)
                                {
                                    stack.Push(p);
                                    p = p.DataNodes[0];     // iterate children
                                }
                                else
                                {
                                    // jmp to next node
                                    if (p.NextNode != null)
                                    {
                                        // next
                                        p = p.NextNode;     // move to next node on same level
                                    }
                                    else if (stack.Count > 0)
                                    {
                                        // move up
                                        p = stack.Pop();
                                        // After a subtree is finished, the walk continues with the
                                        // parent's next sibling; if that is null, the next loop
                                        // pass pops again.
                                        p = p.NextNode;
                                    }
                                    else
                                    {
                                        // pull away
                                        p = null;
                                    }
                                }
                            }
                        }
                        else // p == null
                        {
                            // move up
                            p = stack.Pop();
                            p = p.NextNode;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so a failure looks the same as not found.
                Log.WriteException(this, "FindNode", ex);
            }
            return null;
        }

        internal bool HasChildren
        {
            get { return DataNodes.Count > 0; }
        }

        internal DataNode Find1stLevelNode(object actualData)
        {
            if (!this.HasChildren)
            {
                return null;
            }

            foreach (var reportNode in DataNodes)
            {
                // Compares with Equals, and only among top-level nodes.
                if (reportNode.ActualData != null && reportNode.ActualData.Equals(actualData))
                {
                    return reportNode;
                }
            }

            return null;
        }

        public ColorScheme ColorScheme { get; set; }

		public System.Collections.IEnumerable GetChildren(TreePath treePath)
		{
			// enumerate the child nodes of the node at the given path
			DataNode node = FindNode(treePath);
			if (node != null)
			{
				foreach (DataNode child in node.DataNodes)
                {
					yield return child;
                }
            }
        }

        /// <summary>
        /// Checks if a node at a given path is a leaf. If there is not a node at given path an exception is thrown.
        /// </summary>
        /// <param name="treePath"></param>
        /// <returns></returns>
		public bool IsLeaf(TreePath treePath)
		{
			DataNode node = FindNode(treePath);
            if (node != null)
            {
                return node.IsLeaf;
            }
            else
            {
                // A path that does not resolve inside this model is an error here, whereas
                // GetChildren just yields nothing.
                throw new ArgumentException("treePath");
            }
		}

		#region TreeModel structure events

		public event EventHandler<TreeModelEventArgs> NodesChanged;

        /// <summary>
        /// Callback function for handling changed nodes.
        /// </summary>
        /// <param name="args"></param>
		internal void OnNodesChanged(TreeModelEventArgs args)
		{
            if (NodesChanged != null)
				NodesChanged(this, args);
		}

        public event EventHandler<TreePathEventArgs> StructureChanged;

        /// <summary>
        /// Callback function for handling structure changing.
        /// </summary>
        /// <param name="args"></param>
		public void OnStructureChanged(TreePathEventArgs args)
		{
			if (StructureChanged != null)
				StructureChanged(this, args);
		}

        public event EventHandler<TreeModelEventArgs> NodesInserted;

        /// <summary>
        /// Callback function for handling node inserting.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="index"></param>
        /// <param name="node"></param>
		internal void OnNodeInserted(DataNode parent, int index, DataNode node)
		{
            // Building the path is skipped when nobody is listening.
            if (NodesInserted == null) 
                return;

            TreePath path = GetPath(parent);
			TreeModelEventArgs args = new TreeModelEventArgs(path,
                new[] { index },
                new[] { node });

 			NodesInserted.Invoke(this, args);
		}

        public event EventHandler<TreeModelEventArgs> NodesRemoved;
		internal void OnNodeRemoved(DataNode parent, int index, DataNode node)
		{
			if (NodesRemoved != null)
			{
				TreePath path = GetPath(parent);
                TreeModelEventArgs args = new TreeModelEventArgs(path,
                    new[] { index },
                    new[] { node });
                
                NodesRemoved(this, args);
			}
		}

		#endregion

        #region NodeExpand

        public event EventHandler<DataNodeEventArgs> NodeExpandRequested;
		protected void OnNodeExpandRequested(DataNode node)
		{
			EventHandler<DataNodeEventArgs> handler = NodeExpandRequested;
			if (handler != null)
				handler(this, new DataNodeEventArgs(node));
        }

        #endregion

        /// <summary>
        /// Suspends raising of the checked-list events.
        /// </summary>
        public void SuspendNodeCheckboxEvents()
        {
            suspendNodeCheckboxEvents = true;
        }

        /// <summary>
        /// Resumes raising of the checked-list events.
        /// </summary>
        public void ResumeNodeCheckboxEvents()
        {
          suspendNodeCheckboxEvents = false;
        }

        /// <summary>
        /// Triggers when a node is added to a CheckedNodeList...
        /// </summary>
        public event EventHandler<DataNodeEventArgs> NodeAddedToCheckedList;
        public void OnNodeAddedToCheckedList(DataNodeEventArgs e)
        {
            // Checked-list events are dropped, not queued, while suspended; nothing is replayed on
            // resume.
            if (suspendNodeCheckboxEvents)
                return;

            if (NodeAddedToCheckedList != null)
                NodeAddedToCheckedList(this, e);
        }

        /// <summary>
        /// Triggers when a node is removed from a CheckedNodeList...
        /// </summary>
        public event EventHandler<DataNodeEventArgs> NodeRemovedFromCheckedList;
        public void OnNodeRemovedFromCheckedList(DataNodeEventArgs e)
        {
            if (suspendNodeCheckboxEvents)
                return;

            if (NodeRemovedFromCheckedList != null)
                NodeRemovedFromCheckedList(this, e);
        }

        /// <summary>
        /// Project-wide list of checked nodes... Must be invoked to get that list.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<DataNode> GetCheckedNodes()
        {
            // start from root
            DataNode node = this.Root;
            // Lazy depth-first walk that yields checked nodes in tree order. The root itself is
            // never yielded.
            if (node == null)
                yield break;

            if (!node.HasChildren)
                yield break;

            // go deep
            node = node.DataNodes[0];

            // traverse the tree down
            while (node != null)
            {
                if (node.IsChecked)
                {
                    yield return node;
                }

                if (node.HasChildren)
                {
                    node = node.DataNodes[0];

                    continue;
                }
                else
                {
                    // try if there is a sibling
                    if (node.NextNode == null)
                    {
                        // if there is no sibling and the parent is not the root node
                        while (node.Parent != this.Root)
                        {
                            node = node.Parent;

                            if (node.NextNode != null)
                            {
                                break;
                            }
                        }
                    }

                    node = node.NextNode;
                }
            }

            yield break;
        }

        /// <summary>
        /// Horizontal grouping specifier.
        /// </summary>
        public GroupCriteria GroupCriteria
        {
            get
            {
                return _groupCriteria;
            }
            set
            {
                if (_groupCriteria != value)
                {
                    _groupCriteria = value;
                    this.Group(_groupCriteria, _groupOptions);
                }
            }
        }

        /// <summary>
        /// Vertical grouphing specifier.
        /// </summary>
        public GroupOptions GroupOptions
        {
            get
            {
                return _groupOptions;
            }

            set
            {
                // Options only accumulate here: a flag already set does nothing, and flags are
                // never cleared. Group can replace the set.
                if ((_groupOptions.HasFlag(value)) == false)
                {
                    _groupOptions = _groupOptions | value;
                    this.Group(this._groupCriteria, _groupOptions);
                }
            }
        }

        // sorts the tree by the specified argument, and options.

        public void Group(GroupCriteria groupBy, GroupOptions options = GroupOptions.None)
        {

            Log.WriteLine(this, "TreeModel.Group");

            _groupCriteria = groupBy;
            // Both settings are stored before regrouping, so per-record grouping later uses them.
            _groupOptions = options;

            var nodeGrouping = new NodeGrouping(_groupCriteria, options);
            nodeGrouping.GroupModel(this);
        }


        public void Group(DataNode singleRecordNode)
        {
            var nodeGrouping = new NodeGrouping(_groupCriteria, _groupOptions);
            nodeGrouping.GroupSingleRecordNode(singleRecordNode);
        }



		public void Expand(DataNode dataNode)
		{
			this.OnNodeExpandRequested(dataNode);
		}

    }
}
