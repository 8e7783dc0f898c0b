/*
 * Keeps a node only when it, or some ancestor up to the root, has a node type for which
 * IsNodeTypeRecordIp is true.
 */
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.V3.Common.ScalarProcessors.Filters;

namespace Elsalix.PowerView.V3.Common.Mean
{
	public class MeanMeasurementFilter : IFilter<DataNode>
	{
		public bool ShouldBeExcluded(DataNode dataNode)
		{
			var actualNode = dataNode;
			do
			{
				if (actualNode.DataNodeType.IsNodeTypeRecordIp())
				{
					return false;
				}
				
				actualNode = actualNode.Parent;
			} while (actualNode != null);

			return true;
		}
	}
}
