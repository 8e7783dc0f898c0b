/*
 * Collects the channel nodes to average by walking a data tree depth-first from a parent node.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.V3.Common.ScalarProcessors.Filters;

namespace Elsalix.PowerView.V3.Common.Mean
{
	public class LoggedDataEnumerator: IEnumerable<DataNode>
	{
		private readonly DataNode _parentNode;
		private readonly IFilter<DataNode> _filter;
		private List<DataNode> _innerChannels;

		public LoggedDataEnumerator(DataNode parentNode, IFilter<DataNode> filter)
		{
			_parentNode = parentNode;
			_filter = filter;
		}

		private void LoadRecursively(DataNode traversedNode)
		{
			// A matched channel node is taken without visiting its children. Any other node,
			// including an excluded channel, is descended into, and children the filter excludes
			// are skipped together with their subtrees.
			if (traversedNode.DataNodeType == DataNodeType.LoggingData && 
				traversedNode.ActualData is PQChannel &&
				!_filter.ShouldBeExcluded(traversedNode))
			{
				_innerChannels.Add(traversedNode);
			}
			else
			{
			foreach (var dataNode in traversedNode.DataNodes.Where(x => !_filter.ShouldBeExcluded(x)))
			{
				LoadRecursively(dataNode);
			}
		}
		}

		public IEnumerator<DataNode> GetEnumerator()
		{
			// The list is rebuilt on each enumeration, so the result reflects the tree at that
			// moment.
			_innerChannels = new List<DataNode>();
			LoadRecursively(_parentNode);

			return _innerChannels.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
