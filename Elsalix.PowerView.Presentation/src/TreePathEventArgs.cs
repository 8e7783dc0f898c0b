/*
 * Wraps a TreePath for tree events; the parameterless constructor supplies an empty path and the
 * other rejects null, so Path is never null.
 */
using System;

using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Presentation
{

	public class TreePathEventArgs : EventArgs
	{
		TreePath _path;
		public TreePath Path
		{
			get { return _path; }
		}

		public TreePathEventArgs()
		{
			_path = new TreePath();
		}

		public TreePathEventArgs(TreePath path)
		{
            if (path == null)
            {
                throw new ArgumentNullException();
            }

            _path = path;
		}
	}
}
