/*
 * Restricts the harmonics chart to interharmonics: it accepts interval records holding
 * interharmonics or logging data and keeps only quantities flagged as interharmonic.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class ChartIHarmonicsView : ChartHarmonicsView
    {
        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            // Interval records (the RMS records) qualify.
            return recordDataNode.DataNodeType.IsNodeTypeRecordIp();
        }

        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            // Logging data qualifies alongside dedicated interharmonics data.
            return dataNodeType == DataNodeType.InterHarmonicsData || dataNodeType == DataNodeType.LoggingData;
        }

        protected override bool IsShownQuantity(QuantityInfo quantityInfo)
        {
            // Any quantity without the interharmonic flag is excluded, whatever the node type.
            return quantityInfo.IsInterharmonic;
        }


        /// <summary>
        /// Name of the control
        /// </summary>
        public override string Text => Localization.GetString("ViewNameChartInterHarmonics");

        public override int SortOrder => 610;

        public override int FocusPriority => 1000;
    }
}
