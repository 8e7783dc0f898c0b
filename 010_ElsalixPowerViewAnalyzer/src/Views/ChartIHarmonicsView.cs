using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class ChartIHarmonicsView : ChartHarmonicsView
    {
        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            // Only RMS record nodes qualify; three phase RMS nodes are not accepted here.
            return recordDataNode.DataNodeType == DataNodeType.RecordIp;
        }

        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            return dataNodeType == DataNodeType.InterHarmonicsData;
        }


        /// <summary>
        /// Name of the control
        /// </summary>
        public override string Text => Localization.GetString("ViewNameChartInterHarmonics");

        public override int SortOrder => 610;

        public override int FocusPriority => 1000;
    }
}
