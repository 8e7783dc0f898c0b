/*
 * Picks the preview control for an event record. When extended event capture is off, it builds an
 * EventPreview from inrush and long-waveform providers and wraps it in a complex preview.
 * Otherwise it returns a simple preview. Each data-node request the preview raises is passed on to
 * the record analyzer, which is how the preview switches the active record.
 */
using Elsalix.PowerView.PQ.PV;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class EventPreviewControlBuilder
    {
        private readonly DataNode _parentDataNode;

        private readonly RecordAnalyzer _recordAnalyzer;

        public EventPreviewControlBuilder(DataNode parentDataNode, RecordAnalyzer recordAnalyzer)
        {
            _parentDataNode = parentDataNode;
            _recordAnalyzer = recordAnalyzer;
        }

        public IPreviewControl GetControl()
        {
            // ActualData must be a PQDataSingleRecord, because the as-cast yields null for any
            // other type.
            if ((_parentDataNode.ActualData as PQ.PQDataSingleRecord).PQRecordProperties.EventsCaptureExtended == IncludeEnum.Off)
            {
                // Inrush candidates come from the sibling nodes under the parent's parent, while
                // long waveforms are looked up from this node itself.
                var applicableInrush = new ApplicableInrushProvider(_parentDataNode.Parent.DataNodes);
                var applicableLongWaveform = new ApplicableLongWaveformProvider(_parentDataNode);
                var eventPreview = new EventPreview(applicableInrush, applicableLongWaveform);
                eventPreview.DataNodeRequested += EventPreviewOnDataNodeRequested;
                return new ComplexEventPreviewControl(eventPreview);
            }
            
            return new SimpleEventPreviewControl();
        }

        private void EventPreviewOnDataNodeRequested(object sender, DataNodeWithPhasesEventArgs requestedDataNodeArgs)
        {
            _recordAnalyzer.OnActiveRecordRequest(requestedDataNodeArgs);
        }
    }
}
