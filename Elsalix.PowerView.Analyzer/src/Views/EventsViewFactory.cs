using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{

    /// <summary>
    /// Chooses the events view by the instrument family that recorded the parent record.
    /// </summary>
    internal class EventsViewFactory
    {
        public ICanRequestChartZoom Get(RecordAnalyzer recordAnalyzer, DataNode parentDataNode)
        {
            // Only the Telbetor_RMNPQ family gets the V3 view, with timeline charts and a preview.
            // Every other family gets the plain EventsView.
            if (parentDataNode.DataNodeView.ParentRecord.PQRecordProperties.ActualInstrumentUsed.Family == PQ.Family.Telbetor_RMNPQ)
                return new EventsViewV3(recordAnalyzer, parentDataNode);
            else
                return new EventsView();
        }
    }
}
