/*
 * Carries the parent path together with the affected child nodes and, when given, their positions;
 * TreeModel builds one with a single index and node for each insert or remove event.
 */
using System;

using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Presentation
{
	public class TreeModelEventArgs : TreePathEventArgs
	{

		private DataNode[] _children;
		public DataNode[] Children
		{
            get 
            { 
                return _children;
            }
		}

		private int[] _indices;
		public int[] Indices
		{
            get { return _indices; }
        }

		/// <summary>
		/// Leaves the indices null, so Indices returns null for events built through this
		/// constructor.
		/// </summary>
		public TreeModelEventArgs(TreePath parent, DataNode[] children)
            : this(parent, null, children)
		{ 
            
        }

		public TreeModelEventArgs(TreePath parent, int[] indices, DataNode[] children)
            : base(parent)
		{
            // check if the input parameters are valid
            if (children == null)
            {
                throw new ArgumentNullException();
            }

            // Null indices are accepted; otherwise each index pairs with the child at the same
            // position.
            if (indices != null && indices.Length != children.Length)
            {
                throw new ArgumentException("indices and children arrays must have the same length");
            }

            // assign the variables
			_indices = indices;
			_children = children;
		}
	}
}
