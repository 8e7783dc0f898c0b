using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// Represents a tabular data view for harmonics and interharmonics.
    /// </summary>
    internal class HarmonicsTabDataView : TabularDataView
    {
        /// <summary>
        /// Only records for which IsNodeTypeRecordIp returns true are accepted. Data-type support
        /// is left to TabularDataView.
        /// </summary>
        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            return NodeTypeExtensions.IsNodeTypeRecordIp(recordDataNode.DataNodeType);
        }
    }
}
