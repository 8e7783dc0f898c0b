/*
 * Master-detail view for transient records. The master is a TransientChartMasterView, and the
 * details are an RMS values view, a detail chart and a table, all tied to RecordNode.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    class TransientView : MasterDetailView
    {
        public TransientView(IDataNodeView recordNode) : base(recordNode)
        {
            RecordNode = recordNode;
        }

        public override bool IsRecordSupported(IDataNodeView recordDataNode) 
        {
            return recordDataNode.DataNodeType == DataNodeType.RecordTransient;
        }

        public override bool IsDataSupported(DataNodeType dataNodeType) => dataNodeType == DataNodeType.TransientData;

        private void LongWfViewOnMarkersSet(object sender, TooltipContextArgs tooltipContextArgs)
        {
            // Marker events from the detail chart are raised again with the record node in place
            // of the sender's context, keeping only the hovered chart data.
            OnMarkersSet(new TooltipContextArgs(new TooltipContext(RecordNode, 
                tooltipContextArgs.Context.HoveredChartData, null)));
        }

        protected override LongWaveformChartMasterView GetMasterView()
        {
            return new TransientChartMasterView(RecordNode);
        }

        public override IEnumerable<View> GetDetailViews()
        {
            // Each call builds a new detail chart, replaces DetailedChartView with it and
            // subscribes to its marker event.
            DetailedChartView = new TransientChartDetailView(RecordNode);
            DetailedChartView.MarkersSet += LongWfViewOnMarkersSet;
            return new View[] { new TransientChartRmsValuesView(), DetailedChartView, new TabularDataView() };
        }

        public override string Text => Localization.GetString("ViewNameTransient");
    }
}
