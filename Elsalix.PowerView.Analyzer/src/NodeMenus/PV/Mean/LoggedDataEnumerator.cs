/*
 * Collects the PQ channel nodes under a tree node, depth first, skipping whatever the filter
 * excludes, and hands them out as a sequence. The factory only wraps its arguments, so the tree is
 * walked when the sequence is enumerated, and again on each enumeration.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.V3.Common.ScalarProcessors.Filters;

namespace Elsalix.PowerView.Analyzer.NodeMenus.PV.Mean
{
    public class LoggedDataEnumerator : IEnumerable<DataNode>
    {
        private readonly DataNode _parentNode;
        private readonly IFilter<DataNode> _filter;

        private List<DataNode> _innerChannels;

        public LoggedDataEnumerator(DataNode parentNode, IFilter<DataNode> filter)
        {
            _parentNode = parentNode;
            _filter = filter;
        }

        /// <summary>
        /// A channel node that is not excluded is taken as a leaf, and its children are not
        /// visited. Any other node passes only its non-excluded children down, so an excluded child
        /// hides its whole subtree.
        /// </summary>
        private void LoadRecursively(DataNode traversedNode)
        {
            if (traversedNode.DataNodeType == DataNodeType.LoggingData
                && traversedNode.ActualData is PQChannel 
                && !_filter.ShouldBeExcluded(traversedNode))
            {
                _innerChannels.Add(traversedNode);
                return;
            }

            foreach (var currentNode in traversedNode.DataNodes.Where(x => !_filter.ShouldBeExcluded(x)))
            {
                LoadRecursively(currentNode);
            }
        }

        public IEnumerator<DataNode> GetEnumerator()
        {
            // Each call starts a new list, so enumerating twice does not duplicate nodes.
            _innerChannels = new List<DataNode>();
            LoadRecursively(_parentNode);
            return _innerChannels.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class LoggedDataEnumeratorFactory : ILoggedDataEnumeratorFactory
    {
        public IEnumerable<DataNode> Get(DataNode parentNode, IFilter<DataNode> filter)
        {
            return new LoggedDataEnumerator(parentNode, filter);
        }
    }
}
