using System;
using System.Linq;

using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Presentation
{
	public class TreePath
	{

        /// <summary>
        /// Shared instance; its array is never changed by this class.
        /// </summary>
        public static readonly TreePath Empty = new TreePath();
		
        private DataNode[] _path;

		public DataNode[] FullPath
		{
            get { return _path; }
		}

        /// <summary>
        /// Returns last node from a given structured path. Returns null if the path is empty.
        /// </summary>
        public DataNode LastNode
        {
            get
            {
                if (_path.Length > 0)
                    return _path[_path.Length - 1];
                else
                    return null;
            }
        }

        /// <summary>
        /// Returns first node from a given structured path. 
        /// If path is empty, method returns null.
        /// </summary>
        public Object FirstNode
        {
            get
            {
                if (_path.Length > 0)
                    return _path[0];
                else
                    return null;
            }
        }

		public TreePath()
		{
            _path = new DataNode[0];
		}

		public TreePath(DataNode node)
		{
			_path = new[] {node};
		}

		public TreePath(DataNode[] path)
		{
			// Stores the caller's array as given, so later changes by the caller affect this path.
			_path = path;
		}

		public bool IsEmpty()
		{
            return _path.Length == 0;
		}
	}
}
