/*
 * Wraps a preview control in an EventViewerV3. A complex control over the supplied preview is used
 * when extended event capture is off, and a simple control otherwise. The preview is injected here
 * rather than built.
 */
using Elsalix.PowerView.PQ.PV;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class EventViewerBuilder
    {
        private readonly DataNode _parentDataNode;
        private readonly IUpdatePreview _eventPreview;

        public EventViewerBuilder(DataNode parentDataNode, IUpdatePreview eventPreview)
        {
            _parentDataNode = parentDataNode;
            _eventPreview = eventPreview;
        }

        public EventViewerV3 GetViewer()
        {
            IPreviewControl eventPreviewControl;

            // ActualData must be a PQDataSingleRecord, because the as-cast yields null for any
            // other type.
            if ((_parentDataNode.ActualData as PQ.PQDataSingleRecord).PQRecordProperties.EventsCaptureExtended == IncludeEnum.Off)
            {
                eventPreviewControl = new ComplexEventPreviewControl(_eventPreview);
            }
            else
            {
                eventPreviewControl = new SimpleEventPreviewControl();
            }

            return new EventViewerV3(eventPreviewControl);
        }
    }
}
